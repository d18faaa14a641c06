/*
 * Keyed list of metadata objects, looked up by each item's Name. It builds on NotifierList, so
 * adds, replacements and removals go through its hooks and events. It also exposes untyped access
 * for IMetadataList and a filtered copy into another collection.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model
{
	public class MetadataList<TValue> : NotifierList<string, TValue>, IMetadataList
		where TValue : class, IMetadataObject
	{
		/// <summary>
		/// Copies items in list order, and copies every item when predicate is null.
		/// </summary>
		internal void Fill(ICollection<TValue> collection, MetadataPredicate<TValue> predicate)
		{
			foreach (TValue value in this.Items) {
				if (predicate == null || predicate(value)) {
					collection.Add(value);
				}
			}
		}
		
		/// <summary>
		/// Refuses a rename when an item already uses newKey, returning false with nothing changed.
		/// </summary>
		bool IMetadataList.ChangeItemKey(IMetadataObject item, string newKey)
		{
			if (this.Contains(newKey)) {
				return false;
			}

			this.ChangeItemKey((TValue)item, newKey);

			return true;
		}

		public MetadataList(IOwnerAware owner, string memberName)
			: base(owner, memberName)
		{
		}

		/// <summary>
		/// The key is read from Name, so names must be unique within one list. KeyedCollection
		/// throws ArgumentException when an item with a duplicate key is added.
		/// </summary>
		protected override string GetKeyForItem(TValue item)
		{
			return item.Name;
		}
		public TValue[] ToArray()
		{
			TValue[] array = new TValue[this.Count];
			this.CopyTo(array, 0);
			return array;
		}
		IMetadataObject IMetadataList.this[string key] {
			get {
				return this[key];
			}
		}

		public bool ContainsKey(string key)
		{
			return Contains(key);
		}
	}
}
