/*
 * Holds a batch of general ledger lines of one kind, along with the flags and error text that a
 * transfer sets on it. The constructor starts Items as an empty list, so lines can be added at
 * once.
 */
using System.Collections.Generic;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;

namespace FenlaRa.GeneralLedger.Objects
{
    /// <summary>
    /// The lines of one kind (Type) that a transfer moves together.
    /// </summary>
    public class GeneralLedgerGroupObject
    {
        public GeneralLedgerGroupObject()
        {
            Items = new List<GeneralLedgerObjectBase>();
        }

        public GeneralledgerObjectType Type { get; set; }

        public List<GeneralLedgerObjectBase> Items { get; set; }

        public bool IsAdjustment { get; set; }

        public bool IsReadyToTransfer { get; set; }

        public bool TransferedSuccessfully { get; set; }

        public string ErrorInformation { get; set; }
    }
}
