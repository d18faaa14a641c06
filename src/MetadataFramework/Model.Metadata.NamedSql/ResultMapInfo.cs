/*
 * Describes how rows of a named SQL query map onto a complex type; serialized as "resultMap". It
 * holds a name, the target data type and an owned list of per-column results. RootMetadataObject
 * resolves the data type to a root metadata object by asking the metadata engine of the enclosing
 * named SQL definition. It returns null when the type, its runtime type name or the engine is
 * missing.
 */
using VALRELIO.Runtime.Metadata.Validation.Validators.NamedSql;
using VALRELIO.Runtime.Validation.Validators;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;
using VALRELIO.Runtime.Metadata.Validation.Validators.Entity;

namespace VALRELIO.Runtime.Metadata.Model.NamedSql
{
    [XStreamAlias("resultMap")]
    public class ResultMapInfo : AbstractMetadataObject, IResultMapInfo
    {  
        private DataType complexDataType;
        private MetadataList<IResultInfo> results;

        public ResultMapInfo()
        {
            // Created once, with this object as owner and "results" as member name; Results only
            // exposes the list and never replaces it.
            this.results = new MetadataList<IResultInfo>(this, "results");
        }

        /// <summary>
        /// 名字
        /// </summary>
        [StringLengthValidator(50)]
        [NotNullOrEmptyValidator]
        [IdentificationStringValidator]
        public new string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// 复合类型
        /// </summary>
        [ResutlMapDataTypeIsConllectionValidator]
        [ResultMapDataTypeValidator]
        [ResultMapDataTypeFullTypeNameValidator]
        [ResultMapDataTypeFullTypeNameExistValidator]
        [ObjectValidator]
        public DataType ComplexDataType
        {
            get
            {
                return this.complexDataType;
            }
            set
            {
                if( NotifyEnabled)
                {
                    DataType oldValue = ComplexDataType;
                    this.complexDataType = value;

                    OnOwnerAwareFieldChanged(oldValue, value, "complexDataType");

                    this.OnPropertyChanged("ComplexDataType", oldValue, value );
                }
                else
                {
                    DataType oldValue = ComplexDataType;
                    this.complexDataType = value;

                    // OnOwnerAwareFieldChanged runs whether or not notification is enabled; only
                    // OnPropertyChanged depends on NotifyEnabled.
                    OnOwnerAwareFieldChanged(oldValue, value, "complexDataType");
                }
            }
        }

        /// <summary>
        /// 结果集
        /// </summary>
        [MetadataListValidator]
        [ResultValueValidator]
        [ResultsNotNullValidator]
        [ResultValueUniqueValidator]
        public MetadataList<IResultInfo> Results
        {
            get
            {
                return results;
            }
        }

        public IRootMetadataObject RootMetadataObject
        {
            get
            {
                // The checks run in order, each returning null early: first a missing data type,
                // then an empty BasicRuntimeTypeName, then a missing engine. The parent is looked
                // up only after both data type checks pass.
                if (this.ComplexDataType == null)
                {
                    return null;
                }
                if (string.IsNullOrEmpty(this.ComplexDataType.BasicRuntimeTypeName))
                {
                    return null;
                }
                // The engine comes from the INamedSqlInfo returned by GetParent, so the lookup
                // reaches an engine only once this map sits under a named SQL definition.
                INamedSqlInfo namedSqlInfo = this.GetParent<INamedSqlInfo>();
                var metadataEngine = namedSqlInfo.Engine; 
                if (metadataEngine == null)
                {
                    return null;
                }
                return metadataEngine.TryGetObject(this.ComplexDataType.BasicRuntimeTypeName);
            }
        }
    }
}
