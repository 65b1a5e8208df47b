// Stand-in for the host program's automation helpers: STAInvoker runs a call on the thread that
// created it, through that thread's message loop; AutomationFlag marks a thread's calls as made
// for an automation client.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace torneTec.Common.Automation
{
    public class STAInvoker
    {
        public delegate T STACallWrapper<T>();

        public delegate void STACallWrapperVoid();

        private readonly Control m_Control = new Control();

        public STAInvoker()
        {
            // Creating the handle binds the control to the creating thread.
            m_Control.CreateControl();
        }

        public bool InvokeRequired
        {
            get { return m_Control.InvokeRequired; }
        }

        /// <summary>Runs the method on the creating thread and hands back its result or exception.</summary>
        public object Call(Delegate method)
        {
            object result = null;
            Exception error = null;
            m_Control.Invoke((MethodInvoker)delegate
            {
                try
                {
                    result = method.DynamicInvoke();
                }
                catch (TargetInvocationException e)
                {
                    error = e.InnerException;
                }
            });
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
            return result;
        }
    }

    public sealed class AutomationFlag : IDisposable
    {
        [ThreadStatic]
        private static bool s_IsSet;

        private readonly bool m_Previous;

        public AutomationFlag(bool isSet)
        {
            m_Previous = s_IsSet;
            s_IsSet = isSet;
        }

        /// <summary>Whether the current thread runs a call for an automation client.</summary>
        public static bool IsSet
        {
            get { return s_IsSet; }
        }

        public void Dispose()
        {
            s_IsSet = m_Previous;
        }
    }
}
