/*
 * Keeps one user-scoped IP address string in application settings, read and written through the
 * base indexer under the key "IpAddress".
 */
using System.Configuration;

namespace FenmeTor
{
    public class MyUserSettings : ApplicationSettingsBase
    {
        [UserScopedSetting()]
        [DefaultSettingValue("192.168.128.100")]
        public string IpAddress
        {
            get
            {
                return (string)this["IpAddress"];
            }
            set
            {
                this["IpAddress"] = value;
            }
        }
    }
}
