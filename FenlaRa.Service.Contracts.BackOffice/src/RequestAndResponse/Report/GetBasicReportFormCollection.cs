/*
 * Defines an empty report request and a response that returns basic report information objects
 * through the inherited collection, which starts empty.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report
{

    public class GetBasicReportFormCollectionRequest : BaseRequest
    {

    }

    public class GetBasicReportFormCollectionResponse : GetCollectionResponse<BasicReportInformation>
    {
        public GetBasicReportFormCollectionResponse()
        {

        }
    }
}
