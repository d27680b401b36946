using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("Tests.SuiteFramework", "Tests")]

namespace Tests
{
    /// <summary>
    /// Lays out the suite before xunit looks into the tests, whose members name the programs' types.
    /// </summary>
    public class SuiteFramework : XunitTestFramework
    {
        public SuiteFramework(IMessageSink messageSink) : base(messageSink)
        {
            Suite.Init();
        }
    }

    /// <summary>
    /// Lays out a fresh copy of the built install folder and loads the programs from it, as a user
    /// starts them, so each program finds its databases, skins and languages where it looks.
    /// </summary>
    public static class Suite
    {
        public static readonly string Root;
        public static readonly string Install = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Suite).Assembly.Location), "..", "..", "install"));

        /// <summary>A path in the suite's copy of the install folder.</summary>
        public static string In(params string[] parts)
        {
            return Path.Combine(Root, Path.Combine(parts));
        }

        public static string Opened
        {
            get { return Path.Combine(Root, "opened.txt"); }
        }

        /// <summary>Whether xdg-open was handed the page; waits a moment for it.</summary>
        public static bool WasOpened(string page)
        {
            for (int i = 0; i < 50; i++)
            {
                if (File.Exists(Opened) && File.ReadAllText(Opened).Contains(page.Replace('/', Path.DirectorySeparatorChar))) return true;
                System.Threading.Thread.Sleep(100);
            }
            return false;
        }

        public static void Init()
        {
        }

        static Suite()
        {
            Root = Path.Combine(Path.GetTempPath(), "suite-" + Guid.NewGuid().ToString("N"));
            Copy(Install, Root);
            // Help pages open through the desktop's xdg-open; this one notes what it was given.
            Directory.CreateDirectory(Path.Combine(Root, "bin"));
            File.WriteAllText(Path.Combine(Root, "bin", "xdg-open"), "#!/bin/sh\necho \"$1\" >> \"" + Opened + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(Root, "bin", "xdg-open") + "\"").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "bin") + ":" + Environment.GetEnvironmentVariable("PATH"));
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs args)
            {
                string name = new AssemblyName(args.Name).Name;
                foreach (string folder in new[] { "IFDCalc", "GarneBex", "GalsaLio" })
                    foreach (string ext in new[] { ".exe", ".dll" })
                        if (File.Exists(Path.Combine(Root, folder, name + ext)))
                            return Assembly.LoadFrom(Path.Combine(Root, folder, name + ext));
                return null;
            };
            // The converter carries a copy of the calculator; the calculator's own, in IFDCalc,
            // is the one all tests use.
            Assembly.LoadFrom(Path.Combine(Root, "IFDCalc", "NorvaZo.exe"));
        }

        /// <summary>
        /// Shows a program's window, which runs its trial check: once the suite's trial has
        /// started, the check asks "register now?", answered No.
        /// </summary>
        public static void Show(Form form)
        {
            if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR") != null)
                Modal.Run(form.Show, Modal.No);
            else
                form.Show();
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        public static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>A click on a control, through its own Click event.</summary>
        public static void Click(object target, string control)
        {
            Call(Get(target, control), "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Starts a further window of a program: its trial check is answered Yes, a wrong key is
        /// typed into the key dialog, and the dialog's answer is returned.
        /// </summary>
        public static string WrongKeyAnswer(Form program)
        {
            Modal modal = Modal.Run(program.Show, Modal.Yes, form =>
            {
                ((TextBox)Get(form, "txtKey")).Text = "ABCD";
                Click(form, "butOK");
                form.Close();
            }, Modal.OK);
            program.Dispose();
            return modal.Messages[1];
        }

        /// <summary>Runs an action on a thread of its own and passes on what it throws.</summary>
        public static void OnThread(Action action)
        {
            Exception error = null;
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                try { action(); } catch (Exception e) { error = e; }
            });
            thread.Start();
            thread.Join();
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>Ends a program that a test started, once it is running.</summary>
        public static void EndProgram(string exe)
        {
            for (int i = 0; i < 100; i++)
            {
                System.Diagnostics.Process pgrep = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pgrep", "-f " + exe) { UseShellExecute = false, RedirectStandardOutput = true });
                pgrep.WaitForExit();
                if (pgrep.ExitCode == 0) break;
                System.Threading.Thread.Sleep(100);
            }
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pkill", "-f " + exe) { UseShellExecute = false }).WaitForExit();
        }

        /// <summary>
        /// Whether a control, as Mono shows it on the screen, draws anything but its background
        /// inside the area (its caption, say).
        /// </summary>
        public static bool Draws(Control control, System.Drawing.Rectangle area)
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(area.Width, area.Height))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(picture))
                    g.CopyFromScreen(control.PointToScreen(area.Location), System.Drawing.Point.Empty, area.Size);
                for (int x = 0; x < area.Width; x++)
                    for (int y = 0; y < area.Height; y++)
                        if (picture.GetPixel(x, y).ToArgb() != control.BackColor.ToArgb()) return true;
            }
            return false;
        }

        public static void Menu(object target, string item)
        {
            ((MenuItem)Get(target, item)).PerformClick();
        }
    }

    /// <summary>
    /// Runs an action that may open modal windows (message boxes, dialogs) and hands each one, in
    /// the order they open, to the next answer, which must close it. The text of every message
    /// box seen is kept in Messages.
    /// </summary>
    public class Modal
    {
        public readonly List<string> Messages = new List<string>();

        public static Modal Run(Action action, params Action<Form>[] answers)
        {
            Modal modal = new Modal();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(EnumerateForms()))
                {
                    if (!form.Modal || !form.Visible || seen.Contains(form)) continue;
                    seen.Add(form);
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null) modal.Messages.Add((string)text.GetValue(form));
                    if (queue.Count == 0) throw new InvalidOperationException("Unexpected window: " + form.Text + " " + (text == null ? "" : text.GetValue(form)));
                    // The answer runs from a timer of its own: a window it opens in turn keeps this
                    // timer free to find that one.
                    Action<Form> answer = queue.Dequeue();
                    Timer once = new Timer();
                    once.Interval = 1;
                    once.Tick += delegate
                    {
                        once.Stop();
                        answer(form);
                    };
                    once.Start();
                    return;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            if (queue.Count != 0) throw new InvalidOperationException(queue.Count + " expected windows did not open; seen: " + string.Join(" | ", modal.Messages));
            return modal;
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        public static void Answer(Form form, DialogResult result)
        {
            form.DialogResult = result;
        }

        public static readonly Action<Form> No = f => Answer(f, DialogResult.No);
        public static readonly Action<Form> Yes = f => Answer(f, DialogResult.Yes);
        public static readonly Action<Form> OK = f => Answer(f, DialogResult.OK);
    }
}
