namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining field types
    /// </summary>
    public enum FieldType
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        String,
        DateTime,
        Number,
        Boolean,
        Guid,
        Date,
        NoMapping,
        UserDefinedList
    }
}
