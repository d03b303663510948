using System.Windows.Forms;

namespace Nagrada3
{
    /// <summary>
    /// Extension methods for Control's
    /// </summary>
    public static class CrossThreadExtensions
    {
        /// <summary>
        /// Performs the 'action' on the control in thread safe manner
        /// </summary>
        /// <param name="target"></param>
        /// <param name="action"></param>
        public static void PerformSafely(this Control target, System.Action action)
        {
            // InvokeRequired is true only off the thread that owns the handle; Invoke blocks until
            // the action has run there.
            if (target.InvokeRequired)
            {
                // The return keeps the action from running a second time on the calling thread.
                target.Invoke(action);
                return;
            }
            // Already on the interface thread, so the action runs directly and synchronously.
            action.Invoke();
        }
        /// <summary>
        /// Performs the 'action' on the control in thread safe manner
        /// </summary>
        /// <param name="target"></param>
        /// <param name="action"></param>
        /// <param name="parameter"></param>
        public static void PerformSafely<T1>(this Control target, System.Action<T1> action, T1 parameter)
        {
            if (target.InvokeRequired)
            {
                // The parameter goes through Invoke's object array, so it is boxed and passed to
                // the delegate late-bound.
                target.Invoke(action, parameter);
                return;
            }
            action.Invoke(parameter);
        }
        /// <summary>
        /// Performs the 'action' on the control in thread safe manner
        /// </summary>
        /// <param name="target"></param>
        /// <param name="action"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public static void PerformSafely<T1, T2>(this Control target, System.Action<T1, T2> action, T1 p1, T2 p2)
        {
            // Same rule as the one-argument form: marshal when off the owning thread, otherwise
            // call directly.
            if (target.InvokeRequired)
            {
                target.Invoke(action, p1, p2);
                return;
            }
            action.Invoke(p1, p2);
        }
    }
}
