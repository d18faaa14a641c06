/*
 * Fetches root objects named Test.Validation.* from the shared TestEngine and runs the validator
 * that ValidationFactory builds for each object's runtime type. Each result is flattened into a
 * "level key: message" line. AssertReports only requires each expected line to appear among the
 * results, so extra reports do not fail a test; ValidMetadataGivesNoResult alone demands an empty
 * list. Messages are compared word for word, so any change to a message template or to the member
 * path format breaks these tests. One test edits a shared primary key and restores it in finally,
 * and the last test checks the resource templates by reflection.
 */
using System.Linq;
using System.Reflection;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Table;
using VALRELIO.Runtime.Metadata.Validation.ValidatorUtils;
using VALRELIO.Runtime.Validation;
using Xunit;

namespace VALRELIO.Runtime.Metadata.Tests
{
    /// <summary>
    /// Validation of the metadata loaded by the started engine (documents under metadata/Validation, namespace
    /// Test.Validation): each rule family reports its broken rules with their message, level and member path.
    /// </summary>
    public class MetadataValidationTests
    {
        private static ValidationResults Validate(string name)
        {
            IRootMetadataObject metadata = TestEngine.Engine.GetObject("Test.Validation." + name);
            // The validator is chosen from metadata.GetType(), the runtime class, not from the
            // IRootMetadataObject interface.
            return ValidationFactory.CreateValidator(metadata.GetType()).Validate(metadata);
        }

        /// <summary>
        /// The results as "level path: message" lines, so that a failure shows what was reported.
        /// </summary>
        private static string[] Lines(ValidationResults results)
        {
            // For example, Error, /properties["Code"]/Name and the message make one line, and the
            // results' order is kept.
            return results.Select(r => r.Level + " " + r.ValidationURI.Key + ": " + r.Message).ToArray();
        }

        private static void AssertReports(string name, params string[] expected)
        {
            string[] lines = Lines(Validate(name));
            // Each expected line only has to be present: other results and their order are
            // ignored.
            foreach (string line in expected)
            {
                Assert.Contains(line, lines);
            }
        }

        [Fact]
        public void ValidMetadataGivesNoResult()
        {
            // These objects must report nothing at any level, warnings included.
            foreach (string name in new[] { "Customer", "SalesOrder", "OrderCustomer", "T_CUSTOMER", "T_ORDER" })
            {
                Assert.Empty(Lines(Validate(name)));
            }
        }

        [Fact]
        public void NamesMustBeIdentifiersAndNoKeywords()
        {
            // The class property draws two separate keyword messages, and the property with an
            // empty name is keyed by an empty string.
            AssertReports("Broken",
                "Error /properties[\"1Bad\"]/Name: 标识【1Bad】不合法：必须以字母或下划线开头，只能包含字母、数字、下划线和$，且长度不能超过255。",
                "Error /properties[\"1Bad\"]/Alias: 别名长度不能超过64",
                "Error /properties[\"class\"]/Name: 【class】是C#关键字，不能用作名称。",
                "Error /properties[\"class\"]/Name: 【class】是NHibernate（HQL）关键字，不能用作名称。",
                "Error /properties[\"\"]/Name: 【Name】不能为空");
        }

        [Fact]
        public void EntityTableMustExist()
        {
            // The key /TableName sits at the entity's root rather than under a property.
            AssertReports("Inherited", "Error /TableName: 实体的数据表【Test.Validation.T_NONE】不存在。");
        }

        [Fact]
        public void EntityKeyMustNameAProperty()
        {
            AssertReports("Broken", "Error /entityKey/PropertyName: 实体主键的属性【Nope】在实体中不存在。");
        }

