/*
 * Abstract base for builders that produce SQL script fragments for one data table. It holds the
 * table metadata, which is checked for null when the builder is constructed, and a large set of
 * SQL keyword and punctuation constants that subclasses concatenate into statements. Each abstract
 * method returns the text of one kind of statement (create table with columns, primary key,
 * foreign keys, indexes, drop table, drop foreign keys). The code generator calls these per table
 * and groups the results by kind.
 */
using VALRELIO.Runtime.Metadata.Model.Table;
using System;

namespace VALRELIO.Runtime.Metadata.CodeGen.Table
{
    public abstract class AbstractGSqlBuiler : IGSqlBuiler
    {


        /// <summary>
        /// This is an instance field and not a const because Environment.NewLine is a runtime
        /// property, not a compile-time constant; its value depends on the platform ("\r\n" on
        /// Windows, "\n" elsewhere).
        /// </summary>
        protected String NEWLINE = System.Environment.NewLine;


        #region SQL reserved key words
        /// <summary>
        /// Keywords and punctuation are held as constants so that subclasses build statements by
        /// concatenation, for example CREATE + SPACE + TABLE + SPACE + name + LEFT_PARENTHESIS.
        /// </summary>
        protected const String EMPTY_STRING = "";
        protected const String DOT = ".";
        protected const String SPACE = " ";
        protected const String COMMA = ",";
        protected const String SINGLE_QUOTE = "'";
        protected const String DOUBLE_QUOTE = "\"";
        protected const String TAB = "\t";
        protected const String LEFT_PARENTHESIS = "(";
        protected const String RIGHT_PARENTHESIS = ")";
        protected const String DROP = "DROP";
        protected const String CREATE = "CREATE";
        protected const String ALTER = "ALTER";
        protected const String ADD = "ADD";
        protected const String DELETE = "DELETE";
        protected const String UPDATE = "UPDATE";
        protected const String CASCADE = "CASCADE";
        protected const String CASCADED = "CASCADED";
        protected const String LOCAL = "LOCAL";
        protected const String OPTION = "OPTION";
        protected const String RESTRICT = "RESTRICT";
        protected const String NULL = "NULL";
        protected const String NOT = "NOT";
        protected const String DEFAULT = "DEFAULT";
        protected const String SET = "SET";
        protected const String TRIGGER = "TRIGGER";
        protected const String TABLE = "TABLE";
        protected const String VIEW = "VIEW";
        protected const String INDEX = "INDEX";
        protected const String PROCEDURE = "PROCEDURE";
        protected const String FUNCTION = "FUNCTION";
        protected const String CONSTRAINT = "CONSTRAINT";
        protected const String UNIQUE = "UNIQUE";
        protected const String CHECK = "CHECK";
        protected const String TYPE = "TYPE";
        protected const String ON = "ON";
        /// <summary>
        /// Multi-word keywords such as this one keep their inner space, so they can be put between
        /// SPACE constants as a single token.
        /// </summary>
        protected const String FOREIGN_KEY = "FOREIGN KEY";
        protected const String REFERENCES = "REFERENCES";
        protected const String PRIMARY_KEY = "PRIMARY KEY";
        protected const String DEFERRABLE = "DEFERRABLE";
        protected const String DEFERRED = "DEFERRED";
        protected const String INITIALLY = "INITIALLY";
        protected const String ALIAS = "ALIAS";
        protected const String AS = "AS";
        protected const String FOR = "FOR";
        protected const String LONG = "LONG";
        protected const String BLOB = "BLOB";
        protected const String DBCLOB = "DBCLOB";
        protected const String CLOB = "CLOB";
        protected const String VARCHAR = "VARCHAR";
        protected const String WITH = "WITH";
        protected const String COMPARISONS = "COMPARISONS";
        protected const String DATALINK = "DATALINK";
        protected const String VARGRAPHIC = "VARGRAPHIC";
        protected const String AFTER = "AFTER";
        protected const String BEFORE = "BEFORE";
        protected const String INSTEAD_OF = "INSTEAD OF";
        protected const String INSERT = "INSERT";
        protected const String NO = "NO";
        protected const String OF = "OF";
        protected const String REFERENCING = "REFERENCING";
        protected const String NEW = "NEW";
        protected const String OLD = "OLD";
        /// <summary>
        /// The NEW/OLD TABLE pair and the other multi-word trigger and function clauses below are
        /// complete phrases, not single words, so callers do not have to join their parts.
        /// </summary>
        protected const String NEW_TABLE = "NEW TABLE";
        protected const String OLD_TABLE = "OLD TABLE";
        protected const String EACH = "EACH";
        protected const String ROW = "ROW";
        protected const String STATEMENT = "STATEMENT";
        protected const String WHEN = "WHEN";
        protected const String LANGUAGE = "LANGUAGE";
        protected const String PARAMETER_STYLE = "PARAMETER STYLE";
        protected const String DETERMINISTIC = "DETERMINISTIC";
        protected const String NOT_DETERMINISTIC = "NOT DETERMINISTIC";
        protected const String DYNAMIC_RESULT_SETS = "DYNAMIC RESULT SETS";
        protected const String RETURNS = "RETURNS";
        protected const String CAST_FROM = "CAST FROM";
        protected const String RETURNS_NULL_ON_NULL_INPUT = "RETURNS NULL ON NULL INPUT";
        protected const String CALLED_ON_NULL_INPUT = "CALLED ON NULL INPUT";
        protected const String TRANSFORM_GROUP = "TRANSFORM GROUP";
        protected const String STATIC_DISPATCH = "STATIC DISPATCH";
        protected const String SCHEMA = "SCHEMA";
        protected const String AUTHORIZATION = "AUTHORIZATION";
        protected const String GLOBAL = "GLOBAL";
        protected const String TEMPORARY = "TEMPORARY";
        protected const String ON_COMMIT = "ON COMMIT";
        protected const String PRESERVE = "PRESERVE";
        protected const String ROWS = "ROWS";

