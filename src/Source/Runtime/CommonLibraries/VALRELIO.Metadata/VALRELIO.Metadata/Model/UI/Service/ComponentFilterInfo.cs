/*
 * Defines one filter entry of a query plan and a static table of operator names. A filter entry
 * holds a path, an operation key, a negation flag, a culture key, a default value and a
 * GroupValue, plus a parent string and a group flag. Every setter raises OnPropertyChanged with
 * the old and new values only while NotifyEnabled is true. PropertyOperator maps short operation
 * keys to display text.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("compFilter")]
    public  class ComponentFilterInfo : AbstractMetadataObject, IComponentFilterInfo
    {
        /// <summary>
        /// Because of these empty-string defaults, a fresh filter's text fields read as "" rather
        /// than null, unlike ComponentOrderInfo, whose strings start as null.
        /// </summary>
        private string parent = "";
        private bool isGroup;
        private string path="";
        private bool isNot;
        /// <summary>
        /// The only field that is neither text nor a flag, and it has no initializer.
        /// </summary>
        private GroupValue value;
        private string operation = "";
        private string cultureKey = "";
        private string defaultValue="";
        public ComponentFilterInfo() { }




        public string Parent
        {
            get {
                return parent;
            }
            set {
                if (NotifyEnabled)
                {
                    string oldValue = this.parent;
                    this.parent = value;
                    OnPropertyChanged("Parent", oldValue, value);
                }
                else {
                    this.parent = value;
                }
            }
        }

        /// <summary>
        /// IsGroup and Parent are stored as a plain flag and plain text; nothing in this class
        /// interprets them or links entries together.
        /// </summary>
        public bool IsGroup
        {
            get { return isGroup; }
            set {
                if (this.NotifyEnabled)
                {
                    bool oldValue = this.isGroup;
                    this.isGroup = value;
                    this.OnPropertyChanged("IsGroup", oldValue, value);
                }
                else {
                    this.isGroup = value;
                }
            }
        }

        public string Path
        {
            get { return path; }
            set {
                if (NotifyEnabled)
                {
                    string oldValue = this.path;
                    this.path = value;
                    OnPropertyChanged("Path", oldValue, value);
                }
                else { this.path = value; }
            }
        }

        public bool IsNot
        {
            get { return isNot; }
            set
            {
                if (NotifyEnabled)
                {
                    bool oldVal = this.IsNot;
                    this.isNot = value;
                    this.OnPropertyChanged("IsNot", oldVal, value);
                }
                else {
                    this.isNot = value;
                }
            }
        }

        public GroupValue Value
        {
            get { return value; }
            set {
                if (NotifyEnabled)
                {
                    GroupValue oldValue = this.value;
                    this.value = value;
                    OnPropertyChanged("Value", oldValue, value);
                }
                else {
                    this.value = value;
                }
            }
        }

        /// <summary>
        /// Operation is free text. PropertyOperator lists keys such as "Eq" or "Lk", but this
        /// setter accepts any string without checking it against that table.
        /// </summary>
        public string Operation
        {
            get { return operation; }
            set {
                if (NotifyEnabled)
                {
                    string oldValue = this.operation;
                    this.operation = value;
                    OnPropertyChanged("Operation", oldValue, value);
                }
                else {
                    this.operation = value;
                }
            }
        }

        public string CultureKey
        {
            get { return cultureKey; }
            set { 
                if (this.NotifyEnabled)
                {
                    string oldValue = this.cultureKey;
                    this.cultureKey = value;
                    OnPropertyChanged("CultureKey", oldValue, value);
                }
                else {

                    this.cultureKey = value;
                }
            }
        }

        public string DefaultValue
        {
            get { return defaultValue; }
            set 
            {
                if (NotifyEnabled)
                {
                    string oldValue = this.defaultValue;
                    this.defaultValue = value;
                    OnPropertyChanged("DefaultValue", oldValue, value);
                }
                else
                {
                    this.defaultValue = value;
                }
            }
        }
    }

    public class PropertyOperator {
        public static IDictionary<string, string> PropertyOperations
        {
            get
            {
                // A new dictionary is built on every read, so a caller can change its copy without
                // affecting others, at the cost of fifteen insertions per read. All keys are
                // distinct; Add would throw on a duplicate.
                IDictionary<string, string> operations = new Dictionary<string, string>();
                // The six comparison keys map to SQL-style symbols; for example, "NEq" maps to
                // "<>" and "Ge" to ">=".
                operations.Add("Eq", "=");
                operations.Add("NEq", "<>");
                operations.Add("GT", ">");
                operations.Add("Ge", ">=");
                operations.Add("Lt", "<");
                operations.Add("Le", "<=");
                // "In" maps to lowercase "in", "AllIn" and "AnyIn" map to their own names, and the
                // last six keys map to descriptive labels rather than symbols.
                operations.Add("In", "in");
                operations.Add("AllIn", "AllIn");
                operations.Add("AnyIn", "AnyIn");
                operations.Add("Lk", "模糊匹配");
                operations.Add("Llk", "后置模糊匹配");
                operations.Add("Rlk", "前置模糊匹配");
                operations.Add("IsN", "是否为空");
                operations.Add("Dte", "日期大于");
                operations.Add("Dts", "日期小于");
                return operations;

            }
        }
    }
}
