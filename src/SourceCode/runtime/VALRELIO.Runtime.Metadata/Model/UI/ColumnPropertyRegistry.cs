/*
 * Holds the default property set for each grid column type and copies those defaults into a
 * column's property list. A static dictionary is filled once during type initialization by builder
 * methods. Each builder starts from a common base list and appends entries specific to its type;
 * ExpressionColumn builds on the number column rather than on the base. GetProperties exposes a
 * registered list as it is, while InitProperty turns each registered default into a new
 * ComponentPropertyInfo for the caller.
 */
using System;
using System.Collections.Generic;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public class ColumnPropertyRegistry
    {
        /// <summary>
        /// Each entry calls its builder separately, so no two column types share a list instance,
        /// even when they use the same builder (TextColumn, I18nColumn, ColorColumn, LookupColumn
        /// and CheckColumn all call BuildColumn). The builders read no static fields, so calling
        /// them from this initializer depends on no field order.
        /// </summary>
        private static IDictionary<GridColumnType, IList<ComponentPropertyInfo>> propertyRegisted = new Dictionary<GridColumnType, IList<ComponentPropertyInfo>>() 
        {
                { GridColumnType.TextColumn ,BuildColumn()}, 
                { GridColumnType.I18nColumn,BuildColumn() },
                { GridColumnType.DateColumn,BuildDateColumn() },
                { GridColumnType.ColorColumn,BuildColumn() },
                { GridColumnType.LookupColumn,BuildColumn() },
                { GridColumnType.ReferColumn,BuildReferColumn() },
                { GridColumnType.ExpressionColumn,BuildExpressionColumn() },
                { GridColumnType.NumberColumn,BuildNumberColumn() },
                { GridColumnType.EnumColumn,BuildEnumColumn() },
                { GridColumnType.CheckColumn,BuildColumn() },
                { GridColumnType.DataDictColumn,BuildDataDictColumn() },
                { GridColumnType.CommandColumn,BuildActionColumn()},
                { GridColumnType.BooleanColumn,BuildBooleanColumn() },
                { GridColumnType.MemoColumn ,BuildMemoColumn()},
                { GridColumnType.IconColumn,BuildIconColumn() },
                { GridColumnType.ProgressColumn,ProgressColumnColumn()}
        };

        /// <summary>
        /// Returns the shared dictionary itself, so changes made through it are seen by
        /// GetProperties and InitProperty. The null branch only replaces a missing dictionary with
        /// an empty one.
        /// </summary>
        public static IDictionary<GridColumnType, IList<ComponentPropertyInfo>> PropertyRegisted
        {
            get 
            {
                if (propertyRegisted == null)
                {
                    propertyRegisted = new Dictionary<GridColumnType, IList<ComponentPropertyInfo>>();
                }
                return ColumnPropertyRegistry.propertyRegisted;
            }
        }

        /// <summary>
        /// The three base entries plus three more give six. DecimalPrecision defaults to a decimal
        /// 2, so readers get a decimal, not an int.
        /// </summary>
        private static List<ComponentPropertyInfo> ProgressColumnColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildColumn();
            AddProperty(currentProperties, CompPropertyName.MultiColor, false);
            AddProperty(currentProperties, CompPropertyName.IsPercentage, true);
            AddProperty(currentProperties, CompPropertyName.DecimalPrecision, Decimal.Parse("2"));
            return currentProperties;
        }

        private static List<ComponentPropertyInfo> BuildIconColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildColumn();
            AddProperty(currentProperties, CompPropertyName.DisplayType, "Image");
            AddProperty(currentProperties, CompPropertyName.NodeIcon, null);
            return currentProperties;
        }
        private static List<ComponentPropertyInfo> BuildMemoColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildColumn();
            AddProperty(currentProperties, CompPropertyName.BrowseType, "Text");
            return currentProperties;
        }
        private static List<ComponentPropertyInfo> BuildBooleanColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildColumn();
            AddProperty(currentProperties, CompPropertyName.TrueText, new MultilingualField());
            AddProperty(currentProperties, CompPropertyName.FalseText, new MultilingualField());
            AddProperty(currentProperties, CompPropertyName.UndefinedText, new MultilingualField());
            return currentProperties;
        }
        private static List<ComponentPropertyInfo> BuildEnumColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildColumn();
            return currentProperties;
        }
        private static List<ComponentPropertyInfo> BuildDataDictColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildColumn();
            AddProperty(currentProperties, CompPropertyName.DictID, String.Empty);
            return currentProperties;
        }

        /// <summary>
        /// Starts from BuildNumberColumn, so an expression column holds Locked, ReadOnly,
        /// Hyperlink, SummaryType, SummaryRenderer and then Expression: six entries in that order.
        /// </summary>
        private static List<ComponentPropertyInfo> BuildExpressionColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildNumberColumn();
            AddProperty(currentProperties, CompPropertyName.Expression, String.Empty);
            return currentProperties;
        }
        private static List<ComponentPropertyInfo> BuildReferColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildColumn();
            AddProperty(currentProperties, CompPropertyName.DisplayField, String.Empty);
            return currentProperties;
        }

        private static List<ComponentPropertyInfo> BuildNumberColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildColumn();
            AddProperty(currentProperties, CompPropertyName.SummaryType, SummaryType.None);
            AddProperty(currentProperties, CompPropertyName.SummaryRenderer, new MultilingualField());
            return currentProperties;
        }

        private static List<ComponentPropertyInfo> BuildDateColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildColumn();
            AddProperty(currentProperties, CompPropertyName.DateFormat, String.Empty);
            return currentProperties;
        }
        private static List<ComponentPropertyInfo> BuildActionColumn()
        {
            List<ComponentPropertyInfo> currentProperties = BuildColumn();
            AddProperty(currentProperties, CompPropertyName.Actions, null);
            return currentProperties;
        }
        /// <summary>
        /// Every builder calls this first, directly or through BuildNumberColumn, so these three
        /// entries always lead each list; each call returns a new list.
        /// </summary>
        private static List<ComponentPropertyInfo> BuildColumn()
        {
            List<ComponentPropertyInfo> currentProperties = new List<ComponentPropertyInfo>();
            AddProperty(currentProperties, CompPropertyName.Locked, false);
            AddProperty(currentProperties, CompPropertyName.ReadOnly, false);
            AddProperty(currentProperties, CompPropertyName.Hyperlink, null);
            return currentProperties;
        }

        /// <summary>
        /// Returns the registry's own list, not a copy, so editing it changes the defaults for
        /// later calls; a type absent from the dictionary yields null.
        /// </summary>
        public static IList<ComponentPropertyInfo> GetProperties(GridColumnType componentType)
        {
            if (propertyRegisted.ContainsKey(componentType))
            {
                return propertyRegisted[componentType];
            }
            return null;
        }

        /// <summary>
        /// Appends one new ComponentPropertyInfo per registered default, in registry order, without
        /// looking at what properties already holds; an unregistered type appends nothing. For
        /// example, a DateColumn appends Locked, ReadOnly, Hyperlink and DateFormat.
        /// </summary>
        public static void InitProperty(MetadataList<IComponentPropertyInfo> properties, GridColumnType componentType)
        {
            if (propertyRegisted.ContainsKey(componentType))
            {
                IList<ComponentPropertyInfo> propertyRegist = propertyRegisted[componentType];
                foreach (ComponentPropertyInfo propertyInfo in propertyRegist)
                {
                    ComponentPropertyInfo changeProperty = new ComponentPropertyInfo();
                    changeProperty.Name = propertyInfo.Name;
                    // Value gets whatever Clone returns when the default implements ICloneable,
                    // instead of the registry's own object. Other defaults, such as booleans,
                    // enums and null, are assigned directly.
                    if (propertyInfo.DefaultValue is ICloneable)
                    {
                        changeProperty.Value = ((ICloneable)propertyInfo.DefaultValue).Clone();
                    }
                    else
                    {
                        changeProperty.Value = propertyInfo.DefaultValue;
                    }
                    // DefaultValue keeps the registry's own object, not the clone, so every
                    // initialised column refers to the same default instance.
                    changeProperty.DefaultValue = propertyInfo.DefaultValue;
                    properties.Add(changeProperty);
                }
            }
        }

        /// <summary>
        /// Records only the name and the default; Value is left unset here and is filled per column
        /// by InitProperty.
        /// </summary>
        private static void AddProperty(List<ComponentPropertyInfo> currentProperties, String propertyName, Object defaultValue)
        {
            ComponentPropertyInfo pProperty = new ComponentPropertyInfo();
            pProperty.Name = propertyName;
            pProperty.DefaultValue = defaultValue;
            currentProperties.Add(pProperty);
        }


    }
}
