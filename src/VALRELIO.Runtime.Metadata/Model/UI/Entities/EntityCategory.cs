/*
 * Describes a category of form fields within an entity layout: its layout, its FormFieldInfo
 * entries, border and label settings, and an edit mode. The constructor creates a Layout and a
 * LabelStyle and reports each to OnOwnerAwareFieldChanged with null as the old value. Their
 * setters repeat that call on every replacement and raise a property change only while
 * NotifyEnabled is true. The Fields list is not created until first read. The other setters assign
 * and, when notification is enabled, raise OnPropertyChanged with the old and new value.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("entityCategory")]
    public class EntityCategoryInfo : AbstractMetadataObject, IEntityCategoryInfo
    {
        private EntityLayoutInfo layout;
        private MetadataList<FormFieldInfo> fields;
        private bool showBorder;
        private LabelAlign labelAlign;
        private FontInfo labelStyle;
        private bool hideLabels;
        private string labelSeparator;
        /// <summary>
        /// EditMode starts as FieldEditMode.Normal; labelAlign takes the enum's zero value, the
        /// booleans start false and labelSeparator starts null.
        /// </summary>
        private FieldEditMode editMode= FieldEditMode.Normal;
        public EntityCategoryInfo()
        {
            this.layout = new EntityLayoutInfo();
            OnOwnerAwareFieldChanged(null, layout, "Layout");
            this.labelStyle = new FontInfo();
            OnOwnerAwareFieldChanged(null, labelStyle, "LabelStyle");
        }

        public EntityLayoutInfo Layout
        {
            get
            {
                return this.layout;
            }
            // A null assignment is accepted and passed on as the new value to both the hook and
            // the change event.
            set
            {
                EntityLayoutInfo old = this.layout;
                this.layout = value;
                OnOwnerAwareFieldChanged(old, value, "Layout");
                if (this.NotifyEnabled)
                {
                    this.OnPropertyChanged("Layout", old, value);
                }
            }
        }

        /// <summary>
        /// Created on first read with this category as owner under the name "Fields", so the
        /// backing field stays null until then; code should go through this property rather than
        /// the field.
        /// </summary>
        public MetadataList<FormFieldInfo> Fields
        {
            get
            {
                if (this.fields == null)
                {
                    this.fields = new MetadataList<FormFieldInfo>(this, "Fields");
                }
                return this.fields;
            }
        }
        public bool ShowBorder
        {
            get
            {
                return this.showBorder;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    bool oldValue = this.showBorder;
                    this.showBorder = value;
                    this.OnPropertyChanged("ShowBorder", oldValue, value);
                }
                else
                {
                    this.showBorder = value;
                }
            }
        }

        public LabelAlign LabelAlign
        {
            get
            {
                return this.labelAlign;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    LabelAlign oldValue = this.labelAlign;
                    this.labelAlign = value;
                    this.OnPropertyChanged("LabelAlign", oldValue, value);
                }
                else
                {
                    this.labelAlign = value;
                }
            }
        }
        public FontInfo LabelStyle
        {
            get
            {
                return this.labelStyle;
            }
            set
            {
                FontInfo old = this.labelStyle;
                this.labelStyle = value;
                OnOwnerAwareFieldChanged(old, value, "LabelStyle");
                if (NotifyEnabled)
                {
                    this.OnPropertyChanged("LabelStyle", old, value);
                }
            }
        }

        public bool HideLabels
        {
            get
            {
                return this.hideLabels;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    bool oldValue = this.hideLabels;
                    this.hideLabels = value;
                    this.OnPropertyChanged("HideLabels", oldValue, value);
                }
                else
                {
                    this.hideLabels = value;
                }
            }
        }

        public string LabelSeparator
        {
            get
            {
                return this.labelSeparator;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    string oldValue = this.labelSeparator;
                    this.labelSeparator = value;
                    this.OnPropertyChanged("LabelSeparator", oldValue, value);
                }
                else
                {
                    this.labelSeparator = value;
                }
            }
        }

        /// <summary>
        /// Setting EditMode changes only the category's stored value; nothing in this class pushes
        /// it into the FormFieldInfo entries.
        /// </summary>
        public FieldEditMode EditMode
        {
            get
            {
                return this.editMode;
            }
            set
            {
                if (this.NotifyEnabled)
                {
                    FieldEditMode oldValue = this.editMode;
                    this.editMode = value;
                    this.OnPropertyChanged("EditMode", oldValue, value);
                }
                else
                {
                    this.editMode = value;
                }
            }
        }
    }
}
