/*
 * Adds a dotted data source path to a view and resolves it, segment by segment, against the data
 * context of the page that contains the view. The setter raises a property-changed notification
 * with the old and new values only while notification is enabled.
 */
using System;
using System.Xml.Serialization;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Model.UI.DataContext;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// Base class of View metadata model
    /// </summary>
    public abstract class DataSouceBindingView : BaseView, IDataSourceBinding
    {
        /// <summary>
        /// The full path name of the data source
        /// </summary>
        private string dataSource; // DataSource       

        /// <summary>
        /// The full path name of the data source, e.g. Item.SubItem...SubItem
        /// </summary>
        public string DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                if (NotifyEnabled)
                {
                    string theOldValue = DataSource;
                    dataSource = value;
                    OnPropertyChanged("DataSource", theOldValue, value);
                }
                else
                {
                    dataSource = value;
                }
            }
        }

        /// <summary>
        /// Get IDataItem by full path name
        /// </summary>
        public IDataItem DataSourceObject
        {
            get
            {
                if (string.IsNullOrEmpty(dataSource))
                {
                    return null;
                }
                else
                {
                    // Without an enclosing page there is no data context to search, so the path
                    // cannot be resolved.
                    IPageInfo pageInfo = this.GetParent<IPageInfo>();
                    if (pageInfo == null) 
                    { 
                        return null; 
                    }

                    MetadataList<IDataItem> list = pageInfo.DataContext;
                    string[] names = dataSource.Split('.');
                    IDataItem ret = null;
                    // Example: 'Order.Lines' finds Order in the page's DataContext, then Lines in
                    // Order.Items. ret is reset for each segment, so the result is the item
                    // matched by the last segment, or null when that segment has no match.
                    for (int i = 0; i < names.Length; i++)
                    {
                        ret = null;
                        foreach (IDataItem item in list)
                        {
                            if (item.Name == names[i])
                            {
                                ret = item;
                                list = item.Items;
                                break;
                            }
                        }
                    }

                    return ret;
                }
            }
        }
    }
}