        //typed table/view
        protected const String UNDER = "UNDER";
        /// <summary>
        /// The NOT_ variants are separate constants, so a subclass can choose the whole clause from
        /// one boolean instead of adding NOT itself.
        /// </summary>
        protected const String INSTANTIABLE = "INSTANTIABLE";
        protected const String NOT_INSTANTIABLE = "NOT INSTANTIABLE";
        protected const String FINAL = "FINAL";
        protected const String NOT_FINAL = "NOT FINAL";
        //typed function
        protected const String OVERRIDING = "OVERRIDING";
        /// <summary>
        /// Used together with OVERRIDING and SPECIFIC when building clauses for typed functions.
        /// </summary>
        protected const String STATIC = "STATIC";
        protected const String INSTANCE = "INSTANCE";
        protected const String SPECIFIC = "SPECIFIC";

        protected const String DOMAIN = "DOMAIN";
        protected const String REFERENCES_ARE_CHECKED = "REFERENCES ARE CHECKED";
        protected const String REFERENCES_ARE_NOT_CHECKED = "REFERENCES ARE NOT CHECKED";
        protected const String ASSERTION = "ASSERTION";
        /// <summary>
        /// Sort direction keywords for index column lists.
        /// </summary>
        protected const String ASC = "ASC";
        protected const String DESC = "DESC";
        /// <summary>
        /// Statement terminator, which subclasses append so that the grouped fragments can be run
        /// as separate statements.
        /// </summary>
        protected const String SEMICOLON = ";";
        #endregion

        /// <summary>
        /// with delimiters and suffix
        /// create table [columns with type...]
        /// </summary>
        /// <returns></returns>
        public abstract String CreateColumn();

        /// <summary>
        /// Returns the foreign key constraint statements for the table. The generator emits all of
        /// them after every table and index has been created, so they can refer to any table in the
        /// same run.
        /// </summary>
        public abstract String CreateFK();

        /// <summary>
        /// Returns the index creation statements; these are placed after the table creation
        /// sections in the output.
        /// </summary>
        public abstract String CreateIndex();

        /// <summary>
        /// Returns the statement that creates the table together with its primary key. When the
        /// primary key flag is set, the generator uses this in place of CreateColumn.
        /// </summary>
        public abstract String CreatePK();

        /// <summary>
        /// Returns the drop statement for the table; the generator's section title says that
        /// indexes are dropped with it.
        /// </summary>
        public abstract String DropTable();

        /// <summary>
        /// Returns the statements that drop the table's foreign keys; these are emitted before any
        /// table is dropped.
        /// </summary>
        public abstract String DropFK();

        /// <summary>
        /// The table metadata that all of the builder methods read. The constructor sets it and it
        /// is never null.
        /// </summary>
        protected IDataTableInfo _dataTable;
        public AbstractGSqlBuiler(IDataTableInfo dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            _dataTable = dataTable;
        }


    }


}
