using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Asks for ledger invoices of one yard and currency within a date range.
    /// </summary>
    public class GetGeneralLedgerInvoiceRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGeneralLedgerInvoiceRequest"/> class.
        /// </summary>
        public GetGeneralLedgerInvoiceRequest()
        {
            // Both dates default to now, giving a range of one instant unless the caller widens
            // it.
            StartDate = DateHelper.Now();
            EndDate = DateHelper.Now();
            YardId = Guid.Empty;
            // Weights are read in pounds unless the caller says kilograms.
            DefaultScaleWeight = DefaultScaleWeight.LB;
            // Dates filter by invoice date; set false to filter by invoice calc date.
            IsByInvoiceDate = true;
            // Guid.Empty means no currency was chosen, and likewise no yard.
            CurrencyId = Guid.Empty;
			// Invoices modified more than once are kept unless this is cleared.
			IncludeModifiedInvoices = true;
		}

        /// <summary>
        /// Shows whether the default scale is in Kilograms or LBS
        /// </summary>
        [DataMember(IsRequired = true)]
        public DefaultScaleWeight DefaultScaleWeight { get; set; }
        /// <summary>
        /// End date we are searching on
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Start date we are searching on
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }
		/// <summary>
		/// Yard identifier that dictates the settings of the transfer log
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }

        /// <summary>
        /// Should we search by invoice date false is by invoice calc date
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsByInvoiceDate { get; set; }


        /// <summary>
        /// Currency of the invoices to return.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        /// <summary>
        /// Should we return the invoices that have a modified count greater than 1?
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeModifiedInvoices { get; set; }

    }

    /// <summary>
    /// Returns the ledger invoices found.
    /// </summary>
    public class GetGeneralLedgerInvoiceResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGeneralLedgerInvoiceResponse"/> class.
        /// </summary>
		public GetGeneralLedgerInvoiceResponse()
        {

            // An empty list, never null, when no invoices fall in the range.
            GeneralLedgerInvoiceInformationList = new List<GeneralLedgerInvoiceInformation>();
        }
        /// <summary>
        /// list of general ledger invoices
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<GeneralLedgerInvoiceInformation> GeneralLedgerInvoiceInformationList { get; set; }
    }
}
