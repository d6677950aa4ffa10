using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace TeklaForm.Tests
{
    /// <summary>
    /// Runs the forms on one STA thread shared by all tests, the way the program runs them, and
    /// answers the dialogs that open while a handler runs (message boxes, the table dialog, the
    /// folder picker) through a WinForms timer, which keeps ticking inside their modal loops.
    /// </summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action action in Work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            Run(() => { result = func(); });
            return result;
        }

        public static void Run(Action action)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            Work.Add(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
                finally { done.Set(); }
            });
            if (!done.Wait(TimeSpan.FromMinutes(3)))
            {
                throw new TimeoutException("The UI thread did not finish");
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Runs action on the UI thread; each dialog that opens meanwhile is handed once to answer.
        /// Returns the texts of the message boxes that were shown (and closed).
        /// </summary>
        public static List<string> RunAnswering(Action action, Action<Form> answer = null)
        {
            List<string> messages = new List<string>();
            Run(() =>
            {
                HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!form.Visible || !form.Modal || !seen.Add(form))
                        {
                            continue;
                        }
                        string text = MessageText(form);
                        if (text != null)
                        {
                            messages.Add(text);
                            form.DialogResult = DialogResult.OK;
                            form.Close();
                        }
                        else if (answer != null)
                        {
                            answer(form);
                        }
                    }
                };
                timer.Start();
                try { action(); }
                finally { timer.Stop(); timer.Dispose(); }
            });
            return messages;
        }

        /// <summary>The text of a message box, null for any other form.</summary>
        public static string MessageText(Form form)
        {
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? null : (string)field.GetValue(form);
        }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length);
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Clicks a form's control the way a user does, through its Click handler.</summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }
    }
}
