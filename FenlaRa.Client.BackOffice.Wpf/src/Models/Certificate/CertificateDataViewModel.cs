/*
 * Holds the editable state of one customer certificate for a WPF view and derives some of it. The
 * constructor fills in defaults: new ids, the current user and yard, Pending status and no dates.
 * Choosing a certificate type sets CertificateTypeId and can compute an expiry date from the
 * creation date. IsNew and IsRenewal are kept as opposites, and setting ExpirationDate also
 * refreshes its display string.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
	public class CertificateDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
		CertificateTypeListDataViewModel _selectedCertificateType;
		FenlaRa.Service.Contracts.BackOffice.CertificateStatus _status;
		string _certificateNumber;
		DateTime? _lastPrinted;
		DateTime? _expirationDate;
		/// <summary>
		/// The last expiry date this class computed itself, so a later type change can tell its own
		/// date apart from one set from outside.
		/// </summary>
		DateTime? _computedExpirationDate;
		string _expirationDateDisplay;
		bool _isNew;
		bool _isRenewal;

	    /// <summary>
	    /// A fresh instance starts Pending, with no expiry or print date. Setting IsRenewal to
	    /// false also makes IsNew true.
	    /// </summary>
	    public CertificateDataViewModel(Guid custid)
        {
            Id = Guid.NewGuid();
            CustomerId = custid;
            UserId = FenlaRa.Client.BackOffice.Wpf.Models.User.FenlaRaPrincipal.CurrentUserId;
            IssuingYardId = FenlaRa.Client.BackOffice.Wpf.Classes.YardOptions.YardId;
            CertificateTypeId = Guid.Empty;
            CertificateNumber = string.Empty;
            DateCreated = DateTime.Now;
            LastModifiedDate = DateTime.Now;
			LastPrinted = null;
			ExpirationDate = null;
            BatchPrint = false;
            Status = FenlaRa.Service.Contracts.BackOffice.CertificateStatus.Pending;
            IsRenewal = false;
            IsApplication = false;
            User = FenlaRa.Client.BackOffice.Wpf.Models.User.FenlaRaPrincipal.CurrentUserName;
        }
		public CODE.Framework.Wpf.Mvvm.ViewAction CustomerLookupCommand { get; set; }
	    /// <summary>
	    /// Setting null clears the selection but leaves CertificateTypeId and ExpirationDate
	    /// unchanged.
	    /// </summary>
	    public CertificateTypeListDataViewModel SelectedCertificateType
	    {
		    get
		    {
			    return _selectedCertificateType;
		    }
		    set
		    {
			    _selectedCertificateType = value;
				if (_selectedCertificateType == null)
					return;

			    CertificateTypeId = _selectedCertificateType.Id;
				// A type with no unit or no duration stores its id but leaves the expiry date
				// alone.
				if (_selectedCertificateType.ExpirationDateType == null || _selectedCertificateType.TimeToExpiration == null)
					return;
			    // An expiry date set elsewhere, for example one mapped from a loaded certificate, is
			    // never overwritten; a date computed here is recomputed when the type changes.
			    if (ExpirationDate != null && ExpirationDate != _computedExpirationDate)
				    return;

			    var days = _selectedCertificateType.TimeToExpiration.Value;
			    // Each result is cut to midnight with .Date. For example, Weeks with
			    // TimeToExpiration 2 gives DateCreated plus 14 days at 00:00. A unit with no case
			    // here leaves ExpirationDate as it was.
			    switch ((FenlaRa.Service.Contracts.BackOffice.DateFormatType) _selectedCertificateType.ExpirationDateType.Value)
			    {
				    case FenlaRa.Service.Contracts.BackOffice.DateFormatType.Days:
					    ExpirationDate = DateCreated.AddDays(days).Date;
					    break;
				    case FenlaRa.Service.Contracts.BackOffice.DateFormatType.Weeks:
					    ExpirationDate = DateCreated.AddDays(days*7).Date;
					    break;
				    case FenlaRa.Service.Contracts.BackOffice.DateFormatType.Months:
					    // The count held in days is added as calendar months here and as years in
					    // the next case.
					    ExpirationDate = DateCreated.AddMonths(days).Date;
						break;
				    case FenlaRa.Service.Contracts.BackOffice.DateFormatType.Years:
					    ExpirationDate = DateCreated.AddYears(days).Date;
						break;
			    }
			    // Remembering the value lets the guard above accept a recompute when another type
			    // is chosen.
			    _computedExpirationDate = ExpirationDate;
		    }
	    }
	    /// <summary>
	    /// Built anew from the enum on every read, so the bound list always matches the
	    /// CertificateStatus values.
	    /// </summary>
	    public System.Collections.Generic.List<FenlaRa.Service.Contracts.BackOffice.EnumsForBinding<FenlaRa.Service.Contracts.BackOffice.CertificateStatus>> StatusList
	    {
		    get { return FenlaRa.Service.Contracts.BackOffice.EnumSupport.GetEnumForBinding<FenlaRa.Service.Contracts.BackOffice.CertificateStatus>(); }
	    }
	    public FenlaRa.Service.Contracts.BackOffice.CertificateStatus Status
		{
			get { return _status; }
			set { _status = value; }
		}
	    public Guid Id { get; set; }
		public Guid CustomerId { get; set; }
		public Guid UserId { get; set; }
		public Guid CertificateTypeId { get; set; }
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
		/// <summary>
		/// Invalidating actions makes the bound commands check again whether they can run once a
		/// print time is set.
		/// </summary>
		public DateTime? LastPrinted
		{
			get { return _lastPrinted; }
			set
			{
				_lastPrinted = value;
				InvalidateAllActions();
			}
		}
	    /// <summary>
	    /// ExpirationDateDisplay is derived from this value, so both names are raised.
	    /// </summary>
	    public DateTime? ExpirationDate
		{
			get { return _expirationDate; }
			set
			{
				_expirationDate = value;
				NotifyChanged("ExpirationDate");
				NotifyChanged("ExpirationDateDisplay");
			}
		}
	    /// <summary>
	    /// The getter depends only on ExpirationDate and shows "//" when there is no date.
	    /// </summary>
	    public string ExpirationDateDisplay
		{
		    get
		    {
			    if (ExpirationDate != null)
				    return ExpirationDate.Value.ToShortDateString();
			    return "//";
		    }
		    set { _expirationDateDisplay = value; }
		}
		public Guid IssuingYardId { get; set; }
		/// <summary>
		/// IsNew and IsRenewal share one state: setting either one stores the opposite in the
		/// other, and both changes are raised so paired radio buttons stay in step.
		/// </summary>
		public bool IsNew
		{
			get { return _isNew; }
			set
			{
				_isNew = value;
				_isRenewal = !value;
				NotifyChanged("IsNew");
				NotifyChanged("IsRenewal");
			}
		}
		public bool IsRenewal
		{
			get{ return _isRenewal; }
			set
			{
				_isRenewal = value;
				_isNew = !value;
				NotifyChanged("IsRenewal");
				NotifyChanged("IsNew");
			}
		}
		public bool IsApplication { get; set; }
		public string User { get; set; }
    }
}
