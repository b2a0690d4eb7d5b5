using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder
{
    /// <summary>
    /// class AddWorkOrderTaskImageRequest
    /// </summary>
    public class AddWorkOrderTaskImageRequest : BaseRequest
    {
        /// <summary>
        /// field ImageId
        /// </summary>
        [DataMember]
        public System.Guid ImageId
        {
            get;
            set;
        }
    
        /// <summary>
        /// field WorkOrderId
        /// </summary>
        [DataMember]
        public System.Guid WorkOrderId
        {
            get;
            set;
        }

        /// <summary>
        /// field TaskId
        /// </summary>
        [DataMember]
        public System.Guid TaskId
        {
            get;
            set;
        }

        /// <summary>
        /// field Image
        /// </summary>
        [DataMember]
        public byte[] Image
        {
            get;
            set;
        }
    }
}
