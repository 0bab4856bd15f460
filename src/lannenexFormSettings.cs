using System;
using System.Windows.Forms;

namespace FenmeTor
{
    public partial class lannenexFormSettings : Form
    {
        private MyUserSettings appSettings;

        /// <summary>
        /// Works on the settings object that FormUpgrader holds, so FormUpgrader reloads the very
        /// values saved here when this window closes.
        /// </summary>
        public lannenexFormSettings(MyUserSettings settings)
        {
            InitializeComponent();
            appSettings = settings;
        }

        public void ReloadSettings()
        {
            textBoxIpAddress.Text = appSettings.IpAddress;
        }

        /// <summary>
        /// False while an upload runs: the address can be seen but not changed or saved.
        /// </summary>
        public void SetCanUpdateSettings(bool canUpdate)
        {
            textBoxIpAddress.ReadOnly = !canUpdate;
            buttonSave.Enabled = canUpdate;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            string ipAddress = textBoxIpAddress.Text.Trim();
            if (ipAddress == "")
            {
                MessageBox.Show("Please enter the IP Address of the Terminal.", "Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            appSettings.IpAddress = ipAddress;
            appSettings.Save();
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
