using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FenmeTor.Tests
{
    /// <summary>
    /// The jobs of ../shared/JOBS.md, each run from the main window against the terminal stand-in.
    /// </summary>
    public class JobTests : IClassFixture<TerminalStandIn>, IDisposable
    {
        // Where the program looks for packages: beside the running program, here the test host.
        private static readonly string ProgramFolder = Path.GetDirectoryName(Application.ExecutablePath);
        private readonly TerminalStandIn terminal;

        public JobTests(TerminalStandIn terminal)
        {
            this.terminal = terminal;
            // Deleting ram0/swupgrade makes Uploaded return null until this test's own upload
            // writes done.txt, which the connection-error test relies on.
            terminal.Clear();
            // Cleaning before the test as well as after it removes package or factory files left
            // by any earlier process, so start-up cannot pick them up.
            Dispose();
            // Never the code's default address: every run here talks to the stand-in.
            SaveAddress("127.0.0.1");
        }

        public void Dispose()
        {
            // These are the only names tests place in the program folder. Any new name must be
            // added here or it leaks into later runs. File.Delete does not throw when the file is
            // absent.
            foreach (string name in new[] { "job_1.2.3.4.hif", "other_1.2.3.5.hif", "job_factory.txt" })
            {
                File.Delete(Path.Combine(ProgramFolder, name));
            }
        }

        /// <summary>
        /// Tests call this before opening a ProgramRun, so the window reads the saved address from
        /// a fresh MyUserSettings.
        /// </summary>
        private static void SaveAddress(string address)
        {
            MyUserSettings settings = new MyUserSettings();
            settings.IpAddress = address;
            settings.Save();
        }

        private static string Place(string folder, string name, int size)
        {
            byte[] bytes = new byte[size];
            // Seeding Random with the size makes the content repeat for each size. The base64
            // result is what AssertUploaded compares, so a 10-byte file gives a 16-character
            // string.
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(folder, name), bytes);
            return Convert.ToBase64String(bytes);
        }

        private static string Text(FormUpgrader window, string control)
        {
            // The controls are private fields, so they are read by reflection, and only inside
            // run.On so the read happens on the UI thread.
            return ProgramRun.Field<Control>(window, control).Text;
        }

        /// <summary>
        /// Takes object rather than FormUpgrader so the settings window's Save button can be
        /// checked too.
        /// </summary>
        private static bool Enabled(object window, string control)
        {
            return ProgramRun.Field<Control>(window, control).Enabled;
        }

        private void AssertUploaded(string bytes, string version)
        {
            Assert.Equal(bytes, Convert.ToBase64String(File.ReadAllBytes(Path.Combine(terminal.Root, "ram0", "swupgrade", "upgrade.hif"))));
            Assert.Equal(version, terminal.Uploaded("done.txt"));
        }

        [Fact]
        public void Start_ShowsThePackageBesideTheProgram()
        {
            // The version is taken from the part of the name after the underscore, so
            // job_1.2.3.4.hif should yield 1.2.3.4.
            Place(ProgramFolder, "job_1.2.3.4.hif", 10);
            using (ProgramRun run = new ProgramRun())
            {
                Assert.Equal("job_1.2.3.4.hif", run.On(w => Text(w, "textBoxUpgradeHif")));
                Assert.Equal("1.2.3.4", run.On(w => ProgramRun.Field<string>(w, "upgradeVersionHif")));
                Assert.True(run.On(w => Enabled(w, "buttonUpgradeSw")));
            }
        }

        [Fact]
        public void Start_WithNoPackage_DisablesUpload_AndWithTwo_StartsNoFactoryRun()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Assert.Equal("No File Selected", run.On(w => Text(w, "textBoxUpgradeHif")));
                Assert.False(run.On(w => Enabled(w, "buttonUpgradeSw")));
            }

            Place(ProgramFolder, "job_1.2.3.4.hif", 10);
            Place(ProgramFolder, "other_1.2.3.5.hif", 10);
            // Two packages plus a factory file: either package may be shown, but no factory upload
            // may start, so the status box stays empty.
            File.WriteAllText(Path.Combine(ProgramFolder, "job_factory.txt"), "");
            using (ProgramRun run = new ProgramRun())
            {
                string shown = run.On(w => Text(w, "textBoxUpgradeHif"));
                Assert.Contains(shown, new[] { "job_1.2.3.4.hif", "other_1.2.3.5.hif" });
                // For job_1.2.3.4.hif the underscore is at index 3 and Substring(4, 7) gives
                // 1.2.3.4. For other_1.2.3.5.hif it is at 5 and Substring(6, 7) gives 1.2.3.5.
                Assert.Equal(shown.Substring(shown.IndexOf('_') + 1, 7), run.On(w => ProgramRun.Field<string>(w, "upgradeVersionHif")));
                Assert.True(run.On(w => Enabled(w, "buttonUpgradeSw")));
                Assert.Equal("", run.On(w => Text(w, "textBoxStatus")));
            }
        }

        [Fact]
        public void SelectFile_ThePickedPackageIsUploaded_AndAnUnfitNameOrCancelClearsIt()
        {
            // A fresh temporary folder keeps the dialog away from the program folder and its
            // packages.
            string elsewhere = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(elsewhere);
            string bytes = Place(elsewhere, "picked_5.6.7.8.hif", 1000);
            // A name with no version part, which the next pick expects to clear the selection.
            Place(elsewhere, "picked.hif", 10);
            try
            {
                using (ProgramRun run = new ProgramRun())
                {
                    // Set on the UI thread before the dialog opens, so it starts in this folder.
                    run.On(w => ProgramRun.Field<OpenFileDialog>(w, "openFileDialog1").InitialDirectory = elsewhere);
                    Pick(run, Path.Combine(elsewhere, "picked.hif"));
                    Assert.Equal("No File Selected", run.On(w => Text(w, "textBoxUpgradeHif")));
                    Assert.False(run.On(w => Enabled(w, "buttonUpgradeSw")));

                    Pick(run, Path.Combine(elsewhere, "picked_5.6.7.8.hif"));
                    Assert.Equal("picked_5.6.7.8.hif", run.On(w => Text(w, "textBoxUpgradeHif")));
                    // A null path presses Cancel, which must also clear a selection made earlier.
                    Pick(run, null);
                    Assert.Equal("No File Selected", run.On(w => Text(w, "textBoxUpgradeHif")));
                    Assert.False(run.On(w => Enabled(w, "buttonUpgradeSw")));

                    Pick(run, Path.Combine(elsewhere, "picked_5.6.7.8.hif"));
                    run.Click("buttonUpgradeSw");
                    Assert.Equal("Upload Complete", run.AnswerBox());
                    Assert.True(run.Ended());
                }
                // Checked after the using block, once the window and its upload are gone.
                AssertUploaded(bytes, "5.6.7.8");
            }
            finally
            {
                // Runs even when an assert fails, so the temporary folder never outlives the test.
                Directory.Delete(elsewhere, true);
            }
        }

        /// <summary>
        /// Select File... as a user does it: the name typed into the file dialog and Open
        /// pressed, or Cancel for a null path.
        /// </summary>
        private static void Pick(ProgramRun run, string path)
        {
            // Click posts, so this thread is not blocked while the modal dialog is open.
            run.Click("buttonFileSelect");
            OpenFileDialog dialog = run.On(w => ProgramRun.Field<OpenFileDialog>(w, "openFileDialog1"));
            Form form = run.WaitForWindow(f => f.Text == dialog.Title);
            run.Post(w =>
            {
                if (path == null)
                {
                    // cancelButton, fileNameComboBox and openSaveButton are private fields of the
                    // dialog's own form, reached as a user's typing and clicks would.
                    ProgramRun.Field<Button>(dialog, "cancelButton").PerformClick();
                    return;
                }
                ProgramRun.Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
                ProgramRun.Field<Button>(dialog, "openSaveButton").PerformClick();
            });
            // The dialog form stops being modal once it closes, after which the window has handled
            // the pick.
            run.WaitUntil(w => !form.Modal);
        }

        [Fact]
        public void Upload_SendsThePackageAndVersion_WithProgress_AndLocksTheSettingsAndPackage()
        {
            // 64 << 20 is 67,108,864 bytes (64 MiB), so progress is reported while the upload is
            // under way.
            string bytes = Place(ProgramFolder, "job_1.2.3.4.hif", 64 << 20);
            int maxPercent = 0;
            bool unlockedDuringRun = false;
            using (ProgramRun run = new ProgramRun())
            {
                // The handler is attached on the UI thread before the click; the 0 is returned
                // only because On needs a result.
                run.On(w =>
                {
                    lannenexFormSettings settings = ProgramRun.Field<lannenexFormSettings>(w, "FormSettings");
                    Control settingsSave = ProgramRun.Field<Control>(settings, "buttonSave");
                    TextBox settingsAddress = ProgramRun.Field<TextBox>(settings, "textBoxIpAddress");
                    ProgramRun.Field<BackgroundWorker>(w, "backgroundWorkerFTP").ProgressChanged += (s, e) =>
                    {
                        maxPercent = Math.Max(maxPercent, e.ProgressPercentage);
                        // The |= keeps the flag true once any report sees the Save button, the
                        // address box or either main button unlocked.
                        unlockedDuringRun |= settingsSave.Enabled || !settingsAddress.ReadOnly || Enabled(w, "buttonUpgradeSw") || Enabled(w, "buttonFileSelect");
                    };
                    return 0;
                });
                run.Click("buttonUpgradeSw");
                Assert.Equal("Upload Complete", run.AnswerBox());
                Assert.True(run.Ended());
            }
            AssertUploaded(bytes, "1.2.3.4");
            Assert.True(maxPercent > 0);
            Assert.False(unlockedDuringRun);
        }

        [Fact]
        public void Upload_ToAnAddressWhereNothingListens_ShowsTheConnectionError_AndUnlocks()
        {
            Place(ProgramFolder, "job_1.2.3.4.hif", 10);
            SaveAddress("127.0.0.2");
            using (ProgramRun run = new ProgramRun())
            {
                run.Click("buttonUpgradeSw");
                Assert.Equal("Terminal FTP Connection Error", run.AnswerBox());
                // The window is usable again once the box is answered.
                run.WaitUntil(w => Enabled(w, "buttonUpgradeSw") && Enabled(w, "buttonFileSelect") && Enabled(ProgramRun.Field<lannenexFormSettings>(w, "FormSettings"), "buttonSave"));
            }
            // Only possible because the constructor cleared the upload folder.
            Assert.Null(terminal.Uploaded("done.txt"));
        }

        [Fact]
        public void FactoryMode_UploadsByItself_AndEndsWithNoBox()
        {
            string bytes = Place(ProgramFolder, "job_1.2.3.4.hif", 1000);
            // With a factory file and one package, the program uploads at start with no click, and
            // the only check is that it ends on its own.
            File.WriteAllText(Path.Combine(ProgramFolder, "job_factory.txt"), "");
            using (ProgramRun run = new ProgramRun())
            {
                Assert.True(run.Ended());
            }
            AssertUploaded(bytes, "1.2.3.4");
        }

        /// <summary>
        /// File > Settings... as a user opens it; returns the settings window once it shows.
        /// </summary>
        private static lannenexFormSettings OpenSettings(ProgramRun run)
        {
            run.Click("settingsToolStripMenuItem");
            lannenexFormSettings settings = run.On(w => ProgramRun.Field<lannenexFormSettings>(w, "FormSettings"));
            // Click only posts the menu action, so the test waits until the window actually shows.
            run.WaitUntil(w => settings.Visible);
            return settings;
        }

        private static void EnterAddress(ProgramRun run, lannenexFormSettings settings, string address, string button)
        {
            // Posted because Save can open a warning box, which would block an Invoke until
            // answered.
            run.Post(w =>
            {
                ProgramRun.Field<TextBox>(settings, "textBoxIpAddress").Text = address;
                ProgramRun.Field<Button>(settings, button).PerformClick();
            });
        }

        [Fact]
        public void Settings_ASavedAddressIsKept_AndUsedByTheNextUpload()
        {
            string bytes = Place(ProgramFolder, "job_1.2.3.4.hif", 1000);
            SaveAddress("127.0.0.2");
            using (ProgramRun run = new ProgramRun())
            {
                lannenexFormSettings settings = OpenSettings(run);
                Assert.Equal("127.0.0.2", run.On(w => ProgramRun.Field<TextBox>(settings, "textBoxIpAddress").Text));
                EnterAddress(run, settings, "127.0.0.1", "buttonSave");
                run.WaitUntil(w => !settings.Modal);
                run.Click("buttonUpgradeSw");
                Assert.Equal("Upload Complete", run.AnswerBox());
                Assert.True(run.Ended());
            }
            // A fresh MyUserSettings reads what Save stored.
            Assert.Equal("127.0.0.1", new MyUserSettings().IpAddress);
            AssertUploaded(bytes, "1.2.3.4");
        }

        [Fact]
        public void Settings_RefuseAnEmptyAddress_AndCancelStoresNothing()
        {
            using (ProgramRun run = new ProgramRun())
            {
                lannenexFormSettings settings = OpenSettings(run);
                // A single space trims to empty, so a warning box captioned Settings appears and
                // the window stays open.
                EnterAddress(run, settings, " ", "buttonSave");
                Assert.Equal("Settings", run.AnswerBox());
                Assert.True(run.On(w => settings.Visible));
                EnterAddress(run, settings, "127.0.0.3", "buttonCancel");
                run.WaitUntil(w => !settings.Modal);

                // Shown again, not disposed, with the address that was kept.
                settings = OpenSettings(run);
                Assert.Equal("127.0.0.1", run.On(w => ProgramRun.Field<TextBox>(settings, "textBoxIpAddress").Text));
                EnterAddress(run, settings, "127.0.0.1", "buttonCancel");
                run.WaitUntil(w => !settings.Modal);
            }
            Assert.Equal("127.0.0.1", new MyUserSettings().IpAddress);
        }

        /// <summary>
        /// Help > About as a user opens it; returns the package line and closes the box with OK.
        /// </summary>
        private static string About(ProgramRun run)
        {
            run.Click("aboutMELTENORUpgraderToolStripMenuItem");
            Form about = run.WaitForWindow(f => f is AboutBox);
            // Read before OK is pressed, while the box is still open.
            string packageLine = run.On(w => ProgramRun.Field<Label>(about, "labelPackageVersion").Text);
            run.Post(w => ProgramRun.Field<Button>(about, "okButton").PerformClick());
            run.WaitUntil(w => !about.Modal);
            return packageLine;
        }

        [Fact]
        public void About_ShowsTheSelectedPackageVersion_AndNoneWithoutOne()
        {
            using (ProgramRun run = new ProgramRun())
            {
                // With no package the label keeps its empty text, because AboutBox sets it only
                // for a non-empty version.
                Assert.Equal("", About(run));
            }
            Place(ProgramFolder, "job_1.2.3.4.hif", 10);
            using (ProgramRun run = new ProgramRun())
            {
                // Contains is used because the line puts Terminal Software before the version.
                Assert.Contains("1.2.3.4", About(run));
            }
        }

        [Fact]
        public void Exit_EndsTheProgram()
        {
            using (ProgramRun run = new ProgramRun())
            {
                run.Click("exitToolStripMenuItem");
                Assert.True(run.Ended());
            }
        }
    }
}
