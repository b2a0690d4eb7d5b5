/*
 * Update request carrying the edited FlatFileTemplateInformation in the Information property
 * inherited from UpdateRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile
{
    public class UpdateFlatFileTemplateRequest : UpdateRequest<FlatFileTemplateInformation>
    {
    }
}
