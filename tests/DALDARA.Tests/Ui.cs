using System;
using System.Diagnostics;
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
        public static bool WaitFor(Func<bool> condition, int nTimeoutMs = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > nTimeoutMs)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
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
