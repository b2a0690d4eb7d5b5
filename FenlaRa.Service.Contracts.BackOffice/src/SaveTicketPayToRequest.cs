/*
 * Request contract with nothing of its own beyond BaseRequest's members.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveTicketPayToRequest : BaseRequest
    {
    }
}
