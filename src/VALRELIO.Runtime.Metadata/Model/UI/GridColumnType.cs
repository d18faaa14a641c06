/*
 * Kinds of grid column, numbered implicitly from 0 in declaration order, so inserting a member
 * shifts every later value; tagged with XStreamAlias gridColumnType.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("gridColumnType")]
    public enum GridColumnType
    {
        TextColumn,
        I18nColumn,
        DateColumn,
        ColorColumn,
        LookupColumn,
        ReferColumn,
        ExpressionColumn,
        NumberColumn,
        EnumColumn,
        CheckColumn,
        DataDictColumn,
        CommandColumn,
        BooleanColumn,
        MemoColumn,
        IconColumn,
        ProgressColumn
    }
}
