/*
 * Describes a UI action: a handler string, display text, tooltip, icon, shortcut, disabled and
 * hidden flags, an imported flag, and a parameter list. Text has no field of its own; it reads and
 * writes the inherited Alias. Tooltip is a child object created in the constructor and reported to
 * OnOwnerAwareFieldChanged on every replacement. The simple setters raise OnPropertyChanged only
 * while NotifyEnabled is true.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("action")]
    public class ActionInfo : AbstractMetadataObject, IActionInfo
    {
        private String handler;

        private bool isImported;

        private bool disabled;

        private bool hidden;

        private String shortcut;

        private String icon;

        private MultilingualField tooltip;

        /// <summary>
        /// The @ prefix only lets the C# keyword params be used as a field name.
        /// </summary>
        private MetadataList<ParameterInfo> @params;

        /// <summary>
        /// The list is created on first read under the name "Params", so the getter never returns
        /// null; there is no setter, so the instance stays fixed once made.
        /// </summary>
        public MetadataList<ParameterInfo> Params
        {
            get
            {
                if (@params == null)
                {
                    @params = new MetadataList<ParameterInfo>(this, "Params");
                }
                return @params;
            }
        }

        public ActionInfo()
        {
            this.tooltip = new MultilingualField();

            // A tooltip object exists from construction, and OnOwnerAwareFieldChanged is called
            // with null as the old value to report it as newly attached with no predecessor.
            this.OnOwnerAwareFieldChanged(null, tooltip, "Tooltip");
        }

        public string Handler
        {
            get
            {
                return handler;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.Handler;
                    this.handler = value;
                    OnPropertyChanged("Handler", oldValue,
                        this.handler);
                }
                else
                {
                    this.handler = value;
                }
            }
        }

        /// <summary>
        /// Writing Text replaces Alias directly, with no OnOwnerAwareFieldChanged call, unlike
        /// Tooltip and BaseView.Title, which also hold a MultilingualField.
        /// </summary>
        public MultilingualField Text
        {
            get
            {
                return this.Alias;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.Text;
                    this.Alias = value;
                    OnPropertyChanged("Text", oldValue,
                        this.Alias);
                }
                else
                {
                    this.Alias = value;
                }
            }
        }

        public bool Disabled
        {
            get
            {
                return disabled;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.Disabled;
                    this.disabled = value;
                    OnPropertyChanged("Disabled", oldValue,
                        this.disabled);
                }
                else
                {
                    this.disabled = value;
                }
            }
        }

        /// <summary>
        /// Declared with new, so it hides an inherited Hidden member; code holding the object as a
        /// base type reads that other member, not this field.
        /// </summary>
        public new bool Hidden
        {
            get
            {
                return hidden;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.Hidden;
                    this.hidden = value;
                    OnPropertyChanged("Hidden", oldValue,
                        this.hidden);
                }
                else
                {
                    this.hidden = value;
                }
            }
        }

        /// <summary>
        /// IsImported is a stored flag only; nothing in this class reads it.
        /// </summary>
        public bool IsImported
        {
            get
            {
                return isImported;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.IsImported;
                    this.isImported = value;
                    OnPropertyChanged("IsImported", oldValue,
                        this.isImported);
                }
                else
                {
                    this.isImported = value;
                }
            }
        }

        /// <summary>
        /// Shortcut and Icon are stored as given, with no format check here.
        /// </summary>
        public string Shortcut
        {
            get
            {
                return shortcut;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.Shortcut;
                    this.shortcut = value;
                    OnPropertyChanged("Shortcut", oldValue,
                        this.shortcut);
                }
                else
                {
                    this.shortcut = value;
                }
            }
        }

        public string Icon
        {
            get
            {
                return icon;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.Icon;
                    this.icon = value;
                    OnPropertyChanged("Icon", oldValue,
                        this.icon);
                }
                else
                {
                    this.icon = value;
                }
            }
        }

        public MultilingualField Tooltip
        {
            get
            {
                return tooltip;
            }
            set
            {
                // The previous tooltip is kept so that both the owner bookkeeping and the change
                // event receive it. The bookkeeping runs whether or not NotifyEnabled is true, and
                // null is accepted as a value.
                var oldTooltip = tooltip;
                tooltip = value;
                OnOwnerAwareFieldChanged(oldTooltip, value, "Tooltip");
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Tooltip", oldTooltip, value);
                }

            }
        }
    }
}
