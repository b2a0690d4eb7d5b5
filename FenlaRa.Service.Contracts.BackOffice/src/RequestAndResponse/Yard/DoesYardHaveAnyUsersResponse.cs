using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard
{
    /// <summary>
    /// response for the does yard have any users request
    /// </summary>
    public class DoesYardHaveAnyUsersResponse : BaseResponse
    {
        /// <summary>
        /// True when the yard has at least one user.
        /// </summary>
        [DataMember]
        public bool Value
        {
            get;
            set;
        }
    }
}
