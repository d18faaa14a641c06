namespace Sgml {
    /// <summary>
    /// Specifies the default mode of the super-tokenizer.
    /// </summary>
    public enum DeclaredContent
    {
        /// <summary>
        /// Value zero, so a DeclaredContent field that was never assigned reads as Default, not
        /// CDATA.
        /// </summary>
        Default,
        /// <summary>Parse of character data (&amp;, &lt and markup are recogonized) 
        /// and recognize end tag.</summary>
        CDATA,
        /// <summary>Parse of character data (&amp;, &lt and markup are recogonized).</summary>
        RCDATA,
        /// <summary>No character data (or mixed content) allowed.</summary>
        EMPTY,
    }

}
