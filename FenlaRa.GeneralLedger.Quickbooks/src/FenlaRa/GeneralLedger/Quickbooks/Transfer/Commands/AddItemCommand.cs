/*
 * Adds inventory items to QuickBooks through the QBFC SDK and skips any item whose name already
 * resolves to an inventory or non-inventory list ID. An instance serves as a factory prototype:
 * MakeCommand builds a new command that carries the ItemArgs, and Execute then opens one
 * connection and sends a separate one-request batch for each new item. Before each request is
 * built, ListIdHelper turns the account and tax-code names on each QuickbooksItem into list IDs.
 */
using System.Collections.Generic;
using Interop.QBFC13;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks;
using FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    public class AddItemCommand : ICommand, ICommandFactory<ArgsBase>
    {
        public string CommandName
        {
            get { return "AddItemCommand"; }
        }

        public string CommandDescription
        {
            get { return ""; }
        }

        public ItemArgs ItemArgs { get; set; }
        /// <summary>
        /// The as cast leaves ItemArgs null when args is any other ArgsBase type.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            var command = new AddItemCommand { ItemArgs = args as ItemArgs };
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
                using(var conn = ConnectionManager.GetConnection())
                {
                    foreach(var item in ItemArgs.Items)
                    {
                        // Existence is checked by name only, so running again with the same list
                        // adds no item twice.
                        if (ItemExists(item))
                        {
                            continue;
                        }

                        // Each item gets a new batch, so every add request is sent in its own run.
                        var batch = conn.NewBatch();
                        var itemAdd = batch.MsgSet.AppendItemInventoryAddRq();
                        itemAdd.Name.SetValue(item.Name);
                        itemAdd.IncomeAccountRef.ListID.SetValue(ListIdHelper.GetAccountListId(item.IncomeAccount));
                        itemAdd.AssetAccountRef.ListID.SetValue(ListIdHelper.GetAccountListId(item.AssetAccount));
                        itemAdd.COGSAccountRef.ListID.SetValue(ListIdHelper.GetAccountListId(item.COGSAccount));
                        itemAdd.SalesTaxCodeRef.ListID.SetValue(ListIdHelper.GetTaxCodeListId(item.PurchaseTaxCode));

                        // The request XML is written to the console before the batch runs.
                        var x = batch.MsgSet.ToXMLString();
                        System.Console.WriteLine(x);
                        batch.Run();
                    }   
                }
            }
            catch(System.Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Returns true when the name maps to a non-empty list ID as either an inventory item or a
        /// non-inventory item.
        /// </summary>
        private bool ItemExists(QuickbooksItem item)
        {
            if (!string.IsNullOrEmpty(ListIdHelper.GetItemInventoryListId(item.Name))) return true;
            if (!string.IsNullOrEmpty(ListIdHelper.GetItemNonInventoryListId(item.Name))) return true;
            return false;
        }
    }

    

    public class ItemArgs : ArgsBase
    {
        public List<QuickbooksItem> Items { get; set; }
    }

    /// <summary>
    /// Holds account and tax-code names rather than list IDs; AddItem resolves them when it builds
    /// each request.
    /// </summary>
    public class QuickbooksItem
    {
        public string Name { get; set; }
        public string IncomeAccount { get; set; }
        public string AssetAccount { get; set; }
        public string COGSAccount { get; set; }
        public string SalesTaxCode { get; set; }
        public string PurchaseTaxCode { get; set; }
    }


}
