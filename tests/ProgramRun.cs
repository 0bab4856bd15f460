using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FenmeTor.Tests
{
    /// <summary>
    /// Runs the main window as Program.Main does, on a UI thread of its own, while the test
    /// thread acts on it as a user would and waits for what it shows.
    /// </summary>
    internal sealed class ProgramRun : IDisposable
    {
        // Mono's WinForms hands BackgroundWorker results to the first thread that ran a window,
        // so every run here shares one UI thread, as the program has.
        private static readonly BlockingCollection<Action> uiWork = new BlockingCollection<Action>();
        public FormUpgrader Window;
        private readonly ManualResetEvent ended = new ManualResetEvent(false);
        private Exception failure;

        static ProgramRun()
        {
            Thread uiThread = new Thread(() =>
            {
                foreach (Action work in uiWork.GetConsumingEnumerable())
                {
                    work();
                }
            });
            uiThread.IsBackground = true;
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
        }

        public ProgramRun()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            uiWork.Add(() =>
            {
                try
                {
                    Window = new FormUpgrader();
                    Window.Shown += (s, e) => shown.Set();
                    Application.Run(Window);
                }
                catch (Exception e)
                {
                    failure = e;
                    shown.Set();
                }
                ended.Set();
            });
            Assert.True(shown.WaitOne(30000), "the main window was not shown");
            Assert.Null(failure);
        }

        public T On<T>(Func<FormUpgrader, T> read)
        {
            return (T)Window.Invoke(read, Window);
        }

        /// <summary>
        /// For actions that open a modal window: the test thread goes on while it is open.
        /// </summary>
        public void Post(Action<FormUpgrader> act)
        {
            Window.BeginInvoke(act, Window);
        }

        public void Click(string control)
        {
            Post(w =>
            {
                object item = Field<object>(w, control);
                (item as ToolStripItem)?.PerformClick();
                (item as IButtonControl)?.PerformClick();
            });
        }

        public Form WaitForWindow(Func<Form, bool> match)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < 30000)
            {
                Form found = On(w => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != w && f.Visible && match(f)));
                if (found != null)
                {
                    return found;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("no such window opened: " + On(w => string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + "/" + f.Visible + "/" + f.Text))));
        }

        /// <summary>
        /// Waits for a message box, answers it with OK and returns its caption.
        /// </summary>
        public string AnswerBox()
        {
            Form box = WaitForWindow(f => f.GetType().Name == "MessageBoxForm");
            string caption = On(w => box.Text);
            Post(w => box.Controls.OfType<Button>().First().PerformClick());
            // Read off the UI thread: OK may end the program and its window with it.
            WaitFor(() => !box.Modal);
            return caption;
        }

        public void WaitUntil(Func<FormUpgrader, bool> done)
        {
            WaitFor(() => On(done));
        }

        private static void WaitFor(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < 30000, "timed out");
                Thread.Sleep(100);
            }
        }

        public bool Ended()
        {
            return ended.WaitOne(30000);
        }

        public void Dispose()
        {
            // A window left open by a failed test holds a loop of its own: each try ends one.
            for (int tries = 0; tries < 5 && !ended.WaitOne(0); tries++)
            {
                Post(w =>
                {
                    Application.OpenForms.Cast<Form>().Where(f => f != w).ToList().ForEach(f => f.Close());
                    Application.Exit();
                });
                ended.WaitOne(3000);
            }
        }

        /// <summary>
        /// A private field of the program's own windows (or of a dialog they open).
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
        }
    }

    /// <summary>
    /// The terminal stand-in of stubs/, serving a fresh folder on 127.0.0.1 for these tests.
    /// </summary>
    public sealed class TerminalStandIn : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "terminal-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;

        public TerminalStandIn()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "stubs", "terminal_sftp.py")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            }
            ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3", "\"" + Path.Combine(folder, "stubs", "terminal_sftp.py") + "\" \"" + Root + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            server = Process.Start(start);
            Assert.True(server.StandardOutput.ReadLine() != null, "the terminal stand-in did not start: is port 22 free?");
        }

        public string Uploaded(string name)
        {
            string path = Path.Combine(Root, "ram0", "swupgrade", name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public void Clear()
        {
            if (Directory.Exists(Path.Combine(Root, "ram0", "swupgrade")))
            {
                Directory.Delete(Path.Combine(Root, "ram0", "swupgrade"), true);
            }
        }

        public void Dispose()
        {
            server.Kill();
            Directory.Delete(Root, true);
        }
    }
}
