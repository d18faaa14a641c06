/*
 * One header row of a grid: a list of header columns whose owner is either given or null, always
 * under an empty list name.
 */
using VALRELIO.Runtime.Metadata.Listener;
namespace VALRELIO.Runtime.Metadata.Model.UI
{
    
  
    public class HeaderRowInfo : NoKeyNotifierList<HeaderColumnInfo>
    {
        public HeaderRowInfo(IOwnerAware owner) : base(owner, "") { }
        public HeaderRowInfo() : base(null, "") { }
    }
}
