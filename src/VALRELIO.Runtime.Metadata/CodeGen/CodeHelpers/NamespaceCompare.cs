/*
 * Orders namespace strings so that those beginning with "System" sort before all others, and each
 * group is ordered by string comparison.
 */
using System;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers 
{
    class NamespaceCompare : IComparer<string>
    {
        // Method to compare the namespace of two classes.
        public int Compare(string x, string y)
        {
            // Equal strings compare as 0, which lets a SortedSet built with this comparer drop
            // duplicate namespaces.
            if (x.StartsWith("System") && y.StartsWith("System"))
            {
                return x.CompareTo(y);
            }
            if (x.StartsWith("System") && !y.StartsWith("System"))
            {
                return -1;
            }
            if (!x.StartsWith("System") && y.StartsWith("System"))
            {
                return 1;
            }
            if (!x.StartsWith("System") && !y.StartsWith("System"))
            {
                return x.CompareTo(y);
            }
            return x.CompareTo(y);
        }
    }    
}
