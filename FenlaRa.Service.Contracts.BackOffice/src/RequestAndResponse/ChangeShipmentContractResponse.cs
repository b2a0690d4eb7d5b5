using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="IChangeShipmentContractRequestHandler"/> 
    /// to a "ChangeShipmentContract" request.
    /// </summary>
    public class ChangeShipmentContractResponse : BaseResponse
    {
    }
}
