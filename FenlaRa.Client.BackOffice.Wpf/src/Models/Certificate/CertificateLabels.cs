/*
 * Exposes the display texts for certificate screens as read-only string properties that views can
 * bind to. Each getter looks its text up through Helper.GetTextOptionsText with a TextBindingName
 * key. The getters store nothing, so a text is fetched anew on every read.
 */
using System.ComponentModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
	/// <summary>
	/// Plain class with no change notification, so a binding reads each label when it evaluates and
	/// is not told of later text changes.
	/// </summary>
	public class CertificateLabels
	{
		/// <summary>
		/// Each Display property maps one-to-one to the TextBindingName key of the same stem, apart
		/// from CertificateNumberDisplay.
		/// </summary>
		public string CertificateDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Certificate); } }
		public string CertificatesDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Certificates); } }
		public string CertificateTypeDisplay { get { return Helper.GetTextOptionsText(TextBindingName.CertificateType); } }
		public string IssuingYardDisplay { get { return Helper.GetTextOptionsText(TextBindingName.IssuingYard); } }
		public string YardDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Yard); } }

		public string LastModifiedDisplay { get { return Helper.GetTextOptionsText(TextBindingName.LastModified); } }

		public string IsApplicationDisplay { get { return Helper.GetTextOptionsText(TextBindingName.IsApplication); } }
		
		public string IsDisabledDisplay { get { return Helper.GetTextOptionsText(TextBindingName.IsDisabled); } }
		public string StatusDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Status); } }
		public string BatchPrintDisplay { get { return Helper.GetTextOptionsText(TextBindingName.BatchPrint); } }
		public string CodeDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Code); } }
		public string DescriptionDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Description); } }
		/// <summary>
		/// Reuses the Certificate text rather than a key of its own and appends " # ", so a
		/// Certificate text of "Certificate" yields "Certificate # ".
		/// </summary>
		public string CertificateNumberDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Certificate) + " # "; } }
		public string ExpirationDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Expiration); } }
		public string LastPrintedDisplay { get { return Helper.GetTextOptionsText(TextBindingName.LastPrinted); } }
		public string IsOneTimeUseDisplay { get { return Helper.GetTextOptionsText(TextBindingName.IsOneTimeUse); } }
		public string ApplyAllCommoditiesDisplay { get { return Helper.GetTextOptionsText(TextBindingName.ApplyAllCommodities); } }
		public string IsProvidedByCustomerDisplay { get { return Helper.GetTextOptionsText(TextBindingName.IsProvidedByCustomer); } }
		public string RelatedCommoditiesDisplay { get { return Helper.GetTextOptionsText(TextBindingName.RelatedCommodities); } }

		public string ApplicationTypeDisplay { get { return Helper.GetTextOptionsText(TextBindingName.ApplicationType); } }
		public string UserDisplay { get { return Helper.GetTextOptionsText(TextBindingName.User); } }
		public string PaymentRestrictionDisplay { get { return Helper.GetTextOptionsText(TextBindingName.PaymentRestriction); } }
		
     }
}
