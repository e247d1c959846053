using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Runs WinForms code on the UI thread and drives the windows it opens, step by step, from a
    /// timer on that thread: each step is retried until it returns true.
    /// </summary>
    static class Ui
    {
        // One UI thread for the whole run: Mono's WindowsFormsSynchronizationContext posts to the
        // thread that first used it, so a BackgroundWorker reports only while that thread lives.
        private static readonly Control marshal = StartUiThread();

        private static Control StartUiThread()
        {
            Control control = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            return control;
        }

        /// <summary>Shows a window modally on the UI thread and runs the steps against it.</summary>
        public static void Run(Action show, params Func<bool>[] steps)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            marshal.BeginInvoke((Action)(() =>
            {
                Queue<Func<bool>> queue = new Queue<Func<bool>>(steps);
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                DateTime deadline = DateTime.Now.AddSeconds(30);
                bool busy = false;
                timer.Tick += (s, e) =>
                {
                    if (busy) return;
                    busy = true;
                    try
                    {
                        while (queue.Count > 0 && queue.Peek()())
                        {
                            queue.Dequeue();
                        }
                        if (queue.Count > 0 && DateTime.Now > deadline)
                        {
                            throw new TimeoutException("step " + (steps.Length - queue.Count) + " never came true");
                        }
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                        queue.Clear();
                        foreach (Form form in Enumerable.Reverse(Forms<Form>()))
                        {
                            form.Close();
                        }
                    }
                    busy = false;
                };
                timer.Start();
                try
                {
                    show();
                }
                catch (Exception ex)
                {
                    error = error ?? ex;
                }
                timer.Dispose();
                if (error == null && queue.Count > 0)
                {
                    error = new Exception("the window closed before step " + (steps.Length - queue.Count));
                }
                done.Set();
            }));
            Assert.True(done.WaitOne(60000), "the window did not close");
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        public static List<T> Forms<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Where(f => f.Visible).ToList();
        }

        /// <summary>The one message box open, or null.</summary>
        public static Form MessageBox()
        {
            return Forms<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm keeps it in a field).</summary>
        public static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        /// <summary>Clicks a button from the message loop, so that a dialog it opens does not block the steps.</summary>
        public static bool Click(Form form, string button)
        {
            form.BeginInvoke((Action)Get<Button>(form, button).PerformClick);
            return true;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }
    }
}
