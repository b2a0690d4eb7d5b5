/*
 * Holds one purchase order as a row for a list view, plus a companion class of caption strings for
 * the purchase order screens. PurchaseOrderListDataViewModel keeps the order's ids, names, dates,
 * flags and item lines, and builds its row texts on each read from those values.
 * PurchaseOrderLabels holds no state. Each of its properties reads its text through
 * Helper.GetTextOptionsText at the moment it is accessed, so bindings see whatever text the helper
 * returns at that time.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using CODE.Framework.Wpf.Mvvm;
using System;
using System.Collections.ObjectModel;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
	/// <summary>
	/// Only BeginDate, EndDate and Items raise NotifyChanged when set; the other properties are
	/// plain auto-properties that are expected to be filled before the row is shown.
	/// </summary>
	public class PurchaseOrderListDataViewModel : StandardViewModel
	{
		public bool AllowAddMaterials { get; set; }

		/// <summary>
		/// Computed on every read from AllowAddMaterials, so it follows the flag without any stored
		/// copy; true gives the Yes text and false gives the No text.
		/// </summary>
		public string AllowAddMaterialsDisplay { get { return AllowAddMaterials ? FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Yes) : FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.No); } }

		private DateTime? _beginDate;

		/// <summary>
		/// The setter raises NotifyChanged with the literal name "BeginDate", so renaming the
		/// property also requires changing that string.
		/// </summary>
		public DateTime? BeginDate
		{
			get { return _beginDate; }
			set
			{
				_beginDate = value;
				NotifyChanged("BeginDate");
			}
		}

		public string Carrier { get; set; }

		public Guid? CarrierId { get; set; }

		public string Commodities { get; set; }

		public string Customer { get; set; }

		public Guid CustomerId { get; set; }

		public string Description { get; set; }

		private DateTime? _endDate;

		public DateTime? EndDate
		{
			get { return _endDate; }
			set
			{
				_endDate = value;
				NotifyChanged("EndDate");
			}
		}

		public Guid Id { get; set; }
		
		public bool IsFinished { get; set; }

		private ObservableCollection<PurchaseOrderItemDataModel> _items;

		/// <summary>
		/// The constructor assigns an empty collection, so Items is non-null unless a caller later
		/// assigns null.
		/// </summary>
		public ObservableCollection<PurchaseOrderItemDataModel> Items
		{
			get { return _items; }
			set
			{
				_items = value;
				NotifyChanged("Items");
			}
		}

		/// <summary>
		/// A new PurchaseOrderLabels instance is created on every read; since that class has no
		/// state, each instance yields the same texts.
		/// </summary>
		public PurchaseOrderLabels Labels
		{
			get
			{
				var model = new PurchaseOrderLabels();
				return model;
			}
		}

		public String Notes { get; set; } 

		/// <summary>
		/// Prefixes the number with "# "; for example, OrderNumber 1234 reads as "# 1234".
		/// </summary>
		public override string Number1
		{
			get { return "# " + OrderNumber; }
		}

		public long OrderNumber { get; set; }

		public string SellTo { get; set; }

		public Guid? SellToId { get; set; }

		public override string Text1
		{
			get { return Description; }
		}

		public override string Text2
		{
			// The same number as Number1 without the prefix, for example "1234".
			get { return OrderNumber.ToString(); }
		}

		public override string Text3
		{
			get { return Customer; }
		}

		/// <summary>
		/// The localized caption is followed by a fixed "Y" or "N", so a finished order reads as
		/// the IsFinishedDisplay text plus " Y".
		/// </summary>
		public override string Text4
		{
			get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.IsFinishedDisplay) + " " + (IsFinished ? "Y" : "N"); }
		}

		/// <summary>
		/// Shows the date range, with "/ /" standing in for a missing end.
		/// </summary>
		public override string Text5
		{
			get
			{
				// ToShortDateString formats with the current culture. Example: BeginDate null and
				// EndDate set gives "/ / - " followed by the end date's short form; both null
				// gives "/ / - / /".
				return ((BeginDate == null ? "/ /" : ((DateTime)BeginDate).ToShortDateString())
					+ " - "
					+ (EndDate == null ? "/ /" : ((DateTime)EndDate).ToShortDateString()));
			}
		}

		public string Yard { get; set; }

		public Guid YardId { get; set; }

		/// <summary>
		/// Gives every string an empty value and every id Guid.Empty or null, so the Text getters
		/// never concatenate or return null on a fresh instance.
		/// </summary>
		public PurchaseOrderListDataViewModel()
		{
			Id = Guid.Empty;
			CustomerId = Guid.Empty;
			Customer = string.Empty;
			YardId = Guid.Empty;
			Yard = string.Empty;
			Description = string.Empty;
			OrderNumber = 0;
			// Assigning through the property setters, rather than the fields, also raises change
			// notifications during construction.
			BeginDate = null;
			EndDate = null;
			IsFinished = false;
			AllowAddMaterials = false;
			Items = new ObservableCollection<PurchaseOrderItemDataModel>();
			CarrierId = null;
			Carrier = string.Empty;
			SellToId = null;
			SellTo = string.Empty;
			Notes = string.Empty;
		}
	}

	/// <summary>
	/// Each getter reads its text again on every access, so no text is stored in this class.
	/// </summary>
	public class PurchaseOrderLabels
	{
		public string AllowAddMaterialsDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.AllowAddMaterialsDisplay); } }

		public string ApplyAllYardsDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.ApplyAllYardsDisplay); } }

		public string BeginDateDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.BeginDateDisplay); } }

		public string ButtonDescriptionDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.ButtonDescriptionDisplay); } }

		public string CarrierCustomerDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.CarrierCustomerDisplay); } }

		public string CommoditiesDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.CommoditiesDisplay); } }

		public string CommodityDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.CommodityDisplay); } }

		public string CreatedByDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.CreatedByDisplay); } }

		public string CreatedDateDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.CreatedDateDisplay); } }

		public string CustomerDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.CustomerDisplay); } }

		public string CustomerOrderNumberDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.CustomerOrderNumberDisplay); } }

		public string DescriptionDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.DescriptionDisplay); } }

		public string EndDateDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.EndDateDisplay); } }

		public string ExtendedAmountDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.ExtendedAmountDisplay); } }

		public string ForDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.ForDisplay); } }

		public string GeneralDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.GeneralDisplay); } }

		public string IsFinishedDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.IsFinishedDisplay); } }

		public string LastModifiedDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LastModifiedDisplay); } }

		public string MaterialDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.MaterialDisplay); } }

		public string NotesDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.NotesDisplay); } }

		/// <summary>
		/// Appends " # " to the purchase order caption, so the order number can follow it directly.
		/// </summary>
		public string OrderNumberDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.PurchaseOrderDisplay) + " # "; } }

		public string OrderWeightDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.OrderWeightDisplay); } }

		public string PriceDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.PriceDisplay); } }

		public string PrintDescriptionDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.PrintDescriptionDisplay); } }

		/// <summary>
		/// Builds the caption from two separate texts joined by a single space.
		/// </summary>
		public string PrintNotesDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.PrintDisplay) + " " + FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.NotesDisplay); } }

		public string PurchaseOrderDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.PurchaseOrderDisplay); } }

		public string SelectYardDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.SelectYardDisplay); } }

		public string SellToCustomerDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.SellToCustomerDisplay); } }

		public string ShipToOrderNumberDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.ShipToOrderNumberDisplay); } }

		public string StatusDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.StatusDisplay); } }

		public string UnitOfMeasureDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.UnitOfMeasureDisplay); } }

		public string WeightRemainingDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.WeightRemainingDisplay); } }

		public string WeightUsedDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.WeightUsedDisplay); } }

		public string YardDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.YardDisplay); } }
	}
}
