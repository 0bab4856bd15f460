/*
 * Drives a three-step upload of a .hif terminal package over FTP from a WinForms window. On first
 * show it scans the executable's folder for one versioned .hif file and for a name ending in
 * factory.txt. With exactly one package and that marker file it starts uploading at once;
 * otherwise the user picks a file and presses the upload button. ActionStart hands each step to
 * backgroundWorkerFTP and ActionFinish reads the step's result list. On success
 * backgroundWorkerTimer waits a fixed delay, and its completion starts the step chosen by
 * GetNextActionForAction. The three upgrade fields are the state shared by file selection, the
 * upload steps and the About box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace FenmeTor
{
    public partial class FormUpgrader : Form
    {
        /// <summary>
        /// The text "Unknown" marks that no valid package is chosen. UpdateUpgradeFileInfo and the
        /// About handler compare against it, so any reset must use the same literal.
        /// </summary>
        private string upgradeVersionHif = "Unknown";
        /// <summary>
        /// Full path handed to the create-directory and upload steps; it stays empty until a file
        /// name passes the version pattern.
        /// </summary>
        private string upgradeFilenameHif = "";
        private string upgradeDisplaynameHif = "No File Selected";
        private lannenexFTPWebRequest FTPSender;
        private lannenexNextActionTimer TimerSender;
        private lannenexFormSettings FormSettings;
        private MyUserSettings appSettings;
        /// <summary>
        /// Cleared while a run is in progress so that closing the settings form does not change the
        /// FTP host mid-transfer; ResetUserInterface sets it back.
        /// </summary>
        private bool canUpdateSettings = true;
        /// <summary>
        /// Set only by FindFactoryTextFile. When true, the upload starts on first show and a
        /// finished run exits without a confirmation box.
        /// </summary>
        private bool factoryMode = false;

        public FormUpgrader()
        {
            // Must run first, because the background workers and menu items used below are created
            // here.
            InitializeComponent();

            // Hides the icon margin of each drop-down. Both top-level items in menuStrip1 are
            // ToolStripMenuItems, so the casts hold.
            foreach (ToolStripMenuItem ts in menuStrip1.Items)
                ((ToolStripDropDownMenu)ts.DropDown).ShowImageMargin = false;

            InitializeBackgroundWorkers();

            appSettings = new MyUserSettings();
            // The FTP client takes the address held in settings at start-up; later changes reach
            // it only through ReloadSettings.
            FTPSender = new lannenexFTPWebRequest(appSettings.IpAddress);
            TimerSender = new lannenexNextActionTimer();
            FormSettings = new lannenexFormSettings(appSettings);
            // Handlers run in subscription order, so appSettings.Reload runs before the lambda
            // pushes the address to FTPSender. Swapping these two lines would push the address
            // read before the reload.
            FormSettings.FormClosed += FormSettings_FormClosed;
            FormSettings.FormClosed += ((s, e) => { ReloadSettings(); });
        }

        void FormSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            appSettings.Reload();
        }

        /// <summary>
        /// Skipped while canUpdateSettings is false, so an address change made during a run is
        /// applied only when the settings form is next closed after the run.
        /// </summary>
        private void ReloadSettings() 
        {
            if (canUpdateSettings)
            {
                FTPSender.updateHostname(appSettings.IpAddress);
            }
        }

        private void FormUpgrader_Shown(object sender, EventArgs e)
        {
            // Defaults to INC_NO_HIF so that, if the scan throws, the factory auto-start below is
            // skipped.
            ErrorType checkFiles = ErrorType.INC_NO_HIF;
            try
            {
                checkFiles = FindIncludedSoftware();
                FindFactoryTextFile();
            }
            catch (Exception exThrown)
            {
                // Only an exception whose message contains that version text shows the framework
                // notice and exits. Any other exception is ignored, and the form carries on with
                // whatever the scan had set.
                if (exThrown.Message.Contains("3.5.0.0"))
                {
                    DialogResult isDotNet35Handled = MessageBox.Show("This product requires Microsoft .NET Framework version 3.5 or greater in order to run.\n\nPlease see http://www.microsoft.com/en-us/download/details.aspx?id=21 to download.");
                    if (isDotNet35Handled == DialogResult.OK)
                    {
                        Application.Exit();
                    }
                }
            }

            // Runs whether or not the scan succeeded, so the text box and button reflect the
            // current upgrade fields.
            UpdateUpgradeFileInfo();

            // Auto-start needs exactly one versioned package and the factory marker. It enters the
            // chain at the same first step as the upload button.
            if (checkFiles == ErrorType.NO_ERROR && factoryMode)
            {
                ActionStart(UpAction.SW_DIRECTORY_CREATE);
            }
        }

        /// <summary>
        /// Sets factoryMode if any file in the executable's folder has a name ending in
        /// factory.txt. The match is case-sensitive and also accepts names such as xfactory.txt,
        /// and nothing here ever clears the flag.
        /// </summary>
        private void FindFactoryTextFile()
        {
            try
            {
                string[] Files = Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath));
                foreach (string s in Files)
                {
                    string fileName = Path.GetFileName(s);
                    Match m = Regex.Match(fileName, @"factory\.txt$");
                    if (m.Success)
                    {
                        factoryMode = true;
                    }
                }
            }
            catch (Exception exThrown)
            {
                // Same handling as in FormUpgrader_Shown.
                if (exThrown.Message.Contains("3.5.0.0"))
                {
                    DialogResult isDotNet35Handled = MessageBox.Show("This product requires Microsoft .NET Framework version 3.5 or greater in order to run.\n\nPlease see http://www.microsoft.com/en-us/download/details.aspx?id=21 to download.");
                    if (isDotNet35Handled == DialogResult.OK)
                    {
                        Application.Exit();
                    }
                }
            }
        }

        /// <summary>
        /// Scans the executable's folder for names of the form anything_N.N.N.N.hif. It returns
        /// NO_ERROR for exactly one match and INC_MULTI_HIF as soon as a second match is found. It
        /// returns INC_NO_HIF when there is no match or after a swallowed exception.
        /// </summary>
        private ErrorType FindIncludedSoftware()
        {
            bool fileFoundHif = false;

            try
            {
                string[] Files = Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath));
                foreach (string s in Files)
                {
                    string fileName = Path.GetFileName(s);

                    Match match1 = Regex.Match(fileName, @".+_[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+\.hif$");
                    if (match1.Success)
                    {
                        if (fileFoundHif == true)
                        {
                            Console.WriteLine("Multiple versions of Hif");
                            // Returns before the scan finishes, and the upgrade fields keep the
                            // first match. UpdateUpgradeFileInfo therefore still shows that file
                            // and enables upload, but factory auto-start is skipped.
                            return ErrorType.INC_MULTI_HIF;
                        }
                        fileFoundHif = true;
                        upgradeDisplaynameHif = fileName;
                        upgradeFilenameHif = s;
                        Console.WriteLine(fileName);
                        // Splitting on underscore and dot leaves the four version numbers just
                        // before the extension. For example, my_pkg_10.0.2.7.hif gives my, pkg,
                        // 10, 0, 2, 7, hif (length 7), and indices 2 to 5 yield 10.0.2.7. The
                        // regex guarantees at least six parts, so the indices stay in range.
                        string[] HifVectors = fileName.Split('\\').Last().Split('_', '.');
                        upgradeVersionHif = HifVectors[HifVectors.Length - 5] + '.' + HifVectors[HifVectors.Length - 4] + '.' + HifVectors[HifVectors.Length - 3] + '.' + HifVectors[HifVectors.Length - 2];
                        Console.WriteLine(upgradeVersionHif);
                    }
                }
                if (fileFoundHif == true)
                {
                    return ErrorType.NO_ERROR;
                }
                Console.WriteLine(".hif file not present");
            }
            catch (Exception exThrown)
            {
                if (exThrown.Message.Contains("3.5.0.0"))
                {
                    DialogResult isDotNet35Handled = MessageBox.Show("This product requires Microsoft .NET Framework version 3.5 or greater in order to run.\n\nPlease see http://www.microsoft.com/en-us/download/details.aspx?id=21 to download.");
                    if (isDotNet35Handled == DialogResult.OK)
                    {
                        Application.Exit();
                    }
                }
            }
            return ErrorType.INC_NO_HIF;
        }

        /// <summary>
        /// Starts one upload step on backgroundWorkerFTP with a string list: the step name first,
        /// then the package path, or the version text for SW_DONE_UPLOAD. Buttons are disabled
        /// first because RunWorkerAsync throws while the worker is busy. The chain starts a new
        /// step only from the timer's completion, after the previous step has finished.
        /// ACTION_NONE, which ends the chain, restores the interface.
        /// </summary>
        private void ActionStart(UpAction theAction)
        {
            List<string> workerParameters = new List<string>();
            Console.WriteLine("Starting Action: " + theAction.ToString());

            switch (theAction)
            {
                case UpAction.SW_DIRECTORY_CREATE:
                    textBoxWarning.Visible = true;
                    textBoxStatus.Text = "Uploading the Software to the Terminal...";
                    DisableUserInterfaceButtons();
                    ResetProgressBar();
                    workerParameters.Add(theAction.ToString());
                    workerParameters.Add(upgradeFilenameHif);
                    backgroundWorkerFTP.RunWorkerAsync(workerParameters);
                    break;

                case UpAction.SW_HIF_UPLOAD:
                    textBoxWarning.Visible = true;
                    textBoxStatus.Text = "Uploading the Software to the Terminal...";
                    DisableUserInterfaceButtons();
                    ResetProgressBar();
                    workerParameters.Add(theAction.ToString());
                    workerParameters.Add(upgradeFilenameHif);
                    backgroundWorkerFTP.RunWorkerAsync(workerParameters);
                    break;

                case UpAction.SW_DONE_UPLOAD:
                    textBoxWarning.Visible = true;
                    textBoxStatus.Text = "Uploading the Software to the Terminal...";
                    DisableUserInterfaceButtons();
                    ResetProgressBar();
                    workerParameters.Add(theAction.ToString());
                    workerParameters.Add(upgradeVersionHif);
                    backgroundWorkerFTP.RunWorkerAsync(workerParameters);
                    break;

                case UpAction.ACTION_NONE:
                    ResetUserInterface();
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Receives the list built by the FTP step: element 0 is the step name and element 1 an
        /// ErrorType name. Both are parsed with Enum.Parse, which throws on any other text.
        /// </summary>
        private void ActionFinish(List<string> result)
        {
            Console.WriteLine("Finishing Action: " + result[0] + " Error " + result[1]);
            UpAction theAction = (UpAction)Enum.Parse(typeof(UpAction), result[0]);
            ErrorType theError = (ErrorType)Enum.Parse(typeof(ErrorType), result[1]);
            Console.WriteLine("Error Detected: " + theError);

            string message = "";
            string caption = "";

            // Error kinds other than the three FTP ones leave caption and message empty, yet still
            // reach the error box below.
            switch (theError)
            {
                case ErrorType.FTP_CONNECT:
                    caption = "Terminal FTP Connection Error";
                    message = "The Uploader was unable to create an FTP connection to the Terminal.\nPlease reboot the Terminal and try again.\n\nIf your computer IP Address is being configured using DHCP, it may be necessary to assign it a static IP Address in the range of \"192.168.128.[101-254]\" in order to communicate with the Terminal.\n\nWindows Firewall can block file transfers to the terminal, so please ensure that it is disabled before attempting the upload.";
                    break;
                case ErrorType.FTP_TRANSFER:
                    caption = "Terminal FTP Communication Error";
                    message = "The Uploader was unable to communicate with the Terminal.\nPlease reboot the Terminal and try again.";
                    break;
                case ErrorType.FTP_RESPONSE:
                    caption = "Terminal FTP Communication Error";
                    message = "The Uploader received an unexpected response from the Terminal.\nPlease reboot the Terminal and try again.";
                    break;
                default:
                    break;
            }

            if (theError != ErrorType.NO_ERROR)
            {
                DialogResult isErrorHandled = MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (isErrorHandled == DialogResult.OK)
                {
                    textBoxStatus.Text = "The Uploader Action failed and has been cancelled.";
                    // Re-enables the controls and starts the refresh timer, which clears this
                    // status text and hides the warning after its 2000 ms interval.
                    ResetUserInterface();
                }
            }
            else
            {
                // On success the next step is not started directly. backgroundWorkerTimer gets the
                // next action, a progress flag as True/False text and a delay in milliseconds, and
                // its completion calls ActionStart.
                List<string> timerParameters = new List<string>();
                UpAction nextAction = UpAction.ACTION_NONE;
                bool doProgressBar = false;
                int msDelay = 0;

                switch (theAction)
                {
                    // The chain waits 4000 ms after the upload before the done step, against 1000
                    // ms after directory creation.
                    case UpAction.SW_HIF_UPLOAD:
                        nextAction = GetNextActionForAction(theAction);
                        doProgressBar = false;
                        msDelay = 4000;
                        timerParameters.Add(nextAction.ToString());
                        timerParameters.Add(doProgressBar.ToString());
                        timerParameters.Add(msDelay.ToString());
                        backgroundWorkerTimer.RunWorkerAsync(timerParameters);
                        break;

                    case UpAction.SW_DIRECTORY_CREATE:
                        nextAction = GetNextActionForAction(theAction);
                        doProgressBar = false;
                        msDelay = 1000;
                        timerParameters.Add(nextAction.ToString());
                        timerParameters.Add(doProgressBar.ToString());
                        timerParameters.Add(msDelay.ToString());
                        backgroundWorkerTimer.RunWorkerAsync(timerParameters);
                        break;

                    case UpAction.SW_DONE_UPLOAD:
                        // The final step ends the program in both modes; factory mode only skips
                        // the confirmation box.
                        if (factoryMode)
                        {
                            Application.Exit();
                        }
                        else
                        {
                            DialogResult isConfirmedOKSelect = MessageBox.Show(
                                "Terminal software release " + upgradeVersionHif + " has been uploaded for installation.\nThe terminal will now begin verifying and installing the software package, which will take several minutes. Please wait for the terminal to fully reboot, and verify that the software has been installed.",
                                "Upload Complete",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                            if (isConfirmedOKSelect == DialogResult.OK)
                            {
                                Application.Exit();
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Maps directory creation to upload and upload to the done step. Every other value,
        /// including the done step itself, maps to ACTION_NONE, which ends the chain.
        /// </summary>
        private UpAction GetNextActionForAction(UpAction action)
        {
            UpAction nextAction = UpAction.ACTION_NONE;

            switch (action)
            {
                case UpAction.SW_DIRECTORY_CREATE:
                    nextAction = UpAction.SW_HIF_UPLOAD;                    
                    break;
                case UpAction.SW_HIF_UPLOAD:
                    nextAction = UpAction.SW_DONE_UPLOAD;
                    break;
                default:
                    break;
            }
            return nextAction;
        }

        /// <summary>
        /// Wires the handlers for the two workers the chain uses. Without this, RunWorkerAsync
        /// would run no work and report nothing back.
        /// </summary>
        private void InitializeBackgroundWorkers()
        {
            backgroundWorkerFTP.DoWork += new DoWorkEventHandler(backgroundWorkerFTP_DoWork);
            backgroundWorkerFTP.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerFTP_RunWorkerCompleted);
            backgroundWorkerFTP.ProgressChanged += new ProgressChangedEventHandler(backgroundWorkerFTP_ProgressChanged);

            backgroundWorkerTimer.DoWork += new DoWorkEventHandler(backgroundWorkerTimer_DoWork);
            backgroundWorkerTimer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerTimer_RunWorkerCompleted);
            backgroundWorkerTimer.ProgressChanged += new ProgressChangedEventHandler(backgroundWorkerTimer_ProgressChanged);
        }
        /// <summary>
        /// Runs on a worker thread, so it must not touch controls. It picks the FTP call from the
        /// step name in element 0 and passes on the worker and the event args, which still carry
        /// the whole argument list.
        /// </summary>
        private void backgroundWorkerFTP_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            List<string> parameters = e.Argument as List<string>;
            
            UpAction action = (UpAction)Enum.Parse(typeof(UpAction), parameters[0]);

            switch (action)
            {
                case UpAction.SW_DIRECTORY_CREATE:
                    e.Result = FTPSender.CreateDirectory(worker, e);
                    break;
                case UpAction.SW_HIF_UPLOAD:
                    e.Result = FTPSender.PerformUpload(worker, e);
                    break;
                case UpAction.SW_DONE_UPLOAD:
                    e.Result = FTPSender.PerformCreate(worker, e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on the UI thread, so ActionFinish may update controls and start the next worker. If
        /// the work threw, reading e.Result rethrows the error here.
        /// </summary>
        private void backgroundWorkerFTP_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<string> result = e.Result as List<string>;
            ActionFinish(result);
        }

        /// <summary>
        /// The percentage must stay within 0 to 100, the bar's unchanged default range, or setting
        /// Value throws.
        /// </summary>
        private void backgroundWorkerFTP_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBarFTP.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// The result must be a string list whose first element names the next action, because the
        /// completion handler parses it.
        /// </summary>
        private void backgroundWorkerTimer_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            e.Result = TimerSender.PerformWait(worker, e);
        }

        /// <summary>
        /// Parses the next action from element 0 and starts it, closing the loop between the two
        /// workers; ACTION_NONE ends the loop through ResetUserInterface.
        /// </summary>
        private void backgroundWorkerTimer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<string> result = e.Result as List<string>;
            UpAction theAction = (UpAction)Enum.Parse(typeof(UpAction), result[0]);
            ActionStart(theAction);
        }

        private void backgroundWorkerTimer_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBarFTP.Value = e.ProgressPercentage;
        }



        /// <summary>
        /// One-shot: it stops itself, so the status is cleared once per ResetUserInterface call.
        /// </summary>
        private void timerInterfaceRefresh_Tick(object sender, EventArgs e)
        {
            timerInterfaceRefresh.Stop();
            textBoxStatus.Text = "";
            textBoxWarning.Visible = false;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// The About box gets an empty string instead of the sentinel when no package is chosen.
        /// </summary>
        private void aboutMELTENORUpgraderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string UpgradeString = "";
            if (upgradeVersionHif != "Unknown")
            {
                UpgradeString = upgradeVersionHif;
            }
            AboutBox AboutDialog = new AboutBox(UpgradeString);
            AboutDialog.ShowDialog();
        }

        /// <summary>
        /// Begins at directory creation, the same entry point used by factory auto-start.
        /// </summary>
        private void buttonUpgradeSw_Click(object sender, EventArgs e)
        {
            ActionStart(UpAction.SW_DIRECTORY_CREATE);
        }


        /// <summary>
        /// The sentinel decides the button state: with a parsed version, upload is enabled and
        /// focused; otherwise focus goes to the file button.
        /// </summary>
        private void UpdateUpgradeFileInfo()
        {
            textBoxUpgradeHif.Text = upgradeDisplaynameHif;

            if (upgradeVersionHif != "Unknown")
            {
                buttonUpgradeSw.Enabled = true;
                buttonUpgradeSw.Select();
            }
            else
            {
                buttonUpgradeSw.Enabled = false;
                buttonFileSelect.Select();
            }
        }

        private void ResetProgressBar()
        {
            progressBarFTP.Style = ProgressBarStyle.Blocks;
            progressBarFTP.Value = 0;
        }

        /// <summary>
        /// Undoes DisableUserInterfaceButtons and starts the refresh timer. canUpdateSettings
        /// becomes true without pushing the current address to FTPSender.
        /// </summary>
        private void ResetUserInterface()
        {
            buttonUpgradeSw.Enabled = true;
            buttonFileSelect.Enabled = true;
            ResetProgressBar();
            textBoxWarning.Visible = false;
            FormSettings.SetCanUpdateSettings(true);
            canUpdateSettings = true;
            timerInterfaceRefresh.Start();
        }

        /// <summary>
        /// Locks the settings form as well as the buttons, so neither the address nor the package
        /// can be changed during a run. ResetUserInterface undoes both.
        /// </summary>
        private void DisableUserInterfaceButtons()
        {
            buttonUpgradeSw.Enabled = false;
            buttonFileSelect.Enabled = false;
            canUpdateSettings = false;
            FormSettings.SetCanUpdateSettings(false);
        }

        /// <summary>
        /// Moves focus off the read-only status boxes so they never keep the caret.
        /// </summary>
        private void textBoxStatus_Enter(object sender, EventArgs e)
        {
            buttonUpgradeSw.Focus();
        }

        private void textBoxWarning_Enter(object sender, EventArgs e)
        {
            buttonUpgradeSw.Focus();
        }

        /// <summary>
        /// Refreshes the form's fields before the modal show; closing it fires the FormClosed
        /// handlers wired in the constructor.
        /// </summary>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSettings.ReloadSettings();
            FormSettings.ShowDialog();
        }

        /// <summary>
        /// Clears the selection before the dialog, so a cancelled dialog or a name without the
        /// N.N.N.N version pattern leaves no package and disables upload. SafeFileName supplies the
        /// name for the pattern and display, and FileName the full path for upload. Parsing follows
        /// FindIncludedSoftware.
        /// </summary>
        private void buttonFileSelect_Click(object sender, EventArgs e)
        {
            upgradeVersionHif = "Unknown";
            upgradeFilenameHif = "";
            upgradeDisplaynameHif = "No File Selected";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string fileName = openFileDialog1.SafeFileName;
                Match match1 = Regex.Match(fileName, @".+_[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+\.hif$");
                if (match1.Success)
                {
                    upgradeDisplaynameHif = fileName;
                    upgradeFilenameHif = openFileDialog1.FileName;
                    Console.WriteLine(fileName);
                    string[] HifVectors = fileName.Split('\\').Last().Split('_', '.');
                    upgradeVersionHif = HifVectors[HifVectors.Length - 5] + '.' + HifVectors[HifVectors.Length - 4] + '.' + HifVectors[HifVectors.Length - 3] + '.' + HifVectors[HifVectors.Length - 2];
                    Console.WriteLine(upgradeVersionHif);
                }

            }
            UpdateUpgradeFileInfo();
        }

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

    }
}
