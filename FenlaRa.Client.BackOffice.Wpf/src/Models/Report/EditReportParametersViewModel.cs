/*
 * Backs a screen that lists one report's parameters and edits one parameter at a time, reading and
 * writing through IBackOfficeService. The constructor loads the list into Parameters and wires the
 * actions, and those that call the service close over the report id passed in. Picking a row
 * through SelectedParameter fetches that parameter and copies its fields and options onto this
 * object's own properties, which serve as the edit form. Save sends those properties back and
 * reloads the list, which blanks the form again. Moving a row renumbers the in-memory list, saves
 * the new order and reloads from the service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using Controller = CODE.Framework.Wpf.Mvvm.Controller;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class EditReportParametersViewModel : ViewModel
    {

        /// <summary>
        /// Backing fields for the edit form; they hold one parameter at a time, filled by
        /// Mapper.Map(parameter, this) and emptied by ClearLocalVariables.
        /// </summary>
        private string _caption;
        private string _defaultValue;
        private Guid _id;
        private bool _isOptional;
        private string _parameterName;
        private CollectionViewSource _parametersListView;
        private ReportParameterControlTypes _parameterType;
        private Guid _reportId;
        private ObservableCollection<ReportParameterOptionDataViewModel> _reportParameterOptions;
        private ReportParameterViewModel _selectedParameter;
        private int _sequence;
        public EditReportParametersViewModel(Guid reportId)
        {
            // The collections must exist before LoadParameters clears and fills them, so
            // initialisation comes first.
            InitializeComponents();
            LoadParameters(reportId);
            LoadActions(reportId);
        }

        public ViewAction AddReportParameterOptionsCommand { get; set; }

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                NotifyChanged("Caption");
            }
        }

        public string DefaultValue
        {
            get { return _defaultValue; }
            set
            {
                _defaultValue = value;
                NotifyChanged("DefaultValue");
            }
        }

        public ViewAction EditParameterCommand { get; set; }

        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public bool IsOptional
        {
            get { return _isOptional; }
            set
            {
                _isOptional = value;
                NotifyChanged("IsOptional");
            }
        }

        public ViewAction MoveDownAction { get; set; }

        public ViewAction MoveUpAction { get; set; }

        public string ParameterName
        {
            get { return _parameterName; }
            set
            {
                _parameterName = value;
                NotifyChanged("ParameterName");
            }
        }

        public ObservableCollection<ReportParameterViewModel> Parameters { get; set; }

        public CollectionViewSource ParametersListView
        {
            get { return _parametersListView; }
            set
            {
                _parametersListView = value;
                NotifyChanged("ParametersListView");
            }
        }

        public ReportParameterControlTypes ParameterType
        {
            get { return _parameterType; }
            set
            {
                _parameterType = value;
                NotifyChanged("ParameterType");
            }
        }

        public Guid ReportId
        {
            get { return _reportId; }
            set
            {
                _reportId = value;
                NotifyChanged("ReportId");
            }
        }

        public IEnumerable<EnumInformation> ReportParameterControlTypeList
        {
            // Built fresh on every read from the enum's metadata and sorted by display text, so
            // control types are listed alphabetically rather than in declaration order.
            get { return EnumHelper.GetEnumInformation<ReportParameterControlTypes>().OrderBy(x => x.DisplayText); }
        }

        public ObservableCollection<ReportParameterOptionDataViewModel> ReportParameterOptions
        {
            get { return _reportParameterOptions; }
            set
            {
                _reportParameterOptions = value;
                NotifyChanged("ReportParameterOptions");
            }
        }

        public ReportParameterViewModel SelectedParameter
        {
            get { return _selectedParameter; }
            set
            {
                _selectedParameter = value;
                // EditParameter runs before the change notification, so by the time bound controls
                // hear of the new selection the form properties and ReportParameterOptions already
                // show that parameter; setting null leaves the form as it was.
                EditParameter();
                NotifyChanged("SelectedParameter");
            }
        }

        public int Sequence
        {
            get { return _sequence; }
            set
            {
                _sequence = value;
                NotifyChanged("Sequence");
            }
        }

        public bool CanSelectedMoveDown(int selectedIndex)
        {
            // True for any index from 0 to Count-2: with four parameters, index 2 can move down
            // and index 3, the last, cannot; the -1 IndexOf gives for a missing selection fails
            // too.
            return selectedIndex >= 0 && selectedIndex <= Parameters.Count - 2;
        }

        public bool CanSelectedMoveUp(int selectedIndex)
        {
            // Index 0 is already first, and -1 for a missing selection also fails.
            return selectedIndex > 0;
        }

        public void Refresh()
        {
            // Copies the current order, then re-adds each item so Sequence runs 1..n in list
            // order; after a move gives [B, A, C], B gets 1, A 2 and C 3. A new
            // CollectionViewSource then replaces the old one so the bound list rebinds.
            var workingParameters = new ObservableCollection<ReportParameterViewModel>(Parameters);
            var sequence = 1;

            Parameters.Clear();

            foreach (var parameter in workingParameters)
            {
                parameter.Sequence = sequence++;
                Parameters.Add(parameter);
            }

            ParametersListView = new CollectionViewSource {Source = Parameters};
        }

        private static DeleteReportParameterResponse DeleteReportParameter(DeleteReportParameterRequest request)
        {
            // Like the four wrappers below it, this replaces a null or differently typed service
            // result with the helper's placeholder response, so callers can test Success without a
            // null check.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.DeleteReportParameter(request)) as DeleteReportParameterResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<DeleteReportParameterResponse>();
            }

            return response;
        }

        private static GetReportParameterResponse GetReportParameters(GetReportParameterRequest request)
        {
            // Fetches every parameter of the report named in ReportId, each with its options.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetReportParameters(request)) as GetReportParameterResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetReportParameterResponse>();
            }

            return response;
        }

        private static GetReportParameterResponse GetReportParametersByParameterId(GetReportParameterRequest request)
        {
            // Fetches by ParameterId; EditParameter reads the parameter and its options from the
            // result.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetReportParametersByParameterId(request)) as GetReportParameterResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetReportParameterResponse>();
            }

            return response;
        }

        private static SaveReportParameterResponse SaveReportParameterAndParameterOptions(
            SaveReportParameterRequest request)
        {
            // Sends one parameter together with its full option list.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.SaveReportParameterAndParameterOptions(request)) as SaveReportParameterResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveReportParameterResponse>();
            }

            return response;
        }

        private static SaveReportParameterResponse SaveReportParameterSequence(SaveReportParameterRequest request)
        {
            // Sends only the ordered list placed in ReportParameterSequence.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.SaveReportParameterSequence(request)) as SaveReportParameterResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveReportParameterResponse>();
            }

            return response;
        }

        private void AddNewReportParameter(Guid reportId)
        {
            // ClearLocalVariables also empties ReportId, so it is set back afterwards; Id stays
            // Guid.Empty for the next Save.
            ClearLocalVariables();

            ReportParameterOptions.Clear();

            ReportId = reportId;

            Controller.Notification("Create a new parameter");
        }

        private void AddReportParameterOptions()
        {
            // Appends a blank option row tied back to this view model; it only reaches the service
            // when Save runs.
            ReportParameterOptions.Add(new ReportParameterOptionDataViewModel(this));
        }

        private void ClearLocalVariables()
        {
            // Each setter raises a change notification, so bound controls clear; ReportId is reset
            // as well, which is why the save paths set it again before mapping.
            Id = Guid.Empty;
            ReportId = Guid.Empty;
            ParameterName = string.Empty;
            ParameterType = ReportParameterControlTypes.None;
            Caption = string.Empty;
            DefaultValue = string.Empty;
            IsOptional = false;
            Sequence = 0;

            ReportParameterOptions.Clear();
        }

        private void DeleteSelectedParameter(Guid parameterId, Guid reportId)
        {
            // The dialog answers through a callback, so the delete and reload happen only after
            // the user chooses Yes; the ids arrive as arguments, so the call deletes the parameter
            // that was selected when the action ran.
            MessageBoxHelper.Show(string.Format("Would you like to delete Parameter:{0} and related parameter options?\n This action cannot be reversed",SelectedParameter.ParameterName),
                      string.Format("Delete Report Parameter"), MessageBoxButtons.YesNo, MessageBoxImages.Question,
                      result =>
                      {
                          if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                          {
                              var response = DeleteReportParameter(new DeleteReportParameterRequest
                              {
                                  ReportParameterId = parameterId
                              });

                              // On success the whole list is reloaded, which also blanks the form.
                              if (response.Success)
                              {
                                  LoadParameters(reportId);

                                  Controller.Notification("Report Parameter was deleted");
                              }
                              else
                              {
                                  MessageBoxHelper.Show("Unable to delete Report Parameter");
                              }
                          }
                      });

        }

        private void EditParameter()
        {
            // Called from the SelectedParameter setter, so a cleared selection does nothing.
            if (SelectedParameter != null)
            {
                var response = GetReportParametersByParameterId(new GetReportParameterRequest
                {
                    ParameterId = SelectedParameter.Id
                });

                if (response.Success)
                {
                    // The options list is rebuilt from the server copy, discarding rows added but
                    // not yet saved.
                    ReportParameterOptions.Clear();
                    foreach (var parameter in response.ReportParameters)
                    {
                        var newReportParameter = new ReportParameterViewModel();
                        Mapper.Map(parameter, newReportParameter);
                        // Mapping onto this fills the edit form; each option then becomes both a
                        // read-only option on the row model and an editable row in
                        // ReportParameterOptions.
                        Mapper.Map(parameter, this);

                        foreach (var option in parameter.ReportParameterOptions)
                        {
                            var paramOption = new ReportParameterOptionViewModel();
                            var paramData = new ReportParameterOptionDataViewModel(this);

                            Mapper.Map(option, paramOption);
                            Mapper.Map(option, paramData);

                            newReportParameter.AvailableOptions.Add(paramOption);
                            ReportParameterOptions.Add(paramData);
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.Show("There are no parameters available for this report.");
                }
            }
        }

        private void InitializeComponents()
        {
            Parameters = new ObservableCollection<ReportParameterViewModel>();
            ReportParameterOptions = new ObservableCollection<ReportParameterOptionDataViewModel>();
        }

        private void LoadActions(Guid reportId)
        {
            // These three are bound by the view directly, while the ones added to Actions appear
            // in the view model's action list. The lambdas that call the service capture the
            // constructor's reportId rather than reading ReportId, which ClearLocalVariables
            // resets.
            AddReportParameterOptionsCommand = new ViewAction("Add", execute: (a, o) => AddReportParameterOptions());

            MoveUpAction = new ViewAction("Move Up", execute: (a, o) => MoveParameterUp(reportId));

            MoveDownAction = new ViewAction("Move Down", execute: (a, o) => MoveParameterDown(reportId));

            Actions.Add(new ViewAction("Add", execute: (a, o) => AddNewReportParameter(reportId)));

            Actions.Add(new ViewAction("Delete", execute: (a, o) =>
            {
                // Delete needs a selection because both the id and the confirmation text come from
                // SelectedParameter.
                if (SelectedParameter != null)
                {
                    DeleteSelectedParameter(SelectedParameter.Id, reportId);
                }
            }));

            Actions.Add(new ViewAction("Save", execute: (a, o) => SaveParameter(reportId)));

            Actions.Add(new CloseCurrentViewAction(this, "Close"));

        }

        private void LoadParameters(Guid reportId)
        {
            var response = GetReportParameters(new GetReportParameterRequest
            {
                ReportId = reportId
            });

            if (response.Success)
            {
                // Clearing first keeps a reload from duplicating rows; on failure the old list
                // stays as it was.
                Parameters.Clear();
                ReportParameterOptions.Clear();

                foreach (var parameter in response.ReportParameters)
                {
                    var newReportParameter = new ReportParameterViewModel();

                    Mapper.Map(parameter, newReportParameter);
                    // Each mapping onto this overwrites the form and options accumulate in
                    // ReportParameterOptions, but ClearLocalVariables below empties both, so after
                    // a load the form is blank until a row is selected.
                    Mapper.Map(parameter, this);

                    Parameters.Add(newReportParameter);

                    foreach (var option in parameter.ReportParameterOptions)
                    {
                        var paramOption = new ReportParameterOptionViewModel();
                        var paramData = new ReportParameterOptionDataViewModel(this);

                        Mapper.Map(option, paramOption);
                        Mapper.Map(option, paramData);

                        newReportParameter.AvailableOptions.Add(paramOption);
                        ReportParameterOptions.Add(paramData);
                    }
                }

                ClearLocalVariables();
            }
            else
            {
                MessageBoxHelper.Show("There are no parameters available for this report.");
            }

            // Rebuilt even when the call failed, so the list view always points at the current
            // Parameters collection.
            ParametersListView = new CollectionViewSource { Source = Parameters };
        }

        private void MoveParameterDown(Guid reportId)
        {
            // IndexOf gives -1 when nothing is selected, which CanSelectedMoveDown rejects.
            var selectedIndex = Parameters.IndexOf(SelectedParameter);
            if (CanSelectedMoveDown(selectedIndex))
            {
                // Removing and reinserting at index+1 swaps the item with the next one: in [A, B,
                // C], moving A from 0 gives [B, A, C].
                var parameter = Parameters.ElementAt(selectedIndex);
                Parameters.RemoveAt(selectedIndex);
                selectedIndex++;
                Parameters.Insert(selectedIndex, parameter);
                // Refresh renumbers before saving so the Sequence values sent match the new order;
                // SaveParameterSequence reloads on success, and the list is then loaded once more
                // here.
                Refresh();
                SaveParameterSequence(reportId);
                LoadParameters(reportId);
            }
        }
        private void MoveParameterUp(Guid reportId)
        {
            var selectedIndex = Parameters.IndexOf(SelectedParameter);
            if (CanSelectedMoveUp(selectedIndex))
            {
                var parameter = Parameters.ElementAt(selectedIndex);
                Parameters.RemoveAt(selectedIndex);
                // Moving B at index 1 in [A, B, C] reinserts it at 0, giving [B, A, C]; here the
                // reload comes only from SaveParameterSequence.
                selectedIndex--;
                Parameters.Insert(selectedIndex, parameter);
                Refresh();
                SaveParameterSequence(reportId);
            }
        }

        private void SaveParameter(Guid reportId)
        {
            // The object built here is the request sent to the service.
            var response = new SaveReportParameterRequest();

            ReportId = reportId;
            // What the screen doesn't edit (IsFilter, Caption2, Caption3) is kept from the parameter as it was loaded.
            if (SelectedParameter != null && SelectedParameter.Id == Id) Mapper.Map(SelectedParameter, response.ReportParameterToSave);
            // Form properties are mapped last so the user's edits override values copied from the
            // selected row.
            Mapper.Map(this, response.ReportParameterToSave);

            foreach (var parameterOption in ReportParameterOptions)
            {
                var option = new ReportParameterOptionInformation();
                // An option's Sequence is its zero-based row position, so three rows are sent as
                // 0, 1, 2, whereas Refresh numbers parameter Sequence from 1.
                parameterOption.Sequence = ReportParameterOptions.IndexOf(parameterOption);
                Mapper.Map(parameterOption, option);

                response.ReportParameterToSave.ReportParameterOptions.Add(option);
            }

            if (SaveReportParameterAndParameterOptions(response).Success)
            {
                // Reloading blanks the form, but the request still holds the saved name for the
                // message.
                LoadParameters(reportId);
                
                Controller.Notification(string.Format("Parameter {0}\n was saved",response.ReportParameterToSave.ParameterName));
            }
            else
            {
                MessageBoxHelper.Show(string.Format("Unable to save Parameter {0}" , response.ReportParameterToSave.ParameterName));
            }
        }

        private void SaveParameterSequence(Guid reportId)
        {
            var response = new SaveReportParameterRequest();

            ReportId = reportId;

            // Every parameter is sent in its current list order, each carrying the Sequence that
            // Refresh assigned.
            foreach (var selectParameter in Parameters)
            {
                var parameter = new ReportParameterInformation();
                Mapper.Map(selectParameter,parameter);
                response.ReportParameterSequence.Add(parameter);
            }


            if (SaveReportParameterSequence(response).Success)
            {
                // A successful save reloads the list from the service, which also clears the form.
                LoadParameters(reportId);

                Controller.Notification("Parameters swap saved");
            }
            else
            {
                MessageBoxHelper.Show("Unable to save the parameter move");
            }
        } 
    }
}
