/*
 * The check transfer response adds no fields and returns only those inherited from BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class PosiPayCheckTransferResponse : BaseResponse
    {
    }
}
