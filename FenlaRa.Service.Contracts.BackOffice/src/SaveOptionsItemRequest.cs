/*
 * Request that saves the options item settings: general options, payment options, BelmeVexService
 * settings and a sales tax list, all created empty in the constructor. These four members have the
 * same types as the matching members of GetOptionsItemResponse, so values read there can be passed
 * in here. The read reply's yard text fields, license reply, camera list and image list have no
 * counterpart in this request.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveOptionsItemRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public SaveOptionsItemRequest()
            : base()
        {
            BelmeVexService = new FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService.BelmeVexServiceInformation();
            GeneralOptions = new GeneralOptionsInformation();
            PaymentOptions = new PaymentOptionsInformation();
            SalesTax = new List<SalesTaxInformation>();
        }

        [DataMember(IsRequired = true)]
        public GeneralOptionsInformation GeneralOptions { get; set; }

        [DataMember(IsRequired = true)]
        public PaymentOptionsInformation PaymentOptions { get; set; }

        [DataMember(IsRequired = true)]
        public FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService.BelmeVexServiceInformation BelmeVexService { get; set; }

        [DataMember(IsRequired = true)]
        public List<SalesTaxInformation> SalesTax { get; set; }
    }
}
