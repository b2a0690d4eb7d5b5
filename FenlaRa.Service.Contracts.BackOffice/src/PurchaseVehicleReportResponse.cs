/*
 * Reply to the purchase vehicle report request, pairing the report rows, wrapped in a
 * ReportInformation of PurchaseVehicleReportInformation, with lists of vehicle makes and models.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class PurchaseVehicleReportResponse : BaseResponse
    {
        public PurchaseVehicleReportResponse()
        {
            // All three members are created here, so a derived reply such as
            // PurchaseVehicleExtendedResponse inherits non-null values before its own constructor
            // body runs.
            ReportItems = new ReportInformation<PurchaseVehicleReportInformation>();
            MakeList = new List<VehicleMakeListInformation>();
            ModelList = new List<VehicleModelInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<PurchaseVehicleReportInformation> ReportItems { get; set; }        
        [DataMember(IsRequired = true)]
        public List<VehicleMakeListInformation> MakeList { get; set; }
        [DataMember(IsRequired = true)]
        public List<VehicleModelInformation> ModelList { get; set; }
    }
}
