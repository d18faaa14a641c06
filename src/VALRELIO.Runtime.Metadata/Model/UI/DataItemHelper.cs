/*
 * Static helpers over the data item tree, in which IDataItem nodes hold fields and nested items
 * and a field may carry its own DataItem. They refresh an existing item from a newly queried one
 * while keeping custom fields, and flatten nested fields into dotted names. They also resolve
 * dotted paths to items or fields, and find the data item and field a UI component is bound to. A
 * last helper collects the entities descending from a given entity. Dotted paths such as
 * Customer.Address.City are the shared convention throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// IDataItem Helper Class
    /// </summary>
    public class DataItemHelper
    {
        /// <summary>
        /// Data Type To VALRELIO Field Type Mapping Table
        /// </summary>
        internal static IDictionary<BasicDataType, DataFieldType> DataTypeToFieldType =
            new Dictionary<BasicDataType, DataFieldType>()
            {
                { BasicDataType.Boolean, DataFieldType.Boolean },
                { BasicDataType.Char, DataFieldType.String },
                { BasicDataType.DateTime, DataFieldType.Date },
                { BasicDataType.Decimal, DataFieldType.Float },
                { BasicDataType.Double, DataFieldType.Float },
                { BasicDataType.Integer, DataFieldType.Int },
                { BasicDataType.Long, DataFieldType.Int },
                { BasicDataType.Binary, DataFieldType.Auto },
                { BasicDataType.VALRELIOEnum, DataFieldType.VALRELIOEnum },
                { BasicDataType.String, DataFieldType.String },
                { BasicDataType.StringClob, DataFieldType.String },
                { BasicDataType.BinaryBlob, DataFieldType.Auto },
                { BasicDataType.Entity,DataFieldType.Entity },
                { BasicDataType.RuntimeClass, DataFieldType.Auto },
                { BasicDataType.DataDict, DataFieldType.DataDict }
            };

        /// <summary>
        /// Update the data item by the new query result item
        /// Add/delete/copy the fields
        /// </summary>
        /// <param name="currentDataItem">The data item which will be updated</param>
        /// <param name="newDataItem">The new query result item by the filter</param>
        public static void UpdateCurrentDataItem(IDataItem currentDataItem, IDataItem newDataItem)
        {
            // Custom fields and all original fields are captured before Clear, because afterwards
            // only these lists still reference them.
            List<IDataFieldInfo> customFields = currentDataItem.Fields.Where(f => f.IsCustomField).ToList();
            List<IDataFieldInfo> originFields = currentDataItem.Fields.ToList();
            currentDataItem.Fields.Clear();

            // update 'currentDataItem.Fields' by 'newDataItem.Fields'
            foreach (IDataFieldInfo f in newDataItem.Fields)
            {
                IDataFieldInfo newField = f.DeepClone<IDataFieldInfo>();
                // A field already present by name keeps its existing object, so settings made on
                // it survive, and only its DataItem is filled in or updated recursively. A field
                // new to the query result is added as a deep clone, so currentDataItem never
                // shares field objects with newDataItem.
                IDataFieldInfo originField = originFields.FirstOrDefault(field => field.Name == newField.Name);
                if (originField == null)
                {
                    currentDataItem.Fields.Add(newField);
                    continue;
                }

                currentDataItem.Fields.Add(originField);

                // When the new field has no DataItem, the original field's DataItem is left
                // unchanged.
                if (newField.DataItem == null)
                {
                    continue;
                }

                if (originField.DataItem == null)
                {
                    originField.DataItem = newField.DataItem.DeepClone<DataItem>();
                    continue;
                }

                UpdateCurrentDataItem(originField.DataItem, newField.DataItem);
            }

            // Custom fields go back at the end, after the query's fields, in their original order.
            for (int i = 0; i < customFields.Count(); i++)
            {
                currentDataItem.Fields.Add(customFields[i]); // add custom field again
            }

            // update 'currentDataItem.Items' by 'newDataItem.Items'
            Dictionary<string, List<IDataFieldInfo>> subItemsCustomFields = new Dictionary<string, List<IDataFieldInfo>>();
            List<IDataFieldInfo> getCustomFields;
            // Custom fields of current sub-items are saved by item name; Dictionary.Add throws
            // ArgumentException if two current sub-items share a name.
            foreach (IDataItem item in currentDataItem.Items)
            {
                getCustomFields = item.Fields.Where(f => f.IsCustomField).ToList();
                if (getCustomFields.Count > 0)
                {
                    subItemsCustomFields.Add(item.Name, getCustomFields);
                }
            }

            currentDataItem.Items.Clear();
            // Sub-items are rebuilt as deep clones of newDataItem's, and saved custom fields are
            // reattached to the clone with the same name. Custom fields of a sub-item whose name
            // no longer occurs are dropped.
            foreach (IDataItem item in newDataItem.Items)
            {
                currentDataItem.Items.Add(item.DeepClone<IDataItem>());

                if (subItemsCustomFields.ContainsKey(item.Name))
                {
                    List<IDataFieldInfo> getCustomSubFields = subItemsCustomFields[item.Name];
                    for (int i = 0; i < getCustomSubFields.Count(); i++)
                    {
                        currentDataItem.Items[item.Name].Fields.Add(getCustomSubFields[i]); // add custom field again
                    }
                }
            }
        }

        /// <summary>
        /// Returns every entity whose ParentEntity chain reaches entity, at any depth, excluding
        /// entity itself. Example: with C deriving from B and B from A, passing A yields B and C.
        /// The visitor never sets cancel, so all entities are visited.
        /// </summary>
        public static IPersistentEntityInfo[] GetChildEntities(IMetadataEngine engine, IPersistentEntityInfo entity)
        {
            List<IPersistentEntityInfo> result = new List<IPersistentEntityInfo>();
            engine.VisitObjects(delegate(IRootMetadataObject rootObject, ref bool cancel)
            {
                IPersistentEntityInfo child = rootObject as IPersistentEntityInfo;
                if (IsAssignableFrom(entity, child))
                {
                    if (child != entity)
                    {
                        result.Add(child);
                    }
                }
            }, RootObjectType.AllEntities);
            return result.ToArray();
        }

        /// <summary>
        /// Walks entityInfo's ParentEntity chain, comparing by reference; a null or non-persistent
        /// entityInfo yields false.
        /// </summary>
        private static bool IsAssignableFrom(IEntityInfo baseEntity, IEntityInfo entityInfo)
        {
            if (entityInfo is IPersistentEntityInfo)
            {
                for (IPersistentEntityInfo entity = entityInfo as IPersistentEntityInfo;
                     entity != null; entity = entity.ParentEntity)
                {
                    if (entity == baseEntity)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get the data item all sub fields, including the field name.
        /// </summary>
        public static List<IDataFieldInfo> GetDataItemAllSubFields(IDataItem dataItem)
        {
            // Example: a plain field Code stays Code. A field Customer whose DataItem has a field
            // Name and an item Address with a field City becomes Customer.Name and
            // Customer.Address.City, and Customer itself is not listed. Items of dataItem itself
            // are not traversed.
            List<IDataFieldInfo> result = new List<IDataFieldInfo>();
            if (dataItem == null) { return result; }

            // The deep clone is needed because StuffItemsList rewrites field names in place;
            // working on dataItem directly would rename the caller's fields.
            IDataItem target = dataItem.DeepClone<IDataItem>();
            foreach (IDataFieldInfo field in target.Fields)
            {
                if (field.DataItem != null)
                {
                    StuffFieldList(field, result);
                }
                else
                {
                    result.Add(field);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Each field of Field.DataItem, and each field of its direct sub-items, is prefixed with
        /// Field.Name, plus the sub-item name, through StuffItemsList.
        /// </summary>
        static void StuffFieldList(IDataFieldInfo Field, List<IDataFieldInfo> list)
        {
            foreach (IDataFieldInfo field in Field.DataItem.Fields)
            {
                StuffItemsList(Field.Name, field, list);
            }
            foreach (IDataItem item in Field.DataItem.Items)
            {
                if (item.Fields.Count > 0)
                {
                    foreach (IDataFieldInfo field in item.Fields)
                    {
                        StuffItemsList(Field.Name + "." + item.Name, field, list);
                    }
                }
            }
        }

        /// <summary>
        /// Prefixes the name in place, then either adds a leaf field or recurses with the new name
        /// as the prefix. Prefixes therefore build up down the tree, e.g. Customer.Address, then
        /// Customer.Address.Street.
        /// </summary>
        static void StuffItemsList(string parentFieldName, IDataFieldInfo field, List<IDataFieldInfo> list)
        {
            field.Name = parentFieldName + "." + field.Name;
            
            if (field.DataItem == null)
            {
                list.Add(field);
            }
            else
            {
                // if 'field.DataItem' is not null, then, iteratively call 'StuffFieldList'
                StuffFieldList(field, list);
            }
        }

        /// <summary>
        /// Get the IDataItem and IDataFieldInfo by the base field
        /// </summary>
        public static void GetDataItem(IBaseComponent field, out IDataItem dateItem, out IDataFieldInfo dataField)
        {
            // Both outputs start as null and stay so when the component has no enclosing
            // DataSouceBindingView or that view resolves to no data item.
            dateItem = null;
            dataField = null;
            DataSouceBindingView view = field.GetParent<DataSouceBindingView>();
            if (view != null)
            {
                dateItem = GetDataItem(view);
                if (dateItem != null)
                {
                    // A grid column is checked first, so a component implementing both interfaces
                    // is resolved by its column path. For a base field in a query view, Path names
                    // a query filter, which GetFieldByFilterName turns into the field path.
                    if (field is IGridColumnInfo)
                    {
                        dataField = GetFieldByName(dateItem, (field as IGridColumnInfo).Path);
                    }
                    else if (field is IBaseField)
                    {
                        if (view is IQueryViewInfo)
                        {
                            dataField = GetFieldByFilterName(dateItem, (view as IQueryViewInfo).QueryPlan, (field as IBaseField).Path);
                        }
                        else
                        {
                            dataField = GetFieldByName(dateItem, (field as IBaseField).Path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the IDataItem of the specified view.
        /// For query view, the "QueryPlan.DataSourceObject"; For others, the "DataSouceBindingView.DataSourceObject".
        /// </summary>
        public static IDataItem GetDataItem(IBaseView view)
        {
            IDataItem item = null;
            // Query views are tested first and resolve through their QueryPlan; any other view
            // that is not a DataSouceBindingView gives null.
            if (view is IQueryViewInfo)
            {
                return (view as IQueryViewInfo).QueryPlan.DataSourceObject;
            }
            else if (view is DataSouceBindingView)
            {
                return (view as DataSouceBindingView).DataSourceObject;
            }
            return item;
        }

        /// <summary>
        /// Get the mapping dictionary of full name path with the IDataItem
        /// </summary>
        public static Dictionary<string, IDataItem> GetPageDataItems(IPageInfo _pageInfo)
        {
            // Example: an item Order with sub-item Lines yields the keys Order and Order.Lines.
            // Dictionary.Add throws ArgumentException on a repeated path.
            Dictionary<string, IDataItem> dataSource = new Dictionary<string, IDataItem>();
            foreach (IDataItem item in _pageInfo.DataContext)
            {
                dataSource.Add(item.Name, item);
                if (item.Items.Count > 0)
                {
                    LoadSubItem(dataSource, item, item.Name);
                }
            }
            return dataSource;
        }

        static void LoadSubItem(Dictionary<string, IDataItem> _dataSource, IDataItem _dataItem, string _parentItemName)
        {
            foreach (IDataItem item in _dataItem.Items)
            {
                _dataSource.Add(_parentItemName + "." + item.Name, item);
                LoadSubItem(_dataSource, item, _parentItemName + "." + item.Name);
            }
        }

        /// <summary>
        /// Get field by filter name
        /// </summary>
        public static IDataFieldInfo GetFieldByFilterName(IDataItem dataItem, IQueryPlan queryPlan, string filterName)
        {
            string fieldName = "";
            // The first filter whose Name matches wins; an unknown filter name, or a matching
            // filter with an empty Path, gives null.
            foreach (IComponentFilterInfo componentInfo in queryPlan.Filters)
            {
                if (componentInfo.Name == filterName)
                {
                    fieldName = componentInfo.Path;
                    break;
                }
            }
            if (fieldName != "")
            {
                return GetFieldByName(dataItem, fieldName);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get field by field name
        /// </summary>
        public static IDataFieldInfo GetFieldByName(IDataItem dataItem, string fieldName)
        {
            IDataFieldInfo dataFieldInfo = null;

            if (string.IsNullOrEmpty(fieldName) || dataItem == null)
            {
                return dataFieldInfo;
            }

            if (fieldName.IndexOf(".") < 0) // the simple field
            {
                if (dataItem.Fields.Contains(fieldName))
                {
                    dataFieldInfo = dataItem.Fields[fieldName];
                }
            }
            else
            {
                // Example: 'Customer.Address.City' looks up Customer in dataItem.Fields, then
                // Address in Customer's DataItem fields, then City. A missing segment, or a
                // segment without a DataItem before the last one, ends the walk with null.
                string[] names = fieldName.Split('.');
                MetadataList<IDataFieldInfo> fields = dataItem.Fields;

                for (int i = 0; i < names.Length; i++)
                {
                    if (fields == null || !fields.Contains(names[i]))
                    {
                        break;
                    }
                    if (i == names.Length - 1)
                    {
                        dataFieldInfo = fields[names[i]];
                        break;
                    }
                    fields = fields[names[i]].DataItem != null ? fields[names[i]].DataItem.Fields : null;
                }
            }

            return dataFieldInfo;
        }
    }
}
