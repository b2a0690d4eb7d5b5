using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Base class for all delete operations (not really used)
    /// </summary>
    [DataContract]
    public class DeleteRequest:BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteRequest"/> class.
        /// </summary>
        public DeleteRequest()
        {

            // Defaults to a real delete; set true to mark the object pseudo-deleted instead.
            PseudoDelete = false;
        }
        /// <summary>
        /// Will the request be marking the object PsuedoDeleted (true) or actually deleted (false)
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool PseudoDelete { get; set; }
    }
}
