/*
 * Holds the data of the workstation printing page as bindable models: the loaded reports,
 * printers, form settings, parameters and category links, plus the edit forms split into one
 * collection per category and a selected form for most categories. FormSettingModel,
 * FormParameterModel and EditBolFormModel mark their user-editable values with [Comparable], so
 * Compare.Detailed can list which of those values differ between two copies. Clone uses
 * MemberwiseClone, which copies backing fields without running setters, so cloning raises no
 * change notifications and sends no alerts. The setters never compare the old value with the new
 * one, so assigning an equal value still notifies, and in FormSettingModel and FormParameterModel
 * it still sends an alert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    /// <summary>
    /// Captions for the printing page.
    /// </summary>
    public class PrintingLabels
    {
    }

    /// <summary>
    /// The printing page: the loaded reports, forms, parameters and printers, the edit forms split
    /// by category, and the selected form of each category.
    /// </summary>
    public class PrintingModel : ViewModelLite
    {
        /// <summary>
        /// These are the backing fields of the selected form of each category; the bill of lading
        /// selection uses its own model type.
        /// </summary>
        private EditFormModel _selectedScaleEditForm;
        private EditFormModel _selectedCashierEditForm;
        private EditFormModel _selectedMailingEditForm;
        private EditFormModel _selectedOtherEditForm;
        private EditFormModel _selectedSalesEditForm;
        private EditBolFormModel _selectedBillOfLadingEditForm;

        public PrintingModel()
        {
            // Every collection is created here, so a new model can be filled with Add without null
            // checks. The collection properties have public setters, and replacing a collection
            // raises no change notification.
            ReportCollection = new ObservableCollection<BasicReportModel>();
            PrinterCollection = new ObservableCollection<PrinterInformation>();
            FormSettingCollection = new ObservableCollection<FormSettingModel>();
            FormParameterCollection = new ObservableCollection<FormParameterModel>();
            CategoryFormTypeCollection = new ObservableCollection<CategoryFormTypeModel>();
            BillOfLadingEditFormCollection = new ObservableCollection<EditBolFormModel>();
            ScaleEditFormCollection = new ObservableCollection<EditFormModel>();
            CashierEditFormCollection = new ObservableCollection<EditFormModel>();
            SalesEditFormCollection = new ObservableCollection<EditFormModel>();
            OtherEditFormCollection = new ObservableCollection<EditFormModel>();
            MailingEditFormCollection = new ObservableCollection<EditFormModel>();
            GeneralLedgerEditFormCollection = new ObservableCollection<EditFormModel>();
        }

        public ObservableCollection<BasicReportModel> ReportCollection { get; set; }

        public ObservableCollection<PrinterInformation> PrinterCollection { get; set; }

        public ObservableCollection<FormSettingModel> FormSettingCollection { get; set; }

        public ObservableCollection<FormParameterModel> FormParameterCollection { get; set; }

        public ObservableCollection<CategoryFormTypeModel> CategoryFormTypeCollection { get; set; }

        /// <summary>
        /// Bill of lading forms use EditBolFormModel, which carries its own printer, copies and
        /// report fields instead of a FormSettingModel.
        /// </summary>
        public ObservableCollection<EditBolFormModel> BillOfLadingEditFormCollection { get; set; }

        public ObservableCollection<EditFormModel> ScaleEditFormCollection { get; set; }

        public ObservableCollection<EditFormModel> CashierEditFormCollection { get; set; }

        public ObservableCollection<EditFormModel> SalesEditFormCollection { get; set; }

        public ObservableCollection<EditFormModel> OtherEditFormCollection { get; set; }

        public ObservableCollection<EditFormModel> MailingEditFormCollection { get; set; }

        public ObservableCollection<EditFormModel> GeneralLedgerEditFormCollection { get; set; }

        /// <summary>
        /// Each Selected setter only stores the value and notifies. It does not check that the form
        /// belongs to the matching category collection.
        /// </summary>
        public EditFormModel SelectedScaleEditForm
        {
            get { return _selectedScaleEditForm; }
            set
            {
                _selectedScaleEditForm = value;
                NotifyChanged(() => SelectedScaleEditForm);
            }
        }

        public EditFormModel SelectedCashierEditForm
        {
            get { return _selectedCashierEditForm; }
            set
            {
                _selectedCashierEditForm = value;
                NotifyChanged(() => SelectedCashierEditForm);
            }
        }

        public EditFormModel SelectedMailingEditForm
        {
            get { return _selectedMailingEditForm; }
            set
            {
                _selectedMailingEditForm = value;
                NotifyChanged(() => SelectedMailingEditForm);
            }
        }

        public EditFormModel SelectedOtherEditForm
        {
            get { return _selectedOtherEditForm; }
            set
            {
                _selectedOtherEditForm = value;
                NotifyChanged(() => SelectedOtherEditForm);
            }
        }

        public EditFormModel SelectedSalesEditForm
        {
            get { return _selectedSalesEditForm; }
            set
            {
                _selectedSalesEditForm = value;
                NotifyChanged(() => SelectedSalesEditForm);
            }
        }

        public EditBolFormModel SelectedBillOfLadingEditForm
        {
            get { return _selectedBillOfLadingEditForm; }
            set
            {
                _selectedBillOfLadingEditForm = value;
                NotifyChanged(() => SelectedBillOfLadingEditForm);
            }
        }
    }

    /// <summary>
    /// A report that can be printed for a form type.
    /// </summary>
    public class BasicReportModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public FormType FormType { get; set; }
    }

    /// <summary>
    /// Which category (scale, payment, sales...) a form type is edited under.
    /// </summary>
    public class CategoryFormTypeModel
    {
        public Guid Id { get; set; }

        public FormCategoryType FormCategoryType { get; set; }

        public FormType FormType { get; set; }
    }

    /// <summary>
    /// One form type of a category with its setting and the reports it may print.
    /// </summary>
    public class EditFormModel
    {
        /// <summary>
        /// The form type is wrapped in EnumsForBinding. ReportCollection is a plain List, so items
        /// added after binding raise no collection change, unlike the ObservableCollection in
        /// EditBolFormModel.
        /// </summary>
        public EnumsForBinding<FormType> FormType { get; set; }

        public FormSettingModel FormSettingModel { get; set; }

        public List<BasicReportModel> ReportCollection { get; set; }
    }

    /// <summary>
    /// How this workstation prints one form type. Edits to a [Comparable] property mark the
    /// settings for saving; each edit is also sent as an alert.
    /// </summary>
    public class FormSettingModel : ViewModelLite, ICloneable
    {
        private string _printer;
        private int _copies;
        private bool _isPrint;
        private Guid _reportId;

        public FormSettingModel()
        {
            // Printer starts empty, not null, and is assigned through the setter, so constructing
            // a setting already raises a change and sends a PrinterChanged alert. Compare.Detailed
            // uses Equals, so a copy holding "" and one holding null count as different.
            Printer = string.Empty;
            // A new setting starts with no parameters.
            FormParameterCollection = new List<FormParameterModel>();
        }

        /// <summary>
        /// Id, LocalComputerSettingsId, FormType and the parameter list are not [Comparable], so
        /// Compare.Detailed ignores any difference in them.
        /// </summary>
        public Guid Id { get; set; }

        public Guid LocalComputerSettingsId { get; set; }

        public FormType FormType { get; set; }

        public List<FormParameterModel> FormParameterCollection { get; set; }

        [Comparable]
        public string Printer
        {
            get { return _printer; }
            set
            {
                _printer = value;
                NotifyChanged(() => Printer);
                // The alert is sent after the change notification and carries this setting as its
                // argument.
                SendAlert(AlertType.PrinterChanged, this);
            }
        }

        [Comparable]
        public int Copies
        {
            get { return _copies; }
            set
            {
                // There is no range check: zero or negative copy counts are stored and alerted
                // like any other value.
                _copies = value;
                NotifyChanged(() => Copies);
                SendAlert(AlertType.CopiesChanged, this);
            }
        }

        [Comparable]
        public bool IsPrint
        {
            get { return _isPrint; }
            set
            {
                _isPrint = value;
                NotifyChanged(() => IsPrint);
                SendAlert(AlertType.IsPrintChanged, this);
            }
        }

        /// <summary>
        /// Guids compare by value. Example: a clone holding one report id and an edited copy
        /// holding another give one Variance named ReportId, with both Guids in it.
        /// </summary>
        [Comparable]
        public Guid ReportId
        {
            get { return _reportId; }
            set
            {
                _reportId = value;
                NotifyChanged(() => ReportId);
                SendAlert(AlertType.ReportChanged, this);
            }
        }

        /// <summary>
        /// Shallow copy: the clone shares the parameter list until the caller replaces it.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// One on/off parameter of a form setting.
    /// </summary>
    public class FormParameterModel : ViewModelLite, ICloneable
    {
        private bool _value;

        public Guid Id { get; set; }

        public Guid CategoryFormTypeId { get; set; }

        public Guid FormSettingId { get; set; }

        public EnumsForBinding<FormParameterType> ParameterType { get; set; }

        /// <summary>
        /// This is the only [Comparable] member of the class, so Compare.Detailed on two parameters
        /// returns at most one Variance.
        /// </summary>
        [Comparable]
        public bool Value
        {
            get { return _value; }
            set
            {
                _value = value;
                NotifyChanged(() => Value);
                SendAlert(AlertType.ValueChanged, this);
            }
        }

        public object Clone()
        {
            // The Guid and bool fields of the clone are copies by value.
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// How this workstation prints one bill-of-lading name.
    /// </summary>
    public class EditBolFormModel : ViewModelLite, ICloneable
    {
        /// <summary>
        /// Unlike the FormSettingModel setters, these setters send no alert; differences are still
        /// found through [Comparable] and Compare.Detailed.
        /// </summary>
        private string _description;
        private Guid? _printReportId;
        private string _printer;
        private int _printCopies;
        private int _printLines;
        private bool _pdfToJpegger;
        private bool _isPrint;

        public EditBolFormModel()
        {
            // ReportCollection starts empty, while _printer and _description start null, not
            // empty.
            ReportCollection = new ObservableCollection<BasicReportModel>();
        }

        public Guid Id { get; set; }

        public Guid SettingsId { get; set; }

        /// <summary>
        /// BolNameUdlv and ReportCollection are not [Comparable], and Clone copies their
        /// references, so a clone and its source share both objects.
        /// </summary>
        public UserDefinedComboListViewModel BolNameUdlv { get; set; }

        public ObservableCollection<BasicReportModel> ReportCollection { get; set; }

        [Comparable]
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged(() => Description);
            }
        }

        /// <summary>
        /// Because the value is nullable, Compare.Detailed treats two nulls as equal and treats
        /// null against a Guid as a variance.
        /// </summary>
        [Comparable]
        public Guid? PrintReportId
        {
            get { return _printReportId; }
            set
            {
                _printReportId = value;
                NotifyChanged(() => PrintReportId);
            }
        }

        [Comparable]
        public string Printer
        {
            get { return _printer; }
            set
            {
                _printer = value;
                NotifyChanged(() => Printer);
            }
        }

        [Comparable]
        public int PrintCopies
        {
            get { return _printCopies; }
            set
            {
                _printCopies = value;
                NotifyChanged(() => PrintCopies);
            }
        }

        /// <summary>
        /// PrintCopies and PrintLines accept any int; nothing here limits them.
        /// </summary>
        [Comparable]
        public int PrintLines
        {
            get { return _printLines; }
            set
            {
                _printLines = value;
                NotifyChanged(() => PrintLines);
            }
        }

        [Comparable]
        public bool PdfToJpegger
        {
            get { return _pdfToJpegger; }
            set
            {
                _pdfToJpegger = value;
                NotifyChanged(() => PdfToJpegger);
            }
        }

        [Comparable]
        public bool IsPrint
        {
            get { return _isPrint; }
            set
            {
                _isPrint = value;
                NotifyChanged(() => IsPrint);
            }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
