/*
 * Base for a query property whose Expression holds #n placeholders, each pointing at entry n of
 * the owning QueryPropertyInfo's Mappings. Compiling replaces each placeholder with the mapping's
 * entity alias and the referenced property, which is found through the owning query entity by that
 * alias. CompilePropertyExpression inserts the referenced property's own compiled expression.
 * CompileDataFieldExpression inserts its column name and, for multilingual properties, expands the
 * result into one string per culture. Subclasses supply Expression.
 */
using System.Text;
using System;
using System.Text.RegularExpressions;
using System.Linq;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata.Listener;
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.Query
{
    internal abstract class QueryExpressionMapping : ValueChangeNotifier, IQueryExpressionMapping
    {
        private QueryPropertyInfo _native;

        public abstract string Expression { get; set; }

        public QueryPropertyInfo Native
        {
            get { return _native; }
        }

        protected QueryExpressionMapping(QueryPropertyInfo native)
        {
            _native = native;
        }

        public MetadataList<IQueryPropertyMapping> Mappings 
        {
            get { return _native.Mappings; }
        }

        internal void OnDirty()
        {

        }

        public string ColumnName 
        {
            get { return _native.ColumnName; }
        }

        public string CompilePropertyExpression(string cultureKey)
        {
            // Matches # and digits followed by a word boundary or the end. With Expression "#0 *
            // 2", mapping 0 with alias T gives "T.<property expression> * 2"; an index past the
            // end of Mappings throws.
            string value = Regex.Replace(Expression, @"#(?<index>\d+)(\b|$)",
                delegate(Match m)
                {
                    if (!m.Success)
                        return m.Value;

                    int index;
                    if (!int.TryParse(m.Groups["index"].Value, out index))
                        return m.Value;

                    IQueryPropertyMapping mapping = Mappings[index];
                    IPropertyExpression propertyExpression = GetPropertyExpression(mapping);

                    StringBuilder builder = new StringBuilder(100);
                    builder.Append(mapping.RelatedEntityAlias).Append('.')
                           .Append(propertyExpression.CompilePropertyExpression(cultureKey));

                    return builder.ToString();
                });

            return value;
        }

        public string CompilePropertyExpression()
        {
            return CompilePropertyExpression(null);
        }

        public string[] CompileDataFieldExpression()
        {
            return CompileDataFieldExpression(null);
        }

        public string[] CompileDataFieldExpression(string cultureKey)
        {
            bool hasMultilingual = false;

            // The greedy \d+ reads the whole number, so #12 is taken as index 12, never as #1
            // followed by 2.
            string sqlExpression = Regex.Replace(Expression, @"#(?<index>\d+)",
                m =>
                {
                    if (!m.Success)
                        return m.Value;

                    int index = int.Parse(m.Groups["index"].Value);
                    IQueryPropertyMapping mapping = Mappings[index];
                    IPropertyExpression prop = GetPropertyExpression(mapping);
                    StringBuilder builder = new StringBuilder(100);
                    builder.Append(mapping.RelatedEntityAlias).Append('.').Append(prop.ColumnName);

                    var proper = GetPropertyExpression(mapping) as IPropertyInfo;
                    if (proper.IsMultilingual)
                    {
                        // Leaves a {0} slot that string.Format fills with a culture key.
                        // T.F_NAME_{0} with cultures en and fr becomes T.F_NAME_en and
                        // T.F_NAME_fr.
                        builder.Append("_{0}");
                        hasMultilingual = true;
                    }
                    return builder.ToString();
                });
            string[] columnNames = null;

            if (hasMultilingual)
            {

                // A null or unknown culture key expands to every supported culture; a known key
                // yields one column.
                if (cultureKey == null || SystemInfo.Instance.GetCulture(cultureKey) == null)
                {
                    columnNames = SystemInfo.Instance.SupportedCultureKeys.Select(key => string.Format(sqlExpression, key)).ToArray();
                }
                else
                {
                    return new string[] { string.Format(sqlExpression, cultureKey) };
                }
            }
            else
            {

                columnNames = new string[] { sqlExpression };
            }

            return columnNames;
        }

        private IPropertyExpression GetPropertyExpression(IQueryPropertyMapping mapping)
        {
            // The owning property's Entity must be a query entity; the mapping's alias then picks
            // which of its joined entities supplies the property.
            IQueryEntityInfo entity = _native.Entity as IQueryEntityInfo;
            IEntityInfo entityInfo = entity.GetEntityByAlias(mapping.RelatedEntityAlias);
            IPropertyExpression propertyExpression = entityInfo[mapping.PropertyName] as IPropertyExpression;
            return propertyExpression;
        }
    }
}
