/*
 * Carries a camera exemption record for a yard: its own id, the yard id and a camera name. The
 * constructor starts both ids at Guid.Empty and the name empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class LiveFeedCameraExemptInformation
    {
        #region Data Members

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string CameraName { get; set; }

        #endregion

        public LiveFeedCameraExemptInformation()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            CameraName = string.Empty;
        }
    }
}
