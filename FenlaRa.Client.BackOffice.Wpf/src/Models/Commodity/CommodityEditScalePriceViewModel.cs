/*
 * Shows an editable grid of commodity scale and maximum prices and saves every row back to the
 * back-office service in one request. Both constructors register the toolbar actions first and
 * then fill Commodities through SetCommodities. The rows come either from an asynchronous service
 * load or from a list passed in by the caller. Each row is wrapped in a row view model whose Alert
 * event re-evaluates action availability, and Save is enabled while any row is dirty. Edit and
 * Close prompt to save when changes are pending, and the list reloads after the commodity editor
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using MessageBox = System.Windows.MessageBox;
using MessageBoxResult = CODE.Framework.Wpf.Mvvm.MessageBoxResult;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    public class CommodityEditScalePriceViewModel : ViewModel
    {
        /// <summary>
        /// Created up front because SetCommodities clears and refills this same instance rather
        /// than replacing it.
        /// </summary>
        private ObservableCollection<CommodityScalePriceEditViewModel> _commodities = new ObservableCollection<CommodityScalePriceEditViewModel>();

        private CommodityScalePriceEditViewModel _selectedCommodity;
        /// <summary>
        /// Backs the canExecute check of the Edit Commodity action.
        /// </summary>
        private bool _isCommoditySelected;
        private ObservableCollection<UnitsofMeasureInformation> _unitsofMeasures;

        /// <summary>
        /// Starts an asynchronous commodity load; this path does not load units of measure, so
        /// UnitsOfMeasures stays unset.
        /// </summary>
        public CommodityEditScalePriceViewModel()
        {
            LoadActions();
            LoadData();
        }

        private void LoadActions()
        {
            // The canExecute delegates read IsCommoditySelected and CanSave, so they are only
            // re-evaluated when InvalidateAllActions runs, from the IsCommoditySelected setter or
            // from a row alert.
            Actions.Add(new ViewAction("Edit Commodity", execute: (a, o) => EditCommodity(), canExecute: (a, o) => IsCommoditySelected) { ImageResourceName = "CODE.Framework-Icon-Edit" });
            Actions.Add(new ViewAction("Export to CSV", execute: (a, o) => ExportToCsv()) { ImageResourceName = "CODE.Framework-Icon-SaveLocal" });
            Actions.Add(new ViewAction("Save", execute: (a, o) => Save(), canExecute: (a, o) => CanSave) { ImageResourceName = "CODE.Framework-Icon-Save" });
            Actions.Add(new ViewAction("Close", execute: (a, o) => Close()) { ImageResourceName = "CODE.Framework-Icon-ClosePane" });
        }

        /// <summary>
        /// Wraps the caller's records directly without fetching commodities, but it does load units
        /// of measure.
        /// </summary>
        public CommodityEditScalePriceViewModel(IEnumerable<CommodityListInformation> commodities)
        {
            LoadActions();
            LoadUnitsOfMeasure();
            SetCommodities(commodities);
        }        

        public ObservableCollection<UnitsofMeasureInformation> UnitsOfMeasures
        {
            get { return _unitsofMeasures; }
            set
            {
                _unitsofMeasures = value;
                NotifyChanged("UnitsOfMeasures");
            }
        }

        /// <summary>
        /// Falls back to ServiceHelper.PopulateNullResponse when the call yields nothing of the
        /// expected response type, so the callback always gets an object to read Success from.
        /// </summary>
        private static GetUnitsOfMeasureListResponse GetUnitsOfMeasureList(GetUnitsOfMeasureListRequest request)
        {
            return
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetUnitsOfMeasureList(request))
                    as GetUnitsOfMeasureListResponse ?? ServiceHelper.PopulateNullResponse<GetUnitsOfMeasureListResponse>();
        }

        /// <summary>
        /// The service call runs through AsyncWorker, and the list is assigned and filtered inside
        /// the completion callback.
        /// </summary>
        private void LoadUnitsOfMeasure()
        {
            AsyncWorker.Execute(() => GetUnitsOfMeasureList(new GetUnitsOfMeasureListRequest()),
                    response =>
                    {
                        if (response.Success)
                        {
                            UnitsOfMeasures = response.UnitsofMeasure.ConvertToObservableType();
                            // Units whose code is "$" are dropped from the list offered for
                            // selection.
                            UnitsOfMeasures.RemoveAll(u => u.Code == "$");
                        }
                        else
                        {
                            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                        }
                    });
        }

        /// <summary>
        /// Rows start with IsLoading true from their constructor, so the initializer's price and
        /// unit assignments don't mark them dirty.
        /// </summary>
        private void SetCommodities(IEnumerable<CommodityListInformation> commodities)
        {
            Commodities.Clear();

            foreach (var commodity in commodities)
            {
                var commodityScalePriceEditViewModel = new CommodityScalePriceEditViewModel
                {
                    Id = commodity.Id,
                    Code = commodity.Code,
                    PrintDescription = commodity.PrintDescription,
                    ScalePrice = commodity.ScalePrice,                    
                    ScaleUnit = commodity.UnitOfMeasure,                    
                    UnitOfMeasureId=commodity.UnitOfMeasureId,
                    MaxPrice = commodity.MaxPrice,
                    MaxUnit = commodity.MaxUnit,
                    MaxUnitId=commodity.MaxUnitId
                    ,Yard=commodity.YardName
                };

                // The subscription comes after the object initializer, so alerts raised by the
                // initial assignments reach no handler here.
                commodityScalePriceEditViewModel.Alert += Alert;

                Commodities.Add(commodityScalePriceEditViewModel);
            }

            // IsLoading is cleared only after every row is added; from then on any price or unit
            // change marks that row dirty.
            foreach (var commodity in Commodities)
            {
                commodity.IsLoading = false;
            }
        }

        /// <summary>
        /// Only InvalidateActionsRequired is acted on; other alert types are ignored.
        /// </summary>
        private void Alert(object sender, AlertEventArgs alertEventArgs)
        {
            switch(alertEventArgs.AlertType)
            {
                case AlertType.InvalidateActionsRequired:
                    InvalidateAllActions();                    
                    break;
            }            
        }

        public ObservableCollection<CommodityScalePriceEditViewModel> Commodities
        {
            get { return _commodities; }
            set { _commodities = value; }
        }

        /// <summary>
        /// Any assignment sets IsCommoditySelected to true, which enables Edit Commodity;
        /// EditCommodityAction still returns early on a null selection.
        /// </summary>
        public CommodityScalePriceEditViewModel SelectedCommodity
        {
            get { return _selectedCommodity; }
            set
            {
                _selectedCommodity = value; 
                IsCommoditySelected = true;
            }
        }

        public bool IsCommoditySelected
        {
            get { return _isCommoditySelected; }
            set 
            { 
                _isCommoditySelected = value;
                NotifyChanged("IsCommoditySelected");
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Computed on each read and raises no change notification, so the Save action only picks
        /// it up through InvalidateAllActions. For example, with three rows of which one was
        /// edited, it returns true.
        /// </summary>
        public bool CanSave
        {
            get { return Commodities.Any(c => c.IsDirty); }
        }

        private static GetCommodityListResponse GetCommodityList(GetCommodityListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityList(request)) as GetCommodityListResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityListResponse>();
        }

        /// <summary>
        /// SetCommodities rebuilds the rows from the service data, so unsaved edits in the grid are
        /// discarded by a reload.
        /// </summary>
        private void LoadData()
        {
            AsyncWorker.Execute(() => GetCommodityList(new GetCommodityListRequest()),
                    response =>
                    {
                        if (response.Success)
                        {
                            SetCommodities(response.CommodityList);
                        }
                        else
                        {
                            response.FailureInformation.ShowError();
                        }
                    }, this, ModelStatus.Ready);
        }

        private static SaveCommodityScalePriceResponse SaveCommodityScalePrice(SaveCommodityScalePriceRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveCommodityScalePrice(request)) as SaveCommodityScalePriceResponse ?? ServiceHelper.PopulateNullResponse<SaveCommodityScalePriceResponse>();
        }

        /// <summary>
        /// The request is built inside the worker delegate from the current rows.
        /// </summary>
        private void Save()
        {
            AsyncWorker.Execute(() => 
            {
                var request=new SaveCommodityScalePriceRequest();

                foreach(var commodity in Commodities)
                {
                    // Every row is sent, dirty or not, and a unit id equal to Guid.Empty is sent
                    // as null.
                    request.CommodityScalePrices.Add(new CommodityScalePriceInformation
                                                      {
                                                          Id=commodity.Id,
                                                          Code = commodity.Code,
                                                          PrintDescription=commodity.PrintDescription,
                                                          ScalePrice=commodity.ScalePrice,
                                                          UnitOfMeasureId = commodity.UnitOfMeasureId == Guid.Empty ? null : commodity.UnitOfMeasureId,
                                                          MaxPrice=commodity.MaxPrice,
                                                          MaxUnitId = commodity.MaxUnitId == Guid.Empty ? null : commodity.MaxUnitId
                                                      });
                }

                return SaveCommodityScalePrice(request);
            },
                response =>
                {
                    // Dirty flags are reset only on success, so after a failed save the rows still
                    // count as unsaved.
                    if (response.Success)
                    {
                        StatusMessageHelper.Show("Save Complete");
                        foreach (var commodity in Commodities)
                        {
                            commodity.IsDirty = false;
                        }
                    }
                    else
                    {
                        response.FailureInformation.ShowError();
                    }
                }, this, ModelStatus.Idle);
        }

        /// <summary>
        /// Uses the Windows Forms save dialog; nothing is written if the user cancels.
        /// </summary>
        private void ExportToCsv()
        {
            var dialog = new System.Windows.Forms.SaveFileDialog { Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*", RestoreDirectory = true };

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // Rows are exported sorted by PrintDescription, and Id and Yard are not
                    // included.
                    var csv = new CsvExport<ExportCommodity>(Commodities.OrderBy(c=>c.PrintDescription)
                                                               .Select(c=>new ExportCommodity 
                                                                {
                                                                    Code = c.Code,
                                                                    PrintDescription = c.PrintDescription,
                                                                    ScalePrice = c.ScalePrice,
                                                                    ScaleUnit = c.ScaleUnit,
                                                                    MaxPrice = c.MaxPrice,
                                                                    MaxUnit = c.MaxUnit
                                                                }).ToList());

                    csv.ExportToFile(dialog.FileName);
                }
                catch (Exception ex)
                {
                    // Any exception from building or writing the file is shown as an error and not
                    // rethrown.
                    ex.Message.ShowError("Could not save to CSV file");
                }
            }
        }

        private void EditCommodity()
        {
            // The prompt appears only when some row is dirty. Answering No opens the editor
            // anyway, and the reload after it closes discards those edits.
            if (CanSave)
            {
                "Do you wish to save your changes?".ShowQuestion("Save Changes", MessageBoxButtons.YesNoCancel, r => {
                    // Save is started asynchronously and not awaited. The editor opens in this
                    // same callback unless the answer was Cancel.
                    if (r.ModelMessageBox.Result == MessageBoxResults.Cancel) return;
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        Save();
                    }

                    EditCommodityAction();
                });
            }
            else
            {
                EditCommodityAction();
            }            
        }

        private void EditCommodityAction()
        {
            // The selected commodity's id is passed together with the ids of all rows in grid
            // order.
            if (SelectedCommodity == null) return;
            
            var newView = Controller.Action("Commodity", "Edit", new
            {
                Id = SelectedCommodity.Id,
                Commodities = Commodities.Select(c => c.Id).ToList()
            }).Result as ViewResult;
            
            if (newView != null)
            {
                // The reload on close picks up changes made in the editor and replaces all grid
                // rows.
                newView.ViewClosed += (s, e) => LoadData();
            }
        }

        private void Close()
        {
            if (CanSave)
            {
                "Do you wish to save your changes before closing?".ShowQuestion("Save Changes", MessageBoxButtons.YesNoCancel, r =>
                {
                    // Cancel keeps the view open.
                    if (r.ModelMessageBox.Result == MessageBoxResults.Cancel) return;
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        // Yes starts the save and then closes the view without waiting for the
                        // save's result.
                        Save();
                    }
                    Controller.CloseViewForModel(this);
                });
            }
            else
            {
                Controller.CloseViewForModel(this);
            }
        }
    }
}
