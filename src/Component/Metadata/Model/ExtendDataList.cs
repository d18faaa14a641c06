/*
 * Keeps extension entries as an ordered, string-keyed list of ExtendDataItem, keyed by each item's
 * Key. Lookups go through Contains and the key indexer, so a missing key yields null, false or a
 * default instead of throwing. SetValue updates an item in place or appends one, then raises a
 * map-change notification. Assign copies another list entry by entry, replacing items that share a
 * key.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 存储扩展属性的字典，属性是有序的。
    /// </summary>
    public class ExtendDataList:NotifierList<string,ExtendDataItem>,IExtendDataList
    {
        public ExtendDataList(IOwnerAware owner, string memberName):base(owner,memberName)
        {

        }

        /// <summary>
        /// Removing a key that is not present does nothing.
        /// </summary>
        public void RemoveByKey(string key)
        {
            if (this.Contains(key))
            {
                var item = this[key];
                Remove(item);
            }
        }

        protected override string GetKeyForItem(ExtendDataItem item)
        {
            return item.Key;
        }

        public string GetValue(string key)
        {
            if (this.Contains(key))
                return this[key].Value;
            return null;
        }

        /// <summary>
        /// Each source item is copied into a new ExtendDataItem after any item with the same key is
        /// removed, so for keys in both lists the source's Value and IsInherited win; keys only in
        /// this list are kept.
        /// </summary>
        public void Assign(ExtendDataList list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                RemoveByKey(item.Key);
                this.Add(new ExtendDataItem()
                {
                    IsInherited = item.IsInherited,
                    Key = item.Key,
                    Value = item.Value
                });
            }
        }

        void IExtendDataList.Assign(IExtendDataList list)
        {
            this.Assign((ExtendDataList)list);
        }

        /// <summary>
        /// Renaming to a key that already exists is refused with false and leaves the item
        /// unchanged; the interface version routes here.
        /// </summary>
        public new bool ChangeItemKey(ExtendDataItem item, string newKey)
        {
            if (this.Contains(newKey))
                return false;
            base.ChangeItemKey(item, newKey);
            return true;
        }

        bool IExtendDataList.ChangeItemKey(IExtendDataItem item, string newKey)
        {
           return this.ChangeItemKey((ExtendDataItem) item, newKey);
        }

        /// <summary>
        /// An existing key has its item's Value changed in place (Replace, with the previous value
        /// as old); otherwise a new item is appended (Add, with old as null). For example,
        /// SetValue("a","1") then SetValue("a","2") notifies Add null→"1", then Replace "1"→"2".
        /// </summary>
        public void SetValue(string key, string value)
        {
            ActionType changeType;
            string oldValue;
            if (this.Contains(key))
            {
                changeType=ActionType.Replace;
                var oldItem = this[key];
                oldValue = oldItem.Value;
                oldItem.Value = value;
            }
            else
            {
                changeType = ActionType.Add;
                oldValue = null;
                var item = new ExtendDataItem()
                {
                    Key = key,
                    Value = value
                };
                base.Add(item);
            }
            if(NotifyEnabled)
            {
                OnMapChanged(changeType, key, oldValue, value);
            }
        }
        /// <summary>
        /// 查询某个key对应的值等于value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool HasExtendData(string key, string value)
        {
            if (this.Contains(key))
            {
                var item = this[key];
                // The comparison ignores case, so "TRUE" matches a stored "true".
                return
                    string.Compare(item.Value, value, true) == 0;
            }
            return false;
        }

        /// <summary>
        /// 查询是否含有某个键
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool HasExtendData(string key)
        {
            return Contains(key);
        }

        /// <summary>
        /// A missing key (null value) or text bool.TryParse rejects, such as "yes", returns
        /// defaultValue; "True" and "false" parse regardless of case.
        /// </summary>
        public bool GetBoolean(string key, bool defaultValue = false)
        {
            var result = GetValue(key);
            bool b;
            if (!bool.TryParse(result, out b)) return defaultValue;
            return b;
        }
    }
}
