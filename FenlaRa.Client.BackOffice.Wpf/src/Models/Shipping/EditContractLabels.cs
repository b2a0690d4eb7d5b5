using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping {
  /// <summary>
  /// Each property reads its text from the text options on every read and keeps no copy. The class
  /// raises no change notices, so a renamed text appears only when the screen reads the property
  /// again. Property names are the binding paths used by the screens, so renaming a property breaks
  /// those bindings silently.
  /// </summary>
  public class EditContractLabels {

    /// <summary>
    /// Label Style (or other options) for Address
    /// </summary>
    /// <value>
    /// The address label.
    /// </value>
    public string AddressLabel {
      get {
        // Read fresh on each access; nothing is cached here.
        return Helper.GetTextOptionsText( TextBindingName.Address );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Adjustment Cost
    /// </summary>
    /// <value>
    /// The adjustment cost label.
    /// </value>
    public string AdjustmentCostLabel {
      get {
        // Uses the AdjustmentCost entry; the label follows whatever text the yard has set for it.
        return Helper.GetTextOptionsText( TextBindingName.AdjustmentCost );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Adjustment Date
    /// </summary>
    /// <value>
    /// The adjustment date label.
    /// </value>
    public string AdjustmentDateLabel {
      get {
        // Uses the AdjustmentDate entry; a rename of that option changes this label on the next
        // read.
        return Helper.GetTextOptionsText( TextBindingName.AdjustmentDate );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Allow Additional Materials
    /// </summary>
    /// <value>
    /// The allow additional materials label.
    /// </value>
    public string AllowAdditionalMaterialsLabel {
      get {
        // Uses the AllowAdditionalMaterials entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.AllowAdditionalMaterials );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Auto Create Freight
    /// </summary>
    /// <value>
    /// The automatic create freight label.
    /// </value>
    public string AutoCreateFreightLabel {
      get {
        // Uses the AutoCreateFreight entry; the property name keeps its Label suffix for binding.
        return Helper.GetTextOptionsText( TextBindingName.AutoCreateFreight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Balance
    /// </summary>
    /// <value>
    /// The balance label.
    /// </value>
    public string BalanceLabel {
      get {
        // Uses the Balance entry; any screen using Balance text elsewhere shows the same wording.
        return Helper.GetTextOptionsText( TextBindingName.Balance );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Billable
    /// </summary>
    /// <value>
    /// The billable label.
    /// </value>
    public string BillableLabel {
      get {
        // Uses the Billable entry, separate from the Billing entry below.
        return Helper.GetTextOptionsText( TextBindingName.Billable );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Billing
    /// </summary>
    /// <value>
    /// The billing label.
    /// </value>
    public string BillingLabel {
      get {
        // Uses the Billing entry, separate from the Billable entry above.
        return Helper.GetTextOptionsText( TextBindingName.Billing );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Bill Of Lading
    /// </summary>
    /// <value>
    /// The bill of lading label.
    /// </value>
    public string BillOfLadingLabel {
      get {
        // Uses the BillOfLading entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.BillOfLading );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Booking Number
    /// </summary>
    /// <value>
    /// The booking number label.
    /// </value>
    public string BookingNumberLabel {
      get {
        // Uses the BookingNumber entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.BookingNumber );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Broker
    /// </summary>
    /// <value>
    /// The broker label.
    /// </value>
    public string BrokerLabel {
      get {
        // Uses the Broker entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.Broker );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Carrier
    /// </summary>
    /// <value>
    /// The carrier label.
    /// </value>
    public string CarrierLabel {
      get {
        // Uses the Carrier entry, separate from CarrierName, so the two can be renamed apart.
        return Helper.GetTextOptionsText( TextBindingName.Carrier );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Carrier Name
    /// </summary>
    /// <value>
    /// The name of the carrier.
    /// </value>
    public string CarrierNameLabel {
      get {
        // Uses the CarrierName entry, separate from Carrier.
        return Helper.GetTextOptionsText( TextBindingName.CarrierName );
      }
    }

    /// <summary>
    /// Label Style (or other options) for City State Zip
    /// </summary>
    /// <value>
    /// The city state zip label.
    /// </value>
    public string CityStateZipLabel {
      get {
        // One entry covers city, state and zip together, so they are renamed as a single text.
        return Helper.GetTextOptionsText( TextBindingName.CityStateZip );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Company
    /// </summary>
    /// <value>
    /// The company label.
    /// </value>
    public string CompanyLabel {
      get {
        // Uses the Company entry, separate from RelatedCompany.
        return Helper.GetTextOptionsText( TextBindingName.Company );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Contact
    /// </summary>
    /// <value>
    /// The contact label.
    /// </value>
    public string ContactLabel {
      get {
        // Uses the Contact entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.Contact );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Container Number
    /// </summary>
    /// <value>
    /// The container number label.
    /// </value>
    public string ContainerNumberLabel {
      get {
        // Uses the ContainerNumber entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.ContainerNumber );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Contract Date
    /// </summary>
    /// <value>
    /// The contract date label.
    /// </value>
    public string ContractDateLabel {
      get {
        // Uses the ContractDate entry, separate from the plain Date entry.
        return Helper.GetTextOptionsText( TextBindingName.ContractDate );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Contract Description
    /// </summary>
    /// <value>
    /// The contract description label.
    /// </value>
    public string ContractDescriptionLabel {
      get {
        // Uses the ContractDescription entry, separate from the plain Description entry.
        return Helper.GetTextOptionsText( TextBindingName.ContractDescription );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Contract Info
    /// </summary>
    /// <value>
    /// The contract information label.
    /// </value>
    public string ContractInfoLabel {
      get {
        // Uses the ContractInfo entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.ContractInfo );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Contract Item Description
    /// </summary>
    /// <value>
    /// The contract item description label.
    /// </value>
    public string ContractItemDescriptionLabel {
      get {
        // Uses the ContractItemDescription entry, separate from InventoryItemDescription.
        return Helper.GetTextOptionsText( TextBindingName.ContractItemDescription );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Contract Number
    /// </summary>
    /// <value>
    /// The contract number label.
    /// </value>
    public string ContractNumberLabel {
      get {
        // Uses the ContractNumber entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.ContractNumber );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Contract Status
    /// </summary>
    /// <value>
    /// The contract status display.
    /// </value>
    public string ContractStatusDisplay {
      get {
        // This property is named Display rather than Label, but it reads the ContractStatus text
        // the same way as the others; bindings must use this name.
        return Helper.GetTextOptionsText( TextBindingName.ContractStatus );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Contract Type
    /// </summary>
    /// <value>
    /// The type of the contract.
    /// </value>
    public string ContractTypeLabel {
      get {
        // Uses the ContractType entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.ContractType );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Contract Value
    /// </summary>
    /// <value>
    /// The contract value label.
    /// </value>
    public string ContractValueLabel {
      get {
        // Uses the ContractValue entry, separate from the plain Value entry.
        return Helper.GetTextOptionsText( TextBindingName.ContractValue );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Contract Weight
    /// </summary>
    /// <value>
    /// The contract weight label.
    /// </value>
    public string ContractWeightLabel {
      get {
        // Uses the ContractWeight entry, separate from the plain Weight entry.
        return Helper.GetTextOptionsText( TextBindingName.ContractWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Converted Invoice Value
    /// </summary>
    /// <value>
    /// The converted invoice value label.
    /// </value>
    public string ConvertedInvoiceValueLabel {
      get {
        // Uses the ConvertedInvoiceValue entry, separate from InvoiceValue.
        return Helper.GetTextOptionsText( TextBindingName.ConvertedInvoiceValue );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Country
    /// </summary>
    /// <value>
    /// The country label.
    /// </value>
    public string CountryLabel {
      get {
        // Uses the Country entry, separate from the combined CityStateZip text.
        return Helper.GetTextOptionsText( TextBindingName.Country );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Currency Factor
    /// </summary>
    /// <value>
    /// The currency factor label.
    /// </value>
    public string CurrencyFactorLabel {
      get {
        // Uses the CurrencyFactor entry, separate from Currency.
        return Helper.GetTextOptionsText( TextBindingName.CurrencyFactor );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Currency
    /// </summary>
    /// <value>
    /// The currency label.
    /// </value>
    public string CurrencyLabel {
      get {
        // Uses the Currency entry, separate from PaidInCurrency.
        return Helper.GetTextOptionsText( TextBindingName.Currency );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Customer Number
    /// </summary>
    /// <value>
    /// The customer number label.
    /// </value>
    public string CustomerNumberLabel {
      get {
        // Uses the CustomerNumber entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.CustomerNumber );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Date Created
    /// </summary>
    /// <value>
    /// The date created label.
    /// </value>
    public string DateCreatedLabel {
      get {
        // Uses the DateCreated entry, separate from the plain Date entry.
        return Helper.GetTextOptionsText( TextBindingName.DateCreated );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Date
    /// </summary>
    /// <value>
    /// The date label.
    /// </value>
    public string DateLabel {
      get {
        // Uses the plain Date entry, shared by any screen that labels a generic date.
        return Helper.GetTextOptionsText( TextBindingName.Date );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Delivered Value
    /// </summary>
    /// <value>
    /// The delivered value label.
    /// </value>
    public string DeliveredValueLabel {
      get {
        // Uses the DeliveredValue entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.DeliveredValue );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Delivery Date
    /// </summary>
    /// <value>
    /// The delivery date label.
    /// </value>
    public string DeliveryDateLabel {
      get {
        // Uses the DeliveryDate entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.DeliveryDate );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Description
    /// </summary>
    /// <value>
    /// The description label.
    /// </value>
    public string DescriptionLabel {
      get {
        // Uses the plain Description entry, shared more widely than the contract-specific ones.
        return Helper.GetTextOptionsText( TextBindingName.Description );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Details
    /// </summary>
    /// <value>
    /// The details label.
    /// </value>
    public string DetailsLabel {
      get {
        // Uses the Details entry, separate from MaterialDetails.
        return Helper.GetTextOptionsText( TextBindingName.Details );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Display UOM
    /// </summary>
    /// <value>
    /// The display unit of measure label.
    /// </value>
    public string DisplayUnitOfMeasureLabel {
      get {
        // The property name spells out unit of measure while the entry is DisplayUOM; keep both
        // names as they are.
        return Helper.GetTextOptionsText( TextBindingName.DisplayUOM );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Email At Close
    /// </summary>
    /// <value>
    /// The email at close label.
    /// </value>
    public string EmailAtCloseLabel {
      get {
        // Uses the EmailAtClose entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.EmailAtClose );
      }
    }

    /// <summary>
    /// Label Style (or other options) for End Date
    /// </summary>
    /// <value>
    /// The end date label.
    /// </value>
    public string EndDateLabel {
      get {
        // Uses the EndDate entry, the counterpart of StartDate.
        return Helper.GetTextOptionsText( TextBindingName.EndDate );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Expected Shipments
    /// </summary>
    /// <value>
    /// The expected shipments label.
    /// </value>
    public string ExpectedShipmentsLabel {
      get {
        // Uses the ExpectedShipments entry, separate from RemainingShipments.
        return Helper.GetTextOptionsText( TextBindingName.ExpectedShipments );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Export Shipment
    /// </summary>
    /// <value>
    /// The export shipment label.
    /// </value>
    public string ExportShipmentLabel {
      get {
        // Uses the ExportShipment entry, separate from InternationalExport.
        return Helper.GetTextOptionsText( TextBindingName.ExportShipment );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Extended
    /// </summary>
    /// <value>
    /// The extended label.
    /// </value>
    public string ExtendedLabel {
      get {
        // Uses the Extended entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.Extended );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Finished
    /// </summary>
    /// <value>
    /// The finished label.
    /// </value>
    public string FinishedLabel {
      get {
        // Uses the Finished entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.Finished );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Free On Board
    /// </summary>
    /// <value>
    /// The free on board label.
    /// </value>
    public string FreeOnBoardLabel {
      get {
        // Uses the FreeOnBoard entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.FreeOnBoard );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Freight
    /// </summary>
    /// <value>
    /// The freight label.
    /// </value>
    public string FreightLabel {
      get {
        // Uses the Freight entry, separate from FreightTerms.
        return Helper.GetTextOptionsText( TextBindingName.Freight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Freight Terms
    /// </summary>
    /// <value>
    /// The freight terms label.
    /// </value>
    public string FreightTermsLabel {
      get {
        // Uses the FreightTerms entry, separate from PaymentTerms.
        return Helper.GetTextOptionsText( TextBindingName.FreightTerms );
      }
    }

    /// <summary>
    /// Label Style (or other options) for General
    /// </summary>
    /// <value>
    /// The general label.
    /// </value>
    public string GeneralLabel {
      get {
        // Uses the General entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.General );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Gross Weight
    /// </summary>
    /// <value>
    /// The gross weight label.
    /// </value>
    public string GrossWeightLabel {
      get {
        // Gross, net, tare, mill, manifest and ship weights each have their own entry, so each can
        // be renamed alone.
        return Helper.GetTextOptionsText( TextBindingName.GrossWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for International Export
    /// </summary>
    /// <value>
    /// The international export label.
    /// </value>
    public string InternationalExportLabel {
      get {
        // Uses the InternationalExport entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.InternationalExport );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Inventory Item Description
    /// </summary>
    /// <value>
    /// The inventory item description label.
    /// </value>
    public string InventoryItemDescriptionLabel {
      get {
        // Uses the InventoryItemDescription entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.InventoryItemDescription );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Inventory Tags Print
    /// </summary>
    /// <value>
    /// The inventory tags print label.
    /// </value>
    public string InventoryTagsPrintLabel {
      get {
        // Uses the InventoryTagsPrint entry, separate from the plain Print entry.
        return Helper.GetTextOptionsText( TextBindingName.InventoryTagsPrint );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Invoice Date
    /// </summary>
    /// <value>
    /// The invoice date label.
    /// </value>
    public string InvoiceDateLabel {
      get {
        // Uses the InvoiceDate entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.InvoiceDate );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Invoice
    /// </summary>
    /// <value>
    /// The invoice label.
    /// </value>
    public string InvoiceLabel {
      get {
        // Singular Invoice and plural Invoices are separate entries and can differ.
        return Helper.GetTextOptionsText( TextBindingName.Invoice );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Invoice Number
    /// </summary>
    /// <value>
    /// The invoice number label.
    /// </value>
    public string InvoiceNumberLabel {
      get {
        // Uses the InvoiceNumber entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.InvoiceNumber );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Invoice On Mill
    /// </summary>
    /// <value>
    /// The invoice on mill label.
    /// </value>
    public string InvoiceOnMillLabel {
      get {
        // Uses the InvoiceOnMill entry, separate from InvoiceOnShip.
        return Helper.GetTextOptionsText( TextBindingName.InvoiceOnMill );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Invoice On Ship
    /// </summary>
    /// <value>
    /// The invoice on ship label.
    /// </value>
    public string InvoiceOnShipLabel {
      get {
        // Uses the InvoiceOnShip entry, separate from InvoiceOnMill.
        return Helper.GetTextOptionsText( TextBindingName.InvoiceOnShip );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Invoice Paid
    /// </summary>
    /// <value>
    /// The invoice paid label.
    /// </value>
    public string InvoicePaidLabel {
      get {
        // Uses the InvoicePaid entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.InvoicePaid );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Invoices
    /// </summary>
    /// <value>
    /// The invoices label.
    /// </value>
    public string InvoicesLabel {
      get {
        // Plural entry, separate from the singular Invoice text.
        return Helper.GetTextOptionsText( TextBindingName.Invoices );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Invoice Value
    /// </summary>
    /// <value>
    /// The invoice value label.
    /// </value>
    public string InvoiceValueLabel {
      get {
        // Uses the InvoiceValue entry, separate from ConvertedInvoiceValue.
        return Helper.GetTextOptionsText( TextBindingName.InvoiceValue );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Line
    /// </summary>
    /// <value>
    /// The line label.
    /// </value>
    public string LineLabel {
      get {
        // Uses the Line entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.Line );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Manifest Weight
    /// </summary>
    /// <value>
    /// The manifest weight label.
    /// </value>
    public string ManifestWeightLabel {
      get {
        // Uses the ManifestWeight entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.ManifestWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Material Details
    /// </summary>
    /// <value>
    /// The material details label.
    /// </value>
    public string MaterialDetailsLabel {
      get {
        // Uses the MaterialDetails entry, separate from Details.
        return Helper.GetTextOptionsText( TextBindingName.MaterialDetails );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Material
    /// </summary>
    /// <value>
    /// The material label.
    /// </value>
    public string MaterialLabel {
      get {
        // Singular Material, separate from the plural Materials entry.
        return Helper.GetTextOptionsText( TextBindingName.Material );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Materials
    /// </summary>
    /// <value>
    /// The materials label.
    /// </value>
    public string MaterialsLabel {
      get {
        // Plural Materials, separate from the singular Material entry.
        return Helper.GetTextOptionsText( TextBindingName.Materials );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Max Shipment Weight
    /// </summary>
    /// <value>
    /// The maximum shipment weight label.
    /// </value>
    public string MaxShipmentWeightLabel {
      get {
        // Uses the MaxShipmentWeight entry, the counterpart of MinShipmentWeight.
        return Helper.GetTextOptionsText( TextBindingName.MaxShipmentWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Memo
    /// </summary>
    /// <value>
    /// The memo label.
    /// </value>
    public string MemoLabel {
      get {
        // Uses the Memo entry, separate from Notes.
        return Helper.GetTextOptionsText( TextBindingName.Memo );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Mill Ticket
    /// </summary>
    /// <value>
    /// The mill ticket label.
    /// </value>
    public string MillTicketLabel {
      get {
        // Uses the MillTicket entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.MillTicket );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Mill Weight
    /// </summary>
    /// <value>
    /// The mill weight label.
    /// </value>
    public string MillWeightLabel {
      get {
        // Uses the MillWeight entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.MillWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Min Shipment Weight
    /// </summary>
    /// <value>
    /// The minimum shipment weight label.
    /// </value>
    public string MinShipmentWeightLabel {
      get {
        // Uses the MinShipmentWeight entry, the counterpart of MaxShipmentWeight.
        return Helper.GetTextOptionsText( TextBindingName.MinShipmentWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Name
    /// </summary>
    /// <value>
    /// The name label.
    /// </value>
    public string NameLabel {
      get {
        // Uses the Name entry, separate from CarrierName.
        return Helper.GetTextOptionsText( TextBindingName.Name );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Net Weight
    /// </summary>
    /// <value>
    /// The net weight label.
    /// </value>
    public string NetWeightLabel {
      get {
        // Uses the NetWeight entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.NetWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Notes
    /// </summary>
    /// <value>
    /// The notes label.
    /// </value>
    public string NotesLabel {
      get {
        // Uses the Notes entry, separate from Memo.
        return Helper.GetTextOptionsText( TextBindingName.Notes );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Order Number
    /// </summary>
    /// <value>
    /// The order number label.
    /// </value>
    public string OrderNumberLabel {
      get {
        // Uses the OrderNumber entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.OrderNumber );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Order Weight
    /// </summary>
    /// <value>
    /// The order weight label.
    /// </value>
    public string OrderWeightLabel {
      get {
        // Uses the OrderWeight entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.OrderWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Pack List
    /// </summary>
    /// <value>
    /// The pack list label.
    /// </value>
    public string PackListLabel {
      get {
        // Singular PackList, separate from the plural PackLists entry.
        return Helper.GetTextOptionsText( TextBindingName.PackList );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Pack Lists
    /// </summary>
    /// <value>
    /// The pack lists label.
    /// </value>
    public string PackListsLabel {
      get {
        // Plural PackLists, separate from the singular PackList entry.
        return Helper.GetTextOptionsText( TextBindingName.PackLists );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Paid In Currency
    /// </summary>
    /// <value>
    /// The paid in currency label.
    /// </value>
    public string PaidInCurrencyLabel {
      get {
        // Uses the PaidInCurrency entry, separate from Currency.
        return Helper.GetTextOptionsText( TextBindingName.PaidInCurrency );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Payment Terms
    /// </summary>
    /// <value>
    /// The payment terms label.
    /// </value>
    public string PaymentTermsLabel {
      get {
        // Uses the PaymentTerms entry, separate from FreightTerms.
        return Helper.GetTextOptionsText( TextBindingName.PaymentTerms );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Per Unit
    /// </summary>
    /// <value>
    /// The per unit label.
    /// </value>
    public string PerUnitLabel {
      get {
        // Uses the PerUnit entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.PerUnit );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Position
    /// </summary>
    /// <value>
    /// The position label.
    /// </value>
    public string PositionLabel {
      get {
        // Uses the Position entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.Position );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Price
    /// </summary>
    /// <value>
    /// The price label.
    /// </value>
    public string PriceLabel {
      get {
        // Uses the Price entry, separate from Rate.
        return Helper.GetTextOptionsText( TextBindingName.Price );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Print
    /// </summary>
    /// <value>
    /// The print label.
    /// </value>
    public string PrintLabel {
      get {
        // Uses the plain Print entry, separate from InventoryTagsPrint.
        return Helper.GetTextOptionsText( TextBindingName.Print );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Rate
    /// </summary>
    /// <value>
    /// The rate label.
    /// </value>
    public string RateLabel {
      get {
        // Uses the Rate entry, separate from Price.
        return Helper.GetTextOptionsText( TextBindingName.Rate );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Recovery Percentage
    /// </summary>
    /// <value>
    /// The recovery percentage label.
    /// </value>
    public string RecoveryPercentageLabel {
      get {
        // Uses the RecoveryPercentage entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.RecoveryPercentage );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Related Company
    /// </summary>
    /// <value>
    /// The related company label.
    /// </value>
    public string RelatedCompanyLabel {
      get {
        // Uses the RelatedCompany entry, separate from Company.
        return Helper.GetTextOptionsText( TextBindingName.RelatedCompany );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Remaining Shipments
    /// </summary>
    /// <value>
    /// The remaining shipments label.
    /// </value>
    public string RemainingShipmentsLabel {
      get {
        // Uses the RemainingShipments entry, separate from ExpectedShipments.
        return Helper.GetTextOptionsText( TextBindingName.RemainingShipments );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Remove
    /// </summary>
    /// <value>
    /// The remove label.
    /// </value>
    public string RemoveLabel {
      get {
        // Uses the Remove entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.Remove );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Ship Date
    /// </summary>
    /// <value>
    /// The ship date label.
    /// </value>
    public string ShipDateLabel {
      get {
        // Uses the ShipDate entry, separate from DeliveryDate and TransferDate.
        return Helper.GetTextOptionsText( TextBindingName.ShipDate );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Shipment Number
    /// </summary>
    /// <value>
    /// The shipment number label.
    /// </value>
    public string ShipmentNumberLabel {
      get {
        // Uses the ShipmentNumber entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.ShipmentNumber );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Shipments
    /// </summary>
    /// <value>
    /// The shipments label.
    /// </value>
    public string ShipmentsLabel {
      get {
        // Uses the Shipments entry, separate from Shipping.
        return Helper.GetTextOptionsText( TextBindingName.Shipments );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Shipment Status
    /// </summary>
    /// <value>
    /// The shipment status label.
    /// </value>
    public string ShipmentStatusLabel {
      get {
        // Reads the ShipmentStatus entry, which StatusLabel reads too, so renaming it changes both
        // labels.
        return Helper.GetTextOptionsText( TextBindingName.ShipmentStatus );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Shipped Value
    /// </summary>
    /// <value>
    /// The shipped value label.
    /// </value>
    public string ShippedValueLabel {
      get {
        // Uses the ShippedValue entry, separate from DeliveredValue.
        return Helper.GetTextOptionsText( TextBindingName.ShippedValue );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Shipped Weight
    /// </summary>
    /// <value>
    /// The shipped weight label.
    /// </value>
    public string ShippedWeightLabel {
      get {
        // Uses the ShippedWeight entry, separate from ShipWeight.
        return Helper.GetTextOptionsText( TextBindingName.ShippedWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Shipping
    /// </summary>
    /// <value>
    /// The shipping label.
    /// </value>
    public string ShippingLabel {
      get {
        // Uses the Shipping entry, separate from Shipments.
        return Helper.GetTextOptionsText( TextBindingName.Shipping );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Ship Via
    /// </summary>
    /// <value>
    /// The ship via label.
    /// </value>
    public string ShipViaLabel {
      get {
        // Uses the ShipVia entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.ShipVia );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Ship Weight
    /// </summary>
    /// <value>
    /// The ship weight label.
    /// </value>
    public string ShipWeightLabel {
      get {
        // Uses the ShipWeight entry, separate from ShippedWeight.
        return Helper.GetTextOptionsText( TextBindingName.ShipWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Start Date
    /// </summary>
    /// <value>
    /// The start date label.
    /// </value>
    public string StartDateLabel {
      get {
        // Uses the StartDate entry, the counterpart of EndDate.
        return Helper.GetTextOptionsText( TextBindingName.StartDate );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Status
    /// </summary>
    /// <value>
    /// The status label.
    /// </value>
    public string StatusLabel {
      get {
        // Reads the ShipmentStatus entry, the same one ShipmentStatusLabel reads; there is no
        // separate Status entry here, so the two labels always show the same text.
        return Helper.GetTextOptionsText( TextBindingName.ShipmentStatus );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Summary
    /// </summary>
    /// <value>
    /// The summary label.
    /// </value>
    public string SummaryLabel {
      get {
        // Uses the Summary entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.Summary );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Tare Weight
    /// </summary>
    /// <value>
    /// The tare weight label.
    /// </value>
    public string TareWeightLabel {
      get {
        // Uses the TareWeight entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.TareWeight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Total Tax
    /// </summary>
    /// <value>
    /// The total tax label.
    /// </value>
    public string TotalTaxLabel {
      get {
        // Uses the TotalTax entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.TotalTax );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Transfer Date
    /// </summary>
    /// <value>
    /// The transfer date label.
    /// </value>
    public string TransferDateLabel {
      get {
        // Uses the TransferDate entry of the text options.
        return Helper.GetTextOptionsText( TextBindingName.TransferDate );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Transfered
    /// </summary>
    /// <value>
    /// The transfered label.
    /// </value>
    public string TransferredLabel {
      get {
        // The property is spelled TransferredLabel while the entry is Transfered; bindings use the
        // property spelling, lookups use the entry spelling.
        return Helper.GetTextOptionsText( TextBindingName.Transfered );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Unit Of Measure Abbreviation
    /// </summary>
    /// <value>
    /// The unit of measure abbreviation label.
    /// </value>
    public string UnitOfMeasureAbbreviationLabel {
      get {
        // Uses the UnitOfMeasureAbbreviation entry, separate from UnitOfMeasure and DisplayUOM.
        return Helper.GetTextOptionsText( TextBindingName.UnitOfMeasureAbbreviation );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Unit Of Measure
    /// </summary>
    /// <value>
    /// The unit of measure label.
    /// </value>
    public string UnitOfMeasureLabel {
      get {
        // Uses the UnitOfMeasure entry, separate from its abbreviation and DisplayUOM.
        return Helper.GetTextOptionsText( TextBindingName.UnitOfMeasure );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Units
    /// </summary>
    /// <value>
    /// The units label.
    /// </value>
    public string UnitsLabel {
      get {
        // Uses the Units entry, separate from PerUnit.
        return Helper.GetTextOptionsText( TextBindingName.Units );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Value
    /// </summary>
    /// <value>
    /// The value label.
    /// </value>
    public string ValueLabel {
      get {
        // Uses the plain Value entry, separate from the contract, invoice and shipped values.
        return Helper.GetTextOptionsText( TextBindingName.Value );
      }
    }

    /// <summary>
    /// Label Style (or other options) for View Title
    /// </summary>
    /// <value>
    /// The view title.
    /// </value>
    public string ViewTitle {
      get {
        // This property has no Label suffix; it gives the screen title from the ViewTitle entry.
        return Helper.GetTextOptionsText( TextBindingName.ViewTitle );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Weight
    /// </summary>
    /// <value>
    /// The weight label.
    /// </value>
    public string WeightLabel {
      get {
        // Uses the plain Weight entry, separate from the specific weights above.
        return Helper.GetTextOptionsText( TextBindingName.Weight );
      }
    }

    /// <summary>
    /// Label Style (or other options) for Yard
    /// </summary>
    /// <value>
    /// The yard label.
    /// </value>
    public string YardLabel {
      get {
        // Uses the Yard entry, so each yard can name this field in its own words.
        return Helper.GetTextOptionsText( TextBindingName.Yard );
      }
    }
  }
}
