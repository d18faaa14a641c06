/*
 * Flags enum; values are powers of two so options combine, for example 1 | 4 = 5.
 */
using System;

namespace VALRELIO.Runtime.Metadata.Model.UI.Rules
{
    [Flags]
    public enum RegexOptions
    {
        None = 0,
        Singleline = 1,
        Multiline = 2,
        IgnoreCase = 4,

    }
}
