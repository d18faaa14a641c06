/*
 * Describes grid column metadata: the bound path, alignment, width, edit and visibility flags, an
 * optional editor field, and rendering by handler name or by a read-only FunctionInfo.
 */
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public interface IGridColumnInfo : IBaseComponent, IOrderComponent
    {
        string Path { get; set; }
        AlignType Align { get; set; }
        int Width { get; set; }
        bool ReadOnly { get; set; }
        bool Locked { get; set; }
        bool Hidden { get; set; }
        string RenderHandler { get; set; }

        IBaseField Editor { get; set; }

        GridColumnType ColumnType { get; set; }

        FunctionInfo Renderer { get; }
    }
}
