/*
 * Requests the transactions of one yard and returns them as a list of transaction information
 * objects. The criteria are receipt-number bounds, ticket-number bounds, a date range, or an
 * explicit receipt list, chosen with a filter type and a bypass flag. The constructor gives every
 * criterion a default, and every member is marked required, so a message must carry all of them
 * whatever FilterType says.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService
{
    public class GetBelmeVexServiceTransactionsRequest : BaseRequest
    {

        public GetBelmeVexServiceTransactionsRequest()
        {
            YardId = Guid.Empty;
            // Receipt_Number is the default filter. Both receipt bounds and both ticket bounds
            // start at 0, so an untouched request describes the range 0 to 0.
            FilterType = BelmeVexServiceFilter.Receipt_Number;
            StartReceiptNumber = 0;
            EndReceiptNumber = 0;
            StartTicketNumber = 0;
            EndTicketNumber = 0;
            // Both dates read the local clock at construction, so a request created at 10:15 holds
            // a start and an end both close to 10:15 until a caller widens the range.
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            BypassFilterWithReceiptList = false;
            // ReceiptNumbers holds receipts as strings, while the range bounds are long. The list
            // starts empty, and BypassFilterWithReceiptList starts false.
            ReceiptNumbers = new List<string>();
        }

        /// <summary>
        /// YardId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// FilterType
        /// </summary>
        [DataMember(IsRequired = true)]
        public BelmeVexServiceFilter FilterType { get; set; }

        /// <summary>
        /// StartReceiptNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public long StartReceiptNumber { get; set; }

        /// <summary>
        /// EndReceiptNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public long EndReceiptNumber { get; set; }

        /// <summary>
        /// StartTicketNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public long StartTicketNumber { get; set; }

        /// <summary>
        /// EndTicketNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public long EndTicketNumber { get; set; }

        /// <summary>
        /// StartDate
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// EndDate
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// ReceiptNumbers
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<string> ReceiptNumbers { get; set; }

        /// <summary>
        /// BypassFilterWithReceiptList
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool BypassFilterWithReceiptList { get; set; }
    }

    public class GetBelmeVexServiceTransactionsResponse : BaseResponse
    {
        public GetBelmeVexServiceTransactionsResponse()
        {
            // Starts empty, so a response with no matching transactions returns an empty list
            // instead of null.
            Transactions = new List<BelmeVexServiceTransactionInformation>();
        }
        /// <summary>
        /// Obtiene una colección de TransactionItem
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<BelmeVexServiceTransactionInformation> Transactions { get; set; }
    }
}
