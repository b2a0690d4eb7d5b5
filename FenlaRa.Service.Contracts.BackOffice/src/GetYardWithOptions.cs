/*
 * Defines the contract for reading one yard together with its option groups. The request names the
 * yard by Id and, through SessionUpdateRequest, marks the session item it touches as a yard. The
 * response bundles the yard record with general and payment options, sales tax, BelmeVexService
 * settings, camera-exempt entries, images, GL account numbers, GL vendors and a tax number.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region GetYardWithOptions

	/// <summary>
	/// Creates a new instance of the GetYardWithOptionsRequest class.
	/// </summary>
	public class GetYardWithOptionsRequest : SessionUpdateRequest
	{
		/// <summary>
		/// Creates a new instance of the GetYardWithOptionsRequest class.
		/// </summary>
		public GetYardWithOptionsRequest()
		{
			// Defaults to Guid.Empty, so a caller must set the yard Id; nothing shown here checks
			// it.
			Id = Guid.Empty;
			// Inside this class the simple name SessionItemType binds to the inherited property,
			// so the enum has to be reached through the BackOffice namespace; its Yard value is
			// stored as an int.
			SessionItemType = (int)BackOffice.SessionItemType.Yard;
		}

		[DataMember(IsRequired = true)]
		public Guid Id
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetYardWithOptionsResponse class.
	/// </summary>
	public class GetYardWithOptionsResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetYardWithOptionsResponse class.
		/// </summary>
		public GetYardWithOptionsResponse()
		{
			// Every reference member is given a new instance here, so a response built with this
			// constructor has no null members until a caller overwrites one.
			Yard = new YardInformation();

			GeneralOptions = new GeneralOptionsInformation();
			PaymentOptions = new PaymentOptionsInformation();
			SalesTax = new List<SalesTaxInformation>();
			// The type is reached through Information.BelmeVexService because that namespace is
			// not imported in this file.
			BelmeVexService = new Information.BelmeVexService.BelmeVexServiceInformation();
			LiveFeedCameraExemptData = new List<LiveFeedCameraExemptInformation>();
			ApplicationImages = new List<ApplicationImageInformation>();
			YardGlAccountNumbers = new List<GlAccountNumberInformation>();
			UdlvGlAccountNumbers = new List<UserDefinedListValueQuickDescInformation>();
			// TaxNumber is a plain int, so it reads 0 until the service sets it.
			TaxNumber = 0;
			GeneralLedgerVendors = new List<GeneralLedgerVendorInformation>();
		}

		[DataMember(IsRequired = true)]
		public GeneralOptionsInformation GeneralOptions
		{ get; set; }

		[DataMember(IsRequired = true)]
		public PaymentOptionsInformation PaymentOptions
		{ get; set; }

		[DataMember(IsRequired = true)]
		public List<SalesTaxInformation> SalesTax
		{ get; set; }

		[DataMember(IsRequired = true)]
		public Information.BelmeVexService.BelmeVexServiceInformation BelmeVexService
		{ get; set; }

		/// <summary>
		/// SaveYardWithOptionsRequest calls the matching list LiveFeedCameraExemptList, so copying
		/// between the two contracts cannot rely on the member names matching.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<LiveFeedCameraExemptInformation> LiveFeedCameraExemptData
		{ get; set; }

		[DataMember(IsRequired = true)]
		public int TaxNumber
		{ get; set; }

		[DataMember(IsRequired = true)]
		public List<UserDefinedListValueQuickDescInformation> UdlvGlAccountNumbers
		{ get; set; }

		[DataMember(IsRequired = true)]
		public YardInformation Yard
		{ get; set; }

		/// <summary>
		/// The save request calls the matching list GlAccountNumbers.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<GlAccountNumberInformation> YardGlAccountNumbers
		{ get; set; }

		[DataMember(IsRequired = true)]
		public List<GeneralLedgerVendorInformation> GeneralLedgerVendors
		{ get; set; }

		[DataMember(IsRequired = true)]
		public List<ApplicationImageInformation> ApplicationImages
		{ get; set; }
	}

	#endregion
}
