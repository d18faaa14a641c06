/*
 * Builds the text of a SELECT statement from string fragments through chained calls. SELECT, FROM,
 * the JOIN variants, WHERE, GROUP_BY, HAVING and ORDER_BY each append to a list in one
 * SelectSQLSegements instance. SQL then renders those lists in a fixed clause order, whatever
 * order the calls came in. AND and OR insert connector markers into the list that WHERE or HAVING
 * last touched. An optional SqlSupplement wraps each clause with extra text before and after it,
 * and RESET or BEGIN discards everything gathered so far.
 */
namespace VALRELIO.Runtime.Metadata.Model.Query
{
    using System.Text;
    using VALRELIO.Runtime.Common.Logging;

    using System.Collections.Generic;
using System;
    using System.Linq;

    /// <summary>
    /// select sql builder
    /// </summary>
    public class SelectBuilder
    {

        /// <summary>
        /// The connectors begin with ")" and end with "(" because WHERE and HAVING parts sit inside
        /// one pair of parentheses. A marker closes the group before it and opens the next, so a=1,
        /// then the OR marker, then b=2 renders as (a=1) OR (b=2).
        /// </summary>
        private const string _AND_ = ") \nAND (";
        private const string _OR_ = ") \nOR (";

        /// <summary>
        /// Select segement list of sql segements.
        /// </summary>
        public class SelectSQLSegements
        {
            public bool Distinct;
            public List<string> From = new List<string>();
            public List<string> GroupBy = new List<string>();
            public List<string> Having = new List<string>();
            /// <summary>
            /// After a WHERE or HAVING call this points at Where or Having, so AND and OR add their
            /// marker to that list. It starts as a separate empty list, and SQL never renders it.
            /// </summary>
            public List<string> LastList = new List<string>();
            public List<string> OrderBy = new List<string>();
            public List<string> Select = new List<string>();
            public List<string> Where = new List<string>();
            /// <summary>
            /// join clause
            /// </summary>
            public List<Join> Join = new List<Join>();
        }

        public class PartialSql
        {
            private StringBuilder _strAppend = new StringBuilder();
            private StringBuilder _strPreAppend = new StringBuilder();
            private StringBuilder _prefixCol = new StringBuilder();
            private StringBuilder _sufixCol = new StringBuilder();

            public StringBuilder SelectPrefixCol
            {
                get { return _prefixCol; }
                set { _prefixCol = value; }
            }

            public StringBuilder SelectSufixCol
            {
                get { return _sufixCol; }
                set { _sufixCol = value; }
            }



            public StringBuilder StrPrefix
            {
                get { return _strPreAppend; }
                set { _strPreAppend = value; }
            }

            public StringBuilder StrSufix
            {
                get { return _strAppend; }
                set { _strAppend = value; }
            }

        }

        /// <summary>
        /// Supplement.
        /// </summary>
        public class SqlSupplement
        {
            /// <summary>
            /// There is one PartialSql per clause. Every entry starts with empty builders, so a
            /// default supplement adds only spaces around each clause.
            /// </summary>
            public PartialSql From = new PartialSql();
            public PartialSql GroupBy = new PartialSql();
            public PartialSql Having = new PartialSql();
            public PartialSql Join = new PartialSql();
            public PartialSql OrderBy = new PartialSql();
            public PartialSql Select = new PartialSql();
            public PartialSql Where = new PartialSql();
        }

        private static readonly IGTPLog logger = VALRELIOLogManager.GetLogger<SelectBuilder>();

        private SelectSQLSegements localSQL = new SelectSQLSegements();

        public SelectSQLSegements LocalSql
        {
            get { return localSQL; }
        }
        public SelectBuilder BEGIN()
        {
            return RESET();
        }

        public SelectBuilder RESET()
        {
            // Replaces the whole segment set, so the fragments, the Distinct flag and the LastList
            // target all start over.
            localSQL = new SelectSQLSegements();
            return this;
        }

        public SelectBuilder SELECT(string columns)
        {
            GetSelectSQL().Select.Add(columns);
            return this;
        }

        public SelectBuilder SELECT_DISTINCT(string columns)
        {
            // Distinct is a single flag for the whole statement. Once any SELECT_DISTINCT call
            // sets it, later plain SELECT calls also render under SELECT DISTINCT until RESET.
            GetSelectSQL().Distinct = true;
            return SELECT(columns);
        }

        public SelectBuilder FROM(string table)
        {
            GetSelectSQL().From.Add(table);
            return this;
        }

        public SelectBuilder JOIN(string join)
        {
            GetSelectSQL().Join.Add(new Join { joinType = " JOIN ", joinText = join });
            return this;
        }

        public SelectBuilder INNER_JOIN(string join)
        {
            GetSelectSQL().Join.Add(new Join { joinType = " INNER JOIN ", joinText = join });
            return this;
        }

        public SelectBuilder LEFT_OUTER_JOIN(string join)
        {
            GetSelectSQL().Join.Add(new Join { joinType = " LEFT OUTER JOIN ", joinText = join });
            return this;
        }

        public SelectBuilder RIGHT_OUTER_JOIN(string join)
        {
            GetSelectSQL().Join.Add(new Join { joinType = " RIGHT OUTER JOIN ", joinText = join });
            return this;
        }

        public SelectBuilder OUTER_JOIN(string join)
        {
            GetSelectSQL().Join.Add(new Join { joinType = " OUTER JOIN ", joinText = join });
            return this;
        }

        public SelectBuilder WHERE(string conditions)
        {
            GetSelectSQL().Where.Add(conditions);
            // Makes later AND or OR calls append to the Where list.
            GetSelectSQL().LastList = GetSelectSQL().Where;
            return this;
        }

