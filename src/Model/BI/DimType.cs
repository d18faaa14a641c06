/*
 * Kinds of dimension source: dates, entities, entities with a parent-child hierarchy, data
 * dictionaries, enums, tables and DataFirst.
 */
using System;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public enum DimType
    {
        Date,

        Entity,

        EntityWithPaternity, //层次结构

        DataDict,
        Enum,

        /// <summary>
        /// 数据表
        /// </summary>
        Table,

        DataFirst,

    }
}
