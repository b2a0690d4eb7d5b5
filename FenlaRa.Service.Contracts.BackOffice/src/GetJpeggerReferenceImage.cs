/*
 * Request and response for fetching the image bytes stored under a Jpegger table id in a given
 * Jpegger database.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetJpeggerReferenceImageRequest : BaseRequest {
		public GetJpeggerReferenceImageRequest() {
            JpeggerTableId = string.Empty;
            JpeggerDatabase = new JpeggerDatabaseInformation();
		}

        [DataMember(IsRequired = true)]
        public string JpeggerTableId { get; set; }

        [DataMember(IsRequired = true)]
        public JpeggerDatabaseInformation JpeggerDatabase { get; set; }

    }

    public class GetJpeggerReferenceImageResponse : BaseResponse {
		
        [DataMember(IsRequired = true)]
        public byte[] Image;
        
        public GetJpeggerReferenceImageResponse() {
            Image = new byte[0];
		}
	}
}
