/*
 * A notifier list keyed by value only, built on NotifierList with object as the key type.
 * GetKeyForItem uses a string item as its own key and gives every other item a null key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALRELIO.Runtime.Metadata.Model
{
    public class NoKeyNotifierList<TValue> : NotifierList<object , TValue> 
    {
        public NoKeyNotifierList(IOwnerAware owner, string memberName)
            : base( owner , memberName)
        {
        }

        /// <summary>
        /// Hides the inherited Remove and routes the call through the non-generic IList.Remove, so
        /// callers can pass any object.
        /// </summary>
        public new void Remove( Object item )
        {
            ((System.Collections.IList)this).Remove(item);
        }

        protected override object GetKeyForItem(TValue item)
        {
            if (item is string)
                return item;

            return null;
        } 

        /// <summary>
        /// 获取或设置元素
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TValue this[int index]
        {
            get { return this.Items[index]; }
            set {
                // The setter rejects read-only storage first, then any index outside 0 to Count
                // minus 1, and only then hands the replacement to SetItem.
                if (this.Items.IsReadOnly)
                    throw new NotSupportedException("The list is readonly!");
                if (index < 0 || index >= this.Items.Count)
                    throw new ArgumentOutOfRangeException();
                 
                this.SetItem(index, value);
            }
        }

        /// <summary>
        /// 通过List返回一个数组
        /// </summary>
        /// <returns></returns>
        public TValue[] ToArray()
        {
            // An empty list yields an empty array.
            TValue[] array = new TValue[this.Count];
            this.CopyTo( array , 0 );
            return array;
        }        
    }
}
