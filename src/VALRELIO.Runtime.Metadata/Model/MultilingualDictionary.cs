/*
 * Stores multilingual fields under integer keys in a serializable dictionary wrapper, copies
 * content from another instance through the base Assign, and clones by building an instance with
 * no owner and assigning this one into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Engine.Serialization;


namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 语言字典
    /// </summary>
    [Serializable]
    public class MultilingualDictionary : DictionaryWrapper<int, IMultilingualField>, IMultilingualDictionary
    {
        public MultilingualDictionary()
        {
        }

        /// <summary>
        /// Records the owning object and member name so the instance knows where it sits; the
        /// public constructor leaves both unassigned.
        /// </summary>
        internal MultilingualDictionary(IOwnerAware owner, string memberName)
        {
            this.owner = owner;
            this.MemberName = memberName;
        }

        public void Assign(MultilingualDictionary field)
        {
            base.Assign(field);
        }

        public void Assign(IMultilingualDictionary field)
        {
            base.Assign(field as MultilingualDictionary);
        }

        /// <summary>
        /// Calls made through the interface land here rather than on the public overload, and the
        /// hard cast throws InvalidCastException for any other implementation.
        /// </summary>
        void IMultilingualDictionary.Assign(IMultilingualDictionary field)
        {
            this.Assign((MultilingualDictionary)field);
        }

        IEnumerator<KeyValuePair<int, IMultilingualField>> IEnumerable<KeyValuePair<int, IMultilingualField>>.GetEnumerator()
        {
            return this.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.Values.GetEnumerator();
        }

        protected override object Clone()
        {
            var result = new MultilingualDictionary();
            result.Assign(this);
            return result;
        }
    }
}
