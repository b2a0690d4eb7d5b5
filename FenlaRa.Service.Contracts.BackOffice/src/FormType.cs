namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Definition of the FormType to be used how age we need Form numbers startig by 0 for the old ones and no number for the news.
    /// </summary>
    public enum FormType
    {
        /// <summary>
        /// Explicit values are fixed; 7 and 21 are unused, and new forms need a new unused number.
        /// </summary>
        Not_A_Form= -1,
        Cashier_Receipt = 0,
        Scale_Purchase_Ticket = 1,
        Yard_Ticket = 2,
        Weight_Only_Ticket = 3, 
        Police_Ticket = 4,
        Remittance_Advice = 5,
        Add_Remove_Cash = 6, 
        Sales_Order = 8,
        Hold_Shipment = 9,
        Delivery_Ticket = 10,
        Packing_List = 11,
        Sales_Invoice = 12,
        Hold_Tag = 13,
        Inventory_Tag = 14,
        Dispatch_Trip_Ticket = 15,
        Vin_Form = 16,
        Container_Tag = 17,
        Bill_Of_Lading = 18,
        Check_Report = 19,
        General_Ledger_Log = 20,
        Ticket_Images = 22,
        Dispatch_Work_Order = 23,
        Dispatch_Agreement = 24,
        Certificate_Application = 25,
        Id_Card = 26,
        Mailing_Label = 27,
        Purchase_Order = 28,
        Invoice = 29,
        Dispatch_Container_Tag = 30,
    }
}
