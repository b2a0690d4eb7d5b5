using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Mobile
{
    /// <summary>
    /// This class extends the basic dispatch container information adding only information required by mobile application.
    /// </summary>
    public class MobileDispatchContainerInformation : DispatchContainerInformation
    {
        /// <summary>
        /// This flag is false unless the record was created through the mobile application.
        /// </summary>
        [DataMember]
        public bool AddedByMobile { get; set; }
    }
}
