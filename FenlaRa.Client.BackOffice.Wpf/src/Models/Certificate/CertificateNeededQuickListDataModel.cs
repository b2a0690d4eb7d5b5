/*
 * Builds one display row for a certificate a customer needs, turning its properties into the
 * Text1–Text5 and Number1 strings a quick list shows. Text3 calls CopiedToJpegger on every read,
 * and that method sends a GetJpeggerReference request keyed by the related certificate's Id.
 * Calling CheckJpegger raises a change notice for Text3, so bound views read it again and the
 * lookup runs again.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
  public class CertificateNeededQuickListDataModel : StandardViewModel
  {
    /// <summary>
    /// Gives the strings and object references non-null starting values so the Text getters can
    /// format them before a mapper or caller fills them in. CommodityId is the one reference left
    /// null.
    /// </summary>
    public CertificateNeededQuickListDataModel()
    {
      Id = Guid.Empty;
      CodeValue = string.Empty;
      Description = string.Empty;
      IsCustomerProvided = false;
      CommodityId = null;
      CommodityDescription = string.Empty;
      IsPending = false;
      RelatedCertificate = new CertificateInformation();
      CertificateType = new CertificateTypeInformation();
      SaveToTicketsOnClose = false;
      RestrictsAllCommodities = false;
      NeededForPurchase = false;
    }
    public Guid Id { get; set; }
    public string CodeValue { get; set; }
    public string Description { get; set; }
    public bool IsCustomerProvided { get; set; }
    public List<Guid> CommodityId { get; set; }
    public string CommodityDescription { get; set; }
    public bool IsPending { get; set; }
    public CertificateTypeInformation CertificateType { get; set; }
    public CertificateInformation RelatedCertificate { get; set; }
    public bool SaveToTicketsOnClose { get; set; }
    public bool RestrictsAllCommodities { get; set; }
    public bool NeededForPurchase { get; set; }

    public void CheckJpegger()
    {
      // Text3 is computed rather than stored, so this notice is the way to make bindings re-read
      // it and repeat the lookup.
      NotifyChanged("Text3");
    }

    #region Private Methods
    private string GetYard()
    {

      return Helper.GetYardListInfo(RelatedCertificate.IssuingYardId).Name;
    }

    /// <summary>
    /// Sends no request and returns false when there is no related certificate or its Id is empty.
    /// Otherwise it returns true only when the response reports Success and carries a non-empty
    /// JpeggerTableId.
    /// </summary>
    private bool CopiedToJpegger()
    {
      if (RelatedCertificate == null || RelatedCertificate.Id == Guid.Empty)
        return false;

      var db = new JpeggerDatabaseInformation
      {
        DbName = YardOptions.JpeggerDatabaseName,
        DbTable = "CUST_CERTS"
      };

      var request = new GetJpeggerReferenceRequest
      {
        JpeggerDatabase = db,
        JpeggerReferenceId = RelatedCertificate.Id,
        PictureType = PictureType.Certificate,
      };

      var response = Jpegger.GetJpeggerReference(request);

      if (response.Success && (!String.IsNullOrEmpty(response.JpeggerTableId)))
      {
        return true;
      }
      return false;
    }
    #endregion

    #region ViewAction Overrides

    public override string Text1 => Description;

    public override string Text2
    {
      get
      {
        // Example: a CommodityDescription of "All Commodities" is shown as the commodity label
        // followed by ": All". Any other value is shown unchanged after the label.
        return string.Format(Helper.GetTextOptionsText(TextBindingName.Commodity) + ": {0}",
          CommodityDescription == "All Commodities"
            ? "All"
            : CommodityDescription);
      }
    }

    /// <summary>
    /// Each read of this property makes a service call through CopiedToJpegger.
    /// </summary>
    public override string Text3 => string.Format("Copied to Jpegger: {0}", CopiedToJpegger() ? "Y" : "N");
    public override string Text4 => IsPending ? "Pending" : "Approved";

    public override string Text5 => string.Format("Restricts All: {0}", RestrictsAllCommodities ? "Y" : "N");

    /// <summary>
    /// Falls back to "N/A" when no related certificate is attached.
    /// </summary>
    public override string Number1 => RelatedCertificate != null
      ? RelatedCertificate.CertificateNumber
      : "N/A";

    #endregion
  }
}
