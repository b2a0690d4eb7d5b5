namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// Row of the Ixnolia test report, filled from IxnoliaTestReportInformation by the mapper.
    /// </summary>
    public class IxnoliaTestDataViewModel
    {
        public string Code { get; set; }

        public string PrintDescription { get; set; }

        public decimal ScalePrice { get; set; }

        public decimal Shrink { get; set; }

        public bool Taxable { get; set; }
    }
}