        [Fact]
        public void PropertiesMustHaveValidDataTypesAndRelations()
        {
            // The missing relation is keyed at the entity's Properties member, not at the Owner
            // property.
            AssertReports("Broken",
                "Error /properties[\"class\"]/Length: 数据类型为String的属性，长度【5000】必须在1到4000之间。",
                "Error /properties[\"Amount\"]/Scale: 小数位数【12】不合法，必须大于等于0且小于属性的长度。",
                "Error /properties[\"Amount\"]/IsUnicode: 多语言属性必须设置为Unicode。",
                "Error /Properties: 关联属性【Owner】所引用的关系不存在。");
            AssertReports("Inherited", "Error /properties[\"Inherited\"]/Name: 属性名称【Inherited】不能与实体名称相同。");
        }

        [Fact]
        public void PropertyColumnsMustBeValidColumnsOfTheTable()
        {
            // An overlong column name draws two separate messages with different texts, and the
            // shared column is reported only as a Warning, on 1Bad.
            AssertReports("Broken",
                "Error /properties[\"class\"]/ColumnName: 【F_ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789】的长度必须在0和30之间",
                "Error /properties[\"class\"]/ColumnName: 名称【F_ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789】过长，长度不能超过30个字符。",
                "Error /properties[\"Lower\"]/ColumnName: 名称【f_lower】必须全部大写。",
                "Error /properties[\"Amount\"]/ColumnName: 列【F_AMOUNT_K】在实体的数据表中不存在。",
                "Error /properties[\"Amount\"]/ColumnName: 属性【Amount】的列名【F_AMOUNT_K】不能以“_K”结尾。",
                "Warning /properties[\"1Bad\"]/ColumnName: 属性【1Bad】与属性【Code】映射到了同一列。",
                "Error /properties[\"Note\"]/ColumnName: 【ColumnName】不能为空");
        }

        [Fact]
        public void RelationsMustNameExistingEntitiesAndLinkProperties()
        {
            // The relation's messages are keyed by its root members.
            AssertReports("BrokenRelation",
                "Error /DestinationEntityName: 实体【Test.Validation.Nobody】不存在。",
                "Error /SourcePropertyName: 关系的源属性【Id】在源实体中不存在或不是关联属性。",
                "Error /RelationType: 一对多关系必须是双向关系。");
        }

        [Fact]
        public void RulesMustNameExistingPropertiesAndEvents()
        {
            // Each message embeds the rule's own description, such as AmountRange(...), so a
            // change to a rule's ToString text also changes these lines.
            AssertReports("Ruled",
                "Error /rules[\"AmountRange\"]/PropertyName: 实体【Test.Validation.Ruled】的规则【AmountRange(数值:大于等于,小于等于)】的属性名称【Missing】不存在。",
                "Error /rules[\"AmountRange\"]/Events: 实体【Test.Validation.Ruled】的规则【AmountRange(数值:大于等于,小于等于)】的触发事件【Test.Validation.Nobody.Saved】的实体【Test.Validation.Nobody】不存在。",
                "Error /rules[\"AmountRange\"]/Events: 实体【Test.Validation.Ruled】的规则【AmountRange(数值:大于等于,小于等于)】的触发事件【NoDot】的格式不正确。",
                "Error /rules[\"UniqueCode\"]/UniquePropertyNames: 唯一性规则【UniqueCode(属性 \"Amount\",\"Code\" 联合唯一)】中的属性【Code】不是实体的持久化属性。",
                "Error /rules[\"Positive\"]/Dependency: 实体【Test.Validation.Ruled】的规则【Positive(表达式约束:Amount > 0)】的依赖属性【Test.Validation.Customer.Nope】中，实体【Test.Validation.Customer】中不存在属性【Nope】。");
        }

        [Fact]
        public void QueryJoinsMappingsFiltersAndSortsMustResolve()
        {
            // The duplicate join alias is keyed at the root, "/", with no member name.
            AssertReports("BrokenQuery",
                "Error /: 连接别名【C】重复。",
                "Error /joins[\"J1\"]/RelationPath: 实体【SalesOrder】中不存在连接到实体【Customer】的关联属性【Buyer】。",
                "Error /properties[\"Code\"]/mappings[\"M1\"]/RelatedEntityAlias: 属性映射的实体别名【X】在查询实体及其连接中不存在。",
                "Error /properties[\"Code\"]/mappings[\"M2\"]/PropertyName: 属性映射的属性【Nope】在对应的实体中不存在。",
                "Error /filters[\"F1\"]/CompareValue: 过滤条件的比较值【abc】对查询属性的数据类型System.Decimal不合法。",
                "Error /filters[\"F2\"]/QueryPropertyName: 属性【Missing】在实体中不存在。",
                "Error /sorts[\"S1\"]/QueryPropertyName: 查询属性【Code】不可排序，不能用在排序条件中。",
                "Error /Properties: 查询实体至少要有一个可见的查询属性。");
        }