        /// <summary>
        /// The previous condition is connected to the next condition using an "OR".
        /// </summary>
        /// <returns></returns>
        public SelectBuilder OR()
        {
            // Adds a marker, not a condition. SelectClause detects it and leaves out the default
            // conjunction on either side of it.
            GetSelectSQL().LastList.Add(_OR_);
            return this;
        }

        /// <summary>
        /// Connects the current condition to the next condition using an "AND".
        /// </summary>
        /// <returns></returns>
        public SelectBuilder AND()
        {
            GetSelectSQL().LastList.Add(_AND_);
            return this;
        }

        public SelectBuilder GROUP_BY(string columns)
        {
            GetSelectSQL().GroupBy.Add(columns);
            return this;
        }

        public SelectBuilder HAVING(string conditions)
        {
            GetSelectSQL().Having.Add(conditions);
            GetSelectSQL().LastList = GetSelectSQL().Having;
            return this;
        }

        public SelectBuilder ORDER_BY(string columns)
        {
            GetSelectSQL().OrderBy.Add(columns);
            return this;
        }

        public string SQL(bool disOrder = false, SqlSupplement supplement = null)
        {
            if (supplement == null)
                supplement = new SqlSupplement();
            var sb = new StringBuilder();
            // Insert at index 0 of an empty builder acts as an append. The buffer is never empty
            // afterwards, so SelectClause puts a line break before every clause it writes, SELECT
            // included.
            sb.Insert(0, supplement.Select.StrPrefix + " ");
            if (GetSelectSQL().Distinct)
                SelectClause(sb, "SELECT DISTINCT" + supplement.Select.SelectPrefixCol, GetSelectSQL().Select, "", "", ",\r\t ");
            else
                SelectClause(sb, "SELECT" + supplement.Select.SelectPrefixCol, GetSelectSQL().Select, "", "", ",\r\t ");
            sb.Append(supplement.Select.StrSufix + " ");
            sb.Append(supplement.From.StrPrefix + " ");
            SelectClause(sb, "FROM", GetSelectSQL().From, "", "", ", ");
            sb.Append(supplement.From.StrSufix + " ");

            sb.Append(supplement.Join.StrPrefix + " ");
            // Each join is rendered as its own clause with a one-item list, so the conjunction
            // argument is never used. Joins appear in the order they were added.
            foreach (Join join in GetSelectSQL().Join)
                SelectClause(sb, join.joinType, new List<string> { join.joinText }, "", "", " \n " + join.joinType);
            sb.Append(supplement.Join.StrSufix + " ");

            sb.Append(supplement.Where.StrPrefix + " ");
            // Plain WHERE parts are joined with AND inside one pair of parentheses: WHERE("a=1")
            // and WHERE("b=2") give (a=1 AND b=2).
            SelectClause(sb, " WHERE ", GetSelectSQL().Where, "(", ")", " AND ");
            sb.Append(supplement.Where.StrSufix + " ");

            sb.Append(supplement.GroupBy.StrPrefix + " ");
            SelectClause(sb, " GROUP BY ", GetSelectSQL().GroupBy, "", "", ",\r\t ");
            sb.Append(supplement.GroupBy.StrSufix + " ");

            sb.Append(supplement.Having.StrPrefix + " ");
            SelectClause(sb, " HAVING ", GetSelectSQL().Having, "(", ")", " AND ");
            sb.Append(supplement.Having.StrSufix + " ");

            // When disOrder is true, the ORDER BY clause is dropped together with its supplement
            // text.
            if (!disOrder)
            {
                sb.Append(supplement.OrderBy.StrPrefix + " ");
                SelectClause(sb, " ORDER BY ", GetSelectSQL().OrderBy, "", "", ",\r\t ");
                sb.Append(supplement.OrderBy.StrSufix + " ");
            }
            string sql = sb.ToString();
            return sql;
        }

        /// <summary>
        /// When parts is empty it writes nothing, not even the keyword or the parentheses.
        /// Otherwise it writes the keyword, the opening text and the parts, and puts the
        /// conjunction between two parts unless either of them is an AND or OR marker.
        /// </summary>
        private void SelectClause(StringBuilder builder, string keyword, List<string> parts, string open, string close, string conjunction)
        {
            if (parts.Count != 0)
            {
                if (builder.Length > 0)
                {
                    builder.Append(" \n ");
                }

                builder.Append(keyword);
                builder.Append(" ");
                builder.Append(open);
                // The starting value matches neither marker, so the first real part counts as
                // following an ordinary part. The i > 0 check keeps a conjunction from going
                // before it.
                string preStr = "________";
                for (int i = 0, n = parts.Count; i < n; i++)
                {
                    string part = parts[i];
                    if (i > 0 && !part.Equals(_AND_) && !part.Equals(_OR_) && !preStr.Equals(_AND_) && !preStr.Equals(_OR_))
                    {
                        builder.Append(conjunction);
                    }
                    builder.Append(part);
                    preStr = part;
                }
                builder.Append(close);
            }
        }

        private SelectSQLSegements GetSelectSQL()
        {
            var selectSQL = LocalSql;
            // If the segments are missing, RESET creates a fresh set so the caller always gets an
            // instance.
            if (selectSQL == null)
            {
                RESET();
                selectSQL = LocalSql;
            }
            return selectSQL;
        }

        /// <summary>
        /// join sql representation
        /// </summary>
        public struct Join
        {
            /// <summary>
            /// joinType holds the join keyword with surrounding spaces, as set by the JOIN methods.
            /// joinText is the table and condition text, used as given.
            /// </summary>
            public string joinType;
            public string joinText;
        }
    }
}
