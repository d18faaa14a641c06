/*
 * Builds GSQL SELECT texts from query entities through GSqlBuilder and from persistent entities
 * through GSqlCreater. The texts are compared with expected SQL after Flat collapses every run of
 * whitespace to a single space. Metadata comes from the shared TestEngine.Engine, and
 * NewOrderQuery builds query entities in memory, so tests can add properties, filters and joins
 * without changing stored metadata. Multilingual columns expand to one column per culture, here
 * ZH_CN and EN_US, and unknown or unusable properties raise VALRELIOMetadataException.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Model.Query;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// GSQL SELECT texts of query entities (GSqlBuilder) and persistent entities (GSqlCreater), over metadata/Sql.
    /// </summary>
    public class SqlTests
    {
        private static string Flat(string sql)
        {
            // Line breaks and indentation in generated SQL then make no difference to the
            // comparison.
            return Regex.Replace(sql, @"\s+", " ").Trim();
        }

        /// <summary>
        /// A query entity over Test.Sql.Order (alias o), held by the test engine but not stored in it.
        /// </summary>
        private static QueryEntityInfo NewOrderQuery(string name)
        {
            return new QueryEntityInfo { Namespace = "Test.Sql", Name = name, Engine = TestEngine.Engine, EntityName = "Test.Sql.Order", EntityAlias = "o" };
        }

        [Fact]
        public void QueryEntitySelectHasItsColumnsJoinComputedPropertyAndParameter()
        {
            // Reading TestEngine.Engine first makes sure the shared engine is set up before the
            // builder, which receives only a name.
            Assert.NotNull(TestEngine.Engine);

            string gsql = new GSqlBuilder("Test.Sql.OrderQuery").ToGsql();

            // Net is computed from two columns. The filter on it is written against the expression
            // itself and bound as the parameter :minNet.
            Assert.Equal("SELECT (o.F_CODE) AS CODE, (c.F_TITLE_ZH_CN) AS CUSTOMER_TITLE_ZH_CN, (c.F_TITLE_EN_US) AS CUSTOMER_TITLE_EN_US,"
                + " (o.F_AMOUNT - o.F_DISCOUNT) AS NET FROM T_ORDER o LEFT OUTER JOIN T_CUSTOMER c ON o.F_CUSTOMER = c.F_ID"
                + " WHERE (1=1 AND o.F_AMOUNT - o.F_DISCOUNT >= :minNet)", Flat(gsql));
            Assert.Equal(new[] { "minNet" }, TestEngine.Engine.GetObject<IQueryEntityInfo>("Test.Sql.OrderQuery").Parameters);
        }

        [Fact]
        public void PersistentEntitySelectJoinsAlongLinkPropertyAndReadsInheritedColumn()
        {
            Assert.NotNull(TestEngine.Engine);
            // Keys are entity property paths and values are output aliases; a multilingual path
            // gets one aliased column per culture suffix.
            var paths = new Dictionary<string, string> { { "Order.Code", "Code" }, { "Order.Customer.Title", "CustomerTitle" } };

            // Filtering on the link property Customer compares the order's own column
            // T_0.F_CUSTOMER, while the dotted path Order.Customer.ID compares the joined table's
            // key.
            string gsql = new GSqlCreater("Test.Sql.Order", paths, "Customer", ":customer").GSQL();

            Assert.Equal("SELECT T_0.F_CODE as Code, T_1.F_TITLE_ZH_CN as CustomerTitle_ZH_CN, T_1.F_TITLE_EN_US as CustomerTitle_EN_US"
                + " FROM T_ORDER as T_0 LEFT OUTER JOIN T_CUSTOMER as T_1 on T_0.F_CUSTOMER=T_1.F_ID"
                + " WHERE ( 1=1 AND T_0.F_CUSTOMER=:customer)", Flat(gsql));
            Assert.EndsWith("WHERE ( 1=1 AND T_1.F_ID=:customer)", Flat(new GSqlCreater("Test.Sql.Order", paths, "Order.Customer.ID", ":customer").GSQL()));
        }

        [Fact]
        public void PersistentEntityWhereOnAPropertyTheEntityLacksNamesEntityAndProperty()
        {
            Assert.NotNull(TestEngine.Engine);
            var paths = new Dictionary<string, string> { { "Order.Code", "Code" } };

            // Both constructors reject the unknown property Ghost with the same message, naming
            // the entity and the property.
            var error = Assert.Throws<VALRELIOMetadataException>(() => new GSqlCreater("Test.Sql.Order", "Ghost", 5));
            var withPaths = Assert.Throws<VALRELIOMetadataException>(() => new GSqlCreater("Test.Sql.Order", paths, "Ghost", 5));

            Assert.Equal(new VALRELIOMetadataException("000012$CAN_NOT_FIND_PROPERTY", "Test.Sql.Order", "Ghost").Message, error.Message);
            Assert.Equal(error.Message, withPaths.Message);
        }

        [Fact]
        public void PersistentEntityWhereOnANullOrADateValueIsValidGsql()
        {
            Assert.NotNull(TestEngine.Engine);

            // A null value yields IS NULL, and a DateTime yields a {ts'...'} literal with seconds.
            // Without paths, the table alias is the entity name, Order.
            string isNull = new GSqlCreater("Test.Sql.Order", "Code", null).GSQL();
            string onDate = new GSqlCreater("Test.Sql.Order", "Code", new DateTime(2026, 12, 12, 8, 30, 0)).GSQL();

            Assert.EndsWith("AND Order.F_CODE IS NULL)", Flat(isNull));
            Assert.EndsWith("AND Order.F_CODE={ts'2026-12-12 08:30:00'})", Flat(onDate));
        }

        [Fact]
        public void QueryOnAnotherQueryResolvesTheInnerFiltersOnTheInnerQuery()
        {
            Assert.NotNull(TestEngine.Engine);

            string gsql = new GSqlBuilder("Test.Sql.BigOrderQuery").ToGsql();

            // The inner query becomes a subquery aliased q with its own filter inside, and the
            // outer WHERE holds only 1=1.
            Assert.StartsWith("SELECT (q.CODE) AS ORDER_CODE FROM ( SELECT (o.F_CODE) AS CODE,", Flat(gsql));
            Assert.EndsWith("WHERE (1=1 AND o.F_AMOUNT - o.F_DISCOUNT >= :minNet) ) q WHERE (1=1)", Flat(gsql));
        }

        [Fact]
        public void FilterExpressionPlaceholdersFromTenUpAreNotTakenForTheirFirstDigit()
        {
            QueryEntityInfo query = NewOrderQuery("CodeQuery");
            var code = new QueryPropertyInfo { Name = "Code", ColumnName = "CODE", Expression = "#0", IsVisible = true, DataType = new DataType(BasicDataType.String) };
            code.Mappings.Add(new QueryPropertyMapping { Name = "m0", RelatedEntityAlias = "o", PropertyName = "Code" });
            query.Properties.Add(code);
            for (int i = 0; i <= 10; i++)
            {
                query.Filters.Add(new FixedFilterInfo { Name = "f" + i, QueryPropertyName = "Code", Operator = Operator.Equal, CompareValue = "v" + i });
            }
            // #10 must be read as filter 10, not as filter 1 followed by 0, so the result compares
            // v1 and v10.
            query.FilterExpression = "#1 OR #10";

            string gsql = new GSqlBuilder(query).ToGsql();

            Assert.EndsWith("WHERE (1=1 AND o.F_CODE = 'v1' OR o.F_CODE = 'v10')", Flat(gsql));
        }

        [Fact]
        public void JoinConditionsCompareColumnsButRefuseMultilingualProperties()
        {
            QueryEntityInfo query = NewOrderQuery("SameCodeQuery");
            var join = new JoinInfo { Name = "p", JoinAlias = "p", EntityName = "Test.Sql.Customer", JoinType = JoinType.InnerJoin };
            var condition = new JoinConditionInfo { Name = "c0", LeftPropertyName = "Code", RightPropertyName = "Code", Operator = JoinOperator.Equal };
            join.JoinConditions.Add(condition);
            query.Joins.Add(join);

            Assert.Contains("FROM T_ORDER o INNER JOIN T_CUSTOMER p ON o.F_CODE=p.F_CODE WHERE", Flat(new GSqlBuilder(query).ToGsql()));

            // Title is multilingual, so the join condition is refused as soon as the builder is
            // constructed.
            condition.RightPropertyName = "Title";
            var error = Assert.Throws<VALRELIOMetadataException>(() => new GSqlBuilder(query));
            Assert.Contains("Title", error.Message);
        }

        [Fact]
        public void ComputedQueryPropertyCompilesEveryPlaceholderToItsPropertyName()
        {
            var net = (IPropertyExpression)TestEngine.Engine.GetObject<IQueryEntityInfo>("Test.Sql.OrderQuery").Properties["Net"];

            // Each placeholder in the expression is replaced by its mapping's alias and property
            // name.
            Assert.Equal("o.Amount - o.Discount", net.CompilePropertyExpression());
        }
    }
}
