using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace FenlaRa.GeneralLedger.Objects.BaseClasses
{
    /// <summary>
    /// What a transfer gets: the command to run, the plug-in file that holds it, the groups to
    /// transfer and the log it writes; the outcome comes back on the same object.
    /// </summary>
    public class ArgsBase
    {
        public ArgsBase()
        {
            TransferGroupObjects = new List<GeneralLedgerGroupObject>();
        }

        public string CommandName { get; set; }

        public string GeneralLedgerFileName { get; set; }

        public List<GeneralLedgerGroupObject> TransferGroupObjects { get; set; }

        public XDocument Log { get; set; }

        public bool Success { get; set; }

        public string FailureInformation { get; set; }

        public Exception Exception { get; set; }
    }
}
