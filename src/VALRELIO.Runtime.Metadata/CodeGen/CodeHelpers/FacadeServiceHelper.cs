/*
 * Adapts the service helper for facade services: generated interfaces extend IBusinessService, and
 * generated abstract classes list VALRELIOService before their own interface.
 */
using System;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Model.Service;
using VALRELIO.Runtime.Metadata.Model.Entity;
using VALRELIO.Runtime.Metadata;

namespace VALRELIO.Runtime.Metadata.CodeGen.CodeHelpers
{
    public class FacadeServiceHelper : AbstractServiceHelper
    {
        public FacadeServiceHelper(IRootMetadataObject root)
            : base(root)
        {
        }



        public override string InterfaceSuper
        {
            get
            {
                    return "IBusinessService";
            }
        }



        public override String AbstractSuper
        {
            get
            {
                // For Name "Order" this yields "VALRELIOService, IOrderService".
                return "VALRELIOService, " + InterfaceName;
            }
        }

    }
}
