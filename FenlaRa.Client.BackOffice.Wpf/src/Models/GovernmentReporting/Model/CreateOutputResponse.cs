/*
 * Declares a response type that adds no members to what it inherits from BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model {
    public class CreateOutputResponse : BaseResponse {
    }
}
