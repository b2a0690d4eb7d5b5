using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="IGetAllLockedPurchaseOrdersRequestHandler"/> 
    /// to a "GetAllLockedPurchaseOrders" request.
    /// </summary>
    public class GetAllLockedPurchaseOrdersResponse : BaseResponse
    {
        public GetAllLockedPurchaseOrdersResponse()
        {
            // Empty rather than null, so no locked purchase orders gives a valid required list.
            LockedPurchaseOrders = new List<ItemUnlockViewerInformation>();
        }

        /// <summary>
        /// LockedPurchaseOrders
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ItemUnlockViewerInformation> LockedPurchaseOrders { get; set; }
    }
}
