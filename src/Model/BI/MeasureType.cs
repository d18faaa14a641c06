/*
 * Calculation type of a measure: computable, non-computable, or plain Measure.
 */
namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public enum MeasureType
    {
        ComputableMeasure,      //可计算类型
        NonComputableMeasure,    //不可计算类型
        Measure
    }
}
