/*
 * Gives the tests one STA thread that runs a WinForms message loop, and helpers that run code on
 * it and reach private members by reflection. A timer on that thread closes each open modal box,
 * so handlers that call ShowDialog return without a person at the screen. Tests set Answer and
 * OnModal before calling a handler and read what the boxes said through TakeShown. Run marshals
 * work to the thread and rethrows the inner exception, so assertions see the real error type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DE.Velmerix.View.Tests
{
    /// <summary>
    /// Runs the program's forms on one UI thread with a message loop, as Application.Run does, and answers
    /// the modal boxes they show: each one is recorded (caption and texts) and closed with Answer.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Created on the UI thread; its Invoke is how Run reaches that thread.
        /// </summary>
        private static readonly Control invoker;

        /// <summary>
        /// Shared between the timer on the UI thread and test threads, so every access is under a
        /// lock on the list.
        /// </summary>
        public static readonly List<string> Shown = new List<string>();

        public static DialogResult Answer = DialogResult.OK;

        /// <summary>Called with each modal form before it is closed; may fill it in.</summary>
        public static Action<Form> OnModal;

        /// <summary>
        /// The control's handle must exist before Invoke can marshal to it, so the caller waits on
        /// the event until it is created. The timer checks for modal boxes every 50 ms; it keeps
        /// ticking while ShowDialog runs its own message loop on the same thread.
        /// </summary>
        static Ui()
        {
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Control control = null;
            Thread thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
                closer.Tick += (sender, e) => CloseModals();
                closer.Start();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            // Windows Forms and the common file dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            invoker = control;
        }

        private static void CloseModals()
        {
            // Copied to a list first, because closing a form changes OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
            {
                // Every non-public string field of the form is taken as its text, so the record
                // covers messages not shown in the caption.
                IEnumerable<string> texts = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(field => field.FieldType == typeof(string)).Select(field => (string)field.GetValue(form));
                lock (Shown)
                {
                    Shown.Add(form.Text + ": " + string.Join(" ", texts.Where(text => !string.IsNullOrEmpty(text))));
                }
                try
                {
                    OnModal?.Invoke(form);
                }
                catch (Exception exception)
                {
                    // A failing callback is recorded instead of thrown, since an exception here
                    // would stop the message loop.
                    lock (Shown)
                    {
                        Shown.Add("OnModal failed: " + exception);
                    }
                }
                // A result set by OnModal, such as a clicked OK, is kept; only a box still open
                // with no result gets Answer.
                if (form.Visible && form.DialogResult == DialogResult.None)
                {
                    form.DialogResult = Answer;
                }
            }
        }

        public static T Run<T>(Func<T> function)
        {
            try
            {
                // Invoke blocks until the function has run on the UI thread.
                return (T)invoker.Invoke(function);
            }
            catch (TargetInvocationException exception)
            {
                // Rethrows the innermost exception with its own stack trace.
                ExceptionDispatchInfo.Capture(exception.GetBaseException()).Throw();
                throw;
            }
        }

        public static void Run(Action action)
        {
            Run<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>Lets the UI thread work for a while (timers, painting).</summary>
        public static void Wait(int milliseconds)
        {
            Thread.Sleep(milliseconds);
            Run(() => Application.DoEvents());
        }

        /// <summary>
        /// Copies and clears in one locked step, so no message is lost or counted twice.
        /// </summary>
        public static string[] TakeShown()
        {
            lock (Shown)
            {
                string[] shown = Shown.ToArray();
                Shown.Clear();
                return shown;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            // Walks up the base types, because GetField on a derived type does not return its
            // bases' private fields.
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
        }

        public static T Property<T>(object owner, string name)
        {
            return (T)owner.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] arguments)
        {
            try
            {
                // Finds the method by name alone and unwraps the exception it throws, as Run does.
                return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).Invoke(owner, arguments);
            }
            catch (TargetInvocationException exception)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }
    }
}
