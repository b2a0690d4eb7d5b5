namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Definition of the formIdenifier to be used on the ApiForms...
    /// To Add new forms we need to add here and create the layout for the Forms
    /// </summary>
    public enum FormIdentifier
    {
        /// <summary>
        /// Ordinals here are 0 upward by position, not the FormType values the trailing comments
        /// cite; YardTicket is 0 here but Yard_Ticket is 2 in FormType.
        /// </summary>
        YardTicket, //Corresponds to Enum Item 2
        ScalePurchaseTicket,  //Corresponds to Enum Item 1
        WeightOnlyTicket,   //Corresponds to Enum Item 3
        PoliceTicket,  //Corresponds to Enum Item 4
        CashierReceipt,   //Corresponds to Enum Item 0
        RemittanceAdvice, //Corresponds to Enum Item 5
        AddRemove, //Corresponds to Enum Item 6
        /// <summary>
        /// Invoice is ordinal 7 here, while FormType has no 7 and Invoice there is 29.
        /// </summary>
        Invoice,
        SalesOrder, //Corresponds to Enum Item 8
        HoldShipment, //Corresponds to Enum Item 9
        DeliveryTicket, //Corresponds to Enum Item 10
        PackingList, //Corresponds to Enum Item 11
        SalesInvoice, //Corresponds to Enum Item 12
        HoldTag, //Corresponds to Enum Item 13
        InventoryTag, //Corresponds to Enum Item 14
        DispatchTripTicket, //Corresponds to Enum Item 15
        /// <summary>
        /// From here the ordinals, 16 to 20, no longer line up with the FormType numbers of the
        /// same forms.
        /// </summary>
        DispatchWorkOrder,
        DispatchAgreement,
        VinReport,
        ContainerTag,
        MailingLabel,
    }
}
