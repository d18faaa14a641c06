// Stand-in for the VALRELIO application server's runtime listener contract (VALRELIO.Runtime.Core): the host creates
// each listener and calls OnStart when the runtime starts.
namespace VALRELIO.Runtime.Core
{
    public abstract class AbstractRuntimeListener
    {
        public virtual void OnStart(RuntimeEventArgs e)
        {
        }

        /// <summary>
        /// Whether the host may start this listener in parallel with others.
        /// </summary>
        public virtual bool AllowParallel
        {
            get { return true; }
        }
    }
}
