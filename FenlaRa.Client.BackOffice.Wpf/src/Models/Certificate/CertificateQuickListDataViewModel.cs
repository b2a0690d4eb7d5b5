/*
 * Holds one certificate row for a quick list and maps its fields onto the standard view model's
 * Text1 to Text5 and Number1 slots. The constructor starts with empty Guids and strings, creation
 * and modification dates from DateHelper, and a Pending status. CertificateNumber and
 * ExpirationDate raise change notifications, and ExpirationDate also notifies
 * ExpirationDateDisplay because that text is computed from it.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
  public class CertificateQuickListDataViewModel : StandardViewModel
  {
    private CertificateStatus _status;
    private string _certificateNumber;
    private DateTime? _lastPrinted;
    private DateTime? _expirationDate;
    private string _expirationDateDisplay;

    public CertificateQuickListDataViewModel()
    {
      Id = Guid.Empty;
      CustomerId = Guid.Empty;
      Customer = string.Empty;
      User = string.Empty;
      CertificateTypeId = Guid.Empty;
      CertificateType = string.Empty;
      CertificateNumber = string.Empty;
      DateCreated = DateHelper.Now();
      LastModifiedDate = DateHelper.Now();
      LastPrinted = null;
      ExpirationDate = null;
      BatchPrint = false;
      Status = CertificateStatus.Pending;
      Yard = string.Empty;
      IsApplication = false;
      ApplicationType = null;
    }

    /// <summary>
    /// Builds a new list from the CertificateStatus enum on each read, for binding.
    /// </summary>
    public List<EnumsForBinding<CertificateStatus>> StatusList => EnumSupport.GetEnumForBinding<CertificateStatus>();

    public CertificateStatus Status
    {
      get { return _status; }
      set
      {
        _status = value;
      }
    }

    public Guid Id { get; set; }
    public Guid CustomerId { get; set; }
    public string Customer { get; set; }

    public Guid UserId { get; set; }
    public Guid CertificateTypeId { get; set; }
    public string CertificateType { get; set; }
    public int? ApplicationType { get; set; }

    public string CertificateNumber
    {
      get { return _certificateNumber; }
      set
      {
        _certificateNumber = value;
        NotifyChanged("CertificateNumber");
      }
    }

    public DateTime DateCreated { get; set; }
    public DateTime LastModifiedDate { get; set; }
    public bool BatchPrint { get; set; }
    public DateTime? LastPrinted
    {
      get
      {
        return _lastPrinted;
      }
      set
      {
        _lastPrinted = value;
        // Re-evaluates the view model's actions when the print date changes; no property change
        // notification is raised here.
        InvalidateAllActions();
      }
    }

    public DateTime? ExpirationDate
    {
      get { return _expirationDate; }
      set
      {
        _expirationDate = value;
        NotifyChanged("ExpirationDate");
        // ExpirationDateDisplay is derived from ExpirationDate, so raising its notification too
        // keeps anything bound to the formatted text current.
        NotifyChanged("ExpirationDateDisplay");
      }
    }

    public string ExpirationDateDisplay
    {
      get
      {
        // Computed on every read from ExpirationDate in the current culture's short date format; a
        // null date yields "//".
        if (ExpirationDate.HasValue)
          return ExpirationDate.Value.ToShortDateString();
        return "//";
      }
      set
      {
        _expirationDateDisplay = value;
      }
    }
    public string Yard { get; set; }
    public bool IsApplication { get; set; }
    public string User { get; set; }

    public override string Text1
    {
      get
      {
        return CertificateNumber;
      }
    }

    public override string Text2
    {
      get
      {
        return CertificateType;
      }
    }

    public override string Text3
    {
      get
      {
        // Joins a localized label from Helper with the last print date, or with "//" when
        // LastPrinted is null, giving "label: //".
        return Helper.GetTextOptionsText(TextBindingName.CertificatePrinted) + ": " + (LastPrinted == null ? "//" : LastPrinted.Value.ToShortDateString());
      }
    }

    public override string Text4
    {
      get
      {
        // Reuses ExpirationDateDisplay, so a missing expiration date shows the same "//"
        // placeholder as Text3.
        return Helper.GetTextOptionsText(TextBindingName.CertificateExpirationDate) + ": " + ExpirationDateDisplay;
      }
    }

    public override string Text5
    {
      get
      {
        return Customer;
      }
    }

    /// <summary>
    /// Fills Number1 with the Yard text.
    /// </summary>
    public override string Number1
    {
      get
      {
        return Yard;
      }
    }
  }
}
