/*
 * Empty reply confirming a template add through BaseResponse members alone.
 */
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile
{
    public class AddFlatFileTemplateResponse : BaseResponse
    {
    }
}
