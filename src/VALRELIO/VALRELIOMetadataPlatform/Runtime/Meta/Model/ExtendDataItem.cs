/*
 * One key/value entry with an inherited flag, serialized as "entry", that reports its changes
 * through ValueChangeNotifier.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using System.Diagnostics;

namespace VALRELIO.Runtime.Metadata.Model
{
	[XStreamAliasAttribute("entry")]
	[DebuggerDisplay("Key:{Key}, Value:{Value}")]
	public class ExtendDataItem : ValueChangeNotifier, IExtendDataItem
	{
		private string key;
		private string value;
		private bool inherited;

		public ExtendDataItem()
		{
		}

		/// <summary>
		/// Attaches the entry to its owner. The Key setter later asks that owner to re-key the
		/// entry.
		/// </summary>
		public ExtendDataItem(IOwnerAware owner, string memberName)
		{
			this.owner = owner;
			this.memberName = memberName;
		}
		public string Key {
			get {
				return this.key;
			}
			// A rename runs in this order: it returns if the key is unchanged; when notifying, it
			// raises PropertyChanging and stops if a handler cancels. If the owner is an
			// IExtendDataList, the owner must accept the new key or the rename stops. Only then is
			// the key stored and PropertyChanged raised.
			set {
				if (this.key == value) {
					return;
				}

				var oldValue = this.key;

				bool cancel;
				if (NotifyEnabled) {
					OnPropertyChanging("Key", oldValue, value, out cancel);
					if (cancel) {
						return;
					}
				}

				var owner = this.owner as IExtendDataList;
				if (owner != null) {
					if (!owner.ChangeItemKey(this, value)) {
						return;
					}
				}
				this.key = value;

				if (this.NotifyEnabled) {
					OnPropertyChanged("Key", oldValue, value);
				}
			}
		}
		public string Value {
			get {
				return this.value;
			}
			set {
				if (this.NotifyEnabled) {
					var oldValue = this.value;
					this.value = value;
					OnPropertyChanged("Value", oldValue, value);
				} else {
					this.value = value;
				}
			}
		}

		public bool IsInherited {
			get {
				return this.inherited;
			}
			set {
				if (this.NotifyEnabled) {
					bool oldValue = this.inherited;
					this.inherited = value;
					OnPropertyChanged("Inherited", oldValue, value);
				} else {
					this.inherited = value;
				}
			}
		}
	}
}
