/*
 * Describes how one state treats a single referenced component: it names the component by
 * reference and holds separate StateItemType settings for hidden, disabled and read-only, plus an
 * inherited flag. It derives from ValueChangeNotifier, and ReferenceName is the only text that
 * identifies an entry. Each setter reports the old and new values through OnPropertyChanged only
 * while NotifyEnabled is true and otherwise stores the value silently.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 组件权限信息
    /// </summary>
    [XStreamAlias("stateItem")]
    public class StateItemInfo : ValueChangeNotifier, IStateItemInfo
    {
      
        /// <summary>
        /// Plain text reference; nothing in this class checks that a component with this name
        /// exists.
        /// </summary>
        private string referenceName;
        /// <summary>
        /// The three settings are stored separately, each starting at the StateItemType default,
        /// and nothing here checks them against one another.
        /// </summary>
        private StateItemType hidden;
        private StateItemType disabled;
        private StateItemType readOnly;
        /// <summary>
        /// Stored as given; this class never sets it from a parent state or clears it.
        /// </summary>
        private bool isInherited;
        public StateItemInfo()
        {
        }
        public string ReferenceName
        {
            get { return referenceName; }
            set {

                if (NotifyEnabled)
                {
                    // The old value is read through the getter before the field is overwritten, so
                    // the event carries both the previous and the new reference.
                    string oldValue = this.ReferenceName;
                    this.referenceName = value;
                    OnPropertyChanged("ReferenceName", oldValue, value);
                }
                else {
                    
                    this.referenceName = value;
                }
            }
        }
        public StateItemType Hidden
        {
            get { return hidden; }
            set {

                if (NotifyEnabled)
                {
                    StateItemType oldValue = this.Hidden;
                    this.hidden = value;
                    OnPropertyChanged("Hidden", oldValue, value);
                }
                else {

                    this.hidden = value;
                }
            }
        }
        public StateItemType Disabled
        {
            get { return disabled; }
            set {
                if (NotifyEnabled)
                {
                    StateItemType oldValue = this.Disabled;
                    this.disabled = value;
                    OnPropertyChanged("Disabled", oldValue, value);
                }
                else
                {
                    this.disabled = value;
                }
            }
        }
        public StateItemType ReadOnly
        {
            get { return readOnly; }
            set {
                if (NotifyEnabled)
                {
                    StateItemType oldValue = this.ReadOnly;
                    this.readOnly = value;
                    OnPropertyChanged("ReadOnly", oldValue, value);
                }
                else {

                    this.readOnly = value;
                }
            }
        }

        public bool IsInherited
        {
            get { return isInherited; }
            set {

                if (NotifyEnabled)
                {

                    bool oldValue = this.isInherited;
                    this.isInherited = value;
                    this.OnPropertyChanged("IsInherited", oldValue, value);
                }
                else {

                    this.isInherited = value;
                }
            }
        }
    }
}
