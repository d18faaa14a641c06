namespace Sgml {

    /// <summary>
    /// Represents the Occurrence of an element in context to its containing 
    /// element.
    /// </summary>
    /// <seealso cref="ModelGroup"/>
    public enum Occurrence {
        /// <summary>A single occurrence is required.</summary>
        Required,
        /// <summary>The item is optional and can occur once.</summary>
        Optional, 
        /// <summary>The item is optional and can occur multiple times.</summary>
        ZeroOrMore, 
        /// <summary>The item is mandatory and can occur multiple times.</summary>
        OneOrMore, 
    }
}
