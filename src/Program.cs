using System;
using System.Windows.Forms;

namespace FenmeTor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before the first window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            
            

            try
            {
                Application.Run(new FormUpgrader());

            }

            catch (Exception ex)
            {
                // Plain throw keeps the original stack trace.
                if (ex.Message.Contains("3.5.0.0") == true)
                    MessageBox.Show("This product requires Microsoft .NET Framework version 3.5 or greater in order to run.\n\nPlease see http://www.microsoft.com/en-us/download/details.aspx?id=21 to download.");
                else
                    throw;
            }


        }
    }
}