        [Fact]
        public void TablesColumnsAndKeysMustBeConsistent()
        {
            // A missing PK_ prefix is an Error, while a missing FK_ prefix is only a Warning.
            AssertReports("T_BROKEN",
                "Error /primaryKey/Name: 主键名称【TV_SHARED_KEY】必须以“PK_”开头。",
                "Warning /foreignKeys[\"BROKEN_CUSTOMER\"]/Name: 外键名称【BROKEN_CUSTOMER】应以“FK_”开头。",
                "Error /primaryKey/columns[\"S2\"]/ColumnName: 列【F_NOPE】在数据表中不存在。",
                "Error /primaryKey/columns[\"S2\"]/OrderNo: 排序列的序号【1】重复。",
                "Error /foreignKeys[\"BROKEN_CUSTOMER\"]/columns[\"M1\"]: 外键列与主表引用列的数据类型或长度不一致。",
                "Error /foreignKeys[\"BROKEN_CUSTOMER\"]/columns[\"M2\"]/RefColumnName: 外键【BROKEN_CUSTOMER】引用的列【F_MISSING】在主表中不存在。",
                "Error /foreignKeys[\"FK_BROKEN_NONE\"]/MasterTableName: 外键的主表【Test.Validation.T_NONE】不存在。",
                "Error /columns[\"F_ID\"]/Length: 数据类型为Number的列，长度（或小数位数）必须在1到24之间。",
                "Error /columns[\"F_NOTE\"]/DbType: 多语言列的数据类型必须是NVarChar，不能是VarChar。");
        }

        [Fact]
        public void TableNamesMustBeUniqueAmongAllTables()
        {
            // A primary-key clash does not hide the foreign-key clash with the same table.
            AssertReports("T_CLASH",
                "Error /DbTableName: 数据库表名【TV_BROKEN】与其他数据表重复。",
                "Error /primaryKey: 主键名称【TV_SHARED_KEY】与其他数据表的主键重复。",
                "Error /foreignKeys[\"FK_TV_SHARED\"]: 外键名称【FK_TV_SHARED】与其他数据表的外键重复。");
        }

        [Fact]
        public void MissingPrimaryKeyNameIsReportedNotThrown()
        {
            // The key belongs to the object held by the shared engine, so the change must be
            // undone in finally for later tests.
            IPrimaryKeyInfo primaryKey = TestEngine.Engine.GetObject<IDataTableInfo>("Test.Validation.T_NONAME").PrimaryKey;
            primaryKey.Name = null;
            try
            {
                // A null name is reported as an empty-name error rather than making the validator
                // throw.
                AssertReports("T_NONAME", "Error /primaryKey/Name: 【Name】不能为空");
            }
            finally
            {
                primaryKey.Name = "PK_TV_NONAME";
            }
        }

        [Fact]
        public void NamedSqlStatementsAndResultMapsMustBeConsistent()
        {
            // One result map can yield several messages, all keyed at its Results member.
            AssertReports("BrokenSql",
                "Error /statements[\"FindAll\"]/ResultMap: 结果映射【Nope】不存在。",
                "Error /statements[\"FindAll\"]/GSql: 语句【FindAll】的GSql中不能包含“#”。",
                "Error /resultMaps[\"Row\"]/ComplexDataType: 结果映射的数据类型不能是集合。",
                "Error /resultMaps[\"Row\"]/Results: 结果【R2】的属性名称和列名都不能为空。",
                "Error /resultMaps[\"Row\"]/Results: 结果映射中属性名称【Code】重复。",
                "Error /resultMaps[\"Empty\"]/Results: 结果映射【Empty】至少要包含一个结果。",
                "Error /resultMaps[\"Empty\"]/complexDataType/FullTypeName: 数据类型【Test.Validation.NoType】不存在。");
        }

