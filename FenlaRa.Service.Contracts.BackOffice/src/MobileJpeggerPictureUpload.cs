/*
 * Request and response for uploading a batch of pictures. Each list entry is one image as a byte
 * array, sent with a directory name for the batch and a flag marking the batch as signatures.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class MobileJpeggerPictureUploadRequest : BaseRequest {
		public MobileJpeggerPictureUploadRequest() {
            IsSignature = false;
            ImageBatchDirectory = string.Empty;
            ImageBatch = new List<byte[]>();
		}

        [DataMember(IsRequired = true)]
        public List<byte[]> ImageBatch { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ImageBatchDirectory { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsSignature { get; set; }
	}

	public class MobileJpeggerPictureUploadResponse : BaseResponse {

		public MobileJpeggerPictureUploadResponse() {

        }
    }
}
