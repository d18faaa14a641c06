/*
 * A measure's unit, format, aggregation, trend and calculation type, with its value sources: an
 * Expression, a SourceEntity and SourceProperty, a DwField and a Where filter. DataType, Entity
 * and Property have no setter.
 */
using VALRELIO.Runtime.Metadata.Model.Entity;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public interface IMeasureInfo : IMetadataObject
    {
        string Unit { get; set; }
        string Format { get; set; }

        string Expression { get; set; }
     
        AggFun AggFun { get; set; }

        bool IsCompute { get; set; }

        Trend Trend { get; set; }
        
        string SourceEntity { get; set; }

        string SourceProperty { get; set; }

        string DwField { get; set; }

        BasicDataType DataType { get; }

        string Where { get; set; }

        //计算类型
        MeasureType MeasureType { get; set; }

        IEntityInfo Entity { get; }
        IPropertyInfo Property { get; }
    }
}
