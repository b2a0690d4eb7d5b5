/*
 * Backs a WPF editing view for the required fields attached to one government-report field item,
 * loading its lookups and rows in a fixed sequence before the user edits them. The constructor
 * that takes a ReportFieldsModel queues three load steps: database schema, user-defined lists,
 * then the rows themselves. LoadNext runs the steps one at a time and chains the next from each
 * completion callback. Each row model raises Alert events that OnAlert routes to remove,
 * table-lookup or table-link handlers. Those handlers search the shared TableSchemaCollection
 * filled by the first step. IsCancel tells the caller whether the view closed through Update or
 * through Cancel or a load failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.Information.Schema;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.Information.UserDefinedList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting
{
    public class AssignGovernmentReportTemplateFieldItemRequiredFieldsViewModel : ViewModel,IViewModelExtended
    {
        /// <summary>
        /// Source of the rows being edited; ReportFieldItems.Id is both the key sent to the service
        /// and the link id stamped on rows added here.
        /// </summary>
        public ReportFieldsModel                                                      ReportFieldsModel                                     { get; set; }
        public AssignGovernmentReportTemplateFieldItemRequiredFieldsLabels            Labels                                                { get; set; }
        public ICollection<TableSchemaModel>                                          TableSchemaCollection                                 { get; set; }
        public ICollection<EnumsForBinding<GovernmentReportValidationType>>           GovernmentReportValidationTypeCollection              { get; set; }
        public ICollection<EnumsForBinding<FieldType>>                                FieldTypeCollection                                   { get; set; }
        public ICollection<EnumsForBinding<ValidationScreenType>>                     ValidationScreenTypeCollection                        { get; set; }
        /// <summary>
        /// Filled by the user-defined-list load step, with one extra entry at index 0.
        /// </summary>
        public ObservableCollection<BasicUserDefinedListInformation>                  UserDefinedListCollection                             { get; set; }
        public ObservableCollection<GovernmentReportTemplateFieldItemRequiredFieldModel> GovernmentReportTemplateFieldItemRequiredFieldModelCollection {get;set;}
        public GovernmentReportTemplateFieldItemRequiredFieldModel                       SelectedGovernmentReportTemplateFieldItemRequiredFieldModel {get;set;}
        public ViewAction                                                             AddRowCmd { get; set; }
        public AssignGovernmentReportTemplateFieldItemRequiredFieldsViewModel()
        {
            Initialize();
        }

        /// <summary>
        /// Pending load steps, each pairing a fetch with the handler for its result; emptied front
        /// to back by LoadNext.
        /// </summary>
        public Queue<AsyncProcessInformation> LoadActionQueue { get; set; }

        /// <summary>
        /// Queue order matters: the schema comes first, so TableSchemaCollection already holds the
        /// tables that the TableChanged and BaseTableChanged handlers search by the time any row
        /// exists.
        /// </summary>
        public void BuildLoadActionQueue()
        {
            LoadActionQueue = new Queue<AsyncProcessInformation>();

            LoadActionQueue.Enqueue(new AsyncProcessInformation(GetDatabaseSchema, SetDatabaseSchema));
            LoadActionQueue.Enqueue(new AsyncProcessInformation(GetUserDefinedListCollection, SetUserDefinedListCollection));
            LoadActionQueue.Enqueue(new AsyncProcessInformation(GetData, SetData));
        }

        /// <summary>
        /// Runs the front step and calls itself again from that step's completion callback, so only
        /// one step is in flight at a time; an empty queue ends the chain.
        /// </summary>
        public void LoadNext()
        {
            if (!LoadActionQueue.Any())
            {
                return;
            }

            var queuedItem = LoadActionQueue.Dequeue();

            AsyncWorker.Execute(queuedItem.AsyncAction, response =>
            {
                // On a failed response the remaining steps never run: a warning is shown, IsCancel
                // is set and the view closes.
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
                    IsCancel = true;
                    Controller.CloseViewForModel(this);
                    return;
                }
                queuedItem.OnCompleteAction(response);
                LoadNext();

            }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// The chained parameterless constructor runs Initialize first, so every collection the
        /// load steps add to already exists when LoadNext starts.
        /// </summary>
        public AssignGovernmentReportTemplateFieldItemRequiredFieldsViewModel(ReportFieldsModel reportFieldModel):this()
        {
            ReportFieldsModel = reportFieldModel;
            LoadActions        ();
            BuildLoadActionQueue();
            LoadNext();
        }
        
        #region private method
        /// <summary>
        /// Rows already held on the passed model are converted to information objects and returned
        /// as a successful response without a service call; only when it holds none are they
        /// fetched by the field item's Id. Either way SetData gets the same response type. For
        /// example, two in-memory rows give a response with two items and Success true.
        /// </summary>
        private BaseResponse GetData()
        {
            var response = new GetGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse();

            if (ReportFieldsModel.ReportFieldItems.GovernmentReportTemplateFieldItemRequiredFieldCollection.Any())
            {
                foreach (var _GovernmentReportTemplateFieldItemRequiredFieldModel in ReportFieldsModel.ReportFieldItems.GovernmentReportTemplateFieldItemRequiredFieldCollection)
                {
                    var convertedInfo = _GovernmentReportTemplateFieldItemRequiredFieldModel.ConvertToType<GovernmentReportTemplateFieldItemRequiredFieldModel, GovernmentReportTemplateFieldItemRequiredFieldInformation>();
                    response.GovernmentReportTemplateFieldItemRequiredFieldCollection.Add(convertedInfo);
                }

                response.Success = true;
            }
            else
            {
                var getGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest = new GetGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest
                {
                    GovernmentReportFieldItemRportTemplateXLinkId = ReportFieldsModel.ReportFieldItems.Id
                };
                response = GetGovernmentReportTemplateFieldItemRequiredFieldCollection(getGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest);
            }

            return response;
        }

        /// <summary>
        /// A response of another type or an unsuccessful one leaves the row collection unchanged.
        /// </summary>
        private void SetData(BaseResponse response)
        {
            var getGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse = response as GetGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse;

            if (getGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse == null || !getGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse.Success)
                return;

            SetGovernmentReportTemplateFieldItemRequiredField(getGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse.GovernmentReportTemplateFieldItemRequiredFieldCollection);
        }

        /// <summary>
        /// Turns each information object back into a row model and subscribes OnAlert before adding
        /// it, so rows from either source in GetData raise the same alerts.
        /// </summary>
        private void SetGovernmentReportTemplateFieldItemRequiredField( IEnumerable<GovernmentReportTemplateFieldItemRequiredFieldInformation> collection )
        {
            if (collection == null)
                return;

            foreach (var governmentReportTemplateFieldItemRequiredFieldInformation in collection)
            {
               var governmentReportTemplateFieldItemRequiredFieldModel =governmentReportTemplateFieldItemRequiredFieldInformation.ConvertToType<GovernmentReportTemplateFieldItemRequiredFieldInformation, GovernmentReportTemplateFieldItemRequiredFieldModel>();
               governmentReportTemplateFieldItemRequiredFieldModel.Alert += OnAlert;
               // Assigning each property its own value runs its setter once for the converted
               // model, so whatever that setter does on a set also happens for loaded rows.
               governmentReportTemplateFieldItemRequiredFieldModel.GovernmentReportValidationType = governmentReportTemplateFieldItemRequiredFieldModel.GovernmentReportValidationType;
               governmentReportTemplateFieldItemRequiredFieldModel.FieldTable = governmentReportTemplateFieldItemRequiredFieldModel.FieldTable;
               GovernmentReportTemplateFieldItemRequiredFieldModelCollection.Add(governmentReportTemplateFieldItemRequiredFieldModel);
            }
        }

        /// <summary>
        /// Alert types without a case here are ignored; RefObj goes through an as-cast, so an
        /// object of another type arrives as null, which every handler returns on.
        /// </summary>
        private void OnAlert(object sender, AlertEventArgs e)
        {
            switch (e.AlertType)
            {
                case AlertType.RemoveItem:
                    RemoveRow(e.RefObj as GovernmentReportTemplateFieldItemRequiredFieldModel);
                    break;
                case AlertType.TableChanged:
                    SetRequiredFieldTableSchemaCollection(e.RefObj as GovernmentReportTemplateFieldItemRequiredFieldModel);
                    break;
                case AlertType.BaseTableChanged:
                    SetRequiredFieldBaseTableSchemaCollection(e.RefObj as GovernmentReportTemplateFieldItemRequiredFieldModel);
                    break;
                case AlertType.EditTableLink:
                    EditTableLink(e.RefObj as GovernmentReportTemplateFieldItemRequiredFieldModel);
                    break;
            }
        }

        private void EditTableLink(GovernmentReportTemplateFieldItemRequiredFieldModel model)
        {
            if (model == null)
                return;

            // Hands the row's validation type name, base column and field table to the
            // controller's TableLink/EditTableLink action as an anonymous parameter object.
            Controller.Action("TableLink", "EditTableLink",
                new { @ValidationType = model.GovernmentReportValidationType.ToString(), @BaseColumn = model.BaseColumn, @FieldTable = model.FieldTable });
        }

        /// <summary>
        /// Finds the schema table whose Name equals the name of the row's validation type enum
        /// member; a validation type named X matches the table named X. The string comparison is
        /// case-sensitive, and with no match BaseTableSchema keeps its previous value.
        /// </summary>
        private void SetRequiredFieldBaseTableSchemaCollection(GovernmentReportTemplateFieldItemRequiredFieldModel model)
        {
            if (model == null)
                return;

            var tableSchemaModel = TableSchemaCollection.Where(table => table.Name == model.GovernmentReportValidationType.ToString()).FirstOrDefault();

            if (tableSchemaModel != null)
            {
                model.BaseTableSchema = tableSchemaModel;
                // Raising the change for ColumnSchemaCollection lets anything bound to the table's
                // columns refresh after the table is attached to the row.
                model.BaseTableSchema.NotifyChanged("ColumnSchemaCollection");
            }
        }
        
        /// <summary>
        /// Same lookup as the base-table handler, but keyed on the row's FieldTable text and
        /// storing the match in TableSchema.
        /// </summary>
        private void SetRequiredFieldTableSchemaCollection(GovernmentReportTemplateFieldItemRequiredFieldModel model)
        {
            if (model == null)
                return;

            var tableSchemaModel = TableSchemaCollection.Where(table => table.Name == model.FieldTable).FirstOrDefault();

            if (tableSchemaModel != null)
            {
                model.TableSchema = tableSchemaModel;
                model.TableSchema.NotifyChanged("ColumnSchemaCollection");
            }
        }

        /// <summary>
        /// GovernmentReportValidationTypeCollection takes the helper's result as returned, while
        /// the field-type and screen-type lists are copied into new observable collections.
        /// </summary>
        private void Initialize()
        {
            TableSchemaCollection                                     = new ObservableCollection<TableSchemaModel>();
            Labels                                                    = new AssignGovernmentReportTemplateFieldItemRequiredFieldsLabels();
            UserDefinedListCollection                                 = new ObservableCollection<BasicUserDefinedListInformation>();
            GovernmentReportTemplateFieldItemRequiredFieldModelCollection = new ObservableCollection<GovernmentReportTemplateFieldItemRequiredFieldModel>();
            GovernmentReportValidationTypeCollection                  = EnumSupport.GetEnumForBinding<GovernmentReportValidationType>();
            FieldTypeCollection                                       = new ObservableCollection<EnumsForBinding<FieldType>>(EnumSupport.GetEnumForBinding<FieldType>());
            ValidationScreenTypeCollection                            = new ObservableCollection<EnumsForBinding<ValidationScreenType>>(EnumSupport.GetEnumForBinding<ValidationScreenType>());
        }

        private void LoadActions()
        {
            // Update closes without touching IsCancel, so it stays false and the caller can treat
            // the edits as accepted.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Update), false, ( action, parameter ) =>
            {
                Controller.CloseViewForModel(this);
            }));
            // Cancel sets IsCancel before closing, the same signal a failed load gives.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, ( action, parameter ) =>
            {
                IsCancel = true;
                Controller.CloseViewForModel(this);
            }));
            // Bound separately from Actions with an empty caption, so it is not one of the titled
            // actions the other two commands join.
            AddRowCmd = new ViewAction("", false, ( action, parameter ) =>
             {
                 AddRow();
             });
        }




        /// <summary>
        /// Null is ignored; after a removal the selection is cleared, whichever row was selected.
        /// </summary>
        private void RemoveRow(GovernmentReportTemplateFieldItemRequiredFieldModel model)
        {
            if (model == null)
            {
                return;
            }
            GovernmentReportTemplateFieldItemRequiredFieldModelCollection.Remove(model);
            SelectedGovernmentReportTemplateFieldItemRequiredFieldModel = null;
        }

        /// <summary>
        /// A new row gets a fresh Guid, is linked to the current field item, joins the alert
        /// routing and becomes the selected row.
        /// </summary>
        private void AddRow()
        {
            var value = new GovernmentReportTemplateFieldItemRequiredFieldModel
            {
                Id = Guid.NewGuid(),
                GovernmentReportFieldItemReportTemplateXLinkId = ReportFieldsModel.ReportFieldItems.Id
            };
            value.Alert += OnAlert;
            // Self-assignment runs the validation type setter for the new row, as
            // SetGovernmentReportTemplateFieldItemRequiredField does for loaded rows.
            value.GovernmentReportValidationType = value.GovernmentReportValidationType;
            GovernmentReportTemplateFieldItemRequiredFieldModelCollection.Add(value);
            SelectedGovernmentReportTemplateFieldItemRequiredFieldModel = value;
        }

        private BaseResponse GetDatabaseSchema()
        {
            return GetSchema(new GetSchemaRequest());
        }

        /// <summary>
        /// Each table is converted, then its columns are converted on their own into an observable
        /// collection of column models and attached before the table joins TableSchemaCollection.
        /// </summary>
        private void SetDatabaseSchema(BaseResponse response)
        {
            var getSchemaResponse = response as GetSchemaResponse;

            if (getSchemaResponse == null || !getSchemaResponse.Success)
                return;

            foreach (TableSchemaInformation tableSchemaInformation in getSchemaResponse.TableSchemaCollection)
            {
                var tableSchemaModel = tableSchemaInformation.ConvertToType<TableSchemaInformation, TableSchemaModel>();
                tableSchemaModel.ColumnSchemaCollection = tableSchemaInformation.ColumnSchemaCollection.ConvertToObservableType<ColumnSchemaInformation, ColumnSchemaModel>();
                TableSchemaCollection.Add(tableSchemaModel);
            }
        }

        private BaseResponse GetUserDefinedListCollection()
        {
            return GetBasicUserDefinedListCollection(new GetBasicUserDefinedListCollectionRequest());
        }

        private void SetUserDefinedListCollection(BaseResponse response)
        {
            var getUserDefinedListCollectionResponse = response as GetBasicUserDefinedListCollectionResponse;

            // A wrong type or failed response leaves the existing list untouched.
            if (getUserDefinedListCollectionResponse == null || !getUserDefinedListCollectionResponse.Success)
                return;

            // Fills the existing collection object rather than replacing it, so bindings on it see
            // the loaded lists.
            UserDefinedListCollection.Clear();
            foreach (var userDefinedListInformation in getUserDefinedListCollectionResponse.UserDefinedListCollection)
                UserDefinedListCollection.Add(userDefinedListInformation);
            // Puts one entry whose Id is Guid.Empty, with every other member at its default, ahead
            // of the loaded lists; three loaded lists give four entries.
            UserDefinedListCollection.Insert(0, new BasicUserDefinedListInformation { Id = Guid.Empty });
        }

        #endregion

        #region public property

        /// <summary>
        /// True after Cancel or a failed load step, false after Update.
        /// </summary>
        public bool IsCancel { get; set; }

        #endregion

        #region private method for accessing service
        /// <summary>
        /// A null or wrongly typed service result is replaced by the object PopulateNullResponse
        /// builds, so callers here don't need their own null checks.
        /// </summary>
        private static GetBasicUserDefinedListCollectionResponse GetBasicUserDefinedListCollection(GetBasicUserDefinedListCollectionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBasicUserDefinedListCollection(request)) as GetBasicUserDefinedListCollectionResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetBasicUserDefinedListCollectionResponse>();
            }

            return response;
        }
        /// <summary>
        /// Same null substitution as the list call, for the schema request sent with no filter set.
        /// </summary>
        private static GetSchemaResponse GetSchema(GetSchemaRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSchema(request)) as GetSchemaResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetSchemaResponse>();
            }

            return response;
        }

        /// <summary>
        /// Used by GetData only when the field item holds no rows in memory; a null result is
        /// replaced as in the other service calls.
        /// </summary>
        private static GetGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse GetGovernmentReportTemplateFieldItemRequiredFieldCollection(GetGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetGovernmentReportTemplateFieldItemRequiredFieldCollection(request)) as GetGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse>();
            }

            return response;
        }

        #endregion

    }
}
