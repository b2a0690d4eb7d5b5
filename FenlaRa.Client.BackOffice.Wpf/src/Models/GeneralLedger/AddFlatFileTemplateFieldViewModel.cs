/*
 * Backs a dialog that lists flat-file fields and reports whether the user confirmed a selection or
 * cancelled. The constructor starts an asynchronous service fetch and then assigns an empty
 * observable collection. When the fetch succeeds, its callback adds each returned item to that
 * collection, converted and sorted by PropertyName. A failed fetch shows an error status instead.
 * Both OK and Cancel go through Close, which stores IsCancel and then raises ViewClosed, so
 * whoever handles that event can read IsCancel and SelectedFlatFileField.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger {
    public class AddFlatFileTemplateFieldViewModel : ViewModel, IViewModelExtended {
        private ICollection<FlatFileFieldModel> _flatFileFieldCollection;
        private FlatFileFieldModel _selectedFlatFileField;

        public bool IsCancel { get; set; }

        public EventHandler ViewClosed { get; set; }

        public ICommand CancelCommand { get; set; }

        public ICommand OkCommand { get; set; }

        public ICollection<FlatFileFieldModel> FlatFileFieldCollection {
            get { return _flatFileFieldCollection; }
            set {
                _flatFileFieldCollection = value;
                NotifyChanged("FlatFileFieldCollection");
            }
        }

        public FlatFileFieldModel SelectedFlatFileField {
            get { return _selectedFlatFileField; }
            set {
                _selectedFlatFileField = value;
                NotifyChanged("SelectedFlatFileField");
            }
        }

        /// <summary>
        /// LoadFlatFileFieldCollection only starts the work. SetFlatFileFieldCollection adds into
        /// FlatFileFieldCollection, so it depends on the assignment on the next line having already
        /// taken place.
        /// </summary>
        public AddFlatFileTemplateFieldViewModel() {
            LoadFlatFileFieldCollection();
            FlatFileFieldCollection = new ObservableCollection<FlatFileFieldModel>();
            LoadActions();
        }

        public void LoadActions() {
            // If nothing is selected, OK shows a warning and returns without calling Close, so the
            // dialog stays open and ViewClosed is not raised.
            OkCommand = new ViewActionLite(a => {
                if (SelectedFlatFileField == null) {
                    Classes.Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.PleaseSelectOrCancel), ApplicationStatus.Warning,
                        DispatcherPriority.ApplicationIdle);
                    return;
                }

                Close(false);
            }, text: Helper.GetTextOptionsText(TextBindingName.Ok));
            // Cancel needs no selection and always closes with IsCancel set to true.
            CancelCommand = new ViewActionLite(a => { Close(true); }, text: Helper.GetTextOptionsText(TextBindingName.Cancel));
        }

        /// <summary>
        /// IsCancel is set before the event is raised, so handlers of ViewClosed already see the
        /// final value.
        /// </summary>
        private void Close(bool isCancel) {
            IsCancel = isCancel;

            // With no subscriber attached, closing only records IsCancel.
            if (ViewClosed != null) {
                ViewClosed(this, new EventArgs());
            }
        }

        private void LoadFlatFileFieldCollection() {
            // The first lambda makes the service call through AsyncWorker. The second lambda
            // receives the response it returns.
            AsyncWorker.Execute(() => GetFlatFileFieldCollection(new GetFlatFileFieldCollectionRequest()),
                response => {
                    // On failure the collection stays as it was (empty after construction), and
                    // the service's FailureInformation is shown as an error status.
                    if (response.Success) {
                        SetFlatFileFieldCollection(response.InformationCollection);
                    }
                    else {
                        Classes.Helpers.StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error,
                            DispatcherPriority.ApplicationIdle);
                    }
                });
        }

        private void SetFlatFileFieldCollection(IEnumerable<FlatFileFieldInformation> collection) {
            // A null collection in a successful response leaves the list untouched rather than
            // throwing.
            if (collection == null) {
                return;
            }

            // Items are appended, not swapped in, so anything already in the collection stays. For
            // example, PropertyName values "Total" and "Amount" are added as Amount, then Total.
            foreach (var item in collection.OrderBy(c => c.PropertyName)) {
                var model = item.ConvertToType<FlatFileFieldInformation, FlatFileFieldModel>();
                FlatFileFieldCollection.Add(model);
            }
        }

        private static GetFlatFileFieldCollectionResponse GetFlatFileFieldCollection(
            GetFlatFileFieldCollectionRequest request) {
            // The "as" cast gives null when the call returns null or a response of another type.
            // In that case the next step substitutes the response built by PopulateNullResponse,
            // so the callback gets an object instead of null.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetFlatFileFieldCollection(request)) as
                    GetFlatFileFieldCollectionResponse;

            if (response == null) {
                response = ServiceHelper.PopulateNullResponse<GetFlatFileFieldCollectionResponse>();
            }

            return response;
        }
    }
}
