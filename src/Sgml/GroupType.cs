namespace Sgml {
    /// <summary>
    /// This enumeration desribes the content model group types
    /// that appear in a dtd element declaration.
    /// </summary>
    /// <seealso cref="ContentModel"/>
    public enum GroupType {
        /// <summary>No group type has been set.</summary>
        None, // not set
        /// <summary>Denotes '&amp;' (All items occur mandatory but in any order).</summary>
        And,        
        /// <summary>Denotes '|' (One item occurs, but not in conjunction with any other in the group).</summary>
        Or,      
        /// <summary>Denotes ',' (All items occur in order specified).</summary>
        Sequence, 
    }
}
