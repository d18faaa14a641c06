/*
 * Decides whether a property stands for a collection relationship. Only persistent or query
 * properties qualify, and of those only the ones whose data type reports IsCollection; every other
 * property yields false.
 */
using VALRELIO.Runtime.Metadata.Model.Query;

namespace VALRELIO.Runtime.Metadata.Model.Entity
{
    /// <summary>
    /// 聚集关系时的处理
    /// </summary>
    /// <remarks>这个命名不合适，但是为了不影响其他的类，还是用这个命名方式</remarks>
    public class CollectionInfo
    {
        #region IsCollectionProperty(IPropertyInfo)

        /// <summary>
        /// 是否聚集关系
        /// </summary>
        public static bool IsCollectionProperty(IPropertyInfo PropertyInfo)
        {
            // A property of any other kind is rejected before its DataType is read.
            if (!(PropertyInfo is IPersistentPropertyInfo) && !(PropertyInfo is IQueryPropertyInfo))
            {
                return false;
            }
            if (PropertyInfo.DataType.IsCollection)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
