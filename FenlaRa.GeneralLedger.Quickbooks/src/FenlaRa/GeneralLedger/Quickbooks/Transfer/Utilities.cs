/*
 * Shared helpers that pick the first transfer group of a given type, or null when none matches,
 * and treat a purchase as taxed when its TaxCode is non-empty. IsAny tolerates null and returns
 * false for a null or empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.Enumerations;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer
{
    public static class Utilities
    {
        public static GeneralLedgerGroupObject GetTransferObject(QuickbookArgs objects,
            GeneralledgerObjectType type)
        {
            return objects.TransferGroupObjects.Where(items => items.Type == type).FirstOrDefault();
        }


        public static bool IsItemTaxed(PurchaseObject purchaseItem)
        {
            return !string.IsNullOrEmpty(purchaseItem.TaxCode);
        }

        public static bool IsAny<T>(this IEnumerable<T> data)
        {
            return data != null && data.Any();
        }
    }
}
