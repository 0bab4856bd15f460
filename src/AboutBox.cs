using System.Reflection;
using System.Windows.Forms;

namespace FenmeTor
{
    public partial class AboutBox : Form
    {
        /// <summary>
        /// FormUpgrader passes the selected package's version, or an empty string when none is
        /// selected; the package line is shown only for a version.
        /// </summary>
        public AboutBox(string upgradeVersion)
        {
            InitializeComponent();
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (upgradeVersion != "")
            {
                labelPackageVersion.Text = "Terminal Software " + upgradeVersion;
            }
        }
    }
}
