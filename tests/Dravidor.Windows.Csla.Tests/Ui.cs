using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravidor.Windows.Csla.Tests
{
    /// <summary>Drives forms as a user would: pumps messages and answers dialogs when they open.</summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> s_tests = StartUiThread();

        /// <summary>
        /// Mono runs windows on the first thread that used them only, so every form test runs on
        /// one thread, started as the example program starts.
        /// </summary>
        private static BlockingCollection<Action> StartUiThread()
        {
            var tests = new BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                InitialiseHelper.Initialise(typeof(Ui).Assembly, System.Drawing.SystemIcons.Application);
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action test in tests.GetConsumingEnumerable())
                    test();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return tests;
        }

        /// <summary>Runs the test on the UI thread and hands back its failure.</summary>
        public static void Run(Action test)
        {
            ExceptionDispatchInfo failure = null;
            var done = new ManualResetEventSlim();
            s_tests.Add(() =>
            {
                try
                {
                    test();
                }
                catch (Exception ex)
                {
                    failure = ExceptionDispatchInfo.Capture(ex);
                }
                done.Set();
            });
            // A dialog nobody answers would otherwise hold the run for ever.
            if (!done.Wait(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("The test did not finish.");
            if (failure != null)
                failure.Throw();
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
                Thread.Sleep(10);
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
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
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
