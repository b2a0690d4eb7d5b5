namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining form parameter types
    /// </summary>
    public enum FormParameterType
    {
        /// <summary>
        /// Ordinal values; append only.
        /// </summary>
        Allow_Sort,
        Pdf_to_Jpegger,
        Two_Sections,
        With_Signature,
        With_Dialog,
        Skip_On_Pay,
        Include_Picture_Page,
        NONE,
    }
}
