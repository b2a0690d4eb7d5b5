/*
 * Shows all units of measure in a list and opens the editor for the selected one. LoadList empties
 * the collection, fetches the list from the back-office service and adds one row model per
 * returned item, or shows the failure text if the call fails. Edit asks the controller for the
 * UnitsOfMeasure Edit view with the selected row's Id. It reloads the list when that view closes,
 * so saved changes appear.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnitsOfMeasure
{
    public class UnitsOfMeasureListViewModel : ViewModel
    {
        private ObservableCollection<UnitsOfMeasureDataViewModel> _uomlist = new ObservableCollection<UnitsOfMeasureDataViewModel>();
        public ViewAction EditUom { get; set; }
        public UnitsOfMeasureDataViewModel SelectedUom { get; set; }
        /// <summary>
        /// LoadList clears and refills this same instance, so bound views see rows come and go
        /// through the collection's own notifications.
        /// </summary>
        public ObservableCollection<UnitsOfMeasureDataViewModel> UomList
        {
            get
            {
                return _uomlist;
            }
            set
            {
                _uomlist = value;
            }
        }




        public UnitsOfMeasureListViewModel()
        {
            // The list starts with an empty row whose Id is Guid.Empty, so running Edit before any
            // selection requests the editor with Guid.Empty.
            SelectedUom = new UnitsOfMeasureDataViewModel();
            LoadList();
            Actions.Add(new CloseCurrentViewAction(this));
            // EditUom is not added to Actions; it is exposed as a property for the view to bind
            // to.
            EditUom = new ViewAction("Edit", false,
                (action, viewModel) =>
                {
                    Edit();
                }, null, "", "", "", 0, false, false, 0, null, "", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, "");

        }

        private void Edit()
        {
            if (SelectedUom != null)
            {
                // Result is cast with as, so any result that is not a ViewResult leaves nothing to
                // hook, and the list is not reloaded.
                var result = Controller.Action("UnitsOfMeasure", "Edit", new { id = SelectedUom.Id }).Result as ViewResult;
                if (result != null)
                {
                    result.ViewClosed += delegate { LoadList(); };
                }
            }
        }
        private static GetUnitsOfMeasureListResponse GetUnitsOfMeasureList(GetUnitsOfMeasureListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetUnitsOfMeasureList(request)) as GetUnitsOfMeasureListResponse ??
                           ServiceHelper.PopulateNullResponse<GetUnitsOfMeasureListResponse>();

            return response;
        }

        private void LoadList()
        {
            // The list is emptied before the fetch, so a reload replaces rows rather than
            // appending them, and a failed call leaves the list empty.
            UomList.Clear();
            AsyncWorker.Execute(() => GetUnitsOfMeasureList(new GetUnitsOfMeasureListRequest()),
               response =>
               {
                   if (response.Success)
                   {
                       foreach (UnitsofMeasureInformation uom in response.UnitsofMeasure)
                           UomList.Add(new UnitsOfMeasureDataViewModel
                           {
                               Id = uom.Id,
                               Code = uom.Code,
                               Description = uom.Description,
                               UserCode = uom.UserCode,
                               IsActive = uom.IsActive
                           }
                           );
                   }
                   else
                   {

                       MessageBoxHelper.ShowError(response.FailureInformation);
                   }
               }, this);

        }

    }
}
