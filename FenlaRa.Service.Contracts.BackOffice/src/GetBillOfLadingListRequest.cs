/*
 * Request message with the same members as GetBillOfLadingItemRequest: a bill of lading object and
 * two Guids, Id and SettingsId.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBillOfLadingListRequest : BaseRequest
    {
        public GetBillOfLadingListRequest() :
            base()
        {
            this.SettingsId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingsBillOfLadingInformation BillOfLading { get; set; }

        /// <summary>
        /// Not assigned in the constructor, yet as a Guid it still starts at Guid.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }
    }
}
