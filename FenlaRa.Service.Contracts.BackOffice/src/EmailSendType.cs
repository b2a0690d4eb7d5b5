namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining email send types
    /// </summary>
    public enum EmailSendType
    {
        /// <summary>
        /// TO is 0 and so is the default.
        /// </summary>
        TO,
        CC,
        BCC,
        ReplyTo,
    }
}
