/*
 * Keyed collection that reports its own changes and forwards them up an ownership chain. Each Fire
 * method first passes the event to the owner when the owner is an IValueChangeNotifier, then
 * raises the list's own event, so listeners on an ancestor see changes made deeper in the tree.
 * NotifyEnabled is false while events are paused or when there is no notifying owner; otherwise it
 * mirrors the owner's value. Inserts, replacements and removals call the OnAdded or OnRemoved
 * hooks of IListAware items whether or not notification is on. ListChanged is raised only when it
 * is on.
 */
using System;
using System.Collections.ObjectModel;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model
{
	public abstract class NotifierList<TKey, TValue> : KeyedCollection<TKey, TValue>, IValueChangeNotifier, INotifierList
	{
		/// <summary>
		/// Not serialized. BeginPauseEvent sets this and EndPauseEvent clears it. It is a plain
		/// flag with no nesting count, so one End resumes events after any number of Begins.
		/// </summary>
		[XStreamOmitField]
		private bool pauseEvent;
		public void BeginPauseEvent()
		{
			this.pauseEvent = true;
		}
		public void EndPauseEvent()
		{
			this.pauseEvent = false;
		}
		public NotifierList(IOwnerAware owner, string memberName)
		{
			this.owner = owner;
			this.memberName = memberName;
		}
		public virtual bool NotifyEnabled {
			get {
				if (this.pauseEvent) {
					return false;
				}

				if (this.Owner != null && this.Owner is IValueChangeNotifier) {
					return ((IValueChangeNotifier)this.Owner).NotifyEnabled;
				}
				return false;
			}
		}

		public event PropertyChangingHandler PropertyChanging;

		public virtual void FirePropertyChanging(object sender, PropertyChangingArgs e)
		{
			if (this.Owner != null && this.Owner is IValueChangeNotifier) {
				((IValueChangeNotifier)this.Owner).FirePropertyChanging(sender, e);
			}
			var handler = this.PropertyChanging;
			if (handler != null) {
				handler(sender, e);
			}
		}
		/// <summary>
		/// Lets handlers veto a change: cancel reports the Cancel flag after the owner chain and
		/// the local handlers have all seen the same args.
		/// </summary>
		protected virtual void OnPropertyChanging(string propertyName, object oldValue, object newValue, out bool cancel)
		{
			var args = new PropertyChangingArgs(propertyName, oldValue, newValue);
			this.FirePropertyChanging(this, args);
			cancel = args.Cancel;
		}

		public event PropertyChangedHandler MetadataPropertyChanged;
		public virtual void FirePropertyChanged(object sender, PropertyChangedArgs e)
		{
			if (this.Owner != null && this.Owner is IValueChangeNotifier) {
				((IValueChangeNotifier)this.Owner).FirePropertyChanged(sender, e);
			}
			var handler = this.MetadataPropertyChanged;
			if (handler != null) {
				handler(sender, e);
			}
		}
		protected virtual void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			this.FirePropertyChanged(this, new PropertyChangedArgs(propertyName, oldValue, newValue));
		}

		public event ListChangedEventHandler ListChanged;
		public virtual void FireListChanged(object sender, ListChangedEventArgs e)
		{
			if (this.Owner != null && this.Owner is IValueChangeNotifier) {
				((IValueChangeNotifier)this.Owner).FireListChanged(sender, e);
			}
			var handler = this.ListChanged;
			if (handler != null) {
				handler(sender, e);
			}
		}
		protected virtual void OnListChanged(ActionType actionType, int index, object oldValue, object newValue)
		{
			this.FireListChanged(this, new ListChangedEventArgs(actionType, index, oldValue, newValue));
		}

		public event MapChangedEventHandler MapChanged;
		public virtual void FireMapChanged(object sender, MapChangedEventArgs e)
		{
			if (this.Owner != null && this.Owner is IValueChangeNotifier) {
				((IValueChangeNotifier)this.Owner).FireMapChanged(sender, e);
			}
			var handler = this.MapChanged;
			if (handler != null) {
				handler(sender, e);
			}
		}
		protected virtual void OnMapChanged(ActionType actionType, object key, object oldValue, object newValue)
		{
			this.FireMapChanged(this, new MapChangedEventArgs(actionType, key, oldValue, newValue));
		}

		#region IOwner
		[XStreamOmitField]
		private IOwnerAware owner;
		public IOwnerAware Owner {
			get {
				return this.owner;
			}
			set {
				this.owner = value;
			}
		}
		[XStreamOmitField]
		private string memberName;
		public string MemberName {
			get {
				return this.memberName;
			}
			set {
				this.memberName = value;
			}
		}
		/// <summary>
		/// Starts from the owner's path. When the owner is itself a notifier list, this list is
		/// addressed by its position, as in "&lt;owner path&gt;[2]". Otherwise a "/" and MemberName
		/// are appended, giving a path like ".../parameters".
		/// </summary>
		public string ObjectPath {
			get {
				System.Text.StringBuilder builder = new System.Text.StringBuilder(200);
				var owner = this.owner;
				if (owner != null) {
					builder.Append(owner.ObjectPath);
				}
				var nList = owner as INotifierList;
				if (nList != null) {
					int index = ((System.Collections.IList)nList).IndexOf(this);
					builder.Append("[").Append(index).Append("]");
				} else {
					// Avoids a double slash when the owner's path already ends in "/".
					if (builder[builder.Length - 1] != '/') {
						builder.Append("/");
					}
					builder.Append(this.MemberName);
				}

				return builder.ToString();
			}
		}
		#endregion

		/// <summary>
		/// newKey and item are cast to the list's key and value types, so values of the wrong type
		/// throw InvalidCastException. Returns false, with nothing changed, when the key is already
		/// taken.
		/// </summary>
		public bool ChangeItemKey(object item, object newKey)
		{
			if (this.Contains((TKey)newKey)) {
				return false;
			}
			base.ChangeItemKey((TValue)item, (TKey)newKey);
			return true;
		}

		

		/// <summary>
		/// The hook and the event run after the base insert, so handlers see the item already in
		/// place at index.
		/// </summary>
		protected override void InsertItem(int index, TValue item)
		{
			base.InsertItem(index, item);
			this.OnItemAdded(item);

			if (this.NotifyEnabled) {
				this.OnListChanged(ActionType.Add, index, null, item);
			}
		}
		/// <summary>
		/// Replacing an item with itself does nothing. Contains is checked before the swap so
		/// OnAdded runs only if the new item was not already elsewhere in the list. The displaced
		/// item always gets OnRemoved.
		/// </summary>
		protected override void SetItem(int index, TValue item)
		{
			var oldItem = this[index];
			if (Object.ReferenceEquals(oldItem, item)) {
				return;
			}

			var contains = this.Contains(item);
			base.SetItem(index, item);
			this.OnItemRemoved(oldItem);
			if (!contains) {
				this.OnItemAdded(item);
			}

			if (this.NotifyEnabled) {
				this.OnListChanged(ActionType.Replace, index, oldItem, item);
			}
		}
		private void OnItemAdded(TValue item)
		{
			if (item is IListAware) {
				var valueAware = (IListAware)item;
				valueAware.OnAdded(this);
			}
		}
		private void OnItemRemoved(TValue item)
		{
			if (item is IListAware) {
				var valueAware = (IListAware)item;
				valueAware.OnRemoved(this);
			}
		}
		/// <summary>
		/// Removes from the front one item at a time instead of clearing at once. Each item goes
		/// through RemoveItem, gets its OnRemoved hook and, when notification is on, produces a
		/// Remove event at index 0.
		/// </summary>
		protected override void ClearItems()
		{
			while (this.Count > 0) {
				this.RemoveAt(0);
			}
		}
		/// <summary>
		/// OnRemoved runs before the base removal, while the item is still in the list, and the
		/// Remove event follows it.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			if (this.NotifyEnabled) {
				TValue oldItem = this[index];
				this.OnItemRemoved(oldItem);
				base.RemoveItem(index);
				this.OnListChanged(ActionType.Remove, index, oldItem, null);
			} else {
				this.OnItemRemoved(this[index]);
				base.RemoveItem(index);
			}
		}
	}
}
