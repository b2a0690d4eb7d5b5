/*
 * Request and response for looking up a Jpegger table id from a reference id, database details and
 * a picture type. The answer comes back as the string JpeggerTableId, the same-named key that
 * GetJpeggerReferenceImageRequest sends.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetJpeggerReferenceRequest : BaseRequest {
		public GetJpeggerReferenceRequest() {
            JpeggerReferenceId = Guid.Empty;
            JpeggerDatabase = new JpeggerDatabaseInformation();
            // The picture type defaults to PictureType.Image unless the caller chooses another.
            PictureType = PictureType.Image;
		}

        [DataMember(IsRequired = true)]
        public Guid JpeggerReferenceId { get; set; }

        [DataMember(IsRequired = true)]
        public JpeggerDatabaseInformation JpeggerDatabase { get; set; }

        [DataMember(IsRequired = true)]
        public PictureType PictureType { get; set; }
    }

    public class GetJpeggerReferenceResponse : BaseResponse {
		
		public GetJpeggerReferenceResponse() {
            JpeggerTableId = string.Empty;
		}

        [DataMember(IsRequired = true)]
        public string JpeggerTableId { get; set; }
	}
}
