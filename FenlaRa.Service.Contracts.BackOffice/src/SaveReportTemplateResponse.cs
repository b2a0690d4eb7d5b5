using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Adds nothing to BaseResponse, so readers get only the base fields.
    /// </summary>
    public class SaveReportTemplateResponse : BaseResponse
    {
        public SaveReportTemplateResponse()
        {
        }
    }
}
