/*
 * Typed add request for a field of a flat-file template, binding the AddRequest base to
 * FlatFileTemplateFieldInformation.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile
{
    public class AddFlatFileTemplateFieldRequest : AddRequest<FlatFileTemplateFieldInformation>
    {
    }
}
