namespace FenlaRa.GeneralLedger.Objects
{
    /// <summary>
    /// What a flat file template or field is for; stored as an int.
    /// </summary>
    public enum FlatFileType
    {
        Unknown,
        String,
        Buy,
        Invoice,
        Quickbooks
    }
}
