namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining application image types
    /// </summary>
    public enum ApplicationImageType
    {
        /// <summary>
        /// Trailing comma is legal and adds no member.
        /// </summary>
        BuyBackground,
        StandardImageForPayTicket,
        SignaturePadImage,
    }
}
