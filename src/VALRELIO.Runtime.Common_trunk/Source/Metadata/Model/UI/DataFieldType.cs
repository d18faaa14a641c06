/*
 * Declares field value kinds, from String, Int and Date through Entity, DataDict and Custom.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum DataFieldType
    {
        String,
        Int,
        Float,
        Boolean,
        Date,
        Auto,
        Entity,
        VALRELIOEnum,
        I18n,
        DataDict,
        Custom
    }
}
