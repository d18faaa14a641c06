// Stand-in for the VALRELIO application server's runtime event arguments (VALRELIO.Runtime.Core).
using System;

namespace VALRELIO.Runtime.Core
{
    public class RuntimeEventArgs : EventArgs
    {
    }
}
