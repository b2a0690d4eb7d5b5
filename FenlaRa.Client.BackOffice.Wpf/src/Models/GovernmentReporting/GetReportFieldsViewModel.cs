/*
 * Lets the user pick which report fields a government report template uses, in two lists:
 * available fields loaded for the template type, and chosen fields loaded for the template. The
 * constructor fills the available list first, then loads the template's fields and drops any
 * available field with the same Id, then builds the actions. Move, remove and reorder steps shift
 * fields between the two lists and keep each chosen field's FieldOrder in step with its position.
 * Editing a field's expression or required fields opens another view through Controller, and the
 * result is written back when that view closes. Save maps the chosen fields into one request and
 * sends it through AsyncWorker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using MessageBoxButtons = CODE.Framework.Wpf.Mvvm.MessageBoxButtons;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting
{
    /// <summary>
    ///     Get Report Fields View Model
    /// </summary>
    public class GetReportFieldsViewModel : ViewModel
    {
        /// <summary>
        /// The three enable flags and this one are only turned off here, after a successful save.
        /// </summary>
        private bool _canEditFieldAttributes;
        private bool _isCsvUserDefinedHeaderEnabled;
        private bool _isFillCharacterGroupEnabled;
        private bool _isFillDirectionEnabled;
        /// <summary>
        /// The field selected in the chosen list; reordering, removal, expression editing and
        /// required-field editing all act on it.
        /// </summary>
        private ReportFieldsModel _selectedField;
        /// <summary>
        /// The field selected in the available list; only the single Move action reads it.
        /// </summary>
        private ReportFieldsModel _selectedOriginalField;
        /// <summary>
        /// Fixed at construction and sent as the filter when the available fields are loaded.
        /// </summary>
        private readonly GovernmentReportTemplateType _selectedTemplateType;
        /// <summary>
        /// Starts collapsed and is shown only when the constructor is told the fields are
        /// fixed-length.
        /// </summary>
        private Visibility _isFixedLengthVisible = Visibility.Collapsed;
        private ObservableCollection<ReportFieldsModel> _originalFields = new ObservableCollection<ReportFieldsModel>();
        private ObservableCollection<ReportFieldsModel> _selectedFields = new ObservableCollection<ReportFieldsModel>();

        /// <summary>
        /// The load order matters: the available list must be filled before the template's fields
        /// are loaded, because loading the template's fields removes matching fields from the
        /// available list by Id.
        /// </summary>
        public GetReportFieldsViewModel(bool fixedFields, bool userDefinedHeader, Guid selectedTemplate, GovernmentReportTemplateType selectedTemplateType)
        {
            Labels = new GetReportFieldsLabels();
            FieldTypeCollection = new ObservableCollection<EnumsForBinding<FieldType>>(EnumSupport.GetEnumForBinding<FieldType>());

            IsFixedFields = fixedFields;
            if (IsFixedFields)
            {
                IsFixedLengthVisible = Visibility.Visible;
            }
            IsUserDefinedHeader = userDefinedHeader;
            SelectedTemplateId = selectedTemplate;
            _selectedTemplateType = selectedTemplateType;

            OriginalFields.Clear();
            SelectedFields.Clear();
            LoadReportFields();
            LoadReportFieldsForSelectedTemplate();
            // Actions are created last, which works because nothing above sets SelectedField. The
            // SelectedField setter calls OpenRequiredFieldsCommand, so setting it before this line
            // would throw a NullReferenceException.
            LoadActions();
        }

        public bool CanEditFieldAttributes
        {
            get { return _canEditFieldAttributes; }
            set
            {
                _canEditFieldAttributes = value;
                NotifyChanged("CanEditFieldAttributes");
            }
        }

        public ViewAction DownAction { get; set; }

        public ObservableCollection<EnumsForBinding<FieldType>> FieldTypeCollection { get; set; }

        public ViewAction GetFieldExpressionCommand { get; set; }

        public bool IsCsvUserDefinedHeaderEnabled
        {
            get { return _isCsvUserDefinedHeaderEnabled; }
            set
            {
                _isCsvUserDefinedHeaderEnabled = value;
                NotifyChanged("IsCsvUserDefinedHeaderEnabled");
            }
        }

        public bool IsFillCharacterGroupEnabled
        {
            get { return _isFillCharacterGroupEnabled; }
            set
            {
                _isFillCharacterGroupEnabled = value;
                NotifyChanged("IsFillCharacterGroupEnabled");
            }
        }

        public bool IsFillDirectionEnabled
        {
            get { return _isFillDirectionEnabled; }
            set
            {
                _isFillDirectionEnabled = value;
                NotifyChanged("IsFillDirectionEnabled");
            }
        }

        public bool IsFixedFields { get; set; }

        public Visibility IsFixedLengthVisible
        {
            get { return _isFixedLengthVisible; }
            set
            {
                _isFixedLengthVisible = value;
                NotifyChanged("IsFixedLengthVisible");
            }
        }

        public bool IsUserDefinedHeader { get; set; }

        public GetReportFieldsLabels Labels { get; set; }

        public ViewAction MoveAction { get; set; }

        public ViewAction MoveAllAction { get; set; }

        public ViewAction OpenRequiredFieldsCommand { get; set; }

        public ObservableCollection<ReportFieldsModel> OriginalFields
        {
            get { return _originalFields; }
            set
            {
                _originalFields = value;
                NotifyChanged("OriginalFields");
            }
        }

        /// <summary>
        /// Created by LoadReportFields over OriginalFields and sorted by Description, so the
        /// displayed order can differ from the collection order that MoveAllFields uses.
        /// </summary>
        public CollectionViewSource OriginalFieldsView { get; set; }

        public ViewAction RemoveAction { get; set; }

        public ViewAction RemoveAllAction { get; set; }

        public bool Saved { get; set; }

        public ReportFieldsModel SelectedField
        {
            get { return _selectedField; }
            set
            {
                _selectedField = value;
                NotifyChanged("SelectedField");
                // Re-evaluates the "Set Required Fields" action, which is enabled only while a
                // field is selected.
                OpenRequiredFieldsCommand.InvalidateCanExecute();
            }
        }

        public ObservableCollection<ReportFieldsModel> SelectedFields
        {
            get { return _selectedFields; }
            set
            {
                _selectedFields = value;
                NotifyChanged("SelectedFields");
            }
        }

        public ReportFieldsModel SelectedOriginalField
        {
            get { return _selectedOriginalField; }
            set
            {
                _selectedOriginalField = value;
                NotifyChanged("SelectedOriginalField");
            }
        }

        public Guid SelectedTemplateId { get; set; }

        public ViewAction UpAction { get; set; }

        /// <summary>
        /// Appends an empty field to the chosen list and selects it. FieldOrder is the count before
        /// adding, so with three chosen fields the new one gets order 3, matching its index.
        /// </summary>
        private void AddFieldAttribute()
        {
            SelectedField = null;
            var newField = new ReportFieldsModel
            {
                ReportFieldItems =
                {
                    FieldOrder = SelectedFields.Count,
                    Parent = this
                }
            };
            SelectedFields.Add(newField);
            SelectedField = newField;
        }

        private void CloseReportFieldsView()
        {
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Opens the shared multi-line text view, seeded with the selected field's current
        /// expression and a label. GetFieldExpressionResult handles the view when it closes.
        /// </summary>
        private void GetFieldExpression()
        {
            if (SelectedField == null || SelectedField.ReportFieldItems == null)
            {
                StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.NoFieldSelected), ApplicationStatus.Warning);
                return;
            }
            var results = new ViewResultEventSinks();
            results.ViewClosed += GetFieldExpressionResult;
            Controller.Action("Shared", "MultiLineStringChange", new TheThing<string, string>(SelectedField.ReportFieldItems.FieldExpression,
                                                                                                Classes.Helper.GetTextOptionsText(TextBindingName.FieldExpression)),
                                                                                                results);
        }

        /// <summary>
        /// Writes the new expression to whatever field is selected when the view closes, not to the
        /// field that was selected when it opened. A cancelled view, or a result of another model
        /// type, changes nothing.
        /// </summary>
        private void GetFieldExpressionResult(object sender, ViewResultEventArgs e)
        {
            var viewModel = e.ViewResult.Model as StringChangeViewModel;
            if (viewModel == null || viewModel.IsCancel)
            {
                return;
            }
            SelectedField.ReportFieldItems.FieldExpression = viewModel.Value;
        }

        /// <summary>
        /// A null response, or one of another type, is replaced by PopulateNullResponse, so callers
        /// test Success rather than null. The two sibling service wrappers below use the same
        /// pattern.
        /// </summary>
        private static GetReportFieldsResponse GetReportFields(GetReportFieldsRequest request)
        {
            var helper = new ServiceHelper();
            var result = helper.Call<IBackOfficeService>(service => service.GetReportFields(request), false) as GetReportFieldsResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetReportFieldsResponse>();
        }

        private static GetReportFieldsByTemplateResponse GetReportFieldsByTemplate(GetReportFieldsByTemplateRequest request)
        {
            var helper = new ServiceHelper();
            var result = helper.Call<IBackOfficeService>(service => service.GetReportFieldsByTemplate(request), false) as GetReportFieldsByTemplateResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetReportFieldsByTemplateResponse>();
        }

        private void LoadActions()
        {
            MoveAction = new ViewAction("Move", false, (action, o) => MoveSingleField());
            MoveAllAction = new ViewAction("Move All", false, (action, o) => MoveAllFields());
            RemoveAction = new ViewAction("Remove", false, (action, o) => RemoveSingleField());
            RemoveAllAction = new ViewAction("Remove All", false, (action, o) => RemoveAllFields());
            UpAction = new ViewAction("Up", false, (action, o) => MoveField(-1));
            DownAction = new ViewAction("Down", false, (action, o) => MoveField(1));
            // The second delegate is the can-execute check. It is re-run from the SelectedField
            // setter, so the action is disabled while no chosen field is selected.
            OpenRequiredFieldsCommand = new ViewAction("Set Required Fields", false, (a, o) => OpenRequiredFields(), (a, o) => SelectedField != null);
            Actions.Add(new ViewAction("Add", false, (a, o) => AddFieldAttribute()));
            Actions.Add(new ViewAction("Save", false, (a, o) =>
            {
                // Saved is set before the request is sent, so it records that Save was pressed
                // whatever the outcome of the call.
                Saved = true;
                SaveSelectedField();
            }));
            Actions.Add(new ViewAction("Close", false, (a, o) => CloseReportFieldsView()));
            GetFieldExpressionCommand = new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.EditFieldExpression), false, (a, o) => GetFieldExpression());
        }
        
        /// <summary>
        /// Replaces the contents of OriginalFields with every field the service returns for the
        /// template type. On failure the list stays empty and an error box is shown.
        /// </summary>
        private void LoadReportFields()
        {
            OriginalFields.Clear();
            var response = GetReportFields(new GetReportFieldsRequest { TemplateType = _selectedTemplateType });
            if (response.Success)
            {
                foreach (var field in response.ReportFields)
                {
                    var reportfield = new ReportFieldsModel();
                    Mapper.Map(field, reportfield);
                    Mapper.Map(field.ReportFieldDetail, reportfield.ReportFieldItems);
                    // Fields in the available list get this model as Parent.
                    reportfield.ReportFieldItems.Parent = this;
                    OriginalFields.Add(reportfield);
                }
                // The view source is created only on a successful load; when the call fails it
                // keeps any earlier value.
                OriginalFieldsView = new CollectionViewSource();
                OriginalFieldsView.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
                OriginalFieldsView.Source = OriginalFields;
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// Fills the chosen list from the saved template. With no template (an empty Guid) the list
        /// stays empty and every field remains available.
        /// </summary>
        private void LoadReportFieldsForSelectedTemplate()
        {
            SelectedFields.Clear();
            if(SelectedTemplateId == Guid.Empty)
            {
                return;
            }
            var response = GetReportFieldsByTemplate(new GetReportFieldsByTemplateRequest { ReportTemplateId = SelectedTemplateId });
            if (response.Success)
            {
                foreach (var field in response.ReportFields)
                {
                    var reportfield = new ReportFieldsModel();
                    Mapper.Map(field, reportfield);
                    Mapper.Map(field.ReportFieldDetail, reportfield.ReportFieldItems);
                    SelectedFields.Add(reportfield);
                }
                // Takes each chosen field out of the available list by Id, so no field appears in
                // both lists. The same Id match is applied again below, after the success check.
                foreach (var item in SelectedFields)
                {
                    var item1 = item;
                    var found = OriginalFields.FirstOrDefault(x => x.Id == item1.Id);
                    if (found != null)
                    {
                        OriginalFields.Remove(found);
                    }
                }
            }
            else
            {
                // A failed load is shown only as a warning status, not as an error box, and leaves
                // the chosen list empty.
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
            }
            foreach (var field in SelectedFields)
            {
                var field1 = field;
                var found = OriginalFields.FirstOrDefault(x => x.Id == field1.Id);
                if (found != null)
                {
                    OriginalFields.Remove(found);
                }
            }
        }

        private void MoveAllFields()
        {
            foreach (var field in OriginalFields)
            {
                SelectedFields.Add(field);
                // Each moved field's order is its new index, so the moved fields follow those
                // already selected in the available list's collection order, not the sorted view's
                // order.
                field.ReportFieldItems.FieldOrder = SelectedFields.IndexOf(field);
            }
            // Clearing after the loop is needed, because removing items from OriginalFields while
            // enumerating it would throw.
            OriginalFields.Clear();
        }

        /// <summary>
        /// Moves the selected chosen field one place up when i is -1, or down when i is 1, and
        /// swaps FieldOrder with the neighbour whose order is one step away. For example, with
        /// orders 0, 1, 2 and the field at index 1 moved up, the field with order 0 becomes 1 and
        /// the selected field becomes 0.
        /// </summary>
        private void MoveField(int i)
        {
            var currentIndex = SelectedFields.IndexOf(SelectedField);
            // The selection is not in the chosen list, or is null.
            if (currentIndex < 0)
            {
                return;
            }
            // These two checks keep Move in range: nothing moves above the first field or below
            // the last one.
            if (currentIndex == 0 && i < 0)
            {
                return;
            }
            if (currentIndex >= (SelectedFields.Count - 1) && i > 0)
            {
                return;
            }
            SelectedFields.Move(currentIndex, (currentIndex + i));
            // The neighbour is found by its FieldOrder value, not by its index. If the orders are
            // not contiguous no neighbour matches, but the selected field's order still shifts by
            // i.
            foreach (var item in SelectedFields.Where(f => f.ReportFieldItems.FieldOrder == SelectedField.ReportFieldItems.FieldOrder + i))
            {
                item.ReportFieldItems.FieldOrder = SelectedField.ReportFieldItems.FieldOrder;
            }
            SelectedField.ReportFieldItems.FieldOrder = SelectedField.ReportFieldItems.FieldOrder + i;
            // Raised on the collection property even though the collection instance is unchanged.
            NotifyChanged("SelectedFields");
        }

        /// <summary>
        /// Appends the field selected in the available list to the end of the chosen list. Its
        /// FieldOrder is set to the count before adding, which is its new index.
        /// </summary>
        private void MoveSingleField()
        {
            if (SelectedOriginalField == null)
                return;

            SelectedOriginalField.ReportFieldItems.FieldOrder = SelectedFields.Count;
            SelectedFields.Add(SelectedOriginalField);
            OriginalFields.Remove(SelectedOriginalField);
        }

        private void OpenRequiredFields()
        {
            var results = new ViewResultEventSinks();
            results.ViewClosed += RequiredFieldsViewClosed;
            // Passes the selected field to the required-fields view; RequiredFieldsViewClosed
            // takes the result.
            Controller.Action("GovernmentReporting", "RequiredFields", new TheThing<ReportFieldsModel>(SelectedField), results);
        }

        /// <summary>
        /// Reloads the whole available list from the service and empties the chosen list. Any field
        /// created with Add is lost, and nothing is saved until Save is run.
        /// </summary>
        private void RemoveAllFields()
        {
            OriginalFields.Clear();
            LoadReportFields();
            SelectedFields.Clear();
        }
        
        private void RemoveSingleField()
        {
            if (SelectedField == null)
                return;

            // Only a field with both FieldTable and FieldName set goes back to the available list;
            // any other field is dropped. A returned field is appended to the collection, and the
            // sorted view places it by Description.
            if (SelectedField.FieldTable != null && SelectedField.FieldName != null)
            {
                OriginalFields.Add(SelectedField);
            }
            SelectedFields.Remove(SelectedField);

            // Renumbers every remaining field to its index, closing the gap. With orders 0, 1, 2
            // and the middle field removed, the last field goes from 2 to 1.
            foreach (var item in SelectedFields)
            {
                item.ReportFieldItems.FieldOrder = SelectedFields.IndexOf(item);
            }
        }

        /// <summary>
        /// Replaces the currently selected field's required-field collection with the one edited in
        /// the closed view and marks it edited. A cancelled view, or one of another type, changes
        /// nothing.
        /// </summary>
        private void RequiredFieldsViewClosed(object sender, ViewResultEventArgs viewResultEventArgs)
        {
            var viewModel = viewResultEventArgs.ViewResult.Model as AssignGovernmentReportTemplateFieldItemRequiredFieldsViewModel;
            if (viewModel == null || viewModel.IsCancel)
            {
                return;
            }
            SelectedField.ReportFieldItems.GovernmentReportTemplateFieldItemRequiredFieldCollection = viewModel.GovernmentReportTemplateFieldItemRequiredFieldModelCollection;
            SelectedField.ReportFieldItems.HaveRequiredFieldsBeenEdited = true;
        }

        private static SaveFieldForTemplateResponse SaveFieldForTemplate(SaveFieldForTemplateRequest request)
        {
            var helper = new ServiceHelper();
            var result = helper.Call<IBackOfficeService>(service => service.SaveFieldsForTemplate(request), false) as SaveFieldForTemplateResponse;
            return result ?? ServiceHelper.PopulateNullResponse<SaveFieldForTemplateResponse>();
        }

        /// <summary>
        /// Sends every chosen field, in list order, as the complete field set for the template. The
        /// request is fully built before the background call starts.
        /// </summary>
        private void SaveSelectedField()
        {
            var saveFieldRequest = new SaveFieldForTemplateRequest
            {
                TemplateId = SelectedTemplateId
            };
            foreach (var selectedField in SelectedFields)
            {
                var field = new ReportFieldsByTemplateInformation();
                Mapper.Map(selectedField, field);
                // Both the field and its ReportFieldItems are mapped into the same information
                // object, so the item values are applied after the field values.
                Mapper.Map(selectedField.ReportFieldItems, field);
                // Required fields are converted separately from the mapping into the service's
                // information type.
                field.GovernmentReportTemplateFieldItemRequiredFieldCollection = selectedField.ReportFieldItems.GovernmentReportTemplateFieldItemRequiredFieldCollection.ConvertListType<GovernmentReportTemplateFieldItemRequiredFieldModel, GovernmentReportTemplateFieldItemRequiredFieldInformation>();
                saveFieldRequest.FieldsToSave.Add(field);
            }
            // The first delegate makes the service call and the second handles its response; a
            // failure shows the service's failure text in an error box.
            AsyncWorker.Execute(() => SaveFieldForTemplate(saveFieldRequest), response =>
            {
                if (!response.Success)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
                else
                {
                    // After a successful save, the fill-character, fill-direction, CSV-header and
                    // attribute editing controls are disabled and a success status is shown.
                    IsFillCharacterGroupEnabled = false;
                    IsFillDirectionEnabled = false;
                    IsCsvUserDefinedHeaderEnabled = false;
                    CanEditFieldAttributes = false;
                    StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.FieldsHaveBeenSavedSuccessfully), ApplicationStatus.Ready);
                }
            });
        }
    }
}
