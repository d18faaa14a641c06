/*
 * Horizontal alignment of a toolbar: left, center or right.
 */
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{   
    /// <summary>
    /// 排列方式
    /// </summary>
    public enum BizToolbarAlignType
    {
        Left,
        Center,
        Right
    }
}
