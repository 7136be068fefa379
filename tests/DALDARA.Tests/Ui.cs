using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using Программатор_DALDARA;

namespace DALDARA.Tests
{
    /// <summary>
    /// Helpers for driving the program's own form: waiting while its messages are pumped, and
    /// calling its private event handlers as their controls would.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// The texts of the message boxes the program showed; each is answered with Answer.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        public static DialogResult Answer = DialogResult.OK;

        static Ui()
        {
            Thread thread = new Thread(AnswerMessageBoxes);
            thread.IsBackground = true;
            thread.Start();
        }

        public static Form1 NewForm()
        {
            Form1 form = new Form1();
            form.Show();
            Pump(50);
            return form;
        }

        private static void AnswerMessageBoxes()
        {
            while (true)
            {
                Thread.Sleep(100);
                try
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        lock (Messages)
                            Messages.Add(text == null ? "" : (string)text.GetValue(box));
                        box.Invoke(new Action(() => box.DialogResult = Answer));
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        public static bool WaitFor(Func<bool> condition, int nTimeoutMs = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > nTimeoutMs)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Pump(int nMs)
        {
            WaitFor(() => false, nMs);
        }

        /// <summary>
        /// Calls a handler of Form1 by name with its sender and arguments.
        /// </summary>
        public static void Handler(Form1 form, string strName, object sender = null, EventArgs e = null)
        {
            MethodInfo method = typeof(Form1).GetMethod(strName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method.Invoke(form, new object[] { sender, e ?? EventArgs.Empty });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }
    }
}
