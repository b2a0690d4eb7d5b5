/*
 * Describes one camera by its name, the group it belongs to, a device name, an IP address, and a
 * user name and password. Every member is a required string that starts empty, so none is null on
 * an instance built in code. JpeggerCameraInformation gathers these entries into named groups.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class JpeggerCameraDetailInformation
    {
        public JpeggerCameraDetailInformation()
        {
            CameraName = string.Empty;
            CameraGroup = string.Empty;
            DeviceName = string.Empty;
            IpAddress = string.Empty;
            Username = string.Empty;
            Password = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string CameraName { get; set; }
        [DataMember(IsRequired = true)]
        public string DeviceName { get; set; }
        [DataMember(IsRequired = true)]
        public string IpAddress { get; set; }
        [DataMember(IsRequired = true)]
        public string Username { get; set; }
        [DataMember(IsRequired = true)]
        public string Password { get; set; }
        [DataMember(IsRequired = true)]
        public string CameraGroup { get; set; }
    }
}
