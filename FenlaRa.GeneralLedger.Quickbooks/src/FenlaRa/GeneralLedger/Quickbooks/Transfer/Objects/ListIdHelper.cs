/*
 * Resolves Quickbooks ListIDs from names for accounts, class codes, inventory and non-inventory
 * items, vendors and sales tax codes. Each lookup first checks the shared QbItemStore cache under
 * the trimmed name. On a miss it opens a new batch on the shared connection, appends a query for
 * that record type that returns only Name and ListID, and registers a callback that caches every
 * returned record and captures the case-insensitive match. After the batch runs, a found ID is
 * returned and may be written to the optional XML log; otherwise null is returned. GetItemListId
 * chains the inventory and non-inventory lookups.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using FenlaRa.GeneralLedger.Objects.Helpers;
using Interop.QBFC13;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    public class ListIdHelper
    {
        
        /// <summary>
        /// Returns the ListID of the account whose name matches accountName after trimming, or null
        /// when Quickbooks has none. A cache hit returns at once and writes nothing to log. On the
        /// query path, case is ignored, so " Sales " is looked up as "Sales" and matches an account
        /// named "SALES".
        /// </summary>
        public static string GetAccountListId(string accountName, XElement log = null)
        {
            string accountNameListId;
            var tempAccountName = accountName.Trim();
            QbItem qbItem = QbItemStore.GetItem(QbItemType.Account, tempAccountName);
            // A cached entry with an empty ListId counts as a miss and falls through to a fresh
            // query.
            if (qbItem != null && !string.IsNullOrEmpty(qbItem.ListId))
            {
                return qbItem.ListId;
            }
            else
            {
                // This stays empty unless the callback below sees a matching name, so the check
                // after Run tells a found account from a missing one.
                accountNameListId = string.Empty;
                var manager = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                // The query has no name filter, so every account comes back, and a single miss
                // fills the cache with all of them.
                var accountCheck = manager.MsgSet.AppendAccountQueryRq();
                accountCheck.IncludeRetElementList.Add("Name");
                accountCheck.IncludeRetElementList.Add("ListID");

                // The callback caches each returned account, not just the match, so later lookups
                // of other accounts are served from QbItemStore. If several names match when case
                // is ignored, the last one's ListID wins.
                manager.SetClosures(accountCheck, a =>
                {
                    var iterator = new QBIterator<IAccountRetList, IAccountRet>(a);
                    foreach (IAccountRet account in iterator)
                    {
                        QbItemStore.AddItem(new QbItem { QbItemType = QbItemType.Account, Name = account.Name.GetValue(), ListId = account.ListID.GetValue() });
                        if (account.Name.GetValue().ToUpper() == tempAccountName.ToUpper())
                        {
                            accountNameListId = account.ListID.GetValue();
                        }
                    }

                });


                // accountNameListId is read only after the batch has run, because it is set from
                // the response handed to the callback registered above.
                manager.Run(new List<System.Type> { typeof(IAccountAdd) });
                if (!string.IsNullOrEmpty(accountNameListId))
                {
                    var accounts = log.GetElementsByName("Account");
                    // An Account entry is added only when log holds no Account element yet, so
                    // repeated lookups keep just the first one recorded.
                    if (!accounts.IsAny())
                    {
                        if (log != null)
                        {

                            log.AddChildToElement("Account",
                                new Dictionary<string, string> { { "Name", accountName }, { "Id", accountNameListId } });
                        }
                    }
                    return accountNameListId;
                }
                else
                {
                    // A miss is recorded as an AccountError carrying the untrimmed name, and then
                    // null is returned.
                    if (log != null)
                        log.AddChildToElement("AccountError",
                            new Dictionary<string, string>
                            {
                                {"Name", accountName},
                                {"Message", "Unable to find a quickbooks account with the given name."}
                            });
                    return null;
                }
            }
        }

        /// <summary>
        /// Follows the same cache-then-query flow as GetAccountListId, but for class codes. A miss
        /// returns null without writing any error to log.
        /// </summary>
        public static string GetClassCodeListId(string classCode, XElement log = null)
        {
            string classCodeListId;
            var tempClassCode = classCode.Trim();
            QbItem qbItem = QbItemStore.GetItem(QbItemType.ClassCode, tempClassCode);
            if (qbItem != null && !string.IsNullOrEmpty(qbItem.ListId))
            {
                return qbItem.ListId;
            }
            else
            {
                classCodeListId = string.Empty;
                var manager = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                var classCheck = manager.MsgSet.AppendClassQueryRq();
                classCheck.IncludeRetElementList.Add("Name");
                classCheck.IncludeRetElementList.Add("ListID");

                manager.SetClosures(classCheck, a =>
                {
                    var iterator = new QBIterator<IClassRetList, IClassRet>(a);
                    foreach (IClassRet classRet in iterator)
                    {
                        QbItemStore.AddItem(new QbItem { QbItemType = QbItemType.ClassCode, Name = classRet.Name.GetValue(), ListId = classRet.ListID.GetValue() });
                        if (classRet.Name.GetValue().ToUpper() == tempClassCode.ToUpper())
                        {
                            classCodeListId = classRet.ListID.GetValue();
                        }
                    }

                });


                manager.Run(new List<System.Type> { typeof(IClassQuery) });
                if (!string.IsNullOrEmpty(classCodeListId))
                {
                    var classCodes = log.GetElementsByName("ClassCode");
                    if (!classCodes.IsAny())
                    {
                        if (log != null)
                        {

                            log.AddChildToElement("ClassCode",
                                new Dictionary<string, string> { { "Name", classCode }, { "Id", classCodeListId } });
                        }
                    }
                    return classCodeListId;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Looks up an inventory item by its trimmed name, ignoring case on the query path. Unlike
        /// the account lookup, each successful query adds an Item entry to log whether or not one
        /// already exists. A miss returns null and logs nothing.
        /// </summary>
        public static string GetItemInventoryListId(string itemName,XElement log = null)
        {
            string itemNameListId;
            var tempItemName = itemName.Trim();
            QbItem qbItem = QbItemStore.GetItem(QbItemType.Inventory, tempItemName);
            if (qbItem != null && !string.IsNullOrEmpty(qbItem.ListId))
            {
                return qbItem.ListId;
            }
            else
            {
                itemNameListId = string.Empty;
                var manager = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                var itemInventoryCheck = manager.MsgSet.AppendItemInventoryQueryRq();

                itemInventoryCheck.IncludeRetElementList.Add("Name");
                itemInventoryCheck.IncludeRetElementList.Add("ListID");
                manager.SetClosures(itemInventoryCheck, a =>
                {
                    var iterator = new QBIterator<IItemInventoryRetList, IItemInventoryRet>(a);
                    foreach (IItemInventoryRet item in iterator)
                    {
                        QbItemStore.AddItem(new QbItem { QbItemType = QbItemType.Inventory, Name = item.Name.GetValue(), ListId = item.ListID.GetValue() });
                        if (item.Name.GetValue().ToUpper() == tempItemName.ToUpper())
                        {
                            itemNameListId = item.ListID.GetValue();
                        }
                    }

                }); 
                manager.Run(new List<System.Type> { typeof(IItemInventoryQuery) });
                
                if (!string.IsNullOrEmpty(itemNameListId))
                {
                    if (log != null)
                    {
                        log.AddChildToElement("Item", new Dictionary<string, string> { { "Name", itemName }, { "Id", itemNameListId } });
                    }
                    return itemNameListId;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Mirrors GetItemInventoryListId for non-inventory items: it checks the NonInventory cache
        /// type, adds an Item log entry on each successful query, and returns null on a miss with
        /// nothing logged.
        /// </summary>
        public static string GetItemNonInventoryListId(string itemName, XElement log = null)
        {
            string itemNameListId;
            var tempItemName = itemName.Trim();
            QbItem qbItem = QbItemStore.GetItem(QbItemType.NonInventory, tempItemName);
            if (qbItem != null && !string.IsNullOrEmpty(qbItem.ListId))
            {
                return qbItem.ListId;
            }
            else
            {
                itemNameListId = string.Empty;
                var manager = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                var itemNonInventoryCheck = manager.MsgSet.AppendItemNonInventoryQueryRq();

                itemNonInventoryCheck.IncludeRetElementList.Add("Name");
                itemNonInventoryCheck.IncludeRetElementList.Add("ListID");
                manager.SetClosures(itemNonInventoryCheck, a =>
                {
                    var iterator = new QBIterator<IItemNonInventoryRetList, IItemNonInventoryRet>(a);
                    foreach (IItemNonInventoryRet item in iterator)
                    {
                        QbItemStore.AddItem(new QbItem { QbItemType = QbItemType.NonInventory, Name = item.Name.GetValue(), ListId = item.ListID.GetValue() });
                        if (item.Name.GetValue().ToUpper() == tempItemName.ToUpper())
                        {
                            itemNameListId = item.ListID.GetValue();
                        }
                    }

                });
                manager.Run(new List<System.Type> { typeof(IItemNonInventoryQuery) });
                if (!string.IsNullOrEmpty(itemNameListId))
                {
                    if (log != null)
                    {
                        log.AddChildToElement("Item", new Dictionary<string, string> { { "Name", itemName }, { "Id", itemNameListId } });
                    }
                    return itemNameListId;
                }
                return null;
            }
        }

       

        /// <summary>
        /// Unlike the other lookups, this query is narrowed to one vendor name. A miss therefore
        /// caches only the vendors Quickbooks returns for that name, not the whole vendor list.
        /// </summary>
        public static string GetVendorRefListId(string vendorName, XElement log = null)
        {
            string vendorRefListId;
            var tempVendorName = vendorName.Trim();
            QbItem qbItem = QbItemStore.GetItem(QbItemType.VendorRef, tempVendorName);
            if (qbItem != null && !string.IsNullOrEmpty(qbItem.ListId))
            {
                return qbItem.ListId;
            }
            else
            {
                
                vendorRefListId = string.Empty;
                var manager = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                var vendorAdd = manager.MsgSet.AppendVendorQueryRq();
                vendorAdd.IncludeRetElementList.Add("Name");
                vendorAdd.IncludeRetElementList.Add("ListID");
                // The filter uses vendorName as given, while the match below and the cache key use
                // the trimmed form.
                vendorAdd.ORVendorListQuery.FullNameList.Add(vendorName);

                manager.SetClosures(vendorAdd, a =>
                {
                    var iterator = new QBIterator<IVendorRetList, IVendorRet>(a);
                    foreach (IVendorRet vendor in iterator)
                    {
                        QbItemStore.AddItem(new QbItem { QbItemType = QbItemType.VendorRef, Name = vendor.Name.GetValue(), ListId = vendor.ListID.GetValue() });
                        if (vendor.Name.GetValue().ToUpper() == tempVendorName.ToUpper())
                        {
                            vendorRefListId = vendor.ListID.GetValue();
                        }
                    }

                });
                manager.Run(new List<System.Type> { typeof(IVendorQuery) });
                if (!string.IsNullOrEmpty(vendorRefListId))
                {
                    // As with accounts, a Vendor entry is logged only when log has none yet.
                    var vendors = log.GetElementsByName("Vendor");
                    if (!vendors.IsAny())
                    {
                        log.AddChildToElement("Vendor",
                            new Dictionary<string, string> { { "Name", vendorName }, { "Id", vendorRefListId } });
                    }
                    return vendorRefListId;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Resolves a sales tax code using the same unfiltered query, cache fill and
        /// first-entry-only TaxCode logging as the account lookup. A miss returns null and logs
        /// nothing.
        /// </summary>
        public static string GetTaxCodeListId(string taxCode, XElement log = null)
        {
            string taxCodeListId;
            var tempTaxCode = taxCode.Trim();
            QbItem qbItem = QbItemStore.GetItem(QbItemType.TaxCode, tempTaxCode);
            if (qbItem != null && !string.IsNullOrEmpty(qbItem.ListId))
            {
                return qbItem.ListId;
            }
            else
            {
                taxCodeListId = string.Empty;
                var manager = QuickbooksConnection.Instance.GetConnectionManager().NewBatch();
                var taxCodeCheck = manager.MsgSet.AppendSalesTaxCodeQueryRq();
                taxCodeCheck.IncludeRetElementList.Add("Name");
                taxCodeCheck.IncludeRetElementList.Add("ListID");
                manager.SetClosures(taxCodeCheck, a =>
                {
                    var iterator = new QBIterator<ISalesTaxCodeRetList, ISalesTaxCodeRet>(a);
                    foreach (ISalesTaxCodeRet taxCodeRet in iterator)
                    {
                        QbItemStore.AddItem(new QbItem { QbItemType = QbItemType.TaxCode, Name = taxCodeRet.Name.GetValue(), ListId = taxCodeRet.ListID.GetValue() });
                        if (taxCodeRet.Name.GetValue().ToUpper() == tempTaxCode.ToUpper())
                        {
                            taxCodeListId = taxCodeRet.ListID.GetValue();
                        }
                    }

                });
                manager.Run(new List<System.Type> { typeof(ISalesTaxCodeQuery) });
                if (!string.IsNullOrEmpty(taxCodeListId))
                {
                    var taxCodes = log.GetElementsByName("TaxCode");
                    if (!taxCodes.IsAny())
                    {
                        log.AddChildToElement("TaxCode",
                            new Dictionary<string, string> { { "Name", taxCode }, { "Id", taxCodeListId } });
                    }
                    return taxCodeListId;
                }
                else
                    return null;
            }
        }
                
        /// <summary>
        /// Resolves an item that may be either inventory or non-inventory. Inventory is tried
        /// first, so if both lists hold the name, the inventory ListID is returned. Null is
        /// returned when neither lookup finds the item.
        /// </summary>
        public static string GetItemListId(string itemName, XElement itemLog = null)
        {
            var tempItemName = itemName.Trim();
            // The trimmed name is passed down, so any Item log entry records it trimmed, while the
            // ItemError below records the name as given.
            var itemListId = GetItemInventoryListId(tempItemName, itemLog);
            if (string.IsNullOrEmpty(itemListId))
            {
                itemListId = GetItemNonInventoryListId(tempItemName, itemLog);
                if (string.IsNullOrEmpty(itemListId))
                {
                    // The error is written only after both lookups miss, since neither helper logs
                    // anything on its own miss.
                    if (itemLog != null)
                        itemLog.AddChildToElement("ItemError",
                             new Dictionary<string, string> { { "Name", itemName }, { "Message", "Unable to find list item" } });
                }
            }
            return itemListId;
        }
    }
}
