/*
 * Describes an expression function library as a three-level metadata tree: the library holds
 * ExprTypeModel groups, and each group holds ExprFnModel entries with parameter and return-value
 * text. Both collection levels create their lists lazily, with themselves as owner.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// 表达式库
    /// </summary>
    [XStreamAlias("exprFnLibrary")]
    public class ExprFnLibrary : AbstractMetadataObject
    {
        private MetadataList<ExprTypeModel> items;

        public MetadataList<ExprTypeModel> Items
        {
            get
            {
                // Created on first read with this library as owner and the name Items, so the
                // getter never returns null and later reads get the same list.
                if (items == null)
                {
                    items = new MetadataList<ExprTypeModel>(this, "Items");
                }
                return items;
            }
        }
    }

    /// <summary>
    /// 表达式类型模型
    /// </summary>
    [XStreamAlias("exprTypeModel")]
    public class ExprTypeModel : AbstractMetadataObject
    {
        private MetadataList<ExprFnModel> items;

        public MetadataList<ExprFnModel> Items
        {
            get
            {
                if (items == null)
                {
                    items = new MetadataList<ExprFnModel>(this, "Items");
                }
                return items;
            }
        }
    }

    /// <summary>
    /// 表达式方法模型
    /// </summary>
    [XStreamAlias("exprFnModel")]
    public class ExprFnModel : AbstractMetadataObject
    {
        private string @params;

        /// <summary>
        /// 方法参数
        /// </summary>
        public string Params
        {
            get { return @params; }
            set
            {
                // While notification is off, the field is set with no OnPropertyChanged call;
                // otherwise the old value is kept so the call gets both old and new text.
                if (NotifyEnabled)
                {
                    var oldValue = @params;
                    this.@params = value;
                    OnPropertyChanged("Params", oldValue, value);
                }
                else
                {
                    this.@params = value;
                }
            }
        }

        private string returnValue;

        /// <summary>
        /// 方法返回值
        /// </summary>
        public string ReturnValue
        {
            get { return returnValue; }
            set
            {
                if (NotifyEnabled)
                {
                    var oldValue = returnValue;
                    returnValue = value;
                    OnPropertyChanged("ReturnValue", oldValue, value);
                }
                else
                    returnValue = value;
            }
        }

        /// <summary>
        /// 带参数的方法名
        /// </summary>
        public string NamePara
        {
            // Example: Name Sum and Params a, b give Sum(a, b); a null Params concatenates as
            // empty, giving Sum().
            get { return Name + "(" + Params + ")"; }
        }
    }
}
