/*
 * Pairs validation results with the service response; Response stays null when validation fails.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class SaveInformation
    {
        public BaseResponse Response { get; set; }
        public ValidationInformation ValidationInformation { get; set; }
    }
}
