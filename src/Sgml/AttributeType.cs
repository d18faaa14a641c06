/*
 * SGML declared-value keywords for attributes; Default, the zero value, is what an unset field of
 * this type holds.
 */
namespace Sgml {
    public enum AttributeType {
        Default, // no value
        CDATA, 
        ENTITY,
        ENTITIES, 
        ID, 
        IDREF, 
        IDREFS, 
        NAME, 
        NAMES, 
        NMTOKEN, 
        NMTOKENS,
        NUMBER, 
        NUMBERS, 
        NUTOKEN, 
        NUTOKENS, 
        NOTATION,
        ENUMERATION,
    }
}
