/*
 * Holds one shipping contract as a tile, with plain data properties that the caller fills in after
 * construction. Read-only Text1–Text8 and Number1 join a localized label from Helper with those
 * values, so they show whatever the data holds when they are read. The add-shipment and edit
 * commands, and selecting the menu, report to their listeners through SendAlert with the
 * contract's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using System.Windows.Input;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ContractListDataViewModel : ViewModelLite, ITile
    {
        private bool _isMenuSelected;

        /// <summary>
        /// Every string gets an empty value and Materials gets an empty list so that the computed
        /// display properties never see null, since Materials.Any() would throw on a null sequence.
        /// </summary>
        public ContractListDataViewModel()
        {
            Id = Guid.Empty;
            ContractNumber = 0;
            ContractDescription = string.Empty;
            ShipToOrderNumber = string.Empty;
            BillToId = Guid.Empty;
            ShipToId = Guid.Empty;
            BillToCompany = string.Empty;
            ShipToCompany = string.Empty;
            ShipToCustomerNumber = string.Empty;
            UnitOfMeasure = string.Empty;
            TotalOrderWeight = 0.00M;
            TotalShipmentWeight = 0.00M;
            ContractStatus = ContractStatus.New;
            Materials = new List<string>();
            ShipmentsCount = 0;

            // The lambdas read Id only when the command runs, so an Id assigned after construction
            // is the one sent with the alert.
            AddShipmentCommand = new ViewActionLite(o => SendAlert(AlertType.AddItem, Id), null, Helper.GetTextOptionsText(TextBindingName.AddShipment));
            EditCommand = new ViewActionLite(o => SendAlert(AlertType.EditItem, Id), null, Helper.GetTextOptionsText(TextBindingName.Edit));
        }

        public ICommand AddShipmentCommand { get; set; }
        public ICommand EditCommand { get; set; }

        public Guid Id { get; set; }
        public long ContractNumber { get; set; }
        public string ContractDescription { get; set; }
        public string ShipToOrderNumber { get; set; }
        public Guid BillToId { get; set; }
        public Guid ShipToId { get; set; }
        public string BillToCompany { get; set; }
        public string ShipToCompany { get; set; }
        public string ShipToCustomerNumber { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal TotalOrderWeight { get; set; }
        public decimal TotalShipmentWeight { get; set; }
        public ContractStatus ContractStatus { get; set; }
        public IEnumerable<string> Materials { get; set; }
        public int ShipmentsCount { get; set; }

        /// <summary>
        /// Gives an empty string for no materials, the single name for one, and a count otherwise.
        /// For example, three materials give "3 Assigned". The sequence is enumerated up to three
        /// times.
        /// </summary>
        public string MaterialDisplay
        {
            get
            {
                string result = string.Empty;
                if (Materials.Any())
                {
                    int matCount = Materials.Count();
                    if (matCount == 1) result = this.Materials.First();
                    else result = string.Format("{0} Assigned", matCount);
                }

                return result;
            }

        }

        public bool IsMenuSelected
        {
            get
            {
                return _isMenuSelected;
            }
            // The setter has no equality check, so each assignment notifies. Each true assignment
            // sends another MenuSelected alert, while false only notifies.
            set
            {
                _isMenuSelected = value;
                NotifyChanged("IsMenuSelected");
                if (_isMenuSelected)
                {
                    SendAlert(AlertType.MenuSelected, Id);
                }
            }
        }

        public string Text1 { get { return ContractDescription; } }

        public string Text2 { get { return string.Format(Helper.GetTextOptionsText(TextBindingName.BillTo) + ": {0}", BillToCompany); } }

        /// <summary>
        /// Pound weights round to whole numbers and any other unit to one decimal, so 1234.56 LB
        /// shows 1235 and 1234.56 KG shows 1234.6. Decimal Math.Round defaults to
        /// round-half-to-even, so 2.5 LB shows 2.
        /// </summary>
        public string Text3 { get { return string.Format(Helper.GetTextOptionsText(TextBindingName.OrderWeight) + ": {0} {1}", (UnitOfMeasure == "LB" ? Math.Round(TotalOrderWeight, 0) : Math.Round(TotalOrderWeight, 1)), UnitOfMeasure); } }

        public string Text4 { get { return string.Format(Helper.GetTextOptionsText(TextBindingName.ShippedWeight) + ": {0} {1}", (UnitOfMeasure == "LB" ? Math.Round(TotalShipmentWeight, 0) : Math.Round(TotalShipmentWeight, 1)), UnitOfMeasure); } }

        public string Text5
        {
            get
            {
                // The remaining weight is the order weight minus the shipped weight, shown as 0.0
                // once shipments meet or exceed the order. Order 1000 and shipped 1200 show 0.0,
                // and order 1000.46 KG with shipped 500 shows 500.5.
                return string.Format(Helper.GetTextOptionsText(TextBindingName.RemainingWeight) + ": {0} {1}",
                    (UnitOfMeasure == "LB"
                    ? (TotalOrderWeight - TotalShipmentWeight) <= 0 ? 0.0M : Math.Round(TotalOrderWeight - TotalShipmentWeight, 0)
                    : ((TotalOrderWeight - TotalShipmentWeight)) <= 0 ? 0.0M : Math.Round(TotalOrderWeight - TotalShipmentWeight, 1)),
                    UnitOfMeasure
                    );
            }
        }

        /// <summary>
        /// The enum value is formatted by its member name, for example New.
        /// </summary>
        public string Text6 { get { return string.Format(Helper.GetTextOptionsText(TextBindingName.Status) + ": {0}", this.ContractStatus); } }

        public string Text7 { get { return string.Format(Helper.GetTextOptionsText(TextBindingName.Shipments) + ": {0}", this.ShipmentsCount); } }

        public string Text8 { get { return string.Format(Helper.GetTextOptionsText(TextBindingName.MaterialAssigned) + ": {0}", MaterialDisplay); } }

        public string Number1 { get { return string.Format(Helper.GetTextOptionsText(TextBindingName.ContractNumberKey) + ": {0}", ContractNumber); } }
    }
}
