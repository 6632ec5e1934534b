using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ServerZero.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: each step waits until its window is the one
    /// on top (and its condition holds), then acts on it on the window's own thread.
    /// </summary>
    internal sealed class Ui
    {
        private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();

        /// <summary>The texts of the message boxes that the steps answered.</summary>
        public readonly List<string> Messages = new List<string>();

        public Ui When<T>(Action<T> act) where T : Form
        {
            return When<T>(f => true, act);
        }

        public Ui When<T>(Func<T, bool> ready, Action<T> act) where T : Form
        {
            steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T && ready((T)f), f => act((T)f)));
            return this;
        }

        /// <summary>Answers the next message box (Yes, or OK) and keeps its text.</summary>
        public Ui Message(DialogResult answer = DialogResult.OK)
        {
            steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                f.DialogResult = answer;
            }));
            return this;
        }

        /// <summary>
        /// The one window thread of the tests: the program has one, and Mono's WinForms hands
        /// the events of the socket client to the first window thread only.
        /// </summary>
        private static readonly Control Invoker = StartWindowThread();

        private static Control StartWindowThread()
        {
            Control invoker = null;
            Exception error = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                // The test host drops an exception of this thread (legacyUnhandledExceptionPolicy): it is handed to the test instead.
                try
                {
                    invoker = new Control();
                    IntPtr handle = invoker.Handle;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                ready.Set();
                if (error == null) Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!ready.WaitOne(60000)) throw new TimeoutException("El hilo de ventanas no creó su primera ventana en 60 s");
            if (error != null) throw new InvalidOperationException("El hilo de ventanas no arrancó: " + error.GetBaseException().Message, error);
            return invoker;
        }

        /// <summary>Runs open (which shows a window modally) on the window thread until it returns; fails when a step was not reached.</summary>
        public void Run(Action open, int milliseconds = 60000)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            Action closeAll = () => { foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList()) f.Close(); };
            Invoker.BeginInvoke((Action)(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (top == null || steps.Count == 0 || !steps.Peek().Key(top)) return;
                    Action<Form> act = steps.Dequeue().Value;
                    top.BeginInvoke((Action)(() =>
                    {
                        try { act(top); }
                        catch (Exception ex) { error = error ?? ex; closeAll(); }
                    }));
                };
                timer.Start();
                try { open(); }
                catch (Exception ex) { error = error ?? ex; }
                timer.Dispose();
                done.Set();
            }));
            if (!done.WaitOne(milliseconds))
            {
                string state = steps.Count + " pasos sin llegar; ventanas: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.Name + (f.Visible ? "" : "(oculta)"))) + "; mensajes: " + string.Join(" | ", Messages);
                Invoker.BeginInvoke(closeAll);
                done.WaitOne(10000);
                throw new TimeoutException(state);
            }
            if (error != null) throw new Exception(error.Message + " | " + string.Join(" | ", Messages), error);
            Assert.True(steps.Count == 0, steps.Count + " pasos sin llegar; mensajes: " + string.Join(" | ", Messages));
        }

        /// <summary>A control or other field of a window, by its name in the window's code.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Clicks a ribbon button or a button of a window.</summary>
        public static void Click(object owner, string name)
        {
            object item = Field<object>(owner, name);
            item.GetType().GetMethod("PerformClick", Type.EmptyTypes).Invoke(item, null);
        }
    }
}
