/*
 * Execution mode used for dimension mapping control: None, Default or BizDim.
 */
namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    public enum ExecutionMode
    {
        None,
        Default,
        BizDim
    }
}
