/*
 * Loads the positions from the security service through AsyncWorker and refills the bound
 * collection when the reply arrives. The edit and add actions open their views through the
 * controller and hook ViewClosed to reload, so the list shows what was changed there. A failed
 * reply shows its failure information instead of touching the list.
 */
using System.Collections.ObjectModel;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    /// <summary>
    /// Lists the positions and opens the add and edit views, reloading the list whenever one of
    /// them closes.
    /// </summary>
    public class ViewPositionsViewModel : ViewModel
    {
        public ViewPositionsViewModel()
        {
            Positions = new ObservableCollection<PositionViewModel>();

            // The collection must exist before this call, because the completion handler fills it.
            LoadData();

            EditPosition = new ViewAction("Edit", execute: (a, o) =>
            {
                // Does nothing without a selected row; otherwise the selected position's id goes
                // to the action as route value id.
                if (SelectedPosition == null) return;
                var result = Controller.Action("Admin", "EditPosition", new { id = SelectedPosition.Id }).Result as ViewResult;
                // A result that is not a ViewResult gets no reload hook, so the list is not
                // refreshed after it.
                if (result != null)
                    result.ViewClosed += (s, e) => LoadData();
            }, brushResourceKey: "CODE.Framework-Icon-Edit");

            Actions.Add(new ViewAction("Add", execute: (a, o) =>
            {
                var result = Controller.Action("Admin", "AddPosition").Result as ViewResult;
                if (result != null)
                    result.ViewClosed += (s, e) => LoadData();
            }, brushResourceKey: "CODE.Framework-Icon-Add"));

            Actions.Add(new CloseCurrentViewAction(this));
        }

        public ObservableCollection<PositionViewModel> Positions { get; set; }

        public PositionViewModel SelectedPosition { get; set; }

        public ViewAction EditPosition { get; set; }

        public void LoadData()
        {
            AsyncWorker.Execute(() => GetPositions(new GetPositionsRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        // Cleared only on success, so a failed reload keeps the previous rows on
                        // screen.
                        Positions.Clear();
                        foreach (var position in response.Positions)
                        {
                            var viewModel = new PositionViewModel();
                            Mapper.Map(position, viewModel);
                            Positions.Add(viewModel);
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        private static GetPositionsResponse GetPositions(GetPositionsRequest request)
        {
            // A null or differently typed reply is replaced by PopulateNullResponse, so the
            // completion handler can read Success without a null check.
            return new ServiceHelper().Call<ISecurityService>(service => service.GetPositions(request)) as GetPositionsResponse ?? ServiceHelper.PopulateNullResponse<GetPositionsResponse>();
        }
    }
}
