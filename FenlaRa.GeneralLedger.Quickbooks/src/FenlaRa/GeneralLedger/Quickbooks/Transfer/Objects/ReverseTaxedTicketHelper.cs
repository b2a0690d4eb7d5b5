/*
 * Finds bills for a vendor within a transaction date range and zeroes out each line whose
 * description equals a ticket number, leaving the other lines in place. ReverseTaxedTicket queries
 * bills with their lines and, inside the query's response closure, filters them by vendor full
 * name and by BillContainsItemToBeRemoved. For each matching bill, ReverseTaxedBillItems opens its
 * own connection and sends a BillMod that lists every line of the bill. Matching lines get an
 * amount and quantity of 0 and a description that records the reversal; all other lines are sent
 * back with their existing amount and tax code.
 */
using System;
using System.Collections.Generic;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Quickbooks;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    public static class ReverseTaxedTicketHelper
    {
        /// <summary>
        /// minRange and maxRange bound the bill transaction date; vendorName must match the bill's
        /// vendor full name exactly, including case.
        /// </summary>
        public static void ReverseTaxedTicket(string vendorName, string ticketNumber, DateTime minRange, DateTime maxRange)
        {
            using (var conn = ConnectionManager.GetConnection())
            {
                var batch = conn.NewBatch();
                var billQuery = batch.MsgSet.AppendBillQueryRq();
                // Line items are requested because matching is done on line descriptions.
                billQuery.IncludeLineItems.SetValue(true);
                billQuery.ORBillQuery.BillFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.FromTxnDate.SetValue(minRange);
                billQuery.ORBillQuery.BillFilter.ORDateRangeFilter.TxnDateRangeFilter.ORTxnDateRangeFilter.TxnDateFilter.ToTxnDate.SetValue(maxRange);
                // The closure runs while batch.Run handles the query response, so each bill
                // modification is sent while this outer connection is still open.
                batch.SetClosures(billQuery, response =>
                {
                    var iterator = new QBIterator<Interop.QBFC13.IBillRetList, Interop.QBFC13.IBillRet>(response);
                    foreach (var bill in iterator)
                    {
                        var vendor = bill.VendorRef.FullName.GetValue();
                        // Vendor filtering is done here in code rather than in the query filter,
                        // so every bill in the date range is returned and scanned.
                        if (vendor != vendorName)
                            continue;
                        if (BillContainsItemToBeRemoved(ticketNumber, bill))
                        {
                            ReverseTaxedBillItems(ticketNumber, bill);
                        }
                    }
                });

                batch.Run(new List<Type>
                {
                    typeof(Interop.QBFC13.IBillQuery), typeof(CheckPayment)
                });
            }
        }

        /// <summary>
        /// description is the ticket number. In a BillMod, lines left out of a non-empty line list
        /// are removed, so every existing line is sent back; EditSequence must be the bill's
        /// current value or QuickBooks rejects the change.
        /// </summary>
        private static void ReverseTaxedBillItems(string description, Interop.QBFC13.IBillRet bill)
        {
            var editSequence = bill.EditSequence.GetValue();
            var txnId = bill.TxnID.GetValue();
            var itemLines = bill.ORItemLineRetList;

            using (var conn = ConnectionManager.GetConnection())
            {
                var batch = conn.NewBatch();
                var billMod = batch.MsgSet.AppendBillModRq();
                billMod.EditSequence.SetValue(editSequence);
                billMod.TxnID.SetValue(txnId);

                for (var i = 0; i < itemLines.Count; i++)
                {
                    var itemLine = itemLines.GetAt(i);
                    // Group lines have no ItemLineRet and are sent back by their line ID only.
                    if (itemLine.ItemLineRet == null)
                    {
                        if (itemLine.ItemGroupLineRet != null)
                            billMod.ORItemLineModList.Append().ItemGroupLineMod.TxnLineID.SetValue(
                                itemLine.ItemGroupLineRet.TxnLineID.GetValue());
                        continue;
                    }
                    // A line whose description is missing or different is kept by copying back its
                    // amount and tax code.
                    if ((itemLine.ItemLineRet == null || itemLine.ItemLineRet.Desc == null) ||
                        itemLine.ItemLineRet.Desc.GetValue() != description)
                    {
                        var newItemLine = billMod.ORItemLineModList.Append().ItemLineMod;
                        newItemLine.TxnLineID.SetValue(itemLine.ItemLineRet.TxnLineID.GetValue());
                        if (itemLine.ItemLineRet.Amount != null)
                            newItemLine.Amount.SetValue(itemLine.ItemLineRet.Amount.GetValue());
                        if (itemLine.ItemLineRet.SalesTaxCodeRef != null &&
                            itemLine.ItemLineRet.SalesTaxCodeRef.ListID != null &&
                            itemLine.ItemLineRet.SalesTaxCodeRef.ListID.GetValue() != null)
                        {
                            newItemLine.SalesTaxCodeRef.ListID.SetValue(
                                itemLine.ItemLineRet.SalesTaxCodeRef.ListID.GetValue());
                        }
                    }
                    else
                    {
                        // Example: ticket T1 with amount 25 and quantity 2 gets the description
                        // "T1 :: Reversed - <current time> :: Amount - 25 :: Quantity - 2", so the
                        // original values stay readable after they are zeroed.
                        var reversedDescription = string.Format("{0} :: Reversed - {1} :: Amount - {2} :: Quantity - {3}",
                            description,
                            DateTime.Now,
                            itemLine.ItemLineRet.Amount != null ? itemLine.ItemLineRet.Amount.GetValue() : null,
                            itemLine.ItemLineRet.Quantity != null ? itemLine.ItemLineRet.Quantity.GetValue() : null);

                        var newItemLine = billMod.ORItemLineModList.Append().ItemLineMod;
                        newItemLine.TxnLineID.SetValue(itemLine.ItemLineRet.TxnLineID.GetValue());
                        newItemLine.Desc.SetValue(reversedDescription);
                        // Setting amount and quantity to 0 removes the line's cost, while the line
                        // and its tax code stay on the bill.
                        newItemLine.Amount.SetValue(0);
                        newItemLine.Quantity.SetValue(0);
                        if (itemLine.ItemLineRet.SalesTaxCodeRef != null &&
                            itemLine.ItemLineRet.SalesTaxCodeRef.ListID != null &&
                            itemLine.ItemLineRet.SalesTaxCodeRef.ListID.GetValue() != null)
                        {
                            newItemLine.SalesTaxCodeRef.ListID.SetValue(
                                itemLine.ItemLineRet.SalesTaxCodeRef.ListID.GetValue());
                        }
                    }
                }
                batch.Run(new List<Type> { typeof(Interop.QBFC13.IBillMod),typeof(Interop.QBFC13.IItemLineMod),typeof(Interop.QBFC13.IORItemLineRet),typeof(CheckPayment)});

            }
        }

        /// <summary>
        /// Returns true when at least one item line's description exactly equals the ticket number;
        /// group lines and lines without a description never match.
        /// </summary>
        private static bool BillContainsItemToBeRemoved(string ticketNumber, Interop.QBFC13.IBillRet bill)
        {
            for (var i = 0; i < bill.ORItemLineRetList.Count; i++)
            {
                var lineItem = bill.ORItemLineRetList.GetAt(i);
                if (lineItem.ItemLineRet != null && lineItem.ItemLineRet.Desc != null && lineItem.ItemLineRet.Desc.GetValue() == ticketNumber)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
