/*
 * Defines the contract for writing a yard together with its option groups, mostly the same groups
 * the GetYardWithOptions response returns. The request carries the yard record, options, sales
 * tax, BelmeVexService settings, GL data, camera-exempt entries and images, and marks its session
 * item as a yard. The response adds no members to BaseResponse.
 */
using System.Collections.Generic;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region SaveYardWithOptions

	/// <summary>
	/// Creates a new instance of the SaveYardWithOptionsRequest class.
	/// </summary>
	public class SaveYardWithOptionsRequest : SessionUpdateRequest
	{
		/// <summary>
		/// Creates a new instance of the SaveYardWithOptionsRequest class.
		/// </summary>
		public SaveYardWithOptionsRequest()
		{
			// Each member is given a new instance except GlAccountNumbers, which is never set
			// here.
			Yard = new YardInformation();
			GeneralOptions = new GeneralOptionsInformation();
			PaymentOptions = new PaymentOptionsInformation();
			SalesTax = new List<SalesTaxInformation>();
			BelmeVexService = new BelmeVexServiceInformation();
			GeneralLedgerVendors = new List<GeneralLedgerVendorInformation>();
			LiveFeedCameraExemptList = new List<LiveFeedCameraExemptInformation>();
			ApplicationImages = new List<ApplicationImageInformation>();
			// The BackOffice prefix is needed because the simple name SessionItemType means the
			// inherited property inside this class; the enum's Yard value is stored as an int.
			SessionItemType = (int)BackOffice.SessionItemType.Yard;
		}

		[DataMember(IsRequired = true)]
		public GeneralOptionsInformation GeneralOptions
		{ get; set; }

		/// <summary>
		/// This list is not created in the constructor, so it stays null until the caller assigns
		/// it.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<GlAccountNumberInformation> GlAccountNumbers
		{ get; set; }

		[DataMember(IsRequired = true)]
		public PaymentOptionsInformation PaymentOptions
		{ get; set; }

		[DataMember(IsRequired = true)]
		public List<SalesTaxInformation> SalesTax
		{ get; set; }

		/// <summary>
		/// The type name needs no prefix here because the BelmeVexService namespace is imported in
		/// this file.
		/// </summary>
		[DataMember(IsRequired = true)]
		public BelmeVexServiceInformation BelmeVexService
		{ get; set; }

		[DataMember(IsRequired = true)]
		public YardInformation Yard
		{ get; set; }

		[DataMember(IsRequired = true)]
		public List<GeneralLedgerVendorInformation> GeneralLedgerVendors
		{ get; set; }

		[DataMember(IsRequired = true)]
		public List<LiveFeedCameraExemptInformation> LiveFeedCameraExemptList
		{ get; set; }

		[DataMember(IsRequired = true)]
		public List<ApplicationImageInformation> ApplicationImages
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the SaveYardWithOptionsResponse class.
	/// </summary>
	public class SaveYardWithOptionsResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the SaveYardWithOptionsResponse class.
		/// </summary>
		public SaveYardWithOptionsResponse()
		{ }
	}

	#endregion
}
