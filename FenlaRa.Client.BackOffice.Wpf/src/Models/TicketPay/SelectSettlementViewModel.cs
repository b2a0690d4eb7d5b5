/*
 * Presents a list of settlements for the user to choose from and reports how the view was closed.
 * The constructor maps each SettlementInformation into a SettlementDataModel and builds two
 * actions. The Cancel action is added to Actions, while SelectSettlement is exposed only as a
 * property. Both actions close the view through Controller.CloseViewForModel, and IsCanceled tells
 * the caller which one ran. SelectedSettlement is not assigned anywhere in this class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    class SelectSettlementViewModel : ViewModel, IHaveKeyboardControl
    {
        public bool IsKeyboardButtonVisible { get; set; }
        public SettlementDataModel SelectedSettlement { get; set; }
        public ViewAction SelectSettlement { get; set; }
        public bool IsCanceled { get; set; }

        private ObservableCollection<SettlementDataModel> _settlementList;

        /// <summary>
        /// The setter raises no change notification, so replacing the collection after the view
        /// reads it does not update the view.
        /// </summary>
        public ObservableCollection<SettlementDataModel> SettlementList
        {
            get { return _settlementList; }
            set
            {
                _settlementList = value;
            }
        }

        public SelectSettlementViewModel(List<SettlementInformation> settlementList)
        {
            IsKeyboardButtonVisible = false;
            // The list must be non-null because it is enumerated directly; an empty list gives an
            // empty collection.
            LoadSettelments(settlementList);
            LoadActions();
        }

        #region Private Methods

        private void LoadActions()
        {
            // Uses the localized cancel text and the close-pane icon; it has no can-execute
            // delegate.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CancelButtonText), false, (a, o) => Cancel(),
                null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
            // Kept out of Actions and reachable only through this property; it clears IsCanceled
            // before closing.
            SelectSettlement = new ViewAction("Select A Settelment", false, (a, o) => SettlementSelected());
        }

        private void LoadSettelments(List<SettlementInformation> settlementList)
        {
            SettlementList = new ObservableCollection<SettlementDataModel>();         
            foreach (var s in settlementList)
            {
                var settementItem = new SettlementDataModel();
                // The mapper's result is the item that gets added, so whatever Map fills in
                // replaces the constructor defaults.
                settementItem = FenlaRaMapper.Map<SettlementDataModel>(s);
                SettlementList.Add(settementItem);
            }
        }

        private void Cancel()
        {
            // Set before closing so the caller's close handler sees the flag.
            IsCanceled = true;
            Controller.CloseViewForModel(this);
        }

        private void SettlementSelected()
        {
            IsCanceled = false;
            Controller.CloseViewForModel(this);
        }

        #endregion
    }

    class SettlementDataModel : StandardViewModel
    {
        /// <summary>
        /// Defaults are a new random Id, CustomerId and CreatedByUserId, the current time from
        /// DateHelper for both dates, zeros for number and status, and an empty link list; they
        /// remain until the properties are assigned.
        /// </summary>
        public SettlementDataModel()
        {
            Id = Guid.NewGuid();
            CustomerId = Guid.NewGuid();
            SettlementNumber = 0;
            DateCreated = DateHelper.Now();
            SettlementStatus = 0;
            CreatedByUserId = Guid.NewGuid();
            VoidedByUserid = null;
            TransferDate = DateHelper.Now();
            SettlementHeadAccountPayableLineItemXLinkInformationList = new List<SettlementHeadAccountPayableLineItemXLinkInformation>();
        }
        public Guid Id { get; set; }
        public Guid CustomerId { get; set; }
        public Int64 SettlementNumber { get; set; }
        public DateTime DateCreated { get; set; }
        public int SettlementStatus { get; set; }
        public Guid CreatedByUserId { get; set; }
        public Guid? VoidedByUserid { get; set; }
        public DateTime TransferDate { get; set; }
        public List<SettlementHeadAccountPayableLineItemXLinkInformation> SettlementHeadAccountPayableLineItemXLinkInformationList { get; set; }

        /// <summary>
        /// Text1 to Text4 supply the list row: the settlement number, a fixed label, and the
        /// transfer date as two-digit month and day and four-digit year, with "/" replaced by the
        /// current culture's date separator.
        /// </summary>
        public override string Text1 { get { return SettlementNumber.ToString(); } }        
        public override string Text2 { get { return "Posting Date:"; } }
        public override string Text3 { get { return TransferDate.ToString("MM/dd/yyyy"); } }
        public override string Text4 { get { return string.Empty; } }
    }
}
