namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>Kinds of alert.</summary>
    public enum AlertType
    {
        /// <summary>
        /// Members are implicit ordinals starting with SelectionChanged at 0. Inserting or
        /// reordering members shifts every later value, which matters wherever the values are
        /// stored or compared as numbers.
        /// </summary>
        SelectionChanged,
        InvalidateActionsRequired,
        DataLoaded,
        ReportParameter,
        ReportTemplateCollectionChanged,
        EmailListCollectionChanged,
        QuickDateChanged,
        DateChanged,
        Toggle,
        CollectionChanged,
        CurrencyChanged,
        TicketIdSet,
        PreLoad,
        PostLoad,
        ChangePayTo,
        RepriceTicket,
        VendorNameChanged,
        SelectedYardChanged,
        StatusChange,
        EditItem,
        RemoveItem,
        /// <summary>
        /// VehicleMakeChanged and VehicleMakeIdChanged are separate kinds. A handler matching one
        /// never sees the other.
        /// </summary>
        VehicleMakeChanged,
        VehicleMakeIdChanged,
        VehicleModelIdChanged,
        VehicleBodyIdChanged,
        VehicleColorIdChanged,
        PopupVisibilityChanged,
        EditPackDescription,
        EditPackType,
        EditInternalPackNumber,
        EditGrossWeight,
        EditQuantity,
        EditTareWeight,
        IsParentChanged,
        ShipmentSelectionChanged,
        PercentageChanged,
        WeightChanged,
        ApplyBalance,
        ChangeCommodity,
        AddItem,
        TableChanged,
        BaseTableChanged,
        EditTableLink,
        CustomerChanged,
        ValidationRequired,
        ValidationVisibilityChanged,
        EndDateChanged,
        StartDateChanged,
        ViewOpened,
        NotesRequest,
        SerialNumberRequest,
        MenuSelected,
        UnitOfMeasureChanged,
        EditMultiLineString,
        NameChanged,
        EditCheckNumber,
        OpenCommodityLookup,
        DescriptionChanged,
        ClientRegistryChanged,
        IsDispatchEnabledChanged,
        IsInventoryEnabledChanged,
        IsScrapBuyingEnabledChanged,
        IsShippingEnabledChanged,
        IsUserMenuEnabledChanged,
        SavePdfToJpegger,
        PrinterName,
        ReportChanged,
        PrinterChanged,
        CopiesChanged,
        IsPrintChanged,
        ValueChanged,
        PrintLinesChanged,
        OpenTicketViewList,
        OpenShippingViewList,
        OcrScannerEnabledChanged,
        ReloadOcrState,
        ReloadOcrCountry,
        ReloadScale,
        TypeChanged,
        /// <summary>
        /// Add new members after this one so existing values stay the same.
        /// </summary>
        CorrectValidation,
    }
}
