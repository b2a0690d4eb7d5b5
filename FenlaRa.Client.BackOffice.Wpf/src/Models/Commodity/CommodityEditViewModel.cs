/*
 * Runs the commodity edit screen. The first constructor fetches the combo lists and, for an
 * existing id, the commodity itself in one background call, then fills Model on the UI side. The
 * copy constructor reuses another instance's id, list, model and labels without fetching anything.
 * Save maps Model and its pricing, reward and inventory rows into a SaveCommodityRequest and
 * closes the view on success. Closing the view by any route posts a request that clears the server
 * session. IsLoading stays set for the whole fill.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    /// <summary>
    /// Edit screen for one commodity (Guid.Empty adds a new one). CommodityIds are the ids of the
    /// list the commodity was opened from. Loads the combo lists, then the commodity, into Model.
    /// </summary>
    public class CommodityEditViewModel : IdentifiableViewModel
    {
        public CommodityEditViewModel(Guid id, List<Guid> commodityIds)
        {
            Id = id;
            // A null list becomes an empty one, so later reads of CommodityIds need no null check.
            CommodityIds = commodityIds ?? new List<Guid>();
            // A new commodity gets a fresh non-empty Model.Id at once, and Save stamps that id on
            // every child row as CommodityId. Id itself stays Guid.Empty, which LoadData checks in
            // order to skip the commodity fetch.
            Model = new CommodityEditModel { Id = id == Guid.Empty ? Guid.NewGuid() : id };
            Labels = new CommodityEditLabels();
            LoadActions();
            LoadData();
        }

        /// <summary>
        /// A new screen over the given model's commodity, with its loaded data.
        /// </summary>
        public CommodityEditViewModel(CommodityEditViewModel commodity)
        {
            Id = commodity.Id;
            CommodityIds = commodity.CommodityIds;
            // Model and Labels are the same objects the source holds, not copies, so edits made on
            // either screen show on both. LoadData is not called, so nothing is fetched again.
            Model = commodity.Model;
            Labels = commodity.Labels;
            // This instance gets its own Save and Close actions and its own session-clearing
            // Closed handler.
            LoadActions();
        }

        public Guid Id { get; set; }

        public List<Guid> CommodityIds { get; set; }

        public CommodityEditModel Model { get; set; }

        public CommodityEditLabels Labels { get; set; }

        /// <summary>
        /// True while the commodity is being loaded, so edits made by the load are not taken as
        /// user changes.
        /// </summary>
        public bool IsLoading { get; set; }

        private void LoadActions()
        {
            // Save makes its service call directly on the calling thread, unlike LoadData, which
            // goes through AsyncWorker.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save(), brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this, Helper.GetTextOptionsText(TextBindingName.Close), true));
            // Releases the server session held for the commodity when the view closes, saved or not.
            Closed += (sender, args) =>
            {
                // ProcessSession is run over the session's own item ids before the clear is posted
                // with the session's model and session ids.
                var request = new SaveCommodityRequest { CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this) };
                SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
            };
        }

        private void LoadData()
        {
            IsLoading = true;
            // Both service calls run through AsyncWorker, and the last delegate receives both
            // results. A new commodity (Id empty) passes null as the second result, which the
            // handler skips. A null reply is replaced by PopulateNullResponse's result, so the
            // handler can read Success without a null check.
            AsyncWorker.Execute(
                () => new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityComboLists(new GetCommodityComboListsRequest())) as GetCommodityComboListsResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityComboListsResponse>(),
                () => Id == Guid.Empty ? null : new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodity(new GetCommodityRequest { Id = Id, CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this) })) as GetCommodityResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityResponse>(),
                (lists, commodity) =>
                {
                    // A failed list load shows its error but still goes on to map the commodity,
                    // so the fields can load while the combo lists are empty.
                    if (!lists.Success)
                    {
                        MessageBoxHelper.ShowError(lists.FailureInformation);
                    }
                    else
                    {
                        // Each list is appended to and never cleared, so filling the same Model
                        // twice would duplicate its entries.
                        Fill(Model.CommodityTypeList, lists.CommodityTypes);
                        Fill(Model.CommodityGroupList, lists.CommodityGroups);
                        Fill(Model.CommodityFormPrintList, lists.CommodityFormPrintOptions);
                        Fill(Model.CommodityGovernmentMetalList, lists.CommodityGovernmentMetals);
                        Fill(Model.CommodityGovernmentMetalFormList, lists.CommodityGovernmentMetalForms);
                        Fill(Model.PaymentMethodList, lists.PaymentTerms);
                        Fill(Model.CommodityQuantityList, lists.CommodityQuantities);
                        // Units arrive with Code and Description rather than CodeValue and
                        // ReportDescription, so they can't go through Fill.
                        foreach (var unit in lists.CommodityUnits)
                        {
                            Model.CommodityUnitList.Add(new UserDefinedComboListViewModel { Id = unit.Id, CodeValue = unit.Code, ReportDescription = unit.Description });
                        }
                        foreach (var yard in lists.YardList)
                        {
                            var yardModel = new YardListDataViewModel();
                            Mapper.Map(yard, yardModel);
                            Model.YardList.Add(yardModel);
                        }
                        Model.ActiveYardCount = lists.ActiveYardCount;
                    }

                    if (commodity != null)
                    {
                        if (commodity.Success)
                        {
                            // Mapper copies the scalar fields only. The three child lists are
                            // built by hand below, and each row gets this screen as its owner.
                            Mapper.Map(commodity.Commodity, Model);
                            // the tier, reward and inventory rows are loaded while IsLoading is set, as their models expect
                            foreach (var price in commodity.Commodity.PricingList) { var row = new PricingModel(this); Mapper.Map(price, row); Model.PricingCollection.Add(row); }
                            foreach (var reward in commodity.Commodity.RewardList) { var row = new RewardModel(this); Mapper.Map(reward, row); Model.RewardsCollection.Add(row); }
                            foreach (var link in commodity.Commodity.InventoryInfo) { var row = new InventoryCommodityDataModel(this); Mapper.Map(link, row); Model.CommodityInventoryList.Add(row); }
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(commodity.FailureInformation);
                        }
                    }
                    // Cleared only after every row is added, on success and on failure alike. The
                    // single NotifyChanged("Model") then refreshes every binding to the model at
                    // once.
                    IsLoading = false;
                    NotifyChanged("Model");
                }, this);
        }

        /// <summary>
        /// Copies each quick-info value into a combo row with the same id, code and report text. An
        /// empty sequence adds nothing.
        /// </summary>
        private static void Fill(ObservableCollection<UserDefinedComboListViewModel> list, IEnumerable<UserDefinedListValueQuickInformation> values)
        {
            foreach (var value in values)
            {
                list.Add(new UserDefinedComboListViewModel { Id = value.Id, CodeValue = value.CodeValue, ReportDescription = value.ReportDescription });
            }
        }

        private void Save()
        {
            // ProcessSession is given Model.Id, so a new commodity's session uses the generated id
            // rather than Guid.Empty.
            var request = new SaveCommodityRequest { CurrentSession = SessionHelper.ProcessSession(CurrentSession, Model.Id, this) };
            // Mapper covers the scalar fields. The three child lists are then set explicitly from
            // the collections, with each row's CommodityId forced to Model.Id.
            Mapper.Map(Model, request.Commodity);
            request.Commodity.PricingList = Model.PricingCollection.Select(p => new CommodityPricingInformation { Id = p.Id, CommodityId = Model.Id, ThresholdQuantity = p.ThresholdQuantity, AddPrice = p.AddPrice, TierPrice = p.TierPrice }).ToList();
            // Every reward row is sent with IsReward true, whatever its model holds.
            request.Commodity.RewardList = Model.RewardsCollection.Select(r => new CommodityRewardInformation { Id = r.Id, CommodityId = Model.Id, Points = r.Points, UomId = r.UomId, RewardLevel = r.RewardLevel, IsReward = true }).ToList();
            request.Commodity.InventoryInfo = Model.CommodityInventoryList.Select(i => new InventoryCommodityInformation { Id = i.Id, CommodityId = Model.Id, InventoryId = i.InventoryId, CommodityPercentage = i.CommodityPercentage, CostPercentage = i.CostPercentage }).ToList();
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveCommodity(request)) as SaveCommodityResponse ?? ServiceHelper.PopulateNullResponse<SaveCommodityResponse>();
            // On failure the view stays open with the user's edits, so the save can be tried
            // again.
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                return;
            }
            // Closing the view fires the Closed handler set in LoadActions, which clears the
            // server session.
            Controller.CloseViewForModel(this);
        }
    }
}
