/*
 * Single-item reply carrying one FlatFileTemplateInformation through the generic GetResponse base.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile
{
    public class GetFlatFileTemplateResponse : GetResponse<FlatFileTemplateInformation>
    {
    }
}
