/*
 * Request message carrying two required Guids, Id and SettingsId, plus a
 * LocalComputerSettingsBillOfLadingInformation object; the constructor sets both Guids to
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBillOfLadingItemRequest : BaseRequest
    {
        public GetBillOfLadingItemRequest() :
            base()
        {
            this.Id = Guid.Empty;
            this.SettingsId = Guid.Empty;
        }

        /// <summary>
        /// Not set by the constructor, so unlike the two Guids it stays null unless the caller
        /// assigns it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public LocalComputerSettingsBillOfLadingInformation BillOfLading { get; set; }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }
    }
}
