/*
 * Configuration for a reference lookup page: its name, its size, and its input and output
 * parameter mappings. The two LookupMappings are created in the constructor and exposed without
 * setters, so callers fill the existing collections. Unlike the owned notifier lists in the other
 * model classes, they are built with no owner or key arguments.
 */
using System;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Model.UI.EntityView;
using VALRELIO.Runtime.Metadata.Listener;

namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    [XStreamAlias("bizRefPageConfig")]
    public class BizRefPageConfig:ValueChangeNotifier,IRefPageConfig
    {
        private String refPageName;

        private LookupMappings refPageInputParams;

        private LookupMappings refPageOutputParams;

        /// <summary>
        /// Hight and width default to zero until set, and any Int32 is accepted.
        /// </summary>
        private Int32 hight;
        private Int32 width;

        public BizRefPageConfig()
	    {
            refPageInputParams = new LookupMappings();
            refPageOutputParams = new LookupMappings();
	    }

        public String RefPageName
        {
            get
            {
                return refPageName;
            }
            set
            {
                // RefPageName, Hight and Width all store the value first and raise a changed event
                // only when NotifyEnabled is true. No value is rejected, and the change cannot be
                // cancelled.
                String oldValue = refPageName;
                refPageName = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("RefPageName", oldValue, value);
                }
            }
        }

        public LookupMappings RefPageInputParams
        {
            get
            {
                return refPageInputParams;
            }
        }

        public LookupMappings RefPageOutputParams
        {
            get
            {
                return refPageOutputParams;
            }
        }

        public Int32 Hight
        {
            get
            {
                return hight;
            }
            set
            {
                Int32 oldValue = hight;
                hight = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("Hight", oldValue, value);
                }
            }
        }

        public Int32 Width
        {
            get
            {
                return width;
            }
            set
            {
                Int32 oldValue = width;
                width = value;
                if (NotifyEnabled)
                {
                    OnPropertyChanged("width", oldValue, value);
                }
            }
        }
    }
}
