namespace Sgml {
    /// <summary>
    /// Represents the behaviour of an SgmlReader when handling 
    /// uppercase and lowercase characters in markup.
    /// </summary>
    public enum CaseFolding {
        /// <summary>Case is significant. XHTML and XML are always case significant.</summary>
        None, 
        /// <summary>Always convert to uppercase.</summary>
        ToUpper, 
        /// <summary>Always convert to lowercase.</summary>
        ToLower
    }

}
