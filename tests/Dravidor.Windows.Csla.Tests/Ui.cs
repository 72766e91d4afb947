using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravidor.Windows.Csla.Tests
{
    /// <summary>Drives forms as a user would: pumps messages and answers dialogs when they open.</summary>
    internal static class Ui
    {
        /// <summary>
        /// Starts as the example program does, and makes awaits in the forms come back on this
        /// thread, as in a Windows Forms program.
        /// </summary>
        public static void Start()
        {
            InitialiseHelper.Initialise(typeof(Ui).Assembly, System.Drawing.SystemIcons.Application);
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        /// <summary>Processes window messages until the condition holds; false when time ran out.</summary>
        public static bool Pump(Func<bool> until, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        public static void Pump(int milliseconds)
        {
            Pump(() => false, milliseconds);
        }

        /// <summary>Runs the action on the first visible form that matches, once it opens.</summary>
        public static void WhenOpen(Func<Form, bool> match, Action<Form> action)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null)
                    return;
                timer.Stop();
                action(form);
            };
            timer.Start();
        }

        public static void WhenOpen<T>(Action<T> action) where T : Form
        {
            WhenOpen(f => f is T, f => action((T)f));
        }

        /// <summary>Answers the next message box.</summary>
        public static void AnswerMessageBox(DialogResult result)
        {
            WhenOpen(f => f.GetType().Name.Contains("MessageBox"), f => f.DialogResult = result);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "cs-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
