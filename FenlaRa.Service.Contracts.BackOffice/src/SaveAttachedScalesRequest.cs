/*
 * Request contract carrying one AttachedScaleInformation to save.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveAttachedScalesRequest : BaseRequest
    {
        public SaveAttachedScalesRequest()
        {
            // Created up front so a fresh request has a non-null AttachedScale.
            this.AttachedScale = new AttachedScaleInformation();
        }

        [DataMember(IsRequired = true)]
        public AttachedScaleInformation AttachedScale { get; set; }
    }
}
