/*
 * Plain data holder for one import error log row, with no change notification; the constructor
 * sets every property, so strings start empty rather than null.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.ExportImportData
{
    #region using...

    using System;

    #endregion

    public class ErrorLogListDataViewModel
    {
        #region Constructor

        public ErrorLogListDataViewModel()
        {
            Id = Guid.Empty;
            ComputerName = string.Empty;
            ImportSource = string.Empty;
            // Defaults to the local clock time at construction, not a fixed or UTC value.
            ErrorDate = DateTime.Now;
            ErrorMessage = string.Empty;
            IsCleared = false;
        }

        #endregion

        #region Public properties

        public string ComputerName { get; set; }
        public DateTime ErrorDate { get; set; }
        public string ErrorMessage { get; set; }
        public Guid Id { get; set; }
        public string ImportSource { get; set; }
        public bool IsCleared { get; set; }
        #endregion
    }
}
