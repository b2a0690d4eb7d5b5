/*
 * Groups camera details under a group name. Cameras starts as an empty list, so callers can add to
 * it on a new instance without checking for null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class JpeggerCameraInformation
    {
        public JpeggerCameraInformation()
        {
            GroupName = string.Empty;
            Cameras = new List<JpeggerCameraDetailInformation>();
        }

        [DataMember(IsRequired = true)]
        public string GroupName { get; set; }
        
        [DataMember(IsRequired = true)]
        public List<JpeggerCameraDetailInformation> Cameras { get; set; }

    }
}
