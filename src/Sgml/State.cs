namespace Sgml
{
    /// <summary>
    /// Values run upward from Initial at zero, so a newly created state field starts in Initial.
    /// The two Partial states mean more input must be read before the next state can be chosen.
    /// </summary>
    internal enum State
    {
        /// <summary>No markup has been encountered on the input stream.</summary>
        Initial, 
        /// <summary>A start tag has been encountered.</summary>
        Markup,  
        /// <summary>An end tag has been encountered.</summary>
        EndTag,
        /// <summary>An attribute is in the process of being parsed.</summary>
        Attr, 
        /// <summary>An attribute valus is in the process of being parsed.</summary>
        AttrValue, 
        /// <summary>General text is being parsed.</summary>
        Text, 
        /// <summary>A partial start or end tag has been parsed, but more input 
        /// characters are needed to disambiguate the current parser state.</summary>
        PartialTag, 
        /// <summary>A state for when an element is being automatically closed.</summary>
        AutoClose, 
        /// <summary>Outputting the items on the CData stack.</summary>
        CData, 
        /// <summary>The details of parsing a text entity are not known yet.</summary>
        PartialText, 
        /// <summary>The first element missing its expected start tag.</summary>
        PseudoStartTag, 
        /// <summary>The end of the input stream has been reached.</summary>
        Eof, 
    } 

} // Sgml namespace
