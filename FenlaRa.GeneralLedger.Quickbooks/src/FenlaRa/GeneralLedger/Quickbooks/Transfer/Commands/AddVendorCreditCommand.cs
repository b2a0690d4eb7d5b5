/*
 * Builds one QuickBooks vendor credit through the QBFC message set and sends it on a connection
 * from ConnectionManager. Execute only calls AddItem, which fills the add request, attaches a
 * closure for its response, prints the request XML and runs the batch. The closure reads the
 * returned credit, then builds a modify request on the same connection from the returned line IDs.
 * The command depends on named list entries already existing in the company file, and any
 * exception during either step is rethrown to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using Interop.QBFC13;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects;
using Exception = System.Exception;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    /// <summary>
    /// Adds a vendor credit with fixed vendor, item, memo and reference values, then marks its
    /// "Test" lines with the "S" tax code in a second request.
    /// </summary>
    public class AddVendorCreditCommand : ICommand, ICommandFactory<ArgsBase>
    {
        public string CommandName
        {
            get { return "AddVendorCreditCommand"; }
        }

        public string CommandDescription
        {
            get { return ""; }
        }

        public VendorCreditArgs ItemArgs { get; set; }
        public ICommand MakeCommand(ArgsBase args)
        {
            // The `as` cast leaves ItemArgs null, rather than throwing, when args is some other
            // ArgsBase subtype; each call returns a fresh command, so the factory instance itself
            // is never executed with these args.
            var command = new AddVendorCreditCommand {ItemArgs = args as VendorCreditArgs};
            return command;
        }

        public void Execute()
        {
            AddItem();
        }

        private void AddItem()
        {
            try
            {
                // The closure below builds its second batch on this same conn, so it depends on
                // being invoked while this using block is still open.
                using(var conn = ConnectionManager.GetConnection())
                {
                    var batch = conn.NewBatch();
                    var vendorCreditAdd = batch.MsgSet.AppendVendorCreditAddRq();
                    // Each list ID is looked up by name before the request is sent; the account,
                    // vendor and item must already exist under these exact names.
                    vendorCreditAdd.APAccountRef.ListID.SetValue(ListIdHelper.GetAccountListId("Accounts Payable"));
                    vendorCreditAdd.VendorRef.ListID.SetValue(ListIdHelper.GetVendorRefListId("FenlaRaVendor"));
                    vendorCreditAdd.Memo.SetValue("FenlaRa");
                    vendorCreditAdd.RefNumber.SetValue("Test");
                    // Only the date part of the local clock is sent, so the credit carries today's
                    // date with no time of day.
                    vendorCreditAdd.TxnDate.SetValue(System.DateTime.Now.Date);
                    var itemLineAdd = vendorCreditAdd.ORItemLineAddList.Append().ItemLineAdd;
                    itemLineAdd.ItemRef.ListID.SetValue(ListIdHelper.GetItemInventoryListId("Oil Filters"));
                    itemLineAdd.Desc.SetValue("Test");
                    // Quantity 100 with amount 10 gives a line total of 10, not a unit price of
                    // 10.
                    itemLineAdd.Quantity.SetValue(100);
                    itemLineAdd.Amount.SetValue(10);

                    batch.SetClosures(vendorCreditAdd, qbBase =>
                    {
                        // A null response, or one that does not cast to IVendorCreditRet, ends the
                        // closure without building or sending any modify.
                        if (qbBase != null)
                        {
                            try
                            {
                                var vcRet = qbBase as IVendorCreditRet;
                                if (vcRet != null)
                                {
                                    var itemLineRets = vcRet.ORItemLineRetList;
                                    // The follow-up modify needs the TxnID and EditSequence that
                                    // only the add response supplies, so it can only be built
                                    // inside this closure.
                                    var batch2 = conn.NewBatch();
                                    var vendCreditMod = batch2.MsgSet.AppendVendorCreditModRq();
                                    vendCreditMod.TxnID.SetValue(vcRet.TxnID.GetValue());
                                    vendCreditMod.EditSequence.SetValue(vcRet.EditSequence.GetValue());
                                    for (int i = 0; i < itemLineRets.Count; i++)
                                    {
                                        var itemLineRet = itemLineRets.GetAt(i);
                                        if (itemLineRet.ItemLineRet != null)
                                        {
                                            // Lines missing a description or a line ID are
                                            // skipped, because both are read with GetValue just
                                            // below.
                                            if (itemLineRet.ItemLineRet != null && itemLineRet.ItemLineRet.Desc != null && itemLineRet.ItemLineRet.TxnLineID != null)
                                            {
                                                var desc = itemLineRet.ItemLineRet.Desc.GetValue();
                                                var txnLineId = itemLineRet.ItemLineRet.TxnLineID.GetValue();
                                                // The match is exact and case-sensitive, so only
                                                // lines whose description is precisely "Test" get a
                                                // tax code.
                                                if(desc == "Test")
                                                {
                                                    var newItemLine = vendCreditMod.ORItemLineModList.Append().ItemLineMod;
                                                    newItemLine.TxnLineID.SetValue(txnLineId);
                                                    // The tax code's list ID is looked up by name again
                                                    // for every matching line.
                                                    newItemLine.SalesTaxCodeRef.ListID.SetValue(ListIdHelper.GetTaxCodeListId("S"));
                                                    // batch2 runs once for each matching line, and each
                                                    // run resends every line appended to the modify so
                                                    // far.
                                                    batch2.Run();
                                                }
                                                

                                            }
                                        }
                                    }
                                }
                            }
                            catch(Exception)
                            {
                                // The bare throw keeps the original stack trace; nothing is logged
                                // or rolled back here.
                                throw;
                            }
                        }
                    });
                    // The request XML is written to the console before the run, so it is printed
                    // even when the run fails.
                    var x = batch.MsgSet.ToXMLString();
                    System.Console.WriteLine(x);
                    batch.Run();
                }
            }
            catch(Exception)
            {
                // Errors from the connection, the lookups or either batch all reach the caller
                // unchanged.
                throw;
            }
        }
    }

    public class VendorCreditArgs : ArgsBase
    {
        public List<QuickbooksItem> Items { get; set; }
    }
}
