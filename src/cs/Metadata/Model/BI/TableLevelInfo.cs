using VALRELIO.Runtime.Validation;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators;
using VALRELIO.Runtime.Metadata.Validation.Validators.BI;

namespace VALRELIO.Runtime.Metadata.Model.BI {
    /// <summary>
    /// 基于数据表的级层信息。
    /// </summary>
    [XStreamAlias("tableLevelInfo")]
    public class TableLevelInfo : DimTableMapping, ITableLevelInfo {
    }//type_end
}
