/*
 * A component that carries a Path string. Path starts as an empty string rather than null, so it
 * can be read without a null check until someone assigns null. The setter raises OnPropertyChanged
 * only while NotifyEnabled is true.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Validation.Validators.Table;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("baseField")]
    public class BaseField : BaseComponent, IBaseField
    {
        private string path = "";
        public string Path
        {
            get
            {
                return path;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.Path;
                    this.path = value;
                    OnPropertyChanged("Path", oldValue,
                        this.path);
                }
                else
                {
                    this.path = value;
                }
            }
        }
    }
}
