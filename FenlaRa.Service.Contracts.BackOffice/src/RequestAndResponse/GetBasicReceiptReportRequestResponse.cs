using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Asks for a basic receipt by its number, with the yard giving the email address.
    /// </summary>
    public class GetBasicReceiptReportRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetBasicReceiptReportRequest"/> class.
        /// </summary>
        public GetBasicReceiptReportRequest()
        {
            // Empty rather than null; YardId is left at its default of Guid.Empty.
            ReceiptNumber = String.Empty;
        }

        /// <summary>
        /// Basic receipt number
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// Yard identifier to get the email address
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
    /// <summary>
    /// Returns the basic receipt data.
    /// </summary>
    public class GetBasicReceiptReportResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetBasicReceiptReportResponse"/> class.
        /// </summary>
        public GetBasicReceiptReportResponse()
        {

            // Pre-built so callers can read it without a null check.
            BasicReceiptInformation = new BasicReceiptInformation();

        }

        /// <summary>
        /// Basic receipt informatoin
        /// </summary>
        [DataMember(IsRequired = true)]
        public BasicReceiptInformation BasicReceiptInformation { get; set; }
    }
}
