/*
 * Holds the node type names used by model tree nodes. ToNodeType makes the node type of a metadata
 * node the member name of its RootObjectType value.
 */
using System;

using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Runtime.Metadata.ModelTree
{
    public static class NodeTypeConstant
    {
        public const string Table = "Table";
        public const string Entity = "Entity";
        public const string Query = "Query";
        public const string Service = "Service";
        public const string Enum = "Enum";
        public const string DataDict = "DataDict";
        public const string Page = "Page";
        public const string NamedSql = "NamedSql";
        public const string BizForm = "BizForm";
        public const string Resource = "Resource";
        public const string Poco = "Poco";
        public const string Package = "Package";
        /// <summary>
        /// Property holds the text Condition rather than its own name, so code comparing against
        /// this constant must expect Condition.
        /// </summary>
        public const string Property = "Condition";
        public static string ToNodeType(this RootObjectType objectType)
        {
            return objectType.ToString();
        }
    }
}
