/*
 * Holds the view models for report form settings. CategoryFormModel pairs a form category with a
 * form type, and FormSettingsModel holds the print settings for one form type along with its
 * FormSettingsParameterModel rows, each of which wraps a FormParameterModel. FormSettingsModel and
 * its parent LocalComputerSettingsEditViewModel share state: changing IsPrint copies the flag into
 * the matching FormCategoryDataModel entry of the parent's FormTypeList2. Notify cascades from
 * FormCategoryParameterViewModel to the settings and then to each parameter. The display
 * properties turn enum names into readable text by replacing underscores with spaces.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    #region CategoryFormModel
    /// <summary>
    /// Category Form Model
    /// </summary>
    public class CategoryFormModel : ViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryFormModel" /> class.
        /// </summary>
        public CategoryFormModel()
        {
            // Each instance gets a new random Id and starts as Printing with Not_A_Form, so
            // CategoryDisplay reads "Printing" and FormDisplay reads "Not A Form".
            Id = Guid.NewGuid();

            Category = FormCategoryType.Printing;
            FormType = FormType.Not_A_Form;
        }

        public Guid Id { get; set; }

        private FormCategoryType _category;
        public FormCategoryType Category
        {
            get { return _category; }
            set
            {
                _category = value;
                // The setter announces only CategoryDisplay, not Category itself, so bindings to
                // the derived text refresh while the enum value raises no event of its own.
                NotifyChanged("CategoryDisplay");
            }
        }

        public string CategoryDisplay
        {
            // Every underscore in the enum name becomes a space; a name without underscores, such
            // as Printing, comes through unchanged.
            get { return Category.ToString().Replace( "_", " " ); }
        }

        private FormType _formType;

        public string FormDisplay
        {
            get { return FormType.ToString().Replace( "_", " " ); }
        }


        public FormType FormType
        {
            get
            {

                return _formType;
            }
            set
            {
                _formType = value;
                NotifyChanged("FormDisplay");
            }

        }
    }
    #endregion

    #region FormCategoryDataModel

    /// <summary>
    /// Row item for a form-type list. Display supplies Text1 for StandardViewModel templates, and
    /// FormSettingsModel.IsPrint finds rows by their ItemType and keeps their IsPrint flag in step.
    /// </summary>
    public class FormCategoryDataModel : StandardViewModel
    {
        private bool _isPrint;
        /// <summary>
        /// Initializes a new instance of the <see cref="FormCategoryDataModel" /> class.
        /// </summary>
        public FormCategoryDataModel(bool isPrint = false)
        {
            Display = string.Empty;
            Value = 0;
            IsPrint = isPrint;
        }
        public string Display { get; set; }

        public bool IsPrint
        {
            get { return _isPrint; }
            set
            {
                _isPrint = value;
                NotifyChanged("IsPrint");
            }
        }

        /// <summary>
        /// Typed as object, but FormSettingsModel.IsPrint casts it to FormType, so the entries
        /// searched there must hold a boxed FormType.
        /// </summary>
        public object ItemType { get; set; }

        public override string Text1
        {
            get { return Display; }
        }

        public int Value { get; set; }
    }

    #endregion

    #region FormCategoryParameterViewModel

    /// <summary>
    /// FormCategoryParameterViewModel
    /// </summary>
    public class FormCategoryParameterViewModel : ViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormCategoryParameterViewModel" /> class.
        /// </summary>
        /// <param name="formSettings">The form settings.</param>
        public FormCategoryParameterViewModel(FormSettingsModel formSettings = null)
        {
            // A null argument gets a new FormSettingsModel, so FormSettingData is non-null after
            // construction and Notify can call through it.
            FormSettingData = formSettings ?? new FormSettingsModel();
            FormCategory = new CategoryFormModel();
            ParameterTypes = null;
        }

        /// <summary>
        /// Notifies this instance.
        /// </summary>
        public void Notify()
        {
            // Delegates to the settings model, which refreshes each of its parameters and then
            // itself.
            FormSettingData.Notify();
        }

        public CategoryFormModel FormCategory { get; set; }

        public FormSettingsModel FormSettingData { get; set; }

        public List<FormParameterModel> ParameterTypes { get; set; }
    }
    #endregion

    #region FormParameterModel
    /// <summary>
    /// FormParameterModel
    /// </summary>
    public class FormParameterModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormParameterModel" /> class.
        /// </summary>
        public FormParameterModel()
        {
            Id = Guid.NewGuid();

            CategoryFormId = Guid.Empty;
            ParameterTypeEnum = FormParameterType.NONE;
        }

        public Guid Id { get; set; }

        /// <summary>
        /// Category form parameter
        /// </summary>
        /// <value>The category form identifier.</value>
        public Guid CategoryFormId { get; set; }

        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        /// <value>The type of the parameter enum.</value>
        public FormParameterType ParameterTypeEnum { get; set; }
    }
    #endregion

    #region FormSettingsModel

    /// <summary>
    /// Form Settings Model
    /// </summary>
    public class FormSettingsModel : ViewModel
    {
        /// <summary>
        /// A public field assigned from outside; while it is null, the IsPrint setter only raises
        /// its own notification and skips syncing the list.
        /// </summary>
        public LocalComputerSettingsEditViewModel Parent;
        private FormType _formType;
        private bool _isPrint;
        private ReportViewModel _selectedReport;
        /// <summary>
        /// Initializes a new instance of the <see cref="FormSettingsModel" /> class.
        /// </summary>
        public FormSettingsModel()
        {
            Id = Guid.NewGuid();

            LocalComputerSettingId = Guid.Empty;
            ReportId = Guid.Empty;
            Printer = string.Empty;
            Copies = 0;
            // Parent is still null at this point, so this assignment never reaches a parent list.
            IsPrint = false;
            FormParameters = null;
            FormType = FormType.Not_A_Form;
            SelectedReport = null;
        }

        public int Copies { get; set; }

        public ObservableCollection<FormSettingsParameterModel> FormParameters { get; set; }

        public FormType FormType
        {
            get { return _formType; }
            set
            {
                _formType = value;
                NotifyChanged("FormTypeDisplay");
            }
        }

        public string FormTypeDisplay
        {
            // Replaces underscores with spaces and appends a question mark, so Not_A_Form gives
            // "Not A Form?".
            get { return FormType.ToString().Replace( "_", " " ) + "?"; }
        }

        public Guid Id { get; set; }

        public bool IsPrint
        {
            get { return _isPrint; }
            set
            {
                _isPrint = value;
                NotifyChanged("IsPrint");
                // Finds the first FormTypeList2 entry whose ItemType equals the current FormType,
                // gives it the same flag, and then has the parent refresh its list. The lookup
                // uses FormType, so set FormType before IsPrint once Parent is attached.
                if ( Parent != null )
                {
                    FormCategoryDataModel tryFindItem =
                        Parent.FormTypeList2.FirstOrDefault( itm => (FormType)itm.ItemType == FormType );

                    if(tryFindItem != null)
                        tryFindItem.IsPrint = _isPrint;

                    Parent.NotifyFormList();
                }
            }
        }

        public Guid LocalComputerSettingId { get; set; }

        public string Printer { get; set; }

        public Guid ReportId { get; set; }

        public ReportViewModel SelectedReport
        {
            get
            {
                return _selectedReport;
            }
            set
            {
                _selectedReport = value;
                // A null report is stored, but ReportId keeps its last value and no SelectedReport
                // notification is raised.
                if(_selectedReport == null)
                    return;

                ReportId = _selectedReport.Id;
                NotifyChanged("SelectedReport");
            }
        }

        public void Notify()
        {
            // Refreshes the parameters first, then raises an empty property name, which WPF
            // bindings read as every property of this model having changed.
            if ( FormParameters != null )
                FormParameters.ToList().ForEach( par => par.Notify() );

            NotifyChanged("");
        }
    }

    #endregion

    #region FormSettingsParameterModel

    /// <summary>
    /// FormSettingsParameterModel
    /// </summary>
    public class FormSettingsParameterModel : ViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormSettingsParameterModel" /> class.
        /// </summary>
        public FormSettingsParameterModel()
        {
            Id = Guid.NewGuid();

            FormSettingsId = Guid.Empty;
            FormParameterId = Guid.Empty;

            BoolValue = false;
            // Starts with a new FormParameterModel so that ParameterContentDisplay can read its
            // type without a null check; with the default NONE it shows "NONE ?".
            ParameterValue = new FormParameterModel();
        }

        public bool BoolValue { get; set; }

        public Guid FormParameterId { get; set; }

        public Guid FormSettingsId { get; set; }

        public Guid Id { get; set; }

        public string ParameterContentDisplay
        {
            get { return ParameterValue.ParameterTypeEnum.ToString().Replace("_", " ") + " ?"; }
        }
        public FormParameterModel ParameterValue { get; set; }

        public void Notify()
        {
            // An empty property name makes WPF bindings refresh every property, including
            // ParameterContentDisplay.
            NotifyChanged("");
        }
    }

    #endregion
}
