namespace Sgml {
    /// <summary>
    /// Represents the type of an SGML literal, which determines how 
    /// the parser should 'parse' the text.
    /// </summary>
    public enum LiteralType {
        /// <summary>
        /// Value zero, so a LiteralType that was never assigned reads as CDATA.
        /// </summary>
        CDATA, // character data which parses entity refs
        SDATA, // system entity data, which does not parse 
        PI     // process instruction
    }
}
