/*
 * Walks the Owner chain of a metadata object, starting at the object itself, to find the nearest
 * object of a given type that passes an optional filter.
 */
using System;

namespace VALRELIO.Runtime.Metadata.Utils
{
    /// <summary>
    /// 元数据对象的辅助方法
    /// </summary>
    public static class MetadataUtils
    {
        /// <summary>
        /// 从当前对象开始沿所属对象向上查找第一个类型为T的对象（包括当前对象本身）
        /// </summary>
        public static T GetParent<T>(this IOwnerAware obj) where T : class
        {
            // A null filter accepts the first object of type T.
            return GetParent<T>(obj, null);
        }

        /// <summary>
        /// 从当前对象开始沿所属对象向上查找第一个类型为T且满足条件的对象（包括当前对象本身）
        /// </summary>
        public static T GetParent<T>(IOwnerAware obj, Func<T, bool> filter) where T : class
        {
            // The loop stops when Owner is null, so a null starting object returns null at once.
            for (IOwnerAware current = obj; current != null; current = current.Owner)
            {
                T result = current as T;
                // An object of the right type that fails the filter is skipped and the walk
                // continues upward.
                if (result != null && (filter == null || filter(result)))
                {
                    return result;
                }
            }
            return null;
        }
    }
}
