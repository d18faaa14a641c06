/*
 * A metadata object holding a collection of actions. The Items list is created on first read under
 * the name "Items", so it is never null and never replaced.
 */
using VALRELIO.Runtime.Metadata.Engine.Serialization;
using VALRELIO.Runtime.Metadata.Utils;

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    [XStreamAlias("actionLibrary")]
    public class ActionLibrary : AbstractMetadataObject
    {

        private MetadataList<IActionInfo> items;

        public ActionLibrary()
        {
        }

        public MetadataList<IActionInfo> Items
        {
            get
            {
                if (items == null)
                {
                    items = new MetadataList<IActionInfo>(this, "Items");
                }
                return items;
            }
        }


    }
}
