/*
 * A level bound to a data dictionary, with a settable full name and a get-only info object.
 */
using VALRELIO.Runtime.Metadata.Model.DataDict;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public interface IDataDictLevelInfo : ILevelInfo
    {
        string DataDictFullName { get; set; }

        IDataDictInfo DataDictInfo { get; }
    }
}
