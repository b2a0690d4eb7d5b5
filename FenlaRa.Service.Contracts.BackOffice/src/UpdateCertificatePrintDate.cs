/*
 * Records a print date on a list of certificates identified by Guid, with a PostBatchPrint flag
 * that starts false. The response declares nothing of its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class UpdateCertificatePrintDateRequest : BaseRequest
	{
		public UpdateCertificatePrintDateRequest()
		{
			CertificateIds = new List<Guid>();
			// Unlike the list-data update, DatePrinted here starts from DateHelper.Now() rather
			// than the DateTime default.
			DatePrinted = DateHelper.Now();
		    PostBatchPrint = false;
		}

		[DataMember(IsRequired = true)]
		public DateTime DatePrinted { get; set; }

		[DataMember(IsRequired = true)]
		public List<Guid> CertificateIds { get; set; }

        [DataMember(IsRequired = true)]
        public bool PostBatchPrint { get; set; }
	}

	[DataContract]
	public class UpdateCertificatePrintDateResponse : BaseResponse
	{
	}
}
