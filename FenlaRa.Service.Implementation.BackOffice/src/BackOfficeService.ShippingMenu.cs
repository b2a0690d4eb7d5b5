/*
 * Supplies the shipping screens with lookup data: a customer's contracts, the combo lists for
 * contract editing, a contract's open items with the weight already shipped on each, and the packs
 * or pack lists a shipment or transfer can draw on. Each public method works inside Run's context
 * and returns a successful response, except GetContractItemsForShipment when the contract is
 * missing. The pack pickers split packs into those already on the given list and those still free.
 * ShippingMenuAvailablePacks finds the free ones as closed packs of the items' inventories that
 * sit on no pack list or transfer pack list unless that list is void.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region ShippingMenu
        public GetContractsByCustomerResponse GetContractsByCustomer(GetContractsByCustomerRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetContractsByCustomerResponse { Success = true };
                // The customer counts whether it is the ship-to or the bill-to. The yard, finished
                // and voided rules of ContractQuery apply as well.
                var query = ContractQuery(context, request.Yards, request.IncludeFinished, request.IncludeVoided).Where(c => c.ShipToId == request.CustomerId || c.BillToId == request.CustomerId);
                response.Contracts.AddRange(ShippingContractList(context, query));
                return response;
            });
        }

        public GetContractComboListsResponse GetContractComboLists(GetContractComboListsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetContractComboListsResponse { Success = true };
                // Only the requested user-defined lists are filled, each into its own response
                // field, and ContactType fills Traders. A null RequestList fills none. The unit,
                // payment-term, yard and currency lists come only with their own flags.
                foreach (var type in request.RequestList ?? new List<UserDefinedType>())
                {
                    var values = UserDefinedListQuickValues(context, type);
                    switch (type)
                    {
                        case UserDefinedType.BillOfLadingName: response.BillOfLadingTypes = values; break;
                        case UserDefinedType.ContractType: response.ContractTypes = values; break;
                        case UserDefinedType.FreightOnBoard: response.FreightOnBoardTypes = values; break;
                        case UserDefinedType.FreightTerms: response.FreightTerms = values; break;
                        case UserDefinedType.ShipVia: response.ShipViaTypes = values; break;
                        case UserDefinedType.ContactType: response.Traders = values; break;
                    }
                }
                // Each list is loaded with ToList before the Select, so the mapping to information
                // objects runs in memory. For yards this is required, because ShippingCopy is an
                // ordinary method the database query could not translate. Only active units and
                // enabled yards and currencies are listed; payment terms are all listed.
                if (request.IncludeUnits)
                    response.CommodityUnits = context.UnitsOfMeasures.Where(u => u.IsActive).OrderBy(u => u.Code).ToList()
                        .Select(u => new CommodityUnitListInformation { Id = u.Id, Code = u.Code, Description = u.Description }).ToList();
                if (request.IncludePaymentTerms)
                    response.PaymentTerms = context.PaymentTerms.OrderBy(p => p.Name).ToList()
                        .Select(p => new PaymentTermListInformation { Id = p.Id, Name = p.Name, Value = p.Value, Grace = p.Grace, IsDefault = p.IsDefault }).ToList();
                if (request.IncludeYards)
                    response.YardList = context.Yards.Where(y => !y.IsDisabled).OrderBy(y => y.YardName).ToList().Select(y =>
                    {
                        var yard = new YardListInformation();
                        ShippingCopy(y, yard);
                        // Name is filled from YardName by hand after ShippingCopy.
                        yard.Name = y.YardName;
                        return yard;
                    }).ToList();
                if (request.IncludeCurrency)
                    response.CurrencyList = context.Currencies.Where(c => !c.IsDisabled).OrderBy(c => c.Code).ToList()
                        .Select(c => new CurrencyInformation { Id = c.Id, Code = c.Code, Description = c.Description, IsDisabled = c.IsDisabled }).ToList();
                return response;
            });
        }

        public GetContractItemsForShipmentResponse GetContractItemsForShipment(GetContractItemsForShipmentRequest request)
        {
            return Run(request, context =>
            {
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == request.ContractId);
                if (contract == null) return new GetContractItemsForShipmentResponse { FailureInformation = "Contract not found" };
                // AllowAdditionalMaterials mirrors the contract's flag. Void items are left out,
                // an empty YardId keeps items of every yard, and the rest are listed by sequence.
                var response = new GetContractItemsForShipmentResponse { AllowAdditionalMaterials = contract.AllowAddMaterials, Success = true };
                var voided = (int)ContractItemStatus.Void;
                var items = context.ContractItems.Where(i => i.ContractHeadId == contract.Id && i.ContractItemStatus != voided);
                if (request.YardId != Guid.Empty) items = items.Where(i => i.YardId == request.YardId);
                response.ContractItems.AddRange(ShippingMenuItemList(context, items.OrderBy(i => i.Sequence).ToList()));
                return response;
            });
        }

        public GetPacksByContractItemResponse GetPacksByContractItem(GetPacksByContractItemRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetPacksByContractItemResponse { Success = true };
                var itemIds = request.ContractItemIds ?? new List<Guid>();
                // The item Ids yield two things: the inventories whose free packs can be offered,
                // and the packs already on the given pack list for these items. A null Id list
                // gives two empty results.
                var inventoryIds = context.ContractItems.Where(i => itemIds.Contains(i.Id)).Select(i => i.InventoryId).Distinct().ToList();
                var existingIds = context.PackListItems.Where(i => i.PackListHeadId == request.PackListId && itemIds.Contains(i.ContractItemId)).Select(i => i.PackId).ToList();
                response.ExistingPacks.AddRange(ShippingPackInfos(context, context.Packs.Where(p => existingIds.Contains(p.Id)).OrderBy(p => p.TagNumber).ToList()));
                // Both lists are ordered by tag number. A pack on this pack list is missing from
                // AvailablePacks unless the pack list is void, since available packs must sit on
                // no pack list that is not void.
                response.AvailablePacks.AddRange(ShippingPackInfos(context, ShippingMenuAvailablePacks(context, inventoryIds).OrderBy(p => p.TagNumber).ToList()));
                return response;
            });
        }

        public GetPacksByTransferSentItemsResponse GetPacksByTransferSentItems(GetPacksByTransferSentItemsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetPacksByTransferSentItemsResponse { Success = true };
                // Same split as GetPacksByContractItem, but over transfer sent items and the given
                // transfer pack list's items.
                var itemIds = request.TransferSentItemIds ?? new List<Guid>();
                var inventoryIds = context.TransferSentItems.Where(i => itemIds.Contains(i.Id)).Select(i => i.InventoryId).Distinct().ToList();
                var existingIds = context.TransferPackListItems.Where(i => i.TransferPackListHeadId == request.TransferPackListId && itemIds.Contains(i.TransferSentItemId)).Select(i => i.PackId).ToList();
                response.ExistingPacks.AddRange(ShippingPackInfos(context, context.Packs.Where(p => existingIds.Contains(p.Id)).OrderBy(p => p.TagNumber).ToList()));
                response.AvailablePacks.AddRange(ShippingPackInfos(context, ShippingMenuAvailablePacks(context, inventoryIds).OrderBy(p => p.TagNumber).ToList()));
                return response;
            });
        }

        public GetPackListsForShipmentResponse GetPackListsForShipment(GetPackListsForShipmentRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetPackListsForShipmentResponse { Success = true };
                var held = (int)PackListStatus.Held;
                // A pack list of the contract is returned when it is held, when its own Id equals
                // PackIdToInclude, or when one of its items carries a pack with that Id. So a list
                // that is not held still comes back when either Id test matches.
                var include = request.PackIdToInclude ?? Guid.Empty;
                var query = context.PackListHeads.Where(p => p.ContractHeadId == request.ContractId
                                                             && (p.PackListStatus == held || p.Id == include || context.PackListItems.Any(i => i.PackListHeadId == p.Id && i.PackId == include)));
                foreach (var packList in query.OrderBy(p => p.PackListNumber).ToList()) response.PackLists.Add(ShippingPackListInfo(context, packList));
                return response;
            });
        }

        public GetPacksByTransferSentItemResponse GetPacksByTransferSentItem(GetPacksByTransferSentItemRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetPacksByTransferSentItemResponse { Success = true };
                // Packs on any transfer pack list item for this sent item, whatever that list's
                // status.
                var packIds = context.TransferPackListItems.Where(i => i.TransferSentItemId == request.TransferSentItemId).Select(i => i.PackId).ToList();
                response.PackInformationList.AddRange(ShippingPackInfos(context, context.Packs.Where(p => packIds.Contains(p.Id)).OrderBy(p => p.TagNumber).ToList()));
                return response;
            });
        }

        /// <summary>
        /// Closed packs of the given inventories that are on no open pack list or transfer pack list.
        /// </summary>
        private static IQueryable<Pack> ShippingMenuAvailablePacks(FenlaRaEntities context, List<Guid> inventoryIds)
        {
            // A pack counts as taken while any pack list or transfer pack list holding it is not
            // void. A closed pack whose only list is void is available again, but one more entry
            // on a held list keeps it out. Transfer pack list heads are compared with the
            // PackListStatus void value too.
            var closed = (int)PackStatus.Closed;
            var voidedList = (int)PackListStatus.Void;
            return context.Packs.Where(p => inventoryIds.Contains(p.InventoryId) && p.PackStatus == closed
                                            && !context.PackListItems.Any(i => i.PackId == p.Id && context.PackListHeads.Any(h => h.Id == i.PackListHeadId && h.PackListStatus != voidedList))
                                            && !context.TransferPackListItems.Any(i => i.PackId == p.Id && context.TransferPackListHeads.Any(h => h.Id == i.TransferPackListHeadId && h.PackListStatus != voidedList)));
        }

        /// <summary>
        /// Contract items with the weight shipped on them so far (net weight on shipments that are not void).
        /// </summary>
        private static List<ContractItemListInformation> ShippingMenuItemList(FenlaRaEntities context, List<ContractItem> items)
        {
            var ids = items.Select(i => i.Id).ToList();
            var voided = (int)ShipmentStatus.Void;
            var voidedItem = (int)ShipmentItemStatus.Void;
            // Shipped weight counts only items that are not void on shipments that are not void.
            // The rows are loaded once here and summed per item in memory, instead of one query
            // per item.
            var shipped = (from si in context.ShipmentItems
                           join s in context.ShipmentHeads on si.ShipmentHeadId equals s.Id
                           where ids.Contains(si.ContractItemId) && s.ShipmentStatus != voided && si.ShipmentItemStatus != voidedItem
                           select new { si.ContractItemId, si.TotalNetWeight }).ToList();
            var inventoryIds = items.Select(i => i.InventoryId).Distinct().ToList();
            // Inventories are read in one query and keyed by Id. An item whose inventory is not
            // found gets no inventory code.
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            return items.Select(i =>
            {
                var information = new ContractItemListInformation();
                ShippingCopy(i, information);
                Inventory inventory;
                if (inventories.TryGetValue(i.InventoryId, out inventory)) information.InventoryCode = inventory.Code;
                // Summing an empty in-memory list gives 0, so an item with no shipments reports 0.
                // Example: an item on shipments of 1200 and 800, plus a void shipment of 500,
                // reports 2000.
                information.ShippedWeight = shipped.Where(s => s.ContractItemId == i.Id).Sum(s => s.TotalNetWeight);
                return information;
            }).ToList();
        }
        #endregion
    }
}
