/*
 * Request for all flat-file fields; it adds no filter, so only BaseRequest members are sent.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile
{
    public class GetFlatFileFieldCollectionRequest : BaseRequest
    {
    }
}
