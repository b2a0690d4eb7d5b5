/*
 * Updates list data for many certificates in one call. The request carries DatePrinted,
 * CertificateShortListInformation entries and an UpdateBasedOnNumber flag that starts false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class UpdateCertificateListDataRequest : BaseRequest
	{
		public UpdateCertificateListDataRequest()
		{
			Certificates = new List<CertificateShortListInformation>();
		    UpdateBasedOnNumber = false;
		}
		/// <summary>
		/// The constructor does not set this, so a new request holds DateTime.MinValue until the
		/// caller assigns it.
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime DatePrinted { get; set; }
		[DataMember(IsRequired = true)]
		public List<CertificateShortListInformation>  Certificates { get; set; }
		[DataMember(IsRequired = true)]
		public bool UpdateBasedOnNumber { get; set; }
	}

	[DataContract]
	public class UpdateCertificateListDataResponse : BaseResponse
	{
	}
}
