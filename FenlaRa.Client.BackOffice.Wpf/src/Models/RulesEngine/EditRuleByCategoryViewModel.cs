/*
 * Edits one configured rules-engine rule: it either loads an existing configuration by id or, for
 * a new rule, picks a rule template from the category and fetches that template's default
 * parameters. Parameters arrive as service parameter objects and are turned into
 * ReportParameterViewModel items, and several properties here read and write named entries in that
 * list. Commodities, yards and certificate types are changed through lookup views opened with
 * Controller.Action, whose close handlers merge the picks back into the collections. Save writes
 * those collections' ids into the matching parameter's options before converting and sending the
 * parameters, and Delete confirms before removing by configuration id. Each service call runs
 * through AsyncWorker, with the result handled in its completion callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using MessageBoxButtons = CODE.Framework.Wpf.Mvvm.MessageBoxButtons;

namespace FenlaRa.Client.BackOffice.Wpf.Models.RulesEngine
{
    /// <summary>
    /// View model behind the rule editor; its toolbar actions and lookup commands are all created
    /// in the constructor.
    /// </summary>
    public class EditRuleByCategoryViewModel : StandardViewModel
    {
        public Guid RuleId { get; set; }
        public Guid RuleConfigurationId { get; set; }
        public int Sequence { get; set; }
        public bool IsDisabled { get; set; }
        /// <summary>
        /// Wraps the BoolValue of the parameter named "MultiYard". First throws when no such
        /// parameter exists, so reading this before parameters load, or for a rule without that
        /// parameter, raises InvalidOperationException.
        /// </summary>
        public bool YesNoEnforceAllYards
        {
            get { return Parameters.First(p => p.ParameterName == "MultiYard").BoolValue; }
            set { Parameters.First(p => p.ParameterName == "MultiYard").BoolValue = value; NotifyChanged("YesNoEnforceAllYards"); }
        }

        /// <summary>
        /// Same pattern as YesNoEnforceAllYards, backed by the "UseWeight" parameter.
        /// </summary>
        public bool YesNoUseWeight
        {
            get { return Parameters.First(p => p.ParameterName == "UseWeight").BoolValue; }
            set { Parameters.First(p => p.ParameterName == "UseWeight").BoolValue = value; NotifyChanged("YesNoUseWeight"); }
        }
        /// <summary>
        /// Backed by the TextValue of the "Days" parameter, so it is kept as text, not a number.
        /// </summary>
        public string Days
        {
            get { return Parameters.First(p => p.ParameterName == "Days").TextValue; }
            set { Parameters.First(p => p.ParameterName == "Days").TextValue = value; NotifyChanged("Days"); }
        }
        /// <summary>
        /// Backed by the BoolValue of the "DailyMax" parameter.
        /// </summary>
        public bool DailyMax
        {
            get { return Parameters.First(p => p.ParameterName == "DailyMax").BoolValue; }
            set { Parameters.First(p => p.ParameterName == "DailyMax").BoolValue = value; NotifyChanged("DailyMax"); }
        }
        public RuleCategory RuleCategory { get; set; }
        public RuleEventType RuleEventType { get; set; }
        /// <summary>
        /// The `as` cast yields null when the call returns nothing or a different type; a
        /// PopulateNullResponse result is then used instead, so callers can test Success without a
        /// null check.
        /// </summary>
        static GetConfiguredRuleResponse GetConfiguredRule(GetConfiguredRuleRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetConfiguredRule(request)) as GetConfiguredRuleResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetConfiguredRuleResponse>();

            return response;
        }

        /// <summary>
        /// Resource brush loaded in the constructor and attached to each loaded commodity flagged
        /// IsParentItem.
        /// </summary>
        public Brush ParentImageBrush;

        /// <summary>
        /// Unlike Commodities or Yards, replacing this collection raises no change notification.
        /// </summary>
        private ObservableCollection<ReportParameterViewModel> _parameters = new ObservableCollection<ReportParameterViewModel>();
        public ObservableCollection<ReportParameterViewModel> Parameters { get { return _parameters; } set { _parameters = value; } }

        private ObservableCollection<CommodityListDataViewModel> _commodities = new ObservableCollection<CommodityListDataViewModel>();
        public ObservableCollection<CommodityListDataViewModel> Commodities { get { return _commodities; } set { _commodities = value; NotifyChanged("Commodities"); } }

        /// <summary>
        /// Rows selected in the commodity list; filled by Select All, emptied by Remove Selected
        /// and Clear Selection.
        /// </summary>
        private ObservableCollection<CommodityListDataViewModel> _selectedCommodities = new ObservableCollection<CommodityListDataViewModel>();
        public ObservableCollection<CommodityListDataViewModel> SelectedCommodities { get { return _selectedCommodities; } set { _selectedCommodities = value; } }

        private ObservableCollection<YardListDataViewModel> _yards = new ObservableCollection<YardListDataViewModel>();
        public ObservableCollection<YardListDataViewModel> Yards { get { return _yards; } set { _yards = value; NotifyChanged("Yards"); } }

        /// <summary>
        /// Rows selected in the yard list; handled together with SelectedCommodities by the same
        /// three actions.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _selectedYard = new ObservableCollection<YardListDataViewModel>();
        public ObservableCollection<YardListDataViewModel> SelectedYards { get { return _selectedYard; } set { _selectedYard = value; } }

        private ObservableCollection<CertificateTypeListDataViewModel> _certificateTypes = new ObservableCollection<CertificateTypeListDataViewModel>();
        public ObservableCollection<CertificateTypeListDataViewModel> CertificateTypes { get { return _certificateTypes; } set { _certificateTypes = value; NotifyChanged("CertificateTypes"); } }

        /// <summary>
        /// The three sections start collapsed; LoadData or a new-rule choice makes the needed ones
        /// visible, and GetMultiCommodity also reads YardVisible to pick its lookup.
        /// </summary>
        private Visibility _commodityVisible = Visibility.Collapsed;
        public Visibility CommodityVisible { get { return _commodityVisible; } set { _commodityVisible = value; NotifyChanged("CommodityVisible"); } }

        private Visibility _yardVisible = Visibility.Collapsed;
        public Visibility YardVisible { get { return _yardVisible; } set { _yardVisible = value; NotifyChanged("YardVisible"); } }

        private Visibility _certificateTypeVisible = Visibility.Collapsed;
        public Visibility CertificateTypeVisible { get { return _certificateTypeVisible; } set { _certificateTypeVisible = value; NotifyChanged("CertificateTypeVisible"); } }

        public ViewAction GetMultiCommodityCommand { get; set; }
        public ViewAction GetYardCommand { get; set; }
        public ViewAction GetCertificateTypeCommand { get; set; }
        public ViewAction EditDisclosureCommand { get; set; }

        /// <summary>
        /// RuleCategory and ParentImageBrush are set before LoadData because the new-rule path
        /// branches on the category and the load callback attaches the brush. The ruleId passed in
        /// is a configuration id, and Guid.Empty means a new rule.
        /// </summary>
        public EditRuleByCategoryViewModel(Guid ruleId, RuleCategory ruleCategory)
        {
            RuleCategory = ruleCategory;
            ParentImageBrush = GetBrushFromResource("ParentCommodity");
            Actions.Add(new ViewAction("Remove Selected", false, (a, o) => RemoveSelectedCommodities(), null,"", "", "", 0,false, false, ViewActionSignificance.Normal, null, @"CODE.Framework-Icon-No"));
            Actions.Add(new ViewAction("Clear Selection", false, (a, o) => ClearSelectedCommodities(), null,"", "", "", 0, false, false, ViewActionSignificance.Normal, null, @"CODE.Framework-Icon-Undo"));
            Actions.Add(new ViewAction("Select All", false, (a, o) => SelectAllCommodities(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, @"CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction("Delete", true, (a, o) => Delete(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, @"CODE.Framework-Icon-Discard"));
            Actions.Add(new ViewAction("Save", false, (a, o) => Save(), null,"", "", "", 0,false, false, ViewActionSignificance.Normal, null, @"CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
            GetMultiCommodityCommand = new ViewAction("Select Commodities", false, (a, o) => GetMultiCommodity());
            GetYardCommand = new ViewAction("Select Yards", false, (a, o) => GetYards());
            GetCertificateTypeCommand = new ViewAction("Select Certificate Types", false, (a, o) => GetCertificateTypes());
            EditDisclosureCommand = new ViewAction("Edit Disclosure", false, (a, o) => EditDisclosureRequest());

            LoadData(ruleId);
        }

        /// <summary>
        /// Looks for the first MultiLineString parameter, which LoadData creates by retyping the
        /// "Disclosure" parameter; with none, nothing opens. The current text is passed to the
        /// shared editor view, and EditDisclosureResult handles its close.
        /// </summary>
        private void EditDisclosureRequest()
        {
            var parameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.MultiLineString);

            if (parameter == null)
            {
                return;
            }
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += EditDisclosureResult;
            Controller.Action("Shared", "MultiLineStringChange", new { header = Helper.GetTextOptionsText(TextBindingName.RulesEditDisclosureString), rule = parameter.TextValue }, sinks);

        }
        /// <summary>
        /// Writes the text back only when the editor returned a StringChangeViewModel that was not
        /// cancelled. The parameter is looked up again instead of being captured from the opening
        /// call.
        /// </summary>
        private void EditDisclosureResult(object sender, ViewResultEventArgs args)
        {
             var finishedModel = args.ViewResult.Model as StringChangeViewModel;
             if (finishedModel == null || finishedModel.IsCancel)
                 return;
            var parameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.MultiLineString);
            if (parameter == null)
            {
                return;
            }
             parameter.TextValue = finishedModel.Value;


        }

        /// <summary>
        /// With a non-empty id, the stored configuration is loaded. With Guid.Empty, the category
        /// picks a template: Disclaimer and TicketItem may load one directly, while Payment and a
        /// certificate-enabled TicketItem ask the user first. A category other than these three
        /// loads no parameters and leaves every section collapsed.
        /// </summary>
        private void LoadData(Guid ruleId)
        {
            if(ruleId != Guid.Empty)
            {
                // The service call runs as the worker's work function, and the following lambda
                // receives its response.
                AsyncWorker.Execute(
                    () => GetConfiguredRule(new GetConfiguredRuleRequest()
                    {
                        RuleConfigurationId = ruleId
                    }),
                    response =>
                    {
                        if (response.Success)
                        {
                            // Mapper copies same-named properties from the response onto this
                            // model; on this path RuleId, tested further down, gets its value only
                            // here.
                            Mapper.Map(response, this);
                            // The "Disclosure" parameter is retyped before conversion, so
                            // EditDisclosureRequest and EditDisclosureResult can find it by
                            // control type.
                            var disclosure = response.ParameterList.Parameters.FirstOrDefault(p => p.Caption == "Disclosure");
                            if(disclosure!= null)
                                disclosure.ParameterControlType = ReportParameterControlTypes.MultiLineString;
                            // Parameters are appended to the existing collection; it is not
                            // cleared first.
                            ParameterListToReportParameterViewModelList(response.ParameterList, Parameters);

                            foreach (var commodityListInformation in response.CommodityList)
                            {
                                var cmd = new CommodityListDataViewModel();

                                Mapper.Map(commodityListInformation, cmd);
                                cmd.Yard = commodityListInformation.YardName;
                                // BrushConverter parses color text such as "#FF0000" or a color
                                // name, and throws on text it cannot parse.
                                cmd.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityListInformation.ForegroundColor);
                                cmd.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(commodityListInformation.BackgroundColor);

                                if (commodityListInformation.IsParentItem)
                                {
                                    cmd.ParentImage = ParentImageBrush;
                                }

                                Commodities.Add(cmd);
                            }

                            foreach (var yardListInformation in response.YardList)
                            {
                                var cmd = new YardListDataViewModel();

                                Mapper.Map(yardListInformation, cmd);

                                Yards.Add(cmd);
                            }
                            foreach (var certInfo in response.CertificateTypeList)
                            {
                                CertificateTypes.Add(certInfo.ConvertToType<CertificateTypeListInformation, CertificateTypeListDataViewModel>());
                            }
                            // Commodities show for the two rule ids also used by the "Commodity
                            // Payment" and "Max Items Allowed" choices, or for any rule with a
                            // MultiDropDownList parameter (the one Save fills with commodity ids).
                            // Yards show beside them only when a DropDownButtonList parameter
                            // exists. The two "Certificate Types Allowed" ids show certificate
                            // types, and every other rule shows yards alone. Example: a rule with
                            // MultiDropDownList but no DropDownButtonList shows only commodities.
                            if (RuleId == Guid.Parse("461A5963-A64C-4585-B6B5-4D688D7DA8AE") || RuleId == Guid.Parse("200b006c-2102-4eb4-80a1-f21cc44ff9d7") || Parameters.Any(par => par.ParameterType == ReportParameterControlTypes.MultiDropDownList))
                            {
                                CommodityVisible = Visibility.Visible;
                                if (Parameters.Any(par => par.ParameterType == ReportParameterControlTypes.DropDownButtonList))
                                {
                                    YardVisible = Visibility.Visible;
                                }
                            }
                            else if (RuleId == Guid.Parse("5aad0a81-709d-4527-90d6-9338d38fc3e3") || RuleId == Guid.Parse("91dde917-9179-41c0-876f-080696192442"))
                            {
                                CertificateTypeVisible = Visibility.Visible;
                            }
                            else
                            {
                                YardVisible = Visibility.Visible;
                            }
                        }
                        else
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    },
                    this);
                NotifyChanged();
            }
            else
            {
                // A disclaimer rule always uses the single parking fee rule, with no chooser shown.
                if(RuleCategory == RuleCategory.Disclaimer)
                {
                    RuleId = Guid.Parse("41F06786-908C-4FCB-9105-0EA1E066286D");
                    RuleEventType = RuleEventType.ParkingTransactionFee;
                    LoadRule();
                }

                // When the rules file name contains "Certificate", the user picks between two
                // templates; otherwise the commodity-limit template used by "Max Items Allowed"
                // loads at once.
                if (RuleCategory == RuleCategory.TicketItem)
                {
                    if (YardOptions.RulesEngineFileName.Contains("Certificate"))
                    {
                        // Each choice sets RuleId, the event type and the section to show, then
                        // calls LoadRule. LoadRule has to come last because its request reads
                        // RuleId.
                        var actions = new List<IViewAction>
                        {
                            new MessageBoxViewAction("Max Items Allowed", false, (a,o) =>
                            {
                                RuleId = Guid.Parse("200b006c-2102-4eb4-80a1-f21cc44ff9d7");
                                RuleEventType = RuleEventType.SaleCommodity;
                                CommodityVisible = Visibility.Visible;
                                LoadRule();
                            }),new MessageBoxViewAction("Certificate Types Allowed", false, (a,o) =>
                            {
                                RuleId = Guid.Parse("5aad0a81-709d-4527-90d6-9338d38fc3e3");
                                RuleEventType = RuleEventType.SaleCommodity;
                                CertificateTypeVisible = Visibility.Visible;
                                LoadRule();
                            })
                        };

                        MessageBoxHelper.Show("Choose the type of rule to create", "Rule Type", actions: actions);
                        RuleId = Guid.Parse("5aad0a81-709d-4527-90d6-9338d38fc3e3");
                    }
                    else
                    {
                        RuleId = Guid.Parse("200b006c-2102-4eb4-80a1-f21cc44ff9d7");
                        RuleEventType = RuleEventType.SaleCommodity;
                        CommodityVisible = Visibility.Visible;
                        LoadRule();
                    }
                    
                }

                // Both commodity choices share the CommodityBasedTransactionFee event and differ
                // only in RuleId. The certificate choice is offered only when the rules file name
                // contains "Certificate".
                if (RuleCategory == RuleCategory.Payment)
                {

                    var actions = new List<IViewAction>
                    {
                        new MessageBoxViewAction("Commodity Payment", false, (a,o) =>
                        {
                            RuleId = Guid.Parse("461A5963-A64C-4585-B6B5-4D688D7DA8AE");
                            RuleEventType = RuleEventType.CommodityBasedTransactionFee;
                            CommodityVisible = Visibility.Visible;
                            LoadRule();
                        }),
                        new MessageBoxViewAction("Max Cash Payment", false, (a,o) =>
                        {
                            RuleId = Guid.Parse("65441D96-15EA-463C-99F0-56FDF2201AF3");
                            RuleEventType = RuleEventType.CommodityBasedTransactionFee;
                            CommodityVisible = Visibility.Visible;
                            LoadRule();
                        })
                    };
                    if (YardOptions.RulesEngineFileName.Contains("Certificate"))
                    {
                        actions.Add(new MessageBoxViewAction("Certificate Types Allowed", false, (a, o) =>
                        {
                            RuleId = Guid.Parse("91dde917-9179-41c0-876f-080696192442");
                            RuleEventType = RuleEventType.CommodityBasedTransactionFee;
                            CertificateTypeVisible = Visibility.Visible;
                            LoadRule();
                        }));
                    }
                    MessageBoxHelper.Show("Choose the type of rule to create", "Rule Type",
                        actions: actions);

                }
            }
        }

        /// <summary>
        /// Uses the same null-response substitution as GetConfiguredRule.
        /// </summary>
        static GetRuleDefaultParametersResponse GetRuleDefaultParameters(GetRuleDefaultParametersRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetRuleDefaultParameters(request)) as GetRuleDefaultParametersResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetRuleDefaultParametersResponse>();

            return response;
        }
        /// <summary>
        /// Prepares a new configuration: a fresh RuleConfigurationId, sequence 0 and enabled. It
        /// then requests the default parameters for the chosen RuleId and the rules file set in
        /// YardOptions, and appends them to Parameters on success.
        /// </summary>
        private void LoadRule()
        {
            RuleConfigurationId = Guid.NewGuid();
            Sequence = 0;
            IsDisabled = false;
            AsyncWorker.Execute(() => GetRuleDefaultParameters(new GetRuleDefaultParametersRequest() { RuleId = RuleId,  RuleFileName = YardOptions.RulesEngineFileName}),
                response =>
                {

                    if (response.Success)
                    {
                        ParameterListToReportParameterViewModelList(response.ParameterList, Parameters);
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }
        /// <summary>
        /// Uses the same null-response substitution as GetConfiguredRule.
        /// </summary>
        static SaveConfiguredRuleResponse SaveConfiguredRule(SaveConfiguredRuleRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveConfiguredRule(request)) as SaveConfiguredRuleResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveConfiguredRuleResponse>();

            return response;
        }
        /// <summary>
        /// The request is built inside the worker. Mapper copies same-named properties of this
        /// model, such as the ids, sequence and category, onto the request. Then each
        /// collection-backed parameter has its options replaced by the current list's ids. Example:
        /// with two commodities listed, the MultiDropDownList parameter ends with exactly two
        /// options whose Value is each commodity's Id string. Conversion into the request runs
        /// after this rewrite because it copies options as they stand.
        /// </summary>
        void Save()
        {

            AsyncWorker.Execute(() =>
            {
                var save = new SaveConfiguredRuleRequest();
                Mapper.Map(this, save);
                var commodityParameter =
                    Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.MultiDropDownList);
                if (commodityParameter != null)
                {
                    commodityParameter.AvailableOptions.Clear();
                    foreach (var commodity in Commodities)
                    {
                        commodityParameter.AvailableOptions.Add(new ReportParameterOptionViewModel { Value = commodity.Id.ToString() });
                    }
                }
                var yardParameter =
                    Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.DropDownButtonList);
                if (yardParameter != null)
                {
                    yardParameter.AvailableOptions.Clear();
                    foreach (var yard in Yards)
                    {
                        yardParameter.AvailableOptions.Add(new ReportParameterOptionViewModel { Value = yard.Id.ToString() });
                    }
                }
                var certTypeParameter =
                    Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.MultiCertificateType);
                if (certTypeParameter != null)
                {
                    certTypeParameter.AvailableOptions.Clear();
                    foreach (var certificateType in CertificateTypes)
                    {
                        certTypeParameter.AvailableOptions.Add(new ReportParameterOptionViewModel { Value = certificateType.Id.ToString() });
                    }
                }
                // save.ParameterList receives the converted parameters. Only a successful save
                // closes the view; a failure shows the error and leaves the editor open for
                // another try.
                ReportParameterViewModelListToParameterList(Parameters, save.ParameterList);
                return SaveConfiguredRule(save);
            },
              response =>
              {
                  if (response.Success)
                      Controller.CloseViewForModel(this);
                  else
                      MessageBoxHelper.ShowError(response.FailureInformation);
              },
              this);
        }

        /// <summary>
        /// Only a Yes answer starts the delete; any other answer leaves the rule untouched.
        /// </summary>
        void Delete()
        {

            MessageBoxHelper.Show("Are you sure you want to delete this rule?", "",  CODE.Framework.Wpf.Mvvm.MessageBoxButtons.YesNo, MessageBoxImages.UserQuestion,
                result =>
                {
                    if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        DeleteImplementation();
                    }
                });
        }

        /// <summary>
        /// Uses the same null-response substitution as GetConfiguredRule.
        /// </summary>
        static DeleteRuleResponse DeleteRule(DeleteRuleRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteRule(request)) as DeleteRuleResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<DeleteRuleResponse>();

            return response;
        }

        /// <summary>
        /// Deletes by RuleConfigurationId. For a rule started through LoadRule, that is the freshly
        /// generated id.
        /// </summary>
        void DeleteImplementation()
        {

            AsyncWorker.Execute(() => DeleteRule(new DeleteRuleRequest { RuleConfigurationId = RuleConfigurationId }),
                response =>
                {
                    if (response.Success)
                        Controller.CloseViewForModel(this);
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this);
        }

        /// <summary>
        /// When yards are shown and at least one is listed, the all-yards lookup receives the
        /// listed yard ids and the current commodity ids (as GuidValue options). Otherwise the
        /// plain lookup opens with parents hidden. Both lookups report back through
        /// GetMultiCommodityClosed.
        /// </summary>
        void GetMultiCommodity()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetMultiCommodityClosed;
            if (YardVisible == Visibility.Visible && Yards.Any())
            {
                var availOptions = new ObservableCollection<ReportParameterOptionViewModel>();
                Commodities.ToList().ForEach(cm =>
                {
                    availOptions.Add(new ReportParameterOptionViewModel{GuidValue = cm.Id});
                });


                Controller.Action("Commodity", "CommodityLookupMultiSelectAllYards", new { AvailableYards = Yards.Select(yd=>yd.Id).ToList() , AvailableCommodities =availOptions},  sinks);
            }
            else
            {
                Controller.Action("Commodity", "CommodityLookupMultiSelect", new {showParents = false}, sinks);
            }
        }
        /// <summary>
        /// Cancelling, or a null selection, leaves the list unchanged, and an empty selection adds
        /// nothing. Picked items whose Id is already listed are skipped. Example: picking A and B
        /// while A is listed adds only B.
        /// </summary>
        void GetMultiCommodityClosed(object sender, ViewResultEventArgs args)
        {

            var finishedModel = args.ViewResult.Model as CommodityLookupMultiSelectViewModel;
            if (finishedModel == null || finishedModel.IsCancel)
                return;
            var selectedCluster = finishedModel.SelectedCommodities;
            if (selectedCluster == null)
                return;
            foreach (var item in selectedCluster)
            {
                if (!Commodities.Any(c => c.Id == item.Id))
                { 
                    var commodityListDataViewModel = new CommodityListDataViewModel();
                    Mapper.Map(item, commodityListDataViewModel);

                    item.Yard = commodityListDataViewModel.YardDisplay;


                    Commodities.Add(commodityListDataViewModel);
                }
            }
            NotifyChanged("Commodities");
        }

        /// <summary>
        /// Opens the yard multi-select lookup with no arguments; GetYardsClosed merges the result.
        /// </summary>
        void GetYards()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetYardsClosed;
            Controller.Action("Yard", "YardLookupMultiSelect", null, sinks);
        }

        void GetYardsClosed(object sender, ViewResultEventArgs args)
        {

            var finishedModel = args.ViewResult.Model as YardLookupMultiSelectViewModel;
            if (finishedModel == null || finishedModel.IsCancel)
                return;
            var selectedCluster = finishedModel.SelectedYards;
            // A cancelled picker changes nothing. A closed picker with no selection empties the
            // yard list. Otherwise the new yards are added to the ones already there, skipping
            // duplicate ids.
            if (selectedCluster==null ||!selectedCluster.Any())
            {
                Yards.Clear();
                NotifyChanged("Yards");

                return;
            }
            foreach (var item in selectedCluster)
            {
                if (!Yards.Any(c => c.Id == item.Id))
                {
                    var yardListDataViewModel = new YardListDataViewModel();
                    Mapper.Map(item, yardListDataViewModel);

                    Yards.Add(yardListDataViewModel);
                }
            }
            NotifyChanged("Yards");
        }

        /// <summary>
        /// Opens the certificate type lookup; GetCertificateTypesClosed applies the result.
        /// </summary>
        void GetCertificateTypes()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetCertificateTypesClosed;
            Controller.Action("Certificate", "LookupCertificateType", null, sinks);
        }

        /// <summary>
        /// Unlike commodities and yards, the list is rebuilt from the selection rather than merged,
        /// and an empty or null selection clears it. The Id check runs against the list being
        /// rebuilt, so an id picked twice is added once. Example: a selection of X, Y, X gives the
        /// list X, Y.
        /// </summary>
        void GetCertificateTypesClosed(object sender, ViewResultEventArgs args)
        {
                        
            var finishedModel = args.ViewResult.Model as LookupCertificateTypeViewModel;
            if (finishedModel == null)
                return;
            var selectedCluster = finishedModel.SelectedCertificateTypeCollection;
            
            if (selectedCluster==null || !selectedCluster.Any())
            {
                CertificateTypes.Clear();
                NotifyChanged("CertificateTypes");
            
                return;
            }
            CertificateTypes.Clear();
            foreach (var item in selectedCluster)
            {
                if (!CertificateTypes.Any(c => c.Id == item.Id))
                { CertificateTypes.Add(item);}
            }
            NotifyChanged("CertificateTypes");
        }

        /// <summary>
        /// Removes from Commodities and Yards every entry whose Id matches a selected row, then
        /// empties both selection lists. The "Remove Selected" action therefore acts on yards as
        /// well as commodities.
        /// </summary>
        private void RemoveSelectedCommodities()
        {
            foreach (var item in SelectedCommodities.ToList())
            {
                var dupe = Commodities.FirstOrDefault(c => c.Id == item.Id);
                if (dupe != null)
                    Commodities.Remove(dupe);
            }
            SelectedCommodities.Clear();
            foreach (var item in SelectedYards.ToList())
            {
                var dupe = Yards.FirstOrDefault(c => c.Id == item.Id);
                if (dupe != null)
                    Yards.Remove(dupe);
            }
            SelectedCommodities.Clear();
            SelectedYards.Clear();
        }

        /// <summary>
        /// Only the selections are emptied; the commodity and yard lists stay as they are.
        /// </summary>
        private void ClearSelectedCommodities()
        {
            SelectedCommodities.Clear();
            SelectedYards.Clear();
        }

        /// <summary>
        /// Every commodity and yard is added to its selection list without checking what is already
        /// selected, so a row selected beforehand is added again.
        /// </summary>
        private void SelectAllCommodities()
        {
            foreach (var commodity in Commodities)
            {
                SelectedCommodities.Add(commodity);
            }
            foreach (var yard in Yards)
            {
                SelectedYards.Add(yard);
            }
        }

        /// <summary>
        /// For each service parameter, Mapper copies same-named properties, and the control type is
        /// copied by hand because it is named ParameterControlType on one side and ParameterType on
        /// the other. Options are converted one by one, and every parameter is appended to the
        /// given collection without clearing it.
        /// </summary>
        void ParameterListToReportParameterViewModelList(ParameterList parameterList, ObservableCollection<ReportParameterViewModel> reportParameters)
        {
            foreach (var parameter in parameterList.Parameters)
            {
                var reportParameterViewModel = new ReportParameterViewModel();
                CODE.Framework.Core.Utilities.Mapper.Map(parameter, reportParameterViewModel);
                reportParameterViewModel.ParameterType = parameter.ParameterControlType;

                foreach (var option in parameter.AvailableOptions)
                {
                    var reportParameterOptionViewModel = new ReportParameterOptionViewModel();
                    CODE.Framework.Core.Utilities.Mapper.Map(option, reportParameterOptionViewModel);

                    reportParameterViewModel.AvailableOptions.Add(reportParameterOptionViewModel);
                }

                reportParameters.Add(reportParameterViewModel);
            }
        }

        /// <summary>
        /// This is the reverse of ParameterListToReportParameterViewModelList. In addition, an
        /// option whose Value equals the parameter's TextValue gets BoolValue true, marking the
        /// chosen entry. Example: TextValue "3" with options "1" and "3" flags only the second; the
        /// others keep whatever Mapper copied.
        /// </summary>
        void ReportParameterViewModelListToParameterList(ObservableCollection<ReportParameterViewModel> reportParameters, ParameterList parameterList)
        {
            foreach (var parameter in reportParameters)
            {
                var reportParameterViewModel = new ParameterInformation();
                CODE.Framework.Core.Utilities.Mapper.Map(parameter, reportParameterViewModel);
                reportParameterViewModel.ParameterControlType = parameter.ParameterType;

                foreach (var option in parameter.AvailableOptions)
                {
                    var reportParameterOptionViewModel = new ParameterValueInformation();
                    CODE.Framework.Core.Utilities.Mapper.Map(option, reportParameterOptionViewModel);
                    if (parameter.TextValue == option.Value)
                    { reportParameterOptionViewModel.BoolValue = true; }
                    reportParameterViewModel.AvailableOptions.Add(reportParameterOptionViewModel);
                }

                parameterList.Parameters.Add(reportParameterViewModel);
            }
        }
    }
}
