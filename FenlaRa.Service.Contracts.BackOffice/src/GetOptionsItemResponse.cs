/*
 * Reply that gathers the options item read into one message: general, payment and BelmeVexService
 * settings, sales taxes, a nested license reply, camera exemptions, application images and yard
 * text fields. The constructor fills every member so that nothing starts null. Objects and lists
 * are created empty, strings start as string.Empty, and TaxNumber starts at 0. GeneralOptions,
 * PaymentOptions, BelmeVexService and SalesTax have the same types as the matching members of
 * SaveOptionsItemRequest, so values read here can be carried straight into a save.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetOptionsItemResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetOptionsItemResponse()
            : base()
        {
            BelmeVexService = new FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService.BelmeVexServiceInformation();
            GeneralOptions = new GeneralOptionsInformation();
            PaymentOptions = new PaymentOptionsInformation();
            SalesTax = new List<SalesTaxInformation>();
            // LicenseResponse nests a complete GetYardLicenseResponse, a response type of its own,
            // instead of copying its fields into this reply.
            LicenseResponse = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GetYardLicenseResponse();
            LiveFeedCameraExemptList = new List<Information.LiveFeedCameraExemptInformation>();
            ApplicationImages = new List<Information.ApplicationImageInformation>();
            // TaxNumber is the only numeric member and starts at 0. The eleven strings that follow
            // start empty rather than null, so reading their Length or comparing them on a fresh
            // reply does not throw.
            TaxNumber = 0;
            YardName = string.Empty;
            YardDisplayName = string.Empty;
            YardMemo = string.Empty;
            CustomerNumberPrefix = string.Empty;
            AccountNumber = string.Empty;
            YardState = string.Empty;
            YardAddress1 = string.Empty;
            YardAddress2 = string.Empty;
            YardCity = string.Empty;
            YardZip = string.Empty;
            YardDealerId = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string AccountNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumberPrefix { get; set; }

        [DataMember(IsRequired = true)]
        public GeneralOptionsInformation GeneralOptions { get; set; }

        [DataMember(IsRequired = true)]
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GetYardLicenseResponse LicenseResponse { get; set; }

        [DataMember(IsRequired = true)]
        public PaymentOptionsInformation PaymentOptions { get; set; }
        
        [DataMember(IsRequired = true)]
        public List<SalesTaxInformation> SalesTax { get; set; }

        [DataMember(IsRequired = true)]
        public FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService.BelmeVexServiceInformation BelmeVexService { get; set; }

        /// <summary>
        /// Both of these lists use types from the Information namespace and start empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Information.LiveFeedCameraExemptInformation> LiveFeedCameraExemptList { get; set; }

        [DataMember(IsRequired = true)]
        public List<Information.ApplicationImageInformation> ApplicationImages { get; set; }

        [DataMember(IsRequired = true)]
        public int TaxNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string YardDisplayName { get; set; }

        [DataMember(IsRequired = true)]
        public string YardMemo { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string YardState { get; set; }

        /// <summary>
        /// The address is kept as separate strings for two address lines, city, state and zip.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string YardZip { get; set; }

        [DataMember(IsRequired = true)]
        public string YardCity { get; set; }

        [DataMember(IsRequired = true)]
        public string YardDealerId { get; set; }
    }
}
