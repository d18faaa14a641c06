/*
 * Holds font settings (a colour string, size, weight and decoration) with change notification,
 * outside the metadata object tree, and summarises them for display. A new instance starts at
 * DefaultFontSize, normal weight and no decoration, which is the state IsNoSetting reports as
 * unset as long as Color stays empty. Description builds its text from those same fields.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("fontInfo")]
    public class FontInfo : ValueChangeNotifier
    {
        /// <summary>
        /// This is also the reference size for IsNoSetting, so changing it changes which fonts
        /// count as unset.
        /// </summary>
        public const int DefaultFontSize = 12;
        private String color;
        private int size;
        private FontWeight weight;
        private FontDecoration decoration;

        public FontInfo()
        {
            size = DefaultFontSize;
            weight = FontWeight.normal;
            decoration = FontDecoration.none;
        }

        public string Color
        {
            get
            {
                return color;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.color;
                    this.color = value;
                    OnPropertyChanged("Color", oldValue,
                        this.color);
                }
                else
                {
                    this.color = value;
                }
            }
        }
         
        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.size;
                    this.size = value;
                    OnPropertyChanged("Size", oldValue,
                        this.size);
                }
                else
                {
                    this.size = value;
                }
            }
        }

        public FontWeight Weight
        {
            get
            {
                return weight;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.weight;
                    this.weight = value;
                    OnPropertyChanged("Weight", oldValue,
                        this.weight);
                }
                else
                {
                    this.weight = value;
                }
            }
        }
         
        public FontDecoration Decoration
        {
            get
            {
                return decoration;
            }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = this.decoration;
                    this.decoration = value;
                    OnPropertyChanged("Decoration", oldValue,
                        this.decoration);
                }
                else
                {
                    this.decoration = value;
                }
            }
        }

        /// <summary>
        /// True only when Color is null or empty and size, weight and decoration are all at their
        /// defaults; setting only Color makes it false.
        /// </summary>
        public bool IsNoSetting
        {
            get
            {
                if (String.IsNullOrEmpty(this.color) && this.size == DefaultFontSize
                    && this.weight == FontWeight.normal && this.decoration == FontDecoration.none)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns a fixed not-set label when IsNoSetting is true; otherwise it joins labelled
        /// parts for size, weight and decoration. Color never appears in the text. Example: with
        /// Size 0 and all other values at their defaults, IsNoSetting is false because 0 differs
        /// from 12, yet no part qualifies, so the result is an empty string.
        /// </summary>
        public string Description
        {
            get
            {
                if (IsNoSetting)
                {
                    return "未设置";
                }
                else
                {
                    String des = "";
                    // A size of zero or less is left out. Weight and decoration appear only when
                    // they differ from normal and none. The size and weight parts end with a
                    // comma; the decoration part does not.
                    if (this.size > 0)
                    {
                        des += "大小:" + this.size.ToString() + "px,";
                    }
                    if (this.weight != FontWeight.normal)
                    {
                        des += "样式:" + this.weight.ToString() + ",";
                    }
                    if (this.decoration != FontDecoration.none)
                    {
                        des += "效果:" + this.decoration.ToString() ;
                    }
                    return des;
                }

            }
        }

    }
}
