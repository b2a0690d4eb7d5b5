/*
 * Edits the ordered chain of table links that joins a base table and column to a target table. The
 * three-name constructor queues two service loads, the database schema and then the saved links,
 * and LoadNext runs them one after another through AsyncWorker. Each link model raises Alert
 * events, which this view model handles to remove links or react to a changed table. It also keeps
 * each link's PreviousTableSchema pointing at the schema of the link just before it in Sequence
 * order. SaveAsync checks both ends of the chain and the filled fields before sending the whole
 * collection back to the service.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Schema;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.Information.TableLink;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model;
using FenlaRa.Client.BackOffice.Wpf.Models.TableLink.Model;


namespace FenlaRa.Client.BackOffice.Wpf.Models.TableLink {
    public class EditTableLinkViewModel : ViewModel, IViewModelExtended {

        #region Public Properties

        /// <summary>
        /// The order of the chain is given by Sequence, not by position in this collection.
        /// SetTableLinkCollection clears and refills it after a load and after every removal.
        /// </summary>
        public ICollection<TableLinkModel> TableLinkCollection { get; set; }
        /// <summary>
        /// Filled by SetDatabaseSchema and searched by table name in SetTableLinkTableSchema.
        /// </summary>
        public ICollection<TableSchemaModel> TableSchemaCollection { get; set; }
        public ICollection<EnumsForBinding<JoinType>> JoinTypeCollection { get; set; }
        /// <summary>
        /// Stays null until BuildLoadActionQueue runs, so LoadNext needs that call first.
        /// </summary>
        public Queue<AsyncProcessInformation> LoadActionQueue { get; set; }

        public EditTableLinkLabels Labels { get; set; }

        /// <summary>
        /// Set true when the user cancels or a load fails. It stays false when the view closes
        /// after a save or after the table-name check.
        /// </summary>
        public bool IsCancel { get; set; }

        private string _baseTable;
        public string BaseTable {
            get {
                return _baseTable;
            }
            set {
                _baseTable = value;
                this.NotifyChanged("BaseTable");
            }
        }

        private string _baseColumn;
        public string BaseColumn {
            get {
                return _baseColumn;
            }
            set {
                _baseColumn = value;
                this.NotifyChanged("BaseColumn");
            }
        }

        private string _toTable;
        public string ToTable {
            get {
                return _toTable;
            }
            set {
                _toTable = value;
                this.NotifyChanged("ToTable");
            }
        }

        #region Commands

        public ICommand AddCommand { get; set; }

        #endregion Commands

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Only sets up the collections, labels and actions. Nothing is loaded until the queue is
        /// built and LoadNext is called.
        /// </summary>
        public EditTableLinkViewModel()
            : base() {
            this.Initialize();
            this.LoadActions();
        }

        /// <summary>
        /// The names are set before the queue is built because GetTableLinkCollection reads them
        /// when it runs.
        /// </summary>
        public EditTableLinkViewModel(string baseTable, string baseColumn, string toTable)
            : this() {
            this.BaseTable = baseTable;
            this.BaseColumn = baseColumn;
            this.ToTable = toTable;

            this.BuildLoadActionQueue();
            this.LoadNext();
        }

        #endregion Constructors

        #region Load Methods

        /// <summary>
        /// Runs one queued item per call and calls itself again only from the completion callback,
        /// so items run strictly one at a time in queue order. An empty queue just returns.
        /// </summary>
        public void LoadNext() {
            if (!this.LoadActionQueue.Any()) {
                return;
            }

            AsyncProcessInformation queuedItem = this.LoadActionQueue.Dequeue();

            AsyncWorker.Execute(
                queuedItem.AsyncAction,
                response => {
                    // This check runs in the callback, so the first service call has already been
                    // made. For example, BaseTable "A" with ToTable "A" shows the warning and
                    // closes the view while IsCancel stays false.
                    if (this.BaseTable == this.ToTable || string.IsNullOrEmpty(this.ToTable)) {
                        Classes.Helpers.StatusMessageHelper.Show("Provided table names must not be blank or the same.", ApplicationStatus.Warning);
                        Controller.CloseViewForModel(this);
                        return;
                    }
                    // A failed response stops the chain here. Later queued items never run.
                    if (response.Success == false) {
                        Classes.Helpers.StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                        this.IsCancel = true;
                        Controller.CloseViewForModel(this);
                        return;
                    }
                    queuedItem.OnCompleteAction(response);
                    this.LoadNext();
                }, this);
        }

        #endregion Load Methods

        #region Methods

        private void Initialize() {
            this.Labels = new EditTableLinkLabels();
            this.TableLinkCollection = new ObservableCollection<TableLinkModel>();
            this.TableSchemaCollection = new ObservableCollection<TableSchemaModel>();
            this.JoinTypeCollection = EnumSupport.GetEnumForBinding<JoinType>();
        }

        private void LoadActions() {
            // SaveAsync validates the links before any service call is made.
            this.Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => this.SaveAsync()));
            this.Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => {
                this.IsCancel = true;
                Controller.CloseViewForModel(this);
            }));
            this.AddCommand = new Classes.ViewActionLite((a) => this.Add(), null, Classes.Helper.GetTextOptionsText(TextBindingName.Add));
        }

        /// <summary>
        /// The schema load is queued before the link load, so TableSchemaCollection is filled
        /// before the links are converted and wired up.
        /// </summary>
        public void BuildLoadActionQueue() {
            this.LoadActionQueue = new Queue<AsyncProcessInformation>();

            this.LoadActionQueue.Enqueue(
                  new AsyncProcessInformation(
                      this.GetDatabaseSchema,
                      response => this.SetDatabaseSchema(response)));

            this.LoadActionQueue.Enqueue(
                new AsyncProcessInformation(
                    this.GetTableLinkCollection,
                    response => this.SetTableLinkCollection(response)));
        }

        /// <summary>
        /// The new link gets the highest existing Sequence plus one, or 1 if the collection is
        /// empty. For example, sequences 1, 2 and 3 give 4. Its JoinTable is left unset.
        /// </summary>
        private void Add() {
            TableLinkModel newTableLink = new TableLink.Model.TableLinkModel() { Id = Guid.NewGuid(), BaseTable = this.BaseTable, BaseColumn = this.BaseColumn, ToTable = this.ToTable, Sequence = 1 };

            if (this.TableLinkCollection.Any()) {
                newTableLink.Sequence = this.TableLinkCollection.Max(t => t.Sequence) + 1;
            }

            newTableLink.Alert += OnAlert;

            this.TableLinkCollection.Add(newTableLink);

            // This must come after the Add call, because SetOnColumnCollection finds the link's
            // position in a sorted copy of the collection.
            this.SetOnColumnCollection(newTableLink);

            this.NotifyChanged("TableLinkCollection");
        }

        /// <summary>
        /// Handles the Alert events raised by each subscribed link model. Alert types other than
        /// the two handled here are ignored.
        /// </summary>
        private void OnAlert(object sender, AlertEventArgs args) {
            switch (args.AlertType) {

                case AlertType.RemoveItem:
                    this.RemoveTableLink(args.RefObj as TableLinkModel);
                    break;

                case AlertType.TableChanged:
                    // The link's own schema is refreshed first, so that the next link in the chain
                    // picks up the new schema as its previous one.
                    this.SetTableLinkTableSchema(args.RefObj as TableLinkModel);
                    this.SetOnColumnCollectionForNextItem(args.RefObj as TableLinkModel);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Passes the changed link's TableSchema to the link that follows it by Sequence, so that
        /// link's column choices follow the table picked before it. The last link has no follower.
        /// </summary>
        private void SetOnColumnCollectionForNextItem(TableLinkModel tableLinkModel) {
            if (tableLinkModel == null) {
                return;
            }

            // OrderBy builds a sorted list of the same instances, so IndexOf finds the link by
            // reference.
            List<TableLinkModel> orderedCollection = this.TableLinkCollection.OrderBy(t => t.Sequence).ToList();
            int currentIndex = orderedCollection.IndexOf(tableLinkModel);

            if (currentIndex == orderedCollection.Count() - 1) {
                // This is the last item
                return;
            }

            TableLinkModel nextItemInOrderedCollection = orderedCollection[currentIndex + 1];

            var tableLink = TableLinkCollection.FirstOrDefault(t => t.Id == nextItemInOrderedCollection.Id);

            if (tableLink != null) {
                tableLink.PreviousTableSchema = tableLinkModel.TableSchema;
                tableLink.PreviousTableSchema.NotifyChanged("ColumnSchemaCollection");
            }
        }

        /// <summary>
        /// The reverse of SetOnColumnCollectionForNextItem. The given link takes its
        /// PreviousTableSchema from the link just before it by Sequence.
        /// </summary>
        private void SetOnColumnCollection(TableLinkModel tableLinkModel) {
            if (tableLinkModel == null) {
                return;
            }

            List<TableLinkModel> orderedCollection = this.TableLinkCollection.OrderBy(t => t.Sequence).ToList();
            int currentIndex = orderedCollection.IndexOf(tableLinkModel);

            if (currentIndex == 0) {
                // This is the first item. Previous would be the same as when it's loaded
                return;
            }

            TableLinkModel previousItemInOrderedCollection = orderedCollection[currentIndex - 1];

            TableLinkModel actualTableLinkItem = TableLinkCollection.FirstOrDefault(t => t.Id == previousItemInOrderedCollection.Id);

            if (actualTableLinkItem != null) {
                tableLinkModel.PreviousTableSchema = actualTableLinkItem.TableSchema;
                tableLinkModel.PreviousTableSchema.NotifyChanged("ColumnSchemaCollection");
            }
        }

        /// <summary>
        /// Looks up the first schema whose Name equals the link's JoinTable. If no schema matches,
        /// the link keeps its current TableSchema.
        /// </summary>
        private void SetTableLinkTableSchema(TableLinkModel tableLink) {
            if (tableLink == null) {
                return;
            }

            var tableSchema = TableSchemaCollection.Where(table => table.Name == tableLink.JoinTable).FirstOrDefault();

            if (tableSchema != null) {
                tableLink.TableSchema = tableSchema;
                tableLink.TableSchema.NotifyChanged("ColumnSchemaCollection");
            }
        }

        /// <summary>
        /// After the removal the whole collection is renumbered and rebuilt through
        /// ResequenceTableLinkCollection.
        /// </summary>
        private void RemoveTableLink(TableLinkModel tableLink) {
            if (tableLink == null) {
                return;
            }

            this.TableLinkCollection.Remove(tableLink);

            this.ResequenceTableLinkCollection();

            this.NotifyChanged("TableLinkCollection");
        }

        /// <summary>
        /// Renumbers the links 1..n in their current Sequence order. For example, 1, 3, 4 becomes
        /// 1, 2, 3. It then rebuilds them through SetTableLinkCollection, so every link is
        /// recreated, subscribed again and given its previous schema again. If the last link was
        /// removed, a default first link is created.
        /// </summary>
        private void ResequenceTableLinkCollection() {
            List<TableLinkModel> orderedCollection = this.TableLinkCollection.OrderBy(t => t.Sequence).ToList();

            for (int i = 0; i < this.TableLinkCollection.Count(); i++) {
                orderedCollection[i].Sequence = i + 1;
            }

            List<TableLinkInformation> updatedCollection = orderedCollection.ConvertListType<TableLinkModel, TableLinkInformation>();

            this.SetTableLinkCollection(updatedCollection);
        }

        /// <summary>
        /// With a single link, both end checks apply to that one link. A link whose JoinTable
        /// equals BaseTable then fails the 'To Table' check, because the load step rejects equal
        /// table names.
        /// </summary>
        private void SaveAsync() {
            TableLinkModel firstTableLinkItem = this.TableLinkCollection.OrderBy(t => t.Sequence).FirstOrDefault();
            if (firstTableLinkItem != null && firstTableLinkItem.JoinTable != this.BaseTable) {
                Classes.Helpers.StatusMessageHelper.Show("The table of the first item must match the 'Base Table'.", ApplicationStatus.Error);
                return;
            }

            TableLinkModel lastTableLinkItem = this.TableLinkCollection.OrderBy(t => t.Sequence).LastOrDefault();
            if (lastTableLinkItem != null && lastTableLinkItem.JoinTable != this.ToTable) {
                Classes.Helpers.StatusMessageHelper.Show("The table of the last item must match the 'To Table'.", ApplicationStatus.Error);
                return;
            }

            // The Sequence 1 link is skipped, since only later links need a table and both join
            // columns.
            foreach (var tableLink in this.TableLinkCollection.Where(t => t.Sequence != 1)) {
                if (string.IsNullOrEmpty(tableLink.JoinTable) || string.IsNullOrEmpty(tableLink.OnColumn) || string.IsNullOrEmpty(tableLink.EqualsColumn)) {
                    Classes.Helpers.StatusMessageHelper.Show("All items must contain values.", ApplicationStatus.Error);
                    return;
                }
            }

            // On failure the view stays open so the user can correct the links. Only a successful
            // save shows the saved message and closes the view.
            AsyncWorker.Execute(
                  this.Save,
                  response => {
                      if (response.Success == false) {
                          Classes.Helpers.StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);

                          return;
                      }

                      Classes.Helpers.StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.ItemSaved), ApplicationStatus.Ready);

                      Controller.CloseViewForModel(this);
                  }, this);
        }

        /// <summary>
        /// Runs through AsyncWorker.Execute. It converts every link and sends it together with the
        /// three names that identify the chain.
        /// </summary>
        private UpdateAndRemoveTableLinkCollectionResponse Save() {
            var tableLinkCollection = this.TableLinkCollection.ConvertListType<TableLinkModel, TableLinkInformation>();

            var response = UpdateAndRemoveTableLinkCollection(new UpdateAndRemoveTableLinkCollectionRequest() { TableLinkCollection = tableLinkCollection, BaseTable = this.BaseTable, BaseColumn = this.BaseColumn, ToTable = this.ToTable });

            return response;
        }

        private BaseResponse GetDatabaseSchema() {
            GetSchemaResponse response = GetSchema(new GetSchemaRequest() { });

            return response;
        }

        /// <summary>
        /// Adds to TableSchemaCollection without clearing it. Each table's columns are converted
        /// into an observable collection for binding.
        /// </summary>
        private void SetDatabaseSchema(BaseResponse response) {
            GetSchemaResponse typedResponse = response as GetSchemaResponse;

            if (typedResponse == null || typedResponse.Success == false) {
                return;
            }

            foreach (TableSchemaInformation tableInfo in typedResponse.TableSchemaCollection) {
                TableSchemaModel tableSchema = tableInfo.ConvertToType<TableSchemaInformation, TableSchemaModel>();

                tableSchema.ColumnSchemaCollection = tableInfo.ColumnSchemaCollection.ConvertToObservableType<ColumnSchemaInformation, ColumnSchemaModel>();

                this.TableSchemaCollection.Add(tableSchema);
            }
        }

        /// <summary>
        /// The 'as' cast turns a missing result, or one of another type, into null. That null is
        /// then replaced by ServiceHelper.PopulateNullResponse.
        /// </summary>
        private static GetSchemaResponse GetSchema(GetSchemaRequest request) {
            GetSchemaResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSchema(request)) as GetSchemaResponse;

            if (response == null) {
                response = ServiceHelper.PopulateNullResponse<GetSchemaResponse>();
            }

            return response;
        }

        private BaseResponse GetTableLinkCollection() {
            GetTableLinkCollectionResponse response = GetTableLinkCollection(new GetTableLinkCollectionRequest() { BaseTable = this.BaseTable, BaseColumn = this.BaseColumn, ToTable = this.ToTable });

            return response;
        }

        /// <summary>
        /// A failed or mistyped response leaves the current links unchanged.
        /// </summary>
        private void SetTableLinkCollection(BaseResponse response) {
            GetTableLinkCollectionResponse typedResponse = response as GetTableLinkCollectionResponse;

            if (typedResponse == null || typedResponse.Success == false) {
                return;
            }

            SetTableLinkCollection(typedResponse.TableLinkCollection);
        }

        /// <summary>
        /// Links are handled in input order, and each one looks only at links already added for its
        /// predecessor. Input in Sequence order therefore gives each link the right
        /// PreviousTableSchema.
        /// </summary>
        private void SetTableLinkCollection(IEnumerable<TableLinkInformation> tableLinkCollection) {
            this.TableLinkCollection.Clear();

            foreach (TableLinkInformation tableLink in tableLinkCollection) {
                TableLink.Model.TableLinkModel tableLinkViewModel = tableLink.ConvertToType<TableLinkInformation, TableLinkModel>();

                tableLinkViewModel.Alert += OnAlert;

                // Explicitly set/call the setter, because in the service the setting isn't getting fired.
                tableLinkViewModel.JoinTable = tableLinkViewModel.JoinTable;

                TableLinkCollection.Add(tableLinkViewModel);

                SetOnColumnCollection(tableLinkViewModel);
            }

            // An empty result is replaced by one default link. That recursive call adds an item,
            // so this branch runs at most once per call.
            if (this.TableLinkCollection.Any() == false) {
                this.InitializeTableLinkCollection();
            }

            this.NotifyChanged("TableLinkCollection");
        }

        /// <summary>
        /// The default link joins on BaseTable with Sequence 1, which satisfies SaveAsync's
        /// first-item check.
        /// </summary>
        private void InitializeTableLinkCollection() {
            List<TableLinkInformation> collection = new List<TableLinkInformation>() { 
                new TableLinkInformation() { Id = Guid.NewGuid(), BaseTable = this.BaseTable, BaseColumn = this.BaseColumn, ToTable = this.ToTable, JoinTable = this.BaseTable, Sequence = 1 } 
            };

            this.SetTableLinkCollection(collection);
        }

        /// <summary>
        /// Same null-replacement pattern as GetSchema, for the saved links of the three given
        /// names.
        /// </summary>
        private static GetTableLinkCollectionResponse GetTableLinkCollection(GetTableLinkCollectionRequest request) {
            GetTableLinkCollectionResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTableLinkCollection(request)) as GetTableLinkCollectionResponse;

            if (response == null) {
                response = ServiceHelper.PopulateNullResponse<GetTableLinkCollectionResponse>();
            }

            return response;
        }

        /// <summary>
        /// Same null-replacement pattern, used by Save on the AsyncWorker path.
        /// </summary>
        private static UpdateAndRemoveTableLinkCollectionResponse UpdateAndRemoveTableLinkCollection(UpdateAndRemoveTableLinkCollectionRequest request) {
            UpdateAndRemoveTableLinkCollectionResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateAndRemoveTableLinkCollection(request)) as UpdateAndRemoveTableLinkCollectionResponse;

            if (response == null) {
                response = ServiceHelper.PopulateNullResponse<UpdateAndRemoveTableLinkCollectionResponse>();
            }

            return response;
        }

        #endregion Methods
    }
}
