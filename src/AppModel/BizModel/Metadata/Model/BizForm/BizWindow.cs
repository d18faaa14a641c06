/*
 * Pairs a settable view name with a get-only IBizPageViewInfo object for it.
 */
namespace VALRELIO.Runtime.Metadata.Model.BizForm
{
    public interface IBizWindowView
    {
        string RefView
        {
            get;
            set;
        }
        IBizPageViewInfo BizRefView
        {
            get;
        }
    }
}
