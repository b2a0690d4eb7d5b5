using System;
using System.Collections.Generic;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;

namespace FenlaRa.GeneralLedger.Objects.Args
{
    /// <summary>
    /// The file a flat-file transfer writes and its columns. The two Has... flags are kept by the
    /// commands so that one run writes one file with at most one header.
    /// </summary>
    public class FlatFileArgsBase : ArgsBase
    {
        public FlatFileArgsBase()
        {
            FileItemCollection = new List<CellInformation>();
        }

        public string FilePath { get; set; }

        public string FileName { get; set; }

        public FileType FileType { get; set; }

        public string Delimiter { get; set; }

        public bool IncludeHeaders { get; set; }

        public bool IsDoubleEntry { get; set; }

        public List<CellInformation> FileItemCollection { get; set; }

        public bool HasFileBeenCleared { get; set; }

        public bool HasHeaderBeenCreated { get; set; }
    }

    public class FlatFileBuyArgs : FlatFileArgsBase
    {
        public DateTime RunDate { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string RefNumber { get; set; }

        public string FiscalYear { get; set; }

        public string FiscalPeriod { get; set; }

        public string AccountsPayableAccountCode { get; set; }

        public string CashAccountCode { get; set; }

        public string EzCashAccountCode { get; set; }

        public string WriteOffAccountCode { get; set; }

        public string ExchangeGainLossCode { get; set; }
    }

    public class FlatFileInvoiceArgs : FlatFileArgsBase
    {
    }
}
