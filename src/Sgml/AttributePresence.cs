namespace Sgml {
    /// <summary>
    /// The AttributePresence enumeration is used to represent the presense 
    /// of an attribute in the document instance.
    /// </summary>
    public enum AttributePresence {
        /// <summary>
        /// First member and value zero, so an AttributePresence that was never assigned reads as
        /// Default.
        /// </summary>
        Default,
        Fixed,
        Required,
        Implied
    }
}