        [Fact]
        public void OperationEventsMustNameEventsAndArgumentsOfTheService()
        {
            // An operation event is checked against both the service's events and the referenced
            // event's arguments.
            AssertReports("BrokenService",
                "Error /operations[\"Save\"]/operationEvents[\"E1\"]/ArgumentMapping: 操作事件设置的参数在所引用事件的参数中不存在。",
                "Error /operations[\"Save\"]/operationEvents[\"E2\"]/EventName: 操作事件引用的事件【Deleted】在服务中不存在。");
        }

        [Fact]
        public void BizFormsAndComponentsMustBindExistingObjects()
        {
            // Several activity messages share the key /Activities and differ only in their text.
            AssertReports("BrokenForm",
                "Error /DefaultActivity: 业务表单必须有且只有一个默认业务活动。",
                "Error /Pages: 单据类业务表单【BrokenForm】至少要有一个业务页面。",
                "Error /Activities: 业务活动[Edit]绑定对象[Test.Validation.NoPage]不存在",
                "Error /Activities: 业务活动[View]没有绑定对象");
            // This result carries the level OutRunTime, not Error or Warning.
            AssertReports("BrokenComponent", "OutRunTime /RefMetadataObjects: 引用的元数据对象没有设置对象名称。");
        }

        [Fact]
        public void BiThemesAndDimensionsMustBeComplete()
        {
            // The theme's messages name the theme, the group and the measure in their text as well
            // as in their keys.
            AssertReports("BrokenTheme",
                "Error /groups[\"Sales\"]/DwTable: 【SYS_KEY】是BI的内置名称，不能使用。",
                "Error /groups[\"Sales\"]/measures[\"Amount\"]/DwField: BI主题BrokenTheme的指标组Sales的指标Amount中，被校验的值不能为空。",
                "Error /groups[\"Sales\"]/Dims: BI主题BrokenTheme的指标组Sales的没有设置维度引用。");
            // A level that takes a foreign key and one that must leave it empty are reported under
            // different levelRefs keys.
            AssertReports("BrokenDim",
                "Error /levelInfos[\"City\"]/DwTable: 维度【BrokenDim】中有多个粒度使用了同一个数据表【DW_AREA】。",
                "Error /hieInfos[\"Geo\"]/levelRefs[\"R1\"]/ForeignKey: 维度【BrokenDim】的层次【Geo】中，引用粒度【Region】的外键【F_KEY】不能与该粒度的键字段相同。",
                "Error /hieInfos[\"Geo\"]/levelRefs[\"R2\"]/ForeignKey: 维度【BrokenDim】的层次【Geo】中，引用粒度City的外键必须为空。");
        }

        [Fact]
        public void PageComponentNamesAreUniqueAndParentPagesAbstract()
        {
            // The names in these messages are wrapped in single quotes, and the check expects them
            // that way.
            AssertReports("BrokenPage",
                "Error /views[\"Save\"]: 名称【'Save'】，已被使用。",
                "Error /ParentPageName: 父页面【'Test.Validation.BasePage'】必须是抽象的才可以被子页面【Test.Validation.BrokenPage】继承。");
        }

        [Fact]
        public void EveryMessageKeyHasATemplate()
        {
            // Reads every public static property of ValidatorsResources as a string. Any value
            // still starting with ValidatorsResources.Prefix is counted as a key without template
            // text, and the test expects none.
            string[] missing = typeof(ValidatorsResources).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Select(p => (string)p.GetValue(null, null))
                .Where(text => text.StartsWith(ValidatorsResources.Prefix))
                .ToArray();
            Assert.Empty(missing);
        }
    }
}
