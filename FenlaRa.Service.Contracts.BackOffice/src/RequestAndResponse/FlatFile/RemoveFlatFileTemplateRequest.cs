/*
 * Remove request for a whole flat-file template, named by the inherited Id.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile
{
    public class RemoveFlatFileTemplateRequest : RemoveRequest
    {
    }
}
