/*
 * Back-office shipping operations: invoices built from shipments and voided back, contract lookup,
 * copying and voiding, pack lists and packs, transfers between yards and their receipt, and
 * shipment edits such as container, ticket and contract moves. Each public method runs its lambda
 * through Run with an entity context and refuses bad input by returning FailureInformation early.
 * Writes are staged through shared helpers such as ShipmentSaveHead, ShipmentSetPackList,
 * ShippingAddPack and the transfer save helpers, then saved once unless BypassSave is set. Reads
 * shape entities with ShippingCopy, a reflection copier of like-named scalar properties, plus
 * batched lookups kept in dictionaries. Document numbers come from ShippingNextNumber's per-yard
 * counters.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Shipping
        public SaveInvoiceResponse SaveInvoice(SaveInvoiceRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Invoice;
                // A null invoice in the request and an unknown Id give the same refusal, because
                // this call only edits existing invoices and never creates one.
                var invoice = information == null ? null : context.InvoiceHeads.FirstOrDefault(i => i.Id == information.Id);
                if (invoice == null) return new SaveInvoiceResponse { FailureInformation = "Invoice not found" };
                // The void state is captured before the copy, so the void side effects below run
                // only on the transition into void.
                var wasVoid = invoice.InvoiceStatus == (int)InvoiceStatus.Void;
                // Numbers, customer, yard, computed amounts, void stamps and ledger-transfer
                // fields are excluded, so they cannot be changed through this save. AmountDue is
                // rebuilt next.
                ShippingCopy(information, invoice, "Id", "DateCreated", "CustomerId", "YardId", "InvoiceNumber", "OriginationDocumentNumber", "MerchandiseAmount",
                    "ShipWeightBasedAmount", "MillWeightBasedAmount", "AmountDue", "VoidDate", "VoidedByUserId", "IsTransferred", "TransferDate");
                // Taxes sent with the request go to InvoiceReplaceTaxes. Otherwise the amount due
                // is rebuilt from the merchandise, the stored tax rows and the adjustment: 1000.00
                // with taxes of 50.00 and 22.50 and an adjustment of -20.00 gives 1052.50. No tax
                // rows count as 0, and a null adjustment counts as 0.
                if (information.Taxes != null && information.Taxes.Count > 0) InvoiceReplaceTaxes(context, invoice, information.Taxes);
                else invoice.AmountDue = invoice.MerchandiseAmount + context.InvoiceHeadSalesTaxXLinks.Where(t => t.InvoiceHeadId == invoice.Id).Select(t => (decimal?)t.TaxAmount).Sum().GetValueOrDefault() + (invoice.AdjustmentAmount ?? 0);
                if (invoice.InvoiceStatus == (int)InvoiceStatus.Void && !wasVoid)
                {
                    // An invoice transferred to the general ledger cannot be voided. The check
                    // sits inside the transition, so other edits to a transferred invoice still go
                    // through.
                    if (invoice.IsTransferred) return new SaveInvoiceResponse { FailureInformation = "Invoice " + invoice.InvoiceNumber + " has been transferred to the general ledger and cannot be voided" };
                    invoice.VoidDate = DateTime.Now;
                    invoice.VoidedByUserId = request.UserId;
                    ShippingSaveVoidReason(context, information.VoidReason, invoice.Id, VoidType.InvoiceHead);
                    // Each linked shipment's items are copied into VoidInvoiceShipmentItems under
                    // a fresh Id, with links back to the item and the invoice, so the billed lines
                    // stay on record after the shipment is unlinked.
                    foreach (var shipment in context.ShipmentHeads.Where(s => s.InvoiceHeadId == invoice.Id).ToList())
                    {
                        foreach (var item in context.ShipmentItems.Where(i => i.ShipmentHeadId == shipment.Id).ToList())
                        {
                            var voidItem = new VoidInvoiceShipmentItem();
                            ShippingCopy(item, voidItem);
                            voidItem.Id = Guid.NewGuid();
                            voidItem.ShipmentItemId = item.Id;
                            voidItem.InvoiceHeadId = invoice.Id;
                            context.VoidInvoiceShipmentItems.Add(voidItem);
                        }
                        // Unlinking frees the shipment to be invoiced again. A billed shipment
                        // drops back to closed, and any other status stays.
                        shipment.InvoiceHeadId = null;
                        if (shipment.ShipmentStatus == (int)ShipmentStatus.Billed) shipment.ShipmentStatus = (int)ShipmentStatus.Closed;
                    }
                    // Contracts pointing at the voided invoice lose that link as well.
                    foreach (var contract in context.ContractHeads.Where(c => c.InvoiceHeadId == invoice.Id).ToList()) contract.InvoiceHeadId = null;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveInvoiceResponse { Success = true };
            });
        }

        public SaveInvoiceIsPaidResponse SaveInvoiceIsPaid(SaveInvoiceIsPaidRequest request)
        {
            return Run(request, context =>
            {
                var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == request.InvoiceId);
                if (invoice == null) return new SaveInvoiceIsPaidResponse { FailureInformation = "Invoice not found" };
                // Only the paid flag changes; amounts and status are left alone.
                invoice.IsPaid = request.IsPaid;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveInvoiceIsPaidResponse { Success = true };
            });
        }

        public GetInvoiceResponse GetInvoice(GetInvoiceRequest request)
        {
            return Run(request, context =>
            {
                var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == request.Id);
                if (invoice == null) return new GetInvoiceResponse { FailureInformation = "Invoice not found" };
                // InvoiceInfo shapes the invoice head for the response.
                return new GetInvoiceResponse { Invoice = InvoiceInfo(context, invoice), Success = true };
            });
        }

        public GetContractsByDocumentNumberResponse GetContractsByDocumentNumber(GetContractsByDocumentNumberRequest request)
        {
            return Run(request, context =>
            {
                // The document number arrives as text and is trimmed before it is parsed and
                // compared.
                var text = (request.DocumentNumber ?? string.Empty).Trim();
                long number;
                // Text that is not a whole number becomes -1, so the numeric comparisons below
                // only match a stored -1 and the text comparisons carry the search. "1234" can
                // match both forms; text with letters matches internal numbers only.
                if (!long.TryParse(text, out number)) number = -1;
                // ContractQuery applies the yard list and the finished and voided switches, and
                // every filter type below narrows that query.
                var query = ContractQuery(context, request.Yards, request.IncludeFinished, request.IncludeVoided);
                switch (request.ContractNumberFilterType)
                {
                    case ContractNumberFilter.Contract:
                        // The contract filter needs an exact contract number, so non-numeric text
                        // returns nothing.
                        query = query.Where(c => c.ContractNumber == number);
                        break;
                    case ContractNumberFilter.Invoice:
                        // An invoice is found by number or internal number. A contract matches
                        // when it links the invoice directly or when any of its shipments does.
                        var invoiceIds = context.InvoiceHeads.Where(i => i.InvoiceNumber == number || i.InternalInvoiceNumber == text).Select(i => i.Id);
                        query = query.Where(c => (c.InvoiceHeadId != null && invoiceIds.Contains(c.InvoiceHeadId.Value))
                                                 || context.ShipmentHeads.Any(s => s.ContractHeadId == c.Id && s.InvoiceHeadId != null && invoiceIds.Contains(s.InvoiceHeadId.Value)));
                        break;
                    case ContractNumberFilter.Shipment:
                        // A contract matches when any of its shipments, void ones included, has
                        // the given number or internal number.
                        query = query.Where(c => context.ShipmentHeads.Any(s => s.ContractHeadId == c.Id && (s.ShipmentNumber == number || s.InternalShipmentNumber == text)));
                        break;
                    case ContractNumberFilter.Packing_List:
                        // Pack lists are matched by number only, void ones included, since they
                        // have no text form.
                        query = query.Where(c => context.PackListHeads.Any(p => p.ContractHeadId == c.Id && p.PackListNumber == number));
                        break;
                    case ContractNumberFilter.Inventory_Tag:
                        // A pack is found by tag number or internal pack number. The contract
                        // matches when one of its pack lists holds that pack, whatever the pack
                        // list's status.
                        var packIds = context.Packs.Where(p => p.TagNumber == number || p.InternalPackNumber == text).Select(p => p.Id);
                        query = query.Where(c => context.PackListHeads.Any(h => h.ContractHeadId == c.Id && context.PackListItems.Any(i => i.PackListHeadId == h.Id && packIds.Contains(i.PackId))));
                        break;
                    default:
                        // Any other filter type falls back to the general contract text search.
                        query = ContractSearchQuery(context, query, text);
                        break;
                }
                var response = new GetContractsByDocumentNumberResponse { Success = true };
                // ShippingContractList orders by contract number, newest first, and adds customer
                // names, shipment totals and materials.
                response.Contracts.AddRange(ShippingContractList(context, query));
                return response;
            });
        }

        public GetContractByInventoryResponse GetContractByInventory(GetContractByInventoryRequest request)
        {
            return Run(request, context =>
            {
                // Duplicate materials are removed so that none adds the same condition twice.
                var inventoryIds = (request.InventoryIdList ?? new List<Guid>()).Distinct().ToList();
                // Finished and voided contracts are always left out here.
                var query = ContractQuery(context, request.YardIdCollection == null ? null : request.YardIdCollection.ToList(), false, false);
                var voidedItem = (int)ContractItemStatus.Void;
                foreach (var inventoryId in inventoryIds)
                {
                    var id = inventoryId;
                    // Each material adds its own condition, so a contract must hold a non-void
                    // item for every listed material, not just one. Copying the id into a local
                    // gives each lambda its own value.
                    query = query.Where(c => context.ContractItems.Any(i => i.ContractHeadId == c.Id && i.InventoryId == id && i.ContractItemStatus != voidedItem));
                }
                if (!request.IsShowAll)
                    foreach (var term in request.SearchTerms ?? new List<string>()) query = ContractSearchQuery(context, query, term);
                // The count is taken before paging. With 9 contracts and Take 4 there are (9 + 3)
                // / 4 = 3 pages, and page 3 holds the last contract.
                var count = query.Count();
                var page = Math.Max((int)request.Page, 1);
                // The highest contract number comes first.
                var ordered = query.OrderByDescending(c => c.ContractNumber);
                var contracts = request.Take > 0 ? ordered.Skip((page - 1) * request.Take).Take(request.Take).ToList() : ordered.ToList();
                var response = new GetContractByInventoryResponse
                {
                    Page = page,
                    TotalPages = request.Take > 0 ? (count + request.Take - 1) / request.Take : (count > 0 ? 1 : 0),
                    PaginatedId = request.PaginatedId,
                    Success = true
                };
                // Each contract on the page is returned in full, with its items, notes and freight
                // rates.
                foreach (var contract in contracts) response.Collection.Add(ShippingContractInfo(context, contract, false));
                return response;
            });
        }

        public GetShipmentExtendedListResponse GetShipmentExtendedList(GetShipmentExtendedListRequest request)
        {
            return Run(request, context =>
            {
                // Uses the same filter and paging as SearchShipment without the text search,
                // except that WithPackList passes through here.
                var query = ShipmentFilter(context, request.YardIds, request.Status, request.IsByCustomer ? request.CustomerId : null, request.WithPackList, request.LooseOnly, request.NoCarrier);
                var response = new GetShipmentExtendedListResponse { Success = true };
                response.Shipments = ShipmentPage(context, query, request, response, response.CustomShipmentInfo);
                return response;
            });
        }

        public GetShipmentByShipmentNumberResponse GetShipmentByShipmentNumber(GetShipmentByShipmentNumberRequest request)
        {
            return Run(request, context =>
            {
                var text = (request.ShipmentNumber ?? string.Empty).Trim();
                long number;
                if (!long.TryParse(text, out number)) number = -1;
                // An empty yard Id searches every yard. The text may be the number or the internal
                // number, and when several shipments match, the newest by creation date wins.
                var shipment = context.ShipmentHeads.Where(s => (request.YardId == Guid.Empty || s.YardId == request.YardId) && (s.ShipmentNumber == number || s.InternalShipmentNumber == text))
                    .OrderByDescending(s => s.DateCreated).FirstOrDefault();
                if (shipment == null) return new GetShipmentByShipmentNumberResponse { FailureInformation = "Shipment " + text + " not found" };
                return new GetShipmentByShipmentNumberResponse { ShipmentHead = ShippingShipmentInfo(context, shipment), Success = true };
            });
        }

        public GetShipmentLinesForViewerResponse GetShipmentLinesForViewer(GetShipmentLinesForViewerRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.ShipmentIdList ?? new List<Guid>();
                // The inner joins to contract item and inventory drop shipment items without a
                // valid contract item or material. The customer join is a left join, so a missing
                // ship-to keeps the row with no customer number.
                var rows = (from i in context.ShipmentItems
                            join s in context.ShipmentHeads on i.ShipmentHeadId equals s.Id
                            join ci in context.ContractItems on i.ContractItemId equals ci.Id
                            join inv in context.Inventories on ci.InventoryId equals inv.Id
                            join c in context.Customers on s.ShipToId equals c.Id into customers
                            from c in customers.DefaultIfEmpty()
                            where ids.Contains(s.Id)
                            orderby s.ShipmentNumber
                            select new { s.ShipmentNumber, c.CustomerNumber, inv.Code, inv.PrintDescription, i.TotalNetWeight, i.UnitOfMeasure, s.DateCreated }).ToList();
                var response = new GetShipmentLinesForViewerResponse { Success = true };
                // There is one viewer row per shipment item, ordered by shipment number.
                response.Shipments.AddRange(rows.Select(r => new ShipmentViewerInformation { ShipmentNumber = r.ShipmentNumber, CustomerNumber = r.CustomerNumber, InventoryCode = r.Code, PrintDescription = r.PrintDescription, NetWeight = r.TotalNetWeight, UnitOfMeasure = r.UnitOfMeasure, DateCreated = r.DateCreated }));
                return response;
            });
        }

        public GetSearchContractsResponse GetSearchContracts(GetSearchContractsRequest request)
        {
            return Run(request, context =>
            {
                // Finished and voided contracts are excluded, and the text goes through
                // ContractSearchQuery.
                var query = ContractSearchQuery(context, ContractQuery(context, request.Yards, false, false), request.SearchText);
                if (request.PackListFilter)
                {
                    var voided = (int)PackListStatus.Void;
                    // With PackListFilter set, only contracts that have at least one non-void pack
                    // list remain.
                    query = query.Where(c => context.PackListHeads.Any(p => p.ContractHeadId == c.Id && p.PackListStatus != voided));
                }
                var response = new GetSearchContractsResponse { Success = true };
                response.Contracts.AddRange(ShippingContractList(context, query));
                return response;
            });
        }

        public GetSearchShipmentsResponse GetSearchShipments(GetSearchShipmentsRequest request)
        {
            return Run(request, context =>
            {
                // The customer filter is off, and PackListFilter maps to the with-pack-list
                // switch.
                var query = ShipmentSearchText(context, ShipmentFilter(context, request.Yards, request.Status, null, request.PackListFilter, false, false), request.SearchText);
                var response = new GetSearchShipmentsResponse { Success = true };
                // A fresh paging request is passed and the paging fields land on a response that
                // is thrown away, so the caller gets rows and tiles but no page numbers.
                response.Shipments = ShipmentPage(context, query, new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other.PaginatedRequest(), new GetShipmentExtendedListResponse(), response.CustomShipmentInfo);
                return response;
            });
        }

        public GetPackListsByShipmentResponse GetPackListsByShipment(GetPackListsByShipmentRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentId);
                if (shipment == null) return new GetPackListsByShipmentResponse { FailureInformation = "Shipment not found" };
                var response = new GetPackListsByShipmentResponse { Success = true };
                // A shipment points at one pack list at most, so the result has one entry or none.
                foreach (var packList in context.PackListHeads.Where(p => p.Id == shipment.PackListHeadId).ToList()) response.PackLists.Add(ShippingPackListInfo(context, packList));
                return response;
            });
        }

        public CopyContractResponse CopyContract(CopyContractRequest request)
        {
            return Run(request, context =>
            {
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == request.ContractId);
                if (contract == null) return new CopyContractResponse { FailureInformation = "Contract not found" };
                var copy = new ContractHead();
                // Every scalar field of the source is copied first; the fields that must not carry
                // over are reset below.
                ShippingCopy(contract, copy);
                copy.Id = Guid.NewGuid();
                // The copy gets a new number from the source yard's contract counter, above the
                // highest contract number anywhere.
                copy.ContractNumber = ShippingNextNumber(context, contract.YardId, NextNumberType.Contract, context.ContractHeads.Select(c => (long?)c.ContractNumber).Max() ?? 0);
                // The copy starts active and unfinished, with no invoice, no printed flag and no
                // void stamps, whatever state the source was in.
                copy.ContractStatus = (int)ContractStatus.Active;
                copy.IsFinished = false;
                copy.InvoiceHeadId = null;
                copy.InvoicePrinted = false;
                copy.VoidDate = null;
                copy.VoidedByUserId = null;
                copy.DateCreated = DateTime.Now;
                copy.CreatedByUserId = request.UserId;
                context.ContractHeads.Add(copy);
                var voidedItem = (int)ContractItemStatus.Void;
                // Only non-void items are copied. Each copy gets a new Id, points at the new
                // contract and starts as new.
                foreach (var item in context.ContractItems.Where(i => i.ContractHeadId == contract.Id && i.ContractItemStatus != voidedItem).ToList())
                {
                    var itemCopy = new ContractItem();
                    ShippingCopy(item, itemCopy);
                    itemCopy.Id = Guid.NewGuid();
                    itemCopy.ContractHeadId = copy.Id;
                    itemCopy.ContractItemStatus = (int)ContractItemStatus.New;
                    itemCopy.DateCreated = DateTime.Now;
                    context.ContractItems.Add(itemCopy);
                }
                foreach (var note in context.ContractNotes.Where(n => n.ContractHeadId == contract.Id).ToList())
                    context.ContractNotes.Add(new ContractNote { Id = Guid.NewGuid(), ContractHeadId = copy.Id, Name = note.Name, Memo = note.Memo, IsPrinted = note.IsPrinted });
                foreach (var rate in context.FreightRates.Where(r => r.ContractHeadId == contract.Id).ToList())
                {
                    var rateCopy = new FreightRate();
                    ShippingCopy(rate, rateCopy);
                    rateCopy.Id = Guid.NewGuid();
                    rateCopy.ContractHeadId = copy.Id;
                    // Each copied freight rate records the copying user and the current time as
                    // its last change.
                    rateCopy.UserId = request.UserId;
                    rateCopy.LastModified = DateTime.Now;
                    context.FreightRates.Add(rateCopy);
                }
                if (!request.BypassSave) context.SaveChanges();
                // The new Id is returned so the caller can open the copy.
                return new CopyContractResponse { NewContractId = copy.Id, Success = true };
            });
        }

        public GetShipmentForEditResponse GetShipmentForEdit(GetShipmentForEditRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentId);
                // A missing shipment is reported both through the lock state and through the
                // failure text.
                if (shipment == null) return new GetShipmentForEditResponse { ShipmentLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Shipment not found" };
                var response = new GetShipmentForEditResponse { Success = true };
                var state = ShippingLockStateOf(shipment.ShipmentLockedByUserId, shipment.ShipmentLockedOn, shipment.ShipmentLockedWorkstation, request, 4);
                // A locked shipment is still returned, with the lock holder and workstation and a
                // failure message, while Success stays true.
                if (state == ItemLockEnum.ItemIsLocked)
                {
                    response.ShipmentLockEnum = ItemLockEnum.ItemIsLocked;
                    response.ShipmentLockedBy = ShippingLockUserName(context, shipment.ShipmentLockedByUserId);
                    response.ShipmentLockedOnWorkstation = shipment.ShipmentLockedWorkstation;
                    response.FailureInformation = "Shipment " + shipment.ShipmentNumber + " is locked.";
                }
                else
                {
                    response.ShipmentLockEnum = ItemLockEnum.ItemIsNotLocked;
                    // The lock is written only when the caller asks for it and nobody else holds
                    // the shipment.
                    if (request.LockShipment) ShippingLockWrite(context, new[] { shipment }, ShippingLockShipmentColumns, request);
                }
                response.Shipment = ShippingShipmentInfo(context, shipment);
                return response;
            });
        }

        public SaveSpotContractResponse SaveSpotContract(SaveSpotContractRequest request)
        {
            return Run(request, context =>
            {
                // Contract, pack list and shipment are each optional. They are staged in that
                // order and saved together at the end.
                var response = new SaveSpotContractResponse { Success = true };
                if (request.Contract != null)
                {
                    var information = request.Contract;
                    // A contract with no yard takes the request's yard.
                    if (information.YardId == Guid.Empty) information.YardId = request.YardId;
                    // Both the bill-to and the ship-to customer are required before the contract
                    // is written.
                    if (information.BillToId == Guid.Empty || information.ShipToId == Guid.Empty) return new SaveSpotContractResponse { FailureInformation = "A contract needs a bill-to and a ship-to customer" };
                    var contract = ContractSaveHead(context, request, information);
                    foreach (var itemInformation in information.ContractItems ?? new List<ContractItemInformation>())
                    {
                        itemInformation.ContractHeadId = contract.Id;
                        // Every item is forced onto this contract, and an item without a yard
                        // takes the contract's yard.
                        if (itemInformation.YardId == Guid.Empty) itemInformation.YardId = contract.YardId;
                        ContractSaveItem(context, itemInformation);
                    }
                    response.ContractNumber = contract.ContractNumber;
                }
                if (request.PackList != null)
                {
                    string failure;
                    // PackListSave reports a problem through its out parameter, and any failure
                    // returns before SaveChanges.
                    var packList = PackListSave(context, request, request.PackList, out failure);
                    if (failure != null) return new SaveSpotContractResponse { FailureInformation = failure };
                    response.PackListNumber = packList.PackListNumber;
                }
                if (request.Shipment != null)
                {
                    var information = request.Shipment;
                    // A shipment with no yard takes the request's yard.
                    if (information.YardId == Guid.Empty) information.YardId = request.YardId;
                    if (information.ContractHeadId == Guid.Empty) return new SaveSpotContractResponse { FailureInformation = "A shipment needs a contract" };
                    // A shipment without its own pack list takes the one saved in this request,
                    // which ties all three records together. ShipmentSaveHead then moves that pack
                    // list to on shipment or shipped.
                    if (request.PackList != null && information.PackListHeadId == null) information.PackListHeadId = request.PackList.Id;
                    // A null lookup makes ShipmentSaveHead create the head. VoidExisting is passed
                    // as the switch that voids the shipment's ticket.
                    var shipment = ShipmentSaveHead(context, request, information, context.ShipmentHeads.FirstOrDefault(s => s.Id == information.Id), request.VoidExisting);
                    response.ShipmentNumber = shipment.ShipmentNumber;
                }
                if (!request.BypassSave) context.SaveChanges();
                return response;
            });
        }

        public VoidSpotContractResponse VoidSpotContract(VoidSpotContractRequest request)
        {
            return Run(request, context =>
            {
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == request.ContractId);
                if (contract == null) return new VoidSpotContractResponse { FailureInformation = "Contract not found" };
                var shipments = context.ShipmentHeads.Where(s => s.ContractHeadId == contract.Id).ToList();
                // Any invoiced shipment, void ones included, blocks the void of the whole
                // contract.
                if (shipments.Any(s => s.InvoiceHeadId != null)) return new VoidSpotContractResponse { FailureInformation = "Contract " + contract.ContractNumber + " has been invoiced" };
                foreach (var shipment in shipments.Where(s => s.ShipmentStatus != (int)ShipmentStatus.Void))
                {
                    // Each live shipment first sends its pack list back to held with closed packs.
                    // This has to come before the pack lists are voided below, because
                    // ShipmentSetPackList leaves void pack lists alone.
                    if (shipment.PackListHeadId != null) ShipmentSetPackList(context, shipment.PackListHeadId.Value, PackListStatus.Held, PackStatus.Closed);
                    shipment.ShipmentStatus = (int)ShipmentStatus.Void;
                    shipment.VoidDate = DateTime.Now;
                    shipment.VoidedByUserId = request.UserId;
                }
                // Every pack list of the contract is voided and its rows are deleted, so its packs
                // no longer sit on any list.
                foreach (var packList in context.PackListHeads.Where(p => p.ContractHeadId == contract.Id).ToList())
                {
                    packList.PackListStatus = (int)PackListStatus.Void;
                    foreach (var item in context.PackListItems.Where(i => i.PackListHeadId == packList.Id).ToList()) context.PackListItems.Remove(item);
                }
                // All items are voided whatever their status, then the head itself, with a void
                // reason when one was given.
                foreach (var item in context.ContractItems.Where(i => i.ContractHeadId == contract.Id).ToList()) item.ContractItemStatus = (int)ContractItemStatus.Void;
                contract.ContractStatus = (int)ContractStatus.Void;
                contract.VoidDate = DateTime.Now;
                contract.VoidedByUserId = request.UserId;
                ShippingSaveVoidReason(context, request.VoidReason, contract.Id, VoidType.ContractHead);
                if (!request.BypassSave) context.SaveChanges();
                return new VoidSpotContractResponse { Success = true };
            });
        }

        public UpdateContractHeadResponse UpdateContractHead(UpdateContractHeadRequest request)
        {
            return Run(request, context =>
            {
                // Only an existing contract can be updated through this call.
                if (request.Contract == null || !context.ContractHeads.Any(c => c.Id == request.Contract.Id)) return new UpdateContractHeadResponse { FailureInformation = "Contract not found" };
                ContractSaveHead(context, request, request.Contract);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateContractHeadResponse { Success = true };
            });
        }

        public SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request)
        {
            return Run(request, context =>
            {
                if (request.Transfer == null) return new SaveTransferSentResponse { FailureInformation = "No transfer to save" };
                var transfer = context.TransferSentHeads.FirstOrDefault(t => t.Id == request.Transfer.Id);
                // A lock held against this request blocks the save and names the holder. A new
                // transfer has no stored lock to check.
                if (transfer != null && ShippingLockStateOf(transfer.LockedByUserId, transfer.LockedOn, transfer.LockedWorkstation, request, 4) == ItemLockEnum.ItemIsLocked)
                    return new SaveTransferSentResponse { FailureInformation = "Transfer " + transfer.TransferNumber + " is locked by " + ShippingLockUserName(context, transfer.LockedByUserId) + " on workstation " + transfer.LockedWorkstation };
                // The head is saved first so that new items and the pack list can point at its Id.
                transfer = TransferSentSaveHead(context, request, request.Transfer, transfer);
                foreach (var itemInformation in request.Transfer.Items ?? new List<TransferSentItemInformation>())
                {
                    // Every item is forced onto this transfer.
                    itemInformation.TransferSentHeadId = transfer.Id;
                    TransferSentSaveItem(context, itemInformation);
                }
                var response = new SaveTransferSentResponse { Success = true };
                if (request.TransferPackList != null)
                {
                    // Saving the pack list also points the transfer at it.
                    var packList = TransferSentSavePackList(context, request, request.TransferPackList, transfer);
                    response.PackListNumber = packList.PackListNumber;
                }
                var status = (TransferSentStatus)transfer.TransferStatus;
                // Once the transfer is closed, sent or shipped, every pack on its pack list is
                // marked transferred.
                if (transfer.TransferPackListHeadId != null && (status == TransferSentStatus.Closed || status == TransferSentStatus.Sent || status == TransferSentStatus.Shipped))
                {
                    // Change detection runs first so the local cache reflects the pack list rows
                    // just added or edited.
                    context.ChangeTracker.DetectChanges();
                    var packListId = transfer.TransferPackListHeadId.Value;
                    // Pack ids come from both the rows added in this request, through the local
                    // cache, and the stored rows, so packs are found whether or not the pack list
                    // was saved before.
                    var packIds = context.TransferPackListItems.Local.Where(i => i.TransferPackListHeadId == packListId).Select(i => i.PackId)
                        .Union(context.TransferPackListItems.Where(i => i.TransferPackListHeadId == packListId).Select(i => i.PackId).ToList()).ToList();
                    foreach (var pack in context.Packs.Where(p => packIds.Contains(p.Id)).ToList()) pack.PackStatus = (int)PackStatus.Transferred;
                }
                if (!request.BypassSave) context.SaveChanges();
                // The numbers are read after the head save, so the caller learns the numbers given
                // to a new transfer.
                response.TransferNumber = transfer.TransferNumber;
                response.InternalTransferNumber = transfer.InternalTransferNumber;
                return response;
            });
        }

        public SaveTransferSentItemResponse SaveTransferSentItem(SaveTransferSentItemRequest request)
        {
            return Run(request, context =>
            {
                var information = request.TransferSentItemInformation;
                // The item must name an existing transfer head; the head's status is not
                // consulted.
                if (information == null || !context.TransferSentHeads.Any(t => t.Id == information.TransferSentHeadId)) return new SaveTransferSentItemResponse { FailureInformation = "Transfer not found" };
                TransferSentSaveItem(context, information);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTransferSentItemResponse { Success = true };
            });
        }

        public SaveTransferReceivedResponse SaveTransferReceived(SaveTransferReceivedRequest request)
        {
            return Run(request, context =>
            {
                // A receipt must point at an existing sent transfer.
                if (request.Transfer == null || !context.TransferSentHeads.Any(t => t.Id == request.Transfer.TransferSentHeadId)) return new SaveTransferReceivedResponse { FailureInformation = "Sent transfer not found" };
                var existing = context.TransferReceivedHeads.FirstOrDefault(r => r.TransferSentHeadId == request.Transfer.TransferSentHeadId);
                // A sent transfer is received once. A second receipt with a different Id is
                // refused, while re-saving the same receipt goes through.
                if (existing != null && existing.Id != request.Transfer.Id) return new SaveTransferReceivedResponse { FailureInformation = "The transfer has been received already" };
                TransferReceivedSave(context, request, request.Transfer);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTransferReceivedResponse { Success = true };
            });
        }

        public GetSentTransfersForReceivedResponse GetSentTransfersForReceived(GetSentTransfersForReceivedRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetSentTransfersForReceivedResponse { Success = true };
                // Lists only transfers addressed to this yard that are in a shipped state and not
                // yet received, in transfer-number order.
                var transfers = TransferSentIncoming(context, request.YardId).OrderBy(t => t.TransferNumber).ToList();
                // The source and destination yards of all transfers load in one query and are
                // looked up by Id, so names cost no query per transfer.
                var yardIds = transfers.Select(t => t.YardId).Concat(transfers.Select(t => t.ToYardId)).Distinct().ToList();
                var yards = context.Yards.Where(y => yardIds.Contains(y.Id)).ToList().ToDictionary(y => y.Id);
                foreach (var transfer in transfers)
                {
                    var information = new TransferSentListInformation();
                    ShippingCopy(transfer, information);
                    Yard yard;
                    // A yard missing from the table leaves the matching name empty.
                    if (yards.TryGetValue(transfer.YardId, out yard)) information.YardName = yard.YardName;
                    if (yards.TryGetValue(transfer.ToYardId, out yard)) information.ToYardName = yard.YardName;
                    information.PackListHeadId = transfer.TransferPackListHeadId;
                    // The pack list number is read with one query per transfer that has a pack
                    // list.
                    if (transfer.TransferPackListHeadId != null)
                        information.PackListNumber = context.TransferPackListHeads.Where(p => p.Id == transfer.TransferPackListHeadId).Select(p => (long?)p.PackListNumber).FirstOrDefault();
                    // Items shrink to inventory code, description and net weight for the list
                    // view.
                    information.Items = ShippingTransferItems(context, transfer.Id).Select(i => new TransferSentItemListInformation { InventoryName = i.InventoryCode, Description = i.Description, NetWeight = i.NetWeight }).ToList();
                    response.Transfers.Add(information);
                }
                return response;
            });
        }

        public GetTransferSentResponse GetTransferSent(GetTransferSentRequest request)
        {
            return Run(request, context =>
            {
                var transfer = context.TransferSentHeads.FirstOrDefault(t => t.Id == request.TransferId);
                if (transfer == null) return new GetTransferSentResponse { TransferLockEnum = ItemLockEnum.ItemDoesNotExist, FailureInformation = "Transfer not found" };
                var response = new GetTransferSentResponse { Transfer = ShippingTransferInfo(context, transfer), Success = true };
                // With FilterExistingReceivables set, items that already have a received row are
                // dropped.
                if (request.FilterExistingReceivables) response.Transfer.Items = response.Transfer.Items.Where(i => !i.HasAssociatedReceivedItem).ToList();
                var state = ShippingLockStateOf(transfer.LockedByUserId, transfer.LockedOn, transfer.LockedWorkstation, request, 4);
                // Any state other than locked is reported as not locked.
                response.TransferLockEnum = state == ItemLockEnum.ItemIsLocked ? ItemLockEnum.ItemIsLocked : ItemLockEnum.ItemIsNotLocked;
                if (state == ItemLockEnum.ItemIsLocked)
                {
                    response.TransferLockedBy = ShippingLockUserName(context, transfer.LockedByUserId);
                    response.TransferLockedOnWorkstation = transfer.LockedWorkstation;
                    response.FailureInformation = "Transfer " + transfer.TransferNumber + " is locked.";
                }
                // The pack list is added only when asked for and only when the transfer has one.
                if (request.IncludePackList && transfer.TransferPackListHeadId != null)
                {
                    var packList = context.TransferPackListHeads.FirstOrDefault(p => p.Id == transfer.TransferPackListHeadId);
                    if (packList != null) response.PackList = ShippingTransferPackListInfo(context, packList, new TransferPackListHeadInformation());
                }
                return response;
            });
        }

        public GetTransferPackingListResponse GetTransferPackingList(GetTransferPackingListRequest request)
        {
            return Run(request, context =>
            {
                var packList = context.TransferPackListHeads.FirstOrDefault(p => p.Id == request.Id);
                if (packList == null) return new GetTransferPackingListResponse { FailureInformation = "Transfer pack list not found" };
                // The helper fills the instance it is given, so passing the subclass here lets the
                // cast succeed and the extra InternalTransferNumber be set.
                var information = (TransferPackListHeadWithSentHeadInformation)ShippingTransferPackListInfo(context, packList, new TransferPackListHeadWithSentHeadInformation());
                information.InternalTransferNumber = context.TransferSentHeads.Where(t => t.Id == packList.TransferSentHeadId).Select(t => t.InternalTransferNumber).FirstOrDefault();
                return new GetTransferPackingListResponse { TransferPackList = information, Success = true };
            });
        }

        public GetPacksByInventoryItemResponse GetPacksByInventoryItem(GetPacksByInventoryItemRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetPacksByInventoryItemResponse { Success = true };
                var inventoryIds = request.InventoryItemIds ?? new List<Guid>();
                var itemIds = request.TransferPackListItemIds ?? new List<Guid>();
                // Existing packs are the packs on the named transfer pack list rows, in tag order.
                var existingIds = context.TransferPackListItems.Where(i => itemIds.Contains(i.Id)).Select(i => i.PackId).ToList();
                response.ExistingPacks.AddRange(ShippingPackInfos(context, context.Packs.Where(p => existingIds.Contains(p.Id)).OrderBy(p => p.TagNumber).ToList()));
                // ShippingMenuAvailablePacks supplies the packs available for the given materials,
                // also in tag order.
                response.AvailablePacks.AddRange(ShippingPackInfos(context, ShippingMenuAvailablePacks(context, inventoryIds).OrderBy(p => p.TagNumber).ToList()));
                return response;
            });
        }

        public VoidTransferSentResponse VoidTransferSent(VoidTransferSentRequest request)
        {
            return Run(request, context =>
            {
                var transfer = context.TransferSentHeads.FirstOrDefault(t => t.Id == request.TransferId);
                if (transfer == null) return new VoidTransferSentResponse { FailureInformation = "Transfer not found" };
                var receivedStatus = (int)TransferReceivedStatus.Received;
                // A transfer with a receipt in received status cannot be voided; a receipt in any
                // other status does not block it.
                if (context.TransferReceivedHeads.Any(r => r.TransferSentHeadId == transfer.Id && r.TransferReceivedStatus == receivedStatus))
                    return new VoidTransferSentResponse { FailureInformation = "Transfer " + transfer.TransferNumber + " has been received and cannot be voided" };
                transfer.TransferStatus = (int)TransferSentStatus.Void;
                transfer.VoidDate = DateTime.Now;
                transfer.VoidedByUserId = request.UserId;
                ShippingSaveVoidReason(context, request.VoidReason, transfer.Id, VoidType.TransferSentHead);
                // Every item of the transfer is voided along with the head.
                foreach (var item in context.TransferSentItems.Where(i => i.TransferSentHeadId == transfer.Id).ToList()) item.ItemStatus = (int)TransferItemStatus.Void;
                if (transfer.TransferPackListHeadId != null)
                {
                    var packList = context.TransferPackListHeads.FirstOrDefault(p => p.Id == transfer.TransferPackListHeadId);
                    // The transfer's pack list is voided. Its packs marked transferred go back to
                    // closed, while packs in other states keep theirs.
                    if (packList != null) packList.PackListStatus = (int)PackListStatus.Void;
                    var packIds = context.TransferPackListItems.Where(i => i.TransferPackListHeadId == transfer.TransferPackListHeadId).Select(i => i.PackId).ToList();
                    foreach (var pack in context.Packs.Where(p => packIds.Contains(p.Id)).ToList())
                        if (pack.PackStatus == (int)PackStatus.Transferred) pack.PackStatus = (int)PackStatus.Closed;
                }
                // The linked ticket is voided only when the request asks for it.
                if (request.VoidExistingTicket && transfer.TicketHeadId != null)
                {
                    var ticket = context.TicketHeads.FirstOrDefault(t => t.Id == transfer.TicketHeadId);
                    if (ticket != null)
                    {
                        ticket.TicketStatus = (int)TicketHeaderStatus.Void;
                        ticket.VoidedDate = DateTime.Now;
                        ticket.VoidedByUserId = request.UserId;
                    }
                }
                if (!request.BypassSave) context.SaveChanges();
                return new VoidTransferSentResponse { Success = true };
            });
        }

        public GetExistingTransferReceivablesResponse GetExistingTransferReceivables(GetExistingTransferReceivablesRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetExistingTransferReceivablesResponse { Success = true, TransferLockEnum = ItemLockEnum.ItemIsNotLocked };
                // Incoming transfers are listed by expected date.
                foreach (var transfer in TransferSentIncoming(context, request.YardId).OrderBy(t => t.ExpectedDate).ToList())
                {
                    response.Transfers.Add(ShippingTransferInfo(context, transfer));
                    // Only the first locked transfer fills the lock fields; once one is found the
                    // check stops, so later locked transfers are not named.
                    if (response.TransferLockEnum == ItemLockEnum.ItemIsNotLocked
                        && ShippingLockStateOf(transfer.LockedByUserId, transfer.LockedOn, transfer.LockedWorkstation, request, 4) == ItemLockEnum.ItemIsLocked)
                    {
                        response.TransferLockEnum = ItemLockEnum.ItemIsLocked;
                        response.TransferLockedBy = ShippingLockUserName(context, transfer.LockedByUserId);
                        response.TransferLockedOnWorkstation = transfer.LockedWorkstation;
                    }
                }
                return response;
            });
        }

        public CheckTransfersResponse CheckTransfers(CheckTransfersRequest request)
        {
            // True when at least one transfer waits to be received at the yard, by the same rule
            // the incoming lists use.
            return Run(request, context => new CheckTransfersResponse { TransfersExist = TransferSentIncoming(context, request.YardId).Any(), Success = true });
        }

        public SaveTransferSentHeadResponse SaveTransferSentHead(SaveTransferSentHeadRequest request)
        {
            return Run(request, context =>
            {
                if (request.Transfer == null) return new SaveTransferSentHeadResponse { FailureInformation = "No transfer to save" };
                // Saves the head alone; items and pack list are untouched.
                TransferSentSaveHead(context, request, request.Transfer, context.TransferSentHeads.FirstOrDefault(t => t.Id == request.Transfer.Id));
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTransferSentHeadResponse { Success = true };
            });
        }

        public GetContractFromShipmentResponse GetContractFromShipment(GetContractFromShipmentRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentId);
                if (shipment == null) return new GetContractFromShipmentResponse { FailureInformation = "Shipment not found" };
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == shipment.ContractHeadId);
                if (contract == null) return new GetContractFromShipmentResponse { FailureInformation = "Contract not found" };
                // Contract items are filtered by the request's yard, and an empty yard keeps them
                // all.
                var information = ShippingShipmentContract(context, contract, request.YardId);
                if (shipment.ContainerId != null)
                    information.ContainerWeight = context.Containers.Where(c => c.Id == shipment.ContainerId).Select(c => (decimal?)c.NetWeight).FirstOrDefault() ?? 0;
                return new GetContractFromShipmentResponse { ShipmentContractData = information, Success = true };
            });
        }

        public GetContractForShipmentInfoResponse GetContractForShipmentInfo(GetContractForShipmentInfoRequest request)
        {
            return Run(request, context =>
            {
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == request.ContractId);
                if (contract == null) return new GetContractForShipmentInfoResponse { FailureInformation = "Contract not found" };
                return new GetContractForShipmentInfoResponse { ShipmentContractData = ShippingShipmentContract(context, contract, request.YardId), Success = true };
            });
        }

        public GetShipmentsByBookingResponse GetShipmentsByBooking(GetShipmentsByBookingRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetShipmentsByBookingResponse { Success = true };
                // ShippingShipmentList orders the booking's shipments by number, newest first.
                response.Shipments.AddRange(ShippingShipmentList(context, context.ShipmentHeads.Where(s => s.BookingId == request.BookingId)));
                return response;
            });
        }

        public SetPackListStatusResponse SetPackListStatus(SetPackListStatusRequest request)
        {
            // The request names no pack list and no status: there is nothing to set.
            return Run(request, context => new SetPackListStatusResponse { Success = true });
        }

        public GetShipmentsByContainerResponse GetShipmentsByContainer(GetShipmentsByContainerRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetShipmentsByContainerResponse { Success = true };
                // ShippingShipmentList orders the container's shipments by number, newest first.
                response.Shipments.AddRange(ShippingShipmentList(context, context.ShipmentHeads.Where(s => s.ContainerId == request.ContainerId)));
                return response;
            });
        }

        public UpdateShipmentContainerResponse UpdateShipmentContainer(UpdateShipmentContainerRequest request)
        {
            return Run(request, context =>
            {
                var container = context.Containers.FirstOrDefault(c => c.Id == request.ContainerId);
                if (container == null) return new UpdateShipmentContainerResponse { FailureInformation = "Container not found" };
                // With ClearExistingShipments set, every other shipment on this container is taken
                // off it first, so the container ends up on at most the named shipment.
                if (request.ClearExistingShipments)
                    foreach (var other in context.ShipmentHeads.Where(s => s.ContainerId == container.Id && s.Id != request.ShipmentId).ToList())
                    {
                        other.ContainerId = null;
                        other.ContainerNumber = null;
                    }
                // Without a shipment Id the call only clears other shipments and writes the
                // weight.
                if (request.ShipmentId != null)
                {
                    var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentId);
                    if (shipment == null) return new UpdateShipmentContainerResponse { FailureInformation = "Shipment not found" };
                    shipment.ContainerId = container.Id;
                    // The shipment shows the user-assigned number when there is one, else the
                    // container's own number as text.
                    shipment.ContainerNumber = string.IsNullOrEmpty(container.UserAssignedNumber) ? container.ContainerNumber.ToString() : container.UserAssignedNumber;
                    container.ContainerStatus = (int)ContainerStatus.OnShipment;
                }
                // The weight is written in every case, even when no shipment is named.
                container.NetWeight = request.ContainerWeight;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateShipmentContainerResponse { Success = true };
            });
        }

        public UpdateShipmentPictureReviewResponse UpdateShipmentPictureReview(UpdateShipmentPictureReviewRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentId);
                if (shipment == null) return new UpdateShipmentPictureReviewResponse { FailureInformation = "Shipment not found" };
                // Only the pictures-sent flag changes.
                shipment.JpeggerPicturesSent = request.JpeggerPicturesSent;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateShipmentPictureReviewResponse { Success = true };
            });
        }

        public UpdateShipmentFetchStatusResponse UpdateShipmentFetchStatus(UpdateShipmentFetchStatusRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentId);
                if (shipment == null) return new UpdateShipmentFetchStatusResponse { FailureInformation = "Shipment not found" };
                // Only the fetch-sent flag changes.
                shipment.JpeggerFetchSent = request.JpeggerFetchSent;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateShipmentFetchStatusResponse { Success = true };
            });
        }

        public CreateInvoiceFromShipmentsResponse CreateInvoiceFromShipments(CreateInvoiceFromShipmentsRequest request)
        {
            return Run(request, context =>
            {
                var ids = request.ShipmentIdList ?? new List<Guid>();
                // Unknown Ids are skipped, and the shipments that are found are handled in
                // shipment-number order.
                var shipments = context.ShipmentHeads.Where(s => ids.Contains(s.Id)).OrderBy(s => s.ShipmentNumber).ToList();
                if (shipments.Count == 0) return new CreateInvoiceFromShipmentsResponse { FailureInformation = "No shipments to invoice" };
                // Any void shipment in the batch blocks the whole invoice.
                if (shipments.Any(s => s.ShipmentStatus == (int)ShipmentStatus.Void)) return new CreateInvoiceFromShipmentsResponse { FailureInformation = "A void shipment cannot be invoiced" };
                // An already invoiced shipment blocks the batch and is named in the message.
                var invoiced = shipments.FirstOrDefault(s => s.InvoiceHeadId != null);
                if (invoiced != null) return new CreateInvoiceFromShipmentsResponse { FailureInformation = "Shipment " + invoiced.ShipmentNumber + " has been invoiced already" };
                // A batch may span several contracts, but they must all bill the same customer.
                var contractIds = shipments.Select(s => s.ContractHeadId).Distinct().ToList();
                var contracts = context.ContractHeads.Where(c => contractIds.Contains(c.Id)).ToList();
                if (contracts.Select(c => c.BillToId).Distinct().Count() > 1) return new CreateInvoiceFromShipmentsResponse { FailureInformation = "The shipments are billed to more than one customer" };
                // The first contract loaded supplies the customer, the default yard and currency,
                // the payment terms and the origination number.
                var contract = contracts.First();
                // A yard or currency sent with the request wins over the contract's.
                var yardId = request.YardId != Guid.Empty ? request.YardId : contract.YardId;
                // The invoice starts open, dated today when no date comes, with a currency factor
                // of 1.
                var invoice = new InvoiceHead
                {
                    Id = Guid.NewGuid(),
                    CustomerId = contract.BillToId,
                    YardId = yardId,
                    CurrencyId = request.CurrencyId != Guid.Empty ? request.CurrencyId : contract.CurrencyId,
                    InvoiceStatus = (int)InvoiceStatus.Open,
                    InvoiceDate = request.InvoiceDate == DateTime.MinValue ? DateTime.Today : request.InvoiceDate,
                    DateCreated = DateTime.Now,
                    OriginationDocumentNumber = contract.ContractNumber,
                    CurrencyFactor = 1
                };
                var term = context.PaymentTerms.FirstOrDefault(p => p.Id == contract.PaymentTermsId);
                // The due date is the invoice date plus the term's value in days, so 30 gives a
                // date 30 days later. A contract without terms is due on the invoice date.
                invoice.DueDate = invoice.InvoiceDate.AddDays(term == null ? 0 : term.Value);
                // InvoiceCalculate works out the amounts from the shipments, on mill weights or on
                // shipped weights as the request asks.
                InvoiceCalculate(context, invoice, shipments, request.InvoiceOnMillWeights);
                var taxes = request.TaxInformationList ?? new List<InvoiceTaxInformation>();
                // A preview stops before anything is numbered, added or linked. The invoice is
                // never added to the context, and the save at the end is not reached.
                if (request.IsPreview)
                {
                    decimal taxTotal = 0;
                    // Each tax is rounded to cents on its own: 1000.00 at 7.25 and 1.5 percent
                    // gives 72.50 + 15.00 = 87.50, for an amount due of 1087.50.
                    foreach (var tax in taxes) taxTotal += Math.Round(invoice.MerchandiseAmount * tax.TaxPercent / 100m, 2);
                    invoice.AmountDue = invoice.MerchandiseAmount + taxTotal;
                    // The preview shows the number from the request, which is 0 when none was
                    // given.
                    invoice.InvoiceNumber = request.InvoiceNumber;
                    var preview = new CreateInvoiceFromShipmentsResponse { Success = true };
                    preview.PreviewInvoice = InvoicePrintRows(context, invoice, shipments, request.InvoiceOnMillWeights, taxTotal);
                    return preview;
                }
                // A requested number wins; otherwise the next number comes from the yard's invoice
                // counter, above the highest invoice number anywhere.
                invoice.InvoiceNumber = request.InvoiceNumber != 0 ? request.InvoiceNumber
                    : ShippingNextNumber(context, yardId, NextNumberType.Invoice, context.InvoiceHeads.Select(i => (long?)i.InvoiceNumber).Max() ?? 0);
                var yard = context.Yards.FirstOrDefault(y => y.Id == yardId);
                // The internal number is the yard's trimmed prefix followed by the invoice number,
                // as for shipments.
                invoice.InternalInvoiceNumber = (yard == null || yard.CustomerNumberPrefix == null ? string.Empty : yard.CustomerNumberPrefix.Trim()) + invoice.InvoiceNumber;
                context.InvoiceHeads.Add(invoice);
                // Taxes are written after the invoice is added, so they can point at it.
                InvoiceReplaceTaxes(context, invoice, taxes);
                foreach (var shipment in shipments)
                {
                    // Every shipment in the batch is linked and becomes billed.
                    shipment.InvoiceHeadId = invoice.Id;
                    shipment.ShipmentStatus = (int)ShipmentStatus.Billed;
                }
                foreach (var c in contracts)
                {
                    c.InvoiceHeadId = invoice.Id;
                    // A contract turns billed only when it is finished and has no other
                    // uninvoiced, non-void shipment. The batch's own shipments are excluded by Id
                    // because their new links are not saved yet.
                    var open = context.ShipmentHeads.Any(s => s.ContractHeadId == c.Id && s.InvoiceHeadId == null && s.ShipmentStatus != (int)ShipmentStatus.Void && !ids.Contains(s.Id));
                    if (!open && c.IsFinished) c.ContractStatus = (int)ContractStatus.Billed;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new CreateInvoiceFromShipmentsResponse { InvoiceId = invoice.Id, Success = true };
            });
        }

        public CheckPackListInvoiceStatusResponse CheckPackListInvoiceStatus(CheckPackListInvoiceStatusRequest request)
        {
            return Run(request, context =>
            {
                var voided = (int)ShipmentStatus.Void;
                // The pack list counts as invoiced when any non-void shipment carrying it has an
                // invoice.
                var invoiced = context.ShipmentHeads.Any(s => s.PackListHeadId == request.PackListId && s.ShipmentStatus != voided && s.InvoiceHeadId != null);
                return new CheckPackListInvoiceStatusResponse { IsInvoiced = invoiced, Success = true };
            });
        }

        public SetContractAutoSendEmailResponse SetContractAutoSendEmail(SetContractAutoSendEmailRequest request)
        {
            return Run(request, context =>
            {
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == request.ContractId);
                if (contract == null) return new SetContractAutoSendEmailResponse { FailureInformation = "Contract not found" };
                // Only the email-at-close flag changes.
                contract.EmailAtClose = request.AutoSendEmail;
                if (!request.BypassSave) context.SaveChanges();
                return new SetContractAutoSendEmailResponse { Success = true };
            });
        }

        public UpdateTransferPackListByItemResponse UpdateTransferPackListByItem(UpdateTransferPackListByItemRequest request)
        {
            return Run(request, context =>
            {
                var itemIds = request.TransferSentItemIds ?? new List<Guid>();
                // Keeps only the rows whose sent item is in the list, so a null or empty list
                // empties the transfer pack list.
                foreach (var item in context.TransferPackListItems.Where(i => i.TransferPackListHeadId == request.TransferPackListHeadId && !itemIds.Contains(i.TransferSentItemId)).ToList())
                    context.TransferPackListItems.Remove(item);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateTransferPackListByItemResponse { Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.RemoveTransferPackListItemsByTransferSentItemIdResponse RemoveTransferPackListItemsByTransferSentItemId(FenlaRa.Service.Contracts.BackOffice.Information.RemoveTransferPackListItemsByTransferSentItemIdRequest request)
        {
            return Run(request, context =>
            {
                // Deletes every transfer pack list row for the sent item, on any transfer pack
                // list.
                foreach (var item in context.TransferPackListItems.Where(i => i.TransferSentItemId == request.TransferSentItemId).ToList()) context.TransferPackListItems.Remove(item);
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.Information.RemoveTransferPackListItemsByTransferSentItemIdResponse { Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.GetTransferSentItemsResponse GetTransferSentItems(FenlaRa.Service.Contracts.BackOffice.Information.GetTransferSentItemsRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.Information.GetTransferSentItemsResponse { Success = true };
                // ShippingTransferItems returns the items in creation order, each flagged when a
                // received row exists for it.
                response.Items.AddRange(ShippingTransferItems(context, request.TransferId));
                return response;
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.RejectTransferSentItemResponse RejectTransferSentItem(FenlaRa.Service.Contracts.BackOffice.Information.RejectTransferSentItemRequest request)
        {
            return Run(request, context =>
            {
                var sentItem = context.TransferSentItems.FirstOrDefault(i => i.Id == request.TransferSentItemId);
                if (sentItem == null) return new FenlaRa.Service.Contracts.BackOffice.Information.RejectTransferSentItemResponse { FailureInformation = "Transfer item not found" };
                // The sent head is read to find or create the receipt the rejection belongs to.
                var sent = context.TransferSentHeads.First(t => t.Id == sentItem.TransferSentHeadId);
                var received = context.TransferReceivedHeads.FirstOrDefault(r => r.TransferSentHeadId == sent.Id);
                // When nothing has been received yet, a receipt head is created first, from the
                // request's head or an empty one, with no items and the asking user as acceptor
                // when none is set.
                if (received == null)
                {
                    var head = request.TransferReceivedHead ?? new TransferReceivedHeadInformation();
                    head.TransferSentHeadId = sent.Id;
                    head.Items = new List<TransferReceivedItemInformation>();
                    if (head.AcceptedByUserId == Guid.Empty) head.AcceptedByUserId = request.UserId;
                    received = TransferReceivedSave(context, request, head);
                }
                // For a pack item there is one rejection per pack on the transfer pack list rows
                // for this sent item; otherwise there is a single rejection with no pack.
                var packIds = request.IsPack ? context.TransferPackListItems.Where(i => i.TransferSentItemId == sentItem.Id).Select(i => (Guid?)i.PackId).ToList() : new List<Guid?> { null };
                foreach (var packId in packIds)
                {
                    // A pack already recorded for this sent item is skipped, so repeating the call
                    // adds nothing.
                    if (context.TransferReceivedItems.Any(r => r.TransferSentItemId == sentItem.Id && r.PackId == packId)) continue;
                    // The rejection is a received row with void status that carries the sent
                    // item's material, units and description.
                    context.TransferReceivedItems.Add(new TransferReceivedItem
                    {
                        Id = Guid.NewGuid(), TransferReceivedHeadId = received.Id, TransferSentItemId = sentItem.Id, InventoryId = sentItem.InventoryId, UnitOfMeasureId = sentItem.UnitOfMeasureId,
                        UnitOfMeasure = sentItem.UnitOfMeasure, ScaleUnitOfMeasure = sentItem.ScaleUnitOfMeasure, ScaleUnitOfMeasureId = sentItem.ScaleUnitOfMeasureId, PackId = packId,
                        DateCreated = DateTime.Now, Description = sentItem.Description, ItemStatus = (int)TransferItemStatus.Void
                    });
                    if (packId != null)
                    {
                        var pack = context.Packs.FirstOrDefault(p => p.Id == packId);
                        // A rejected pack marked transferred goes back to closed.
                        if (pack != null && pack.PackStatus == (int)PackStatus.Transferred) pack.PackStatus = (int)PackStatus.Closed;
                    }
                }
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.Information.RejectTransferSentItemResponse { Success = true };
            });
        }

        public ChangeShipmentContractResponse ChangeShipmentContract(ChangeShipmentContractRequest request)
        {
            return Run(request, context =>
            {
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == request.ContractHeadId);
                if (contract == null) return new ChangeShipmentContractResponse { FailureInformation = "Contract not found" };
                // Shipments move one at a time. The first missing, invoiced or unmatched shipment
                // returns before SaveChanges, while shipments handled earlier in the loop still
                // hold their staged changes in the context.
                foreach (var id in request.ShipmentHeadIdList ?? new List<Guid>())
                {
                    var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == id);
                    if (shipment == null) return new ChangeShipmentContractResponse { FailureInformation = "Shipment not found" };
                    if (shipment.InvoiceHeadId != null) return new ChangeShipmentContractResponse { FailureInformation = "Shipment " + shipment.ShipmentNumber + " has been invoiced" };
                    var failure = ShippingMoveShipment(context, shipment, contract);
                    if (failure != null) return new ChangeShipmentContractResponse { FailureInformation = failure };
                }
                if (!request.BypassSave) context.SaveChanges();
                return new ChangeShipmentContractResponse { Success = true };
            });
        }

        public ChangeShipmentItemsContractItemsResponse ChangeShipmentItemsContractItems(ChangeShipmentItemsContractItemsRequest request)
        {
            return Run(request, context =>
            {
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == request.ContractHeadId);
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentHeadId);
                if (contract == null || shipment == null) return new ChangeShipmentItemsContractItemsResponse { FailureInformation = "Shipment or contract not found" };
                // Only the items move; the head's contract and customers stay.
                var failure = ShippingMoveItems(context, shipment, contract);
                if (failure != null) return new ChangeShipmentItemsContractItemsResponse { FailureInformation = failure };
                if (!request.BypassSave) context.SaveChanges();
                return new ChangeShipmentItemsContractItemsResponse { Success = true };
            });
        }

        public GetCommodityForLooseShipmentResponse GetCommodityForLooseShipment(GetCommodityForLooseShipmentRequest request)
        {
            return Run(request, context =>
            {
                // Across all the shipment's materials, the commodity linked with the highest
                // percentage wins.
                var commodity = (from si in context.ShipmentItems
                                 join ci in context.ContractItems on si.ContractItemId equals ci.Id
                                 join x in context.InventoryCommodityXLinks on ci.InventoryId equals x.InventoryId
                                 join c in context.Commodities on x.CommodityId equals c.Id
                                 where si.ShipmentHeadId == request.ShipmentId
                                 orderby x.CommodityPercentage descending
                                 select c).FirstOrDefault();
                if (commodity == null) return new GetCommodityForLooseShipmentResponse { FailureInformation = "No commodity is linked to the shipment's material" };
                return new GetCommodityForLooseShipmentResponse { CommodityId = commodity.Id, Commodity = commodity.PrintDescription, Success = true };
            });
        }

        public SaveContractItemResponse SaveContractItem(SaveContractItemRequest request)
        {
            return Run(request, context =>
            {
                var information = request.ContractItem;
                var contract = information == null ? null : context.ContractHeads.FirstOrDefault(c => c.Id == information.ContractHeadId);
                if (contract == null) return new SaveContractItemResponse { FailureInformation = "Contract not found" };
                // An item without a yard takes its contract's yard.
                if (information.YardId == Guid.Empty) information.YardId = contract.YardId;
                ContractSaveItem(context, information);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveContractItemResponse { Success = true };
            });
        }

        public GetContractItemShippedAmountsResponse GetContractItemShippedAmounts(GetContractItemShippedAmountsRequest request)
        {
            return Run(request, context =>
            {
                var voided = (int)ShipmentStatus.Void;
                var voidedItem = (int)ShipmentItemStatus.Void;
                // Only non-void items on non-void shipments count.
                var shipped = (from si in context.ShipmentItems
                               join s in context.ShipmentHeads on si.ShipmentHeadId equals s.Id
                               where si.ContractItemId == request.ContractItemId && s.ShipmentStatus != voided && si.ShipmentItemStatus != voidedItem
                               select new { si.TotalNetWeight, s.PackListHeadId }).ToList();
                var packListIds = shipped.Where(s => s.PackListHeadId != null).Select(s => s.PackListHeadId.Value).ToList();
                // The quantity is the units of this contract item on those shipments' pack lists.
                // Shipments of 20000 and 18500 net, with one pack list holding 12 units, give
                // 38500 and 12.
                var quantity = context.PackListItems.Where(i => i.ContractItemId == request.ContractItemId && packListIds.Contains(i.PackListHeadId)).Select(i => (int?)i.Units).Sum() ?? 0;
                return new GetContractItemShippedAmountsResponse { ContractItemId = request.ContractItemId, ShippedWeight = shipped.Sum(s => s.TotalNetWeight), ShippedQuantity = quantity, Success = true };
            });
        }

        public GetTicketsAssignableToShipmentResponse GetTicketsAssignableToShipment(GetTicketsAssignableToShipmentRequest request)
        {
            return Run(request, context =>
            {
                var voided = (int)TicketHeaderStatus.Void;
                // A ticket linked to any shipment is left out, so each ticket is offered until it
                // is linked once. The newest ticket number comes first.
                var linked = context.ShipmentHeadTicketHeadXLinks.Select(x => x.TicketHeadId);
                var tickets = context.TicketHeads.Where(t => t.CustomerId == request.CustomerId && t.TicketStatus != voided && !linked.Contains(t.Id)).OrderByDescending(t => t.TicketNumber).ToList();
                return new GetTicketsAssignableToShipmentResponse { TicketHeadCollection = ShippingTicketInfos(context, tickets), Success = true };
            });
        }

        public AddShipmentHeadTicketHeadXLinkResponse AddShipmentHeadTicketHeadXLink(AddShipmentHeadTicketHeadXLinkRequest request)
        {
            return Run(request, context =>
            {
                if (!context.ShipmentHeads.Any(s => s.Id == request.ShipmentHeadId) || !context.TicketHeads.Any(t => t.Id == request.TicketHeadId))
                    return new AddShipmentHeadTicketHeadXLinkResponse { FailureInformation = "Shipment or ticket not found" };
                // A ticket may be linked to one shipment only.
                if (context.ShipmentHeadTicketHeadXLinks.Any(x => x.TicketHeadId == request.TicketHeadId && x.ShipmentHeadId != request.ShipmentHeadId))
                    return new AddShipmentHeadTicketHeadXLinkResponse { FailureInformation = "The ticket is associated with another shipment" };
                // Adding an existing link again is not an error and adds no second row.
                if (!context.ShipmentHeadTicketHeadXLinks.Any(x => x.TicketHeadId == request.TicketHeadId && x.ShipmentHeadId == request.ShipmentHeadId))
                    context.ShipmentHeadTicketHeadXLinks.Add(new ShipmentHeadTicketHeadXLink { Id = Guid.NewGuid(), ShipmentHeadId = request.ShipmentHeadId, TicketHeadId = request.TicketHeadId });
                if (!request.BypassSave) context.SaveChanges();
                return new AddShipmentHeadTicketHeadXLinkResponse { Success = true };
            });
        }

        public DeleteShipmentHeadTicketHeadXLinkResponse DeleteShipmentHeadTicketHeadXLink(DeleteShipmentHeadTicketHeadXLinkRequest request)
        {
            return Run(request, context =>
            {
                // Deleting a link that does not exist is not an error.
                foreach (var link in context.ShipmentHeadTicketHeadXLinks.Where(x => x.ShipmentHeadId == request.ShipmentHeadId && x.TicketHeadId == request.TicketHeadId).ToList())
                    context.ShipmentHeadTicketHeadXLinks.Remove(link);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteShipmentHeadTicketHeadXLinkResponse { Success = true };
            });
        }

        public GetTicketsAssociatedWithShipmentResponse GetTicketsAssociatedWithShipment(GetTicketsAssociatedWithShipmentRequest request)
        {
            return Run(request, context =>
            {
                var ids = context.ShipmentHeadTicketHeadXLinks.Where(x => x.ShipmentHeadId == request.ShipmentHeadId).Select(x => x.TicketHeadId);
                // Tickets come back in ticket-number order with their customers, users and items.
                var tickets = context.TicketHeads.Where(t => ids.Contains(t.Id)).OrderBy(t => t.TicketNumber).ToList();
                return new GetTicketsAssociatedWithShipmentResponse { TicketHeadCollection = ShippingTicketInfos(context, tickets), Success = true };
            });
        }

        public UpdateShipmentHeadFreightCostResponse UpdateShipmentHeadFreightCost(UpdateShipmentHeadFreightCostRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentHeadId);
                if (shipment == null) return new UpdateShipmentHeadFreightCostResponse { FailureInformation = "Shipment not found" };
                // Only the freight cost changes.
                shipment.FreightCost = request.FreightCost;
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateShipmentHeadFreightCostResponse { Success = true };
            });
        }

        public GetContractItemResponse GetContractItem(GetContractItemRequest request)
        {
            return Run(request, context =>
            {
                var item = context.ContractItems.FirstOrDefault(i => i.Id == request.ContractItemId);
                if (item == null) return new GetContractItemResponse { FailureInformation = "Contract item not found" };
                // The single item goes through ShippingMenuItemList, so it carries the same
                // ordered and shipped weights as in the shipping menu.
                return new GetContractItemResponse { ContractItem = ShippingMenuItemList(context, new List<ContractItem> { item }).First(), Success = true };
            });
        }

        public CheckPackListOnShipmentResponse CheckPackListOnShipment(CheckPackListOnShipmentRequest request)
        {
            return Run(request, context =>
            {
                var voided = (int)ShipmentStatus.Void;
                // The number of the first non-void shipment holding the pack list, or null when
                // none does.
                var number = context.ShipmentHeads.Where(s => s.PackListHeadId == request.PackListId && s.ShipmentStatus != voided).Select(s => (long?)s.ShipmentNumber).FirstOrDefault();
                return new CheckPackListOnShipmentResponse { ShipmentNumber = number, Success = true };
            });
        }

        public GetMobileContractsResponse GetMobileContracts(GetMobileContractsRequest request)
        {
            return Run(request, context =>
            {
                // An empty yard means all yards; voided contracts are always excluded.
                var yards = request.YardId == Guid.Empty ? null : new List<Guid> { request.YardId };
                var response = new GetMobileContractsResponse { Success = true };
                response.Contracts.AddRange(ShippingContractList(context, ContractSearchQuery(context, ContractQuery(context, yards, request.IncludeFinished, false), request.SearchText)));
                return response;
            });
        }

        public SaveMobilePackListResponse SaveMobilePackList(SaveMobilePackListRequest request)
        {
            return Run(request, context =>
            {
                string failure;
                var packList = PackListSave(context, request, request.PackList, out failure);
                if (failure != null) return new SaveMobilePackListResponse { FailureInformation = failure };
                // The save comes before the contract is read back, so the items returned come from
                // the database after the save.
                if (!request.BypassSave) context.SaveChanges();
                var response = new SaveMobilePackListResponse { Success = true };
                var contract = context.ContractHeads.First(c => c.Id == packList.ContractHeadId);
                // The contract's non-void items are returned for the mobile caller to choose from.
                response.AvailableItems = ShippingContractInfo(context, contract, false).ContractItems.Where(i => i.ContractItemStatus != (int)ContractItemStatus.Void).ToList();
                return response;
            });
        }

        public SaveMobilePacksByTagResponse SaveMobilePacksByTag(SaveMobilePacksByTagRequest request)
        {
            return Run(request, context =>
            {
                var response = new SaveMobilePacksByTagResponse { Success = true };
                foreach (var scanned in request.ScannedPacks ?? new List<FenlaRa.Service.Contracts.BackOffice.Information.Mobile.MobilePacksByTagInformation>())
                {
                    var tag = scanned.PackNumber;
                    var internalNumber = scanned.InternalPackNumber ?? string.Empty;
                    // A pack is matched within the request's yard by tag number when one is given,
                    // or by internal number when one is given. With neither, nothing matches.
                    var pack = context.Packs.FirstOrDefault(p => p.YardId == request.YardId && ((tag != 0 && p.TagNumber == tag) || (internalNumber != string.Empty && p.InternalPackNumber == internalNumber)));
                    var answer = new FenlaRa.Service.Contracts.BackOffice.Information.Mobile.MobilePacksByTagInformation { PackNumber = scanned.PackNumber, InternalPackNumber = scanned.InternalPackNumber };
                    // The response codes are 1 for not found, 2 for void, 3 for already shipped or
                    // transferred, and 0 for accepted.
                    if (pack == null) answer.Response = new KeyValuePair<int, string>(1, "Pack not found");
                    else if (pack.PackStatus == (int)PackStatus.Void) answer.Response = new KeyValuePair<int, string>(2, "Pack " + pack.TagNumber + " is void");
                    else if (pack.PackStatus == (int)PackStatus.Shipped || pack.PackStatus == (int)PackStatus.Transferred) answer.Response = new KeyValuePair<int, string>(3, "Pack " + pack.TagNumber + " is " + (PackStatus)pack.PackStatus);
                    else
                    {
                        answer.Response = new KeyValuePair<int, string>(0, "Pack " + pack.TagNumber + " scanned");
                        answer.ResponseAnswer = true;
                        answer.PackNumber = pack.TagNumber;
                        answer.InternalPackNumber = pack.InternalPackNumber;
                        // An accepted scan logs a ScannedPack row holding only the yard and the
                        // user.
                        context.ScannedPacks.Add(new ScannedPack { Id = Guid.NewGuid(), YardId = request.YardId, UserId = request.UserId });
                    }
                    // Every scanned entry gets an answer, accepted or not, in request order.
                    response.PackResponses.Add(answer);
                }
                if (!request.BypassSave) context.SaveChanges();
                return response;
            });
        }

        public GetHeldShipmentCountResponse GetHeldShipmentCount(GetHeldShipmentCountRequest request)
        {
            return Run(request, context =>
            {
                var held = (int)ShipmentStatus.Held;
                // An empty yard counts held shipments in every yard.
                return new GetHeldShipmentCountResponse { HeldShipmentCount = context.ShipmentHeads.Count(s => s.ShipmentStatus == held && (request.YardId == Guid.Empty || s.YardId == request.YardId)), Success = true };
            });
        }

        public GetInventoryForShippingMenuResponse GetInventoryForShippingMenu(GetInventoryForShippingMenuRequest request)
        {
            return Run(request, context =>
            {
                var inventory = context.Inventories.FirstOrDefault(i => i.Id == request.Id);
                if (inventory == null) return new GetInventoryForShippingMenuResponse { FailureInformation = "Inventory not found" };
                // Only the status, net weight and cost of the material's packs are loaded.
                var packs = context.Packs.Where(p => p.InventoryId == inventory.Id).Select(p => new { p.PackStatus, p.NetWeight, p.Cost }).ToList();
                // Closed packs count as on hand.
                var onHand = packs.Where(p => p.PackStatus == (int)PackStatus.Closed).ToList();
                var voidedItem = (int)ContractItemStatus.Void;
                var closedContract = (int)ContractStatus.Closed;
                var voidedContract = (int)ContractStatus.Void;
                // Contract items still to ship are non-void items on contracts that are not
                // finished, closed or void.
                var ordered = (from ci in context.ContractItems
                               join c in context.ContractHeads on ci.ContractHeadId equals c.Id
                               where ci.InventoryId == inventory.Id && ci.ContractItemStatus != voidedItem && !c.IsFinished && c.ContractStatus != closedContract && c.ContractStatus != voidedContract
                               select ci.Id).ToList();
                // Committed weight is what is left to ship per item and never goes below zero:
                // ordered 40000 with 45000 shipped adds 0, while ordered 40000 with 15000 shipped
                // adds 25000.
                var committed = ShippingMenuItemList(context, context.ContractItems.Where(ci => ordered.Contains(ci.Id)).ToList()).Sum(i => Math.Max(i.OrderWeight - i.ShippedWeight, 0));
                // The cutoff is midnight after the current date (today when none is given), so
                // adjustments made at any time on that day count.
                var end = (request.CurrentDate == DateTime.MinValue ? DateTime.Today : request.CurrentDate.Date).AddDays(1);
                var voidedAdjustment = (int)AdjustmentStatus.Void;
                // The latest valid adjustment up to the cutoff wins, ordered by adjustment date,
                // then entry date, then transaction number.
                var latest = context.InventoryAdjustments.Where(a => a.InventoryId == inventory.Id && a.VoidDate == null && a.AdjustmentStatus != voidedAdjustment && a.DateOfAdjustment < end)
                    .OrderByDescending(a => a.DateOfAdjustment).ThenByDescending(a => a.EntryDate).ThenByDescending(a => a.TransactionNumber).FirstOrDefault();
                // Without an adjustment, loose stock is 0 and the pack, net and cost totals come
                // from the closed packs.
                var information = new InventoryShippingMenuInformation
                {
                    InventoryId = inventory.Id,
                    Code = inventory.Code,
                    PrintDescription = inventory.PrintDescription,
                    AverageCost = inventory.AverageCost,
                    UnitOfMeasure = string.IsNullOrEmpty(request.DisplayUom) ? inventory.DefaultUom : request.DisplayUom,
                    CurrentCumulativeLoose = latest == null ? 0 : latest.CumulativeLoose,
                    CurrentCumulativePack = latest == null ? onHand.Sum(p => p.NetWeight) : latest.CumulativePack,
                    CurrentCumulativeNet = latest == null ? onHand.Sum(p => p.NetWeight) : latest.CumulativeNet,
                    CurrentCumulativeCost = latest == null ? onHand.Sum(p => p.Cost) : latest.CumulativeCost,
                    CurrentCommittedToContract = committed,
                    HeldPackCount = packs.Count(p => p.PackStatus == (int)PackStatus.Held),
                    ManifestPackCount = packs.Count(p => p.PackStatus == (int)PackStatus.Manifest),
                    ShippedPackCount = packs.Count(p => p.PackStatus == (int)PackStatus.Shipped),
                    TransferredPackCount = packs.Count(p => p.PackStatus == (int)PackStatus.Transferred),
                    ClosedPackCount = onHand.Count
                };
                return new GetInventoryForShippingMenuResponse { InventoryItem = information, Success = true };
            });
        }

        public AddPackToContractItemResponse AddPackToContractItem(AddPackToContractItemRequest request)
        {
            return Run(request, context =>
            {
                var item = context.ContractItems.FirstOrDefault(i => i.Id == request.ContractItemId);
                if (item == null) return new AddPackToContractItemResponse { FailureInformation = "Contract item not found" };
                // ShippingAddPack puts the pack on the pack list under the given item.
                var failure = ShippingAddPack(context, request.PackListId, request.PackId, item.Id);
                if (failure != null) return new AddPackToContractItemResponse { FailureInformation = failure };
                if (!request.BypassSave) context.SaveChanges();
                // The returned item carries its inventory code.
                return new AddPackToContractItemResponse { NewContractItem = ShippingContractItemInfo(item, context.Inventories.FirstOrDefault(i => i.Id == item.InventoryId)), Success = true };
            });
        }

        public AddPackToContractItemResponse AddPackAsAdditionalContractItem(AddPackToContractItemRequest request)
        {
            return Run(request, context =>
            {
                var packList = context.PackListHeads.FirstOrDefault(p => p.Id == request.PackListId);
                var pack = context.Packs.FirstOrDefault(p => p.Id == request.PackId);
                if (packList == null || pack == null) return new AddPackToContractItemResponse { FailureInformation = "Pack list or pack not found" };
                var contract = context.ContractHeads.First(c => c.Id == packList.ContractHeadId);
                // A new contract item is made only when the contract allows additional materials.
                if (!contract.AllowAddMaterials) return new AddPackToContractItemResponse { FailureInformation = "Contract " + contract.ContractNumber + " does not allow additional materials" };
                // The new item takes the pack's material and unit and goes after the contract's
                // other items.
                var item = ShippingNewContractItem(context, contract, pack);
                var failure = ShippingAddPack(context, packList.Id, pack.Id, item.Id);
                if (failure != null) return new AddPackToContractItemResponse { FailureInformation = failure };
                if (!request.BypassSave) context.SaveChanges();
                return new AddPackToContractItemResponse { NewContractItem = ShippingContractItemInfo(item, context.Inventories.FirstOrDefault(i => i.Id == item.InventoryId)), Success = true };
            });
        }

        public AddPackToPackingListResponse AddPackToPackingList(AddPackToPackingListRequest request)
        {
            return Run(request, context =>
            {
                var packList = context.PackListHeads.FirstOrDefault(p => p.Id == request.PackListId);
                var pack = context.Packs.FirstOrDefault(p => p.Id == request.PackId);
                if (packList == null || pack == null) return new AddPackToPackingListResponse { FailureInformation = "Pack list or pack not found" };
                var contract = context.ContractHeads.First(c => c.Id == packList.ContractHeadId);
                // The candidates are the contract's non-void items.
                var items = ShippingContractInfo(context, contract, false).ContractItems.Where(i => i.ContractItemStatus != (int)ContractItemStatus.Void).ToList();
                var matching = items.Where(i => i.InventoryId == pack.InventoryId).ToList();
                var response = new AddPackToPackingListResponse { Success = true };
                Guid contractItemId;
                // A single item for the pack's material is used directly.
                if (matching.Count == 1) contractItemId = matching[0].Id;
                else if (matching.Count > 1)
                {
                    // Several candidates give code 2 with the matching items for the caller to
                    // choose from, and nothing is added.
                    response.AvailableContractItems = matching;
                    response.Response = new KeyValuePair<int, string>(2, "Choose the contract item for pack " + pack.TagNumber);
                    return response;
                }
                else if (request.AddNewContractItem && contract.AllowAddMaterials) contractItemId = ShippingNewContractItem(context, contract, pack).Id;
                else
                {
                    response.AvailableContractItems = items;
                    response.Response = new KeyValuePair<int, string>(1, "Contract " + contract.ContractNumber + " has no item for the material of pack " + pack.TagNumber);
                    return response;
                }
                var failure = ShippingAddPack(context, packList.Id, pack.Id, contractItemId);
                if (failure != null)
                {
                    // A refusal from ShippingAddPack returns code 3 with its message.
                    response.Response = new KeyValuePair<int, string>(3, failure);
                    return response;
                }
                if (!request.BypassSave) context.SaveChanges();
                // Code 0 means the pack is on the list.
                response.Response = new KeyValuePair<int, string>(0, "Pack " + pack.TagNumber + " added to pack list " + packList.PackListNumber);
                return response;
            });
        }

        public VoidContractItemResponse VoidContractItem(VoidContractItemRequest request)
        {
            return Run(request, context =>
            {
                var item = context.ContractItems.FirstOrDefault(i => i.Id == request.ContractItemId);
                if (item == null) return new VoidContractItemResponse { FailureInformation = "Contract item not found" };
                var voided = (int)ShipmentStatus.Void;
                // An item on any non-void shipment cannot be voided.
                if (context.ShipmentItems.Any(si => si.ContractItemId == item.Id && context.ShipmentHeads.Any(s => s.Id == si.ShipmentHeadId && s.ShipmentStatus != voided)))
                    return new VoidContractItemResponse { FailureInformation = "The contract item has been shipped and cannot be voided" };
                // An item on any pack list row, whatever the list's status, cannot be voided.
                if (context.PackListItems.Any(i => i.ContractItemId == item.Id)) return new VoidContractItemResponse { FailureInformation = "The contract item is on a pack list and cannot be voided" };
                item.ContractItemStatus = (int)ContractItemStatus.Void;
                if (!request.BypassSave) context.SaveChanges();
                return new VoidContractItemResponse { Success = true };
            });
        }

        public RemovePackFromPackListResponse RemovePackFromPackList(RemovePackFromPackListRequest request)
        {
            return Run(request, context =>
            {
                var voided = (int)ShipmentStatus.Void;
                var shipped = (int)PackListStatus.Shipped;
                var packList = context.PackListHeads.FirstOrDefault(p => p.Id == request.PackListId);
                if (packList == null) return new RemovePackFromPackListResponse { FailureInformation = "Pack list not found" };
                // A shipped pack list, or one on an invoiced live shipment, cannot change; both
                // cases give the same message.
                if (packList.PackListStatus == shipped || context.ShipmentHeads.Any(s => s.PackListHeadId == packList.Id && s.ShipmentStatus != voided && s.InvoiceHeadId != null))
                    return new RemovePackFromPackListResponse { FailureInformation = "Pack list " + packList.PackListNumber + " has been shipped" };
                // Every row of that pack on this list is deleted.
                foreach (var item in context.PackListItems.Where(i => i.PackListHeadId == packList.Id && i.PackId == request.PackId).ToList()) context.PackListItems.Remove(item);
                var pack = context.Packs.FirstOrDefault(p => p.Id == request.PackId);
                // A pack on manifest goes back to closed, and any other status stays.
                if (pack != null && pack.PackStatus == (int)PackStatus.Manifest) pack.PackStatus = (int)PackStatus.Closed;
                if (!request.BypassSave) context.SaveChanges();
                return new RemovePackFromPackListResponse { Success = true };
            });
        }

        public AddEmtpyPackListToShipmentResponse AddEmptyPackListToShipment(AddEmtpyPackListToShipmentRequest request)
        {
            return Run(request, context =>
            {
                var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == request.ShipmentHeadId);
                if (shipment == null) return new AddEmtpyPackListToShipmentResponse { FailureInformation = "Shipment not found" };
                // A shipment holds one pack list at most.
                if (shipment.PackListHeadId != null) return new AddEmtpyPackListToShipmentResponse { FailureInformation = "Shipment " + shipment.ShipmentNumber + " has a pack list already" };
                // The contract and yard default to the shipment's own when the request leaves them
                // empty.
                var contractId = request.ContractHeadId != Guid.Empty ? request.ContractHeadId : shipment.ContractHeadId;
                var yardId = request.YardId != Guid.Empty ? request.YardId : shipment.YardId;
                // The new list starts on shipment with the shipment's seal number and takes the
                // yard's next packing-list number, above the highest shipment pack list number.
                var packList = new PackListHead
                {
                    Id = Guid.NewGuid(),
                    ContractHeadId = contractId,
                    CreatedByUserId = request.UserId,
                    DateCreated = DateTime.Now,
                    SealNumber = shipment.SealNumber,
                    PackListStatus = (int)PackListStatus.OnShipment,
                    PackListNumber = ShippingNextNumber(context, yardId, NextNumberType.PackingList, context.PackListHeads.Select(p => (long?)p.PackListNumber).Max() ?? 0)
                };
                context.PackListHeads.Add(packList);
                shipment.PackListHeadId = packList.Id;
                if (!request.BypassSave) context.SaveChanges();
                return new AddEmtpyPackListToShipmentResponse { Success = true };
            });
        }

        /// <summary>
        /// Selects transfers addressed to a yard that are closed, sent or shipped and have no
        /// receipt in received status. A receipt in another status leaves the transfer listed.
        /// </summary>
        private static IQueryable<TransferSentHead> TransferSentIncoming(FenlaRaEntities context, Guid yardId)
        {
            var closed = (int)TransferSentStatus.Closed;
            var sentStatus = (int)TransferSentStatus.Sent;
            var shipped = (int)TransferSentStatus.Shipped;
            var received = (int)TransferReceivedStatus.Received;
            return context.TransferSentHeads.Where(t => t.ToYardId == yardId && (t.TransferStatus == closed || t.TransferStatus == sentStatus || t.TransferStatus == shipped)
                                                        && !context.TransferReceivedHeads.Any(r => r.TransferSentHeadId == t.Id && r.TransferReceivedStatus == received));
        }

        /// <summary>
        /// Writes a sent transfer's head; a new one gets the next transfer number and the yard's internal number.
        /// </summary>
        private static TransferSentHead TransferSentSaveHead(FenlaRaEntities context, BaseRequest request, TransferSentHeadInformation information, TransferSentHead transfer)
        {
            // The void state is captured before the copy, so the void side effects run only on the
            // transition into void.
            var wasVoid = transfer != null && transfer.TransferStatus == (int)TransferSentStatus.Void;
            if (transfer == null)
            {
                transfer = new TransferSentHead { Id = information.Id, DateCreated = DateTime.Now, CreatedByUserId = request.UserId };
                context.TransferSentHeads.Add(transfer);
            }
            // Identity, numbers, lock fields and void stamps are excluded from the copy, so a
            // client cannot set them.
            ShippingCopy(information, transfer, "Id", "DateCreated", "CreatedByUserId", "TransferNumber", "InternalTransferNumber", "LockedByUserId", "LockedOn", "LockedWorkstation", "VoidDate", "VoidedByUserId");
            // A zero number means unnumbered: a given number is kept, else the yard's transfer
            // counter is used, and the internal number becomes the yard's trimmed prefix plus the
            // number. An existing transfer only takes a given internal number when it has none
            // yet.
            if (transfer.TransferNumber == 0)
            {
                transfer.TransferNumber = information.TransferNumber != 0 ? information.TransferNumber
                    : ShippingNextNumber(context, transfer.YardId, NextNumberType.Transfer, context.TransferSentHeads.Select(t => (long?)t.TransferNumber).Max() ?? 0);
                var yard = context.Yards.FirstOrDefault(y => y.Id == transfer.YardId);
                transfer.InternalTransferNumber = (yard == null || yard.CustomerNumberPrefix == null ? string.Empty : yard.CustomerNumberPrefix.Trim()) + transfer.TransferNumber;
            }
            else if (!string.IsNullOrEmpty(information.InternalTransferNumber) && string.IsNullOrEmpty(transfer.InternalTransferNumber))
                transfer.InternalTransferNumber = information.InternalTransferNumber;
            // The net is derived only when gross or tare is non-zero: 30000 gross and 11000 tare
            // give 19000.
            if (transfer.GrossWeight != 0 || transfer.TareWeight != 0) transfer.NetWeight = transfer.GrossWeight - transfer.TareWeight;
            var status = (TransferSentStatus)transfer.TransferStatus;
            // The ship date is stamped once, on the first save in the closed, sent or shipped
            // state.
            if ((status == TransferSentStatus.Closed || status == TransferSentStatus.Sent || status == TransferSentStatus.Shipped) && transfer.DateShipped == null) transfer.DateShipped = DateTime.Now;
            if (status == TransferSentStatus.Void && !wasVoid)
            {
                transfer.VoidDate = DateTime.Now;
                transfer.VoidedByUserId = request.UserId;
                ShippingSaveVoidReason(context, information.VoidReason, transfer.Id, VoidType.TransferSentHead);
            }
            // The numbers are written back into the information object, so the caller holding it
            // sees them.
            information.TransferNumber = transfer.TransferNumber;
            information.InternalTransferNumber = transfer.InternalTransferNumber;
            return transfer;
        }

        /// <summary>
        /// Finds a transfer item by Id or adds one (an empty Id gets a fresh Guid), copies all but
        /// Id and creation date, and derives the net only when gross or tare is non-zero: 8000
        /// gross and 1500 tare give 6500.
        /// </summary>
        private static TransferSentItem TransferSentSaveItem(FenlaRaEntities context, TransferSentItemInformation information)
        {
            var item = context.TransferSentItems.FirstOrDefault(i => i.Id == information.Id);
            if (item == null)
            {
                item = new TransferSentItem { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = DateTime.Now };
                context.TransferSentItems.Add(item);
            }
            ShippingCopy(information, item, "Id", "DateCreated");
            if (item.GrossWeight != 0 || item.TareWeight != 0) item.NetWeight = item.GrossWeight - item.TareWeight;
            return item;
        }

        /// <summary>
        /// Writes a transfer's pack list (its items are those given) and puts it on the transfer. A pack may be on
        /// one open transfer pack list only.
        /// </summary>
        private static TransferPackListHead TransferSentSavePackList(FenlaRaEntities context, BaseRequest request, TransferPackListHeadInformation information, TransferSentHead transfer)
        {
            var packList = context.TransferPackListHeads.FirstOrDefault(p => p.Id == information.Id);
            if (packList == null)
            {
                packList = new TransferPackListHead { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = DateTime.Now, CreatedByUserId = request.UserId };
                context.TransferPackListHeads.Add(packList);
            }
            ShippingCopy(information, packList, "Id", "DateCreated", "CreatedByUserId", "PackListNumber");
            // The pack list is always attached to the transfer being saved.
            packList.TransferSentHeadId = transfer.Id;
            // A new list takes the packing-list counter of the transfer's source yard, compared
            // against the highest transfer pack list number.
            if (packList.PackListNumber == 0)
                packList.PackListNumber = information.PackListNumber != 0 ? information.PackListNumber
                    : ShippingNextNumber(context, transfer.YardId, NextNumberType.PackingList, context.TransferPackListHeads.Select(p => (long?)p.PackListNumber).Max() ?? 0);
            var items = information.Items ?? new List<TransferPackListItemInformation>();
            // Rows are identified by pack: a stored row whose pack is missing from the request is
            // deleted.
            var packIds = items.Select(i => i.PackId).ToList();
            var existing = context.TransferPackListItems.Where(i => i.TransferPackListHeadId == packList.Id).ToList();
            foreach (var removed in existing.Where(e => !packIds.Contains(e.PackId))) context.TransferPackListItems.Remove(removed);
            foreach (var itemInformation in items)
            {
                // A stored row for the same pack is reused and keeps its Id; only new packs get a
                // new row.
                var item = existing.FirstOrDefault(e => e.PackId == itemInformation.PackId);
                if (item == null)
                {
                    item = new TransferPackListItem { Id = itemInformation.Id == Guid.Empty ? Guid.NewGuid() : itemInformation.Id, PackId = itemInformation.PackId };
                    context.TransferPackListItems.Add(item);
                }
                item.TransferPackListHeadId = packList.Id;
                // Every row points at this pack list and at the sent item given for it.
                item.TransferSentItemId = itemInformation.TransferSentItemId;
            }
            transfer.TransferPackListHeadId = packList.Id;
            return packList;
        }

        /// <summary>
        /// Shapes a contract for the shipment screen: its head fields, the bill-of-lading name, the
        /// id of a non-void booking with the contract's booking number, and the ordered and shipped
        /// weights per non-void item of the yard (all yards when the yard is empty). The first item
        /// by sequence gives the contract material.
        /// </summary>
        private static ShipmentContractInformation ShippingShipmentContract(FenlaRaEntities context, ContractHead contract, Guid yardId)
        {
            var information = new ShipmentContractInformation();
            ShippingCopy(contract, information);
            information.ContractId = contract.Id;
            information.AllowAdditionalItems = contract.AllowAddMaterials;
            if (contract.BillOfLadingNameUdlvId != null)
                information.BillOfLadingName = context.UserDefinedListValues.Where(u => u.Id == contract.BillOfLadingNameUdlvId).Select(u => u.CodeValue).FirstOrDefault();
            if (!string.IsNullOrEmpty(contract.BookingNumber))
                information.BookingId = context.Bookings.Where(b => b.BookingNumber == contract.BookingNumber && b.Status != (int)BookingStatus.Void).Select(b => (Guid?)b.Id).FirstOrDefault();
            var voided = (int)ContractItemStatus.Void;
            var items = context.ContractItems.Where(i => i.ContractHeadId == contract.Id && i.ContractItemStatus != voided && (yardId == Guid.Empty || i.YardId == yardId)).OrderBy(i => i.Sequence).ToList();
            var list = ShippingMenuItemList(context, items);
            information.OrderWeights = list.Select(i => new OrderWeightInformation { ContractItemId = i.Id, InventoryId = i.InventoryId, OrderWeight = i.OrderWeight, ShippedWeight = i.ShippedWeight, UnitOfMeasure = i.UnitOfMeasure }).ToList();
            var first = list.FirstOrDefault();
            if (first != null)
            {
                information.ContractMaterialId = first.InventoryId;
                information.ContractMaterialDescription = first.Description;
            }
            return information;
        }

        /// <summary>
        /// Puts a shipment on another contract: its bill-to and ship-to follow the contract and each item goes to the
        /// contract's item of the same material.
        /// </summary>
        private static string ShippingMoveShipment(FenlaRaEntities context, ShipmentHead shipment, ContractHead contract)
        {
            // Items move first, so a shipment with an unmatched item keeps its old head fields.
            var failure = ShippingMoveItems(context, shipment, contract);
            if (failure != null) return failure;
            shipment.ContractHeadId = contract.Id;
            shipment.BillToId = contract.BillToId;
            shipment.ShipToId = contract.ShipToId;
            shipment.ShipToAddressId = contract.ShipToAddressId;
            shipment.ShipToContact = contract.ShipToContact;
            shipment.ShipToOrderNumber = contract.ShipToOrderNumber;
            // The pack list moves too. Each row is pointed at the contract's non-void item for the
            // pack's material, and rows with no match keep their old item.
            if (shipment.PackListHeadId != null)
            {
                var packList = context.PackListHeads.FirstOrDefault(p => p.Id == shipment.PackListHeadId);
                if (packList != null)
                {
                    packList.ContractHeadId = contract.Id;
                    foreach (var item in context.PackListItems.Where(i => i.PackListHeadId == packList.Id).ToList())
                    {
                        var inventoryId = context.Packs.Where(p => p.Id == item.PackId).Select(p => p.InventoryId).FirstOrDefault();
                        var target = context.ContractItems.FirstOrDefault(ci => ci.ContractHeadId == contract.Id && ci.InventoryId == inventoryId && ci.ContractItemStatus != (int)ContractItemStatus.Void);
                        if (target != null) item.ContractItemId = target.Id;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Points each item of a shipment at the target contract's first non-void item with the
        /// same material and takes that item's price and recovery percentage. It returns a message
        /// at the first item without a match, with the items before it already changed, or null
        /// when all match.
        /// </summary>
        private static string ShippingMoveItems(FenlaRaEntities context, ShipmentHead shipment, ContractHead contract)
        {
            var voided = (int)ContractItemStatus.Void;
            var targets = context.ContractItems.Where(i => i.ContractHeadId == contract.Id && i.ContractItemStatus != voided).ToList();
            foreach (var item in context.ShipmentItems.Where(i => i.ShipmentHeadId == shipment.Id).ToList())
            {
                // An item's material is read from its current contract item.
                var inventoryId = context.ContractItems.Where(c => c.Id == item.ContractItemId).Select(c => c.InventoryId).FirstOrDefault();
                var target = targets.FirstOrDefault(t => t.InventoryId == inventoryId);
                if (target == null) return "Contract " + contract.ContractNumber + " has no item for " + item.Description;
                item.ContractItemId = target.Id;
                item.Price = target.Price;
                item.RecoveryPercentage = target.RecoveryPercentage;
            }
            return null;
        }

        /// <summary>
        /// Shapes tickets with their customer name, user name and items. Customers, users and items
        /// each load in one query for the whole list.
        /// </summary>
        private static List<FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.BasicTicketHeadInformation> ShippingTicketInfos(FenlaRaEntities context, List<TicketHead> tickets)
        {
            var customers = ShippingCustomers(context, tickets.Select(t => t.CustomerId));
            var userIds = tickets.Select(t => t.UserId).Distinct().ToList();
            var users = context.Users.Where(u => userIds.Contains(u.Id)).ToList().ToDictionary(u => u.Id);
            var ticketIds = tickets.Select(t => t.Id).ToList();
            var items = context.TicketItems.Where(i => ticketIds.Contains(i.TicketHeadId)).ToList();
            return tickets.Select(t =>
            {
                var information = new FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.BasicTicketHeadInformation();
                ShippingCopy(t, information);
                information.CreatedByUserId = t.UserId;
                information.TicketHeaderStatus = (TicketHeaderStatus)t.TicketStatus;
                Customer customer;
                User user;
                if (customers.TryGetValue(t.CustomerId, out customer)) information.CustomerName = ShippingCustomerName(customer);
                if (users.TryGetValue(t.UserId, out user)) information.UserName = user.UserName;
                foreach (var item in items.Where(i => i.TicketHeadId == t.Id))
                {
                    var itemInformation = new FenlaRa.Service.Contracts.BackOffice.Information.TicketItemInformation();
                    ShippingCopy(item, itemInformation);
                    information.TicketItemCollection.Add(itemInformation);
                }
                return information;
            }).ToList();
        }

        /// <summary>
        /// Puts a pack on a pack list under a contract item; the pack may be on no other open pack list.
        /// </summary>
        private static string ShippingAddPack(FenlaRaEntities context, Guid packListId, Guid packId, Guid contractItemId)
        {
            var pack = context.Packs.FirstOrDefault(p => p.Id == packId);
            if (pack == null) return "Pack not found";
            // Void, shipped and transferred packs are refused, and the message gives the status
            // name.
            if (pack.PackStatus == (int)PackStatus.Void || pack.PackStatus == (int)PackStatus.Shipped || pack.PackStatus == (int)PackStatus.Transferred)
                return "Pack " + pack.TagNumber + " is " + (PackStatus)pack.PackStatus;
            var voided = (int)PackListStatus.Void;
            // Looks for other non-void pack lists that hold the pack; the list being filled is
            // excluded, so adding the same pack again is allowed.
            var other = (from i in context.PackListItems
                         join h in context.PackListHeads on i.PackListHeadId equals h.Id
                         where i.PackId == packId && h.Id != packListId && h.PackListStatus != voided
                         select h.PackListNumber).ToList();
            if (other.Count > 0) return "Pack " + pack.TagNumber + " is already on pack list " + other[0];
            // An existing row on this list only moves to the new item and keeps its units; a new
            // row gets 1 unit. The pack's own status is not changed here.
            var item = context.PackListItems.FirstOrDefault(i => i.PackListHeadId == packListId && i.PackId == packId);
            if (item == null) context.PackListItems.Add(new PackListItem { Id = Guid.NewGuid(), PackListHeadId = packListId, PackId = packId, ContractItemId = contractItemId, Units = 1 });
            else item.ContractItemId = contractItemId;
            return null;
        }

        /// <summary>
        /// Adds a new contract item for a pack's material and unit in the contract's yard, with 100
        /// percent recovery and the next sequence. The description comes from the inventory, or
        /// from the pack when the inventory row is missing.
        /// </summary>
        private static ContractItem ShippingNewContractItem(FenlaRaEntities context, ContractHead contract, Pack pack)
        {
            var inventory = context.Inventories.FirstOrDefault(i => i.Id == pack.InventoryId);
            var item = new ContractItem
            {
                Id = Guid.NewGuid(),
                ContractHeadId = contract.Id,
                InventoryId = pack.InventoryId,
                UnitOfMeasureId = pack.UnitOfMeasureId,
                UnitOfMeasure = pack.UnitOfMeasure,
                YardId = contract.YardId,
                Description = inventory == null ? pack.PrintDescription : inventory.PrintDescription,
                ContractItemStatus = (int)ContractItemStatus.New,
                RecoveryPercentage = 100,
                DateCreated = DateTime.Now,
                Sequence = ContractNextSequence(context, contract.Id)
            };
            context.ContractItems.Add(item);
            return item;
        }

        /// <summary>
        /// The invoice as the invoice report prints it: one row a shipment item.
        /// </summary>
        private static List<InvoicePrintReportInformation> InvoicePrintRows(FenlaRaEntities context, InvoiceHead invoice, List<ShipmentHead> shipments, bool onMillWeights, decimal taxTotal)
        {
            var yard = context.Yards.FirstOrDefault(y => y.Id == invoice.YardId);
            var rows = new List<InvoicePrintReportInformation>();
            foreach (var shipment in shipments)
            {
                // The bill-to comes from the contract and the ship-to and carrier from the
                // shipment, each read once per shipment.
                var contract = context.ContractHeads.First(c => c.Id == shipment.ContractHeadId);
                var billTo = context.Customers.FirstOrDefault(c => c.Id == contract.BillToId);
                var shipTo = context.Customers.FirstOrDefault(c => c.Id == shipment.ShipToId);
                var carrier = shipment.CarrierId == null ? null : context.Customers.FirstOrDefault(c => c.Id == shipment.CarrierId);
                var term = context.PaymentTerms.FirstOrDefault(p => p.Id == contract.PaymentTermsId);
                // The rows come from items the context already tracks, not from a fresh query.
                foreach (var item in context.ShipmentItems.Local.Where(i => i.ShipmentHeadId == shipment.Id).ToList())
                {
                    var contractItem = context.ContractItems.FirstOrDefault(c => c.Id == item.ContractItemId);
                    var inventory = contractItem == null ? null : context.Inventories.FirstOrDefault(i => i.Id == contractItem.InventoryId);
                    // The mill or shipped weights are chosen by onMillWeights, and the converted
                    // weight equals the chosen net. The ship date falls back to the creation date,
                    // and the amount due and tax total repeat on every row.
                    rows.Add(new InvoicePrintReportInformation
                    {
                        Id = invoice.Id, ContractItemId = item.ContractItemId, ShipmentItemId = item.Id, ShipmentHeadId = shipment.Id,
                        YardName = yard == null ? string.Empty : yard.YardName, City = yard == null ? string.Empty : yard.City, YardState = yard == null ? string.Empty : yard.State,
                        YardCountry = yard == null ? string.Empty : yard.Country, Zip = yard == null ? string.Empty : yard.Zip, Phone = yard == null ? string.Empty : yard.Phone,
                        FederalId = yard == null ? string.Empty : yard.FederalTaxIdNumber,
                        InvoiceNumber = invoice.InvoiceNumber.ToString(), InvoiceDate = invoice.InvoiceDate,
                        SellToName = ShippingCustomerName(billTo), SellToAddress1 = billTo == null ? null : billTo.Address1, SellToAddress2 = billTo == null ? null : billTo.Address2,
                        SellToCity = billTo == null ? null : billTo.City, SellToState = billTo == null ? null : billTo.State, SellToCountry = billTo == null ? null : billTo.Country, SellToZip = billTo == null ? null : billTo.Zip,
                        ShipToName = ShippingCustomerName(shipTo), ShipToAddress1 = shipTo == null ? null : shipTo.Address1, ShipToAddress2 = shipTo == null ? null : shipTo.Address2,
                        ShipToCity = shipTo == null ? null : shipTo.City, ShipToState = shipTo == null ? null : shipTo.State, ShipToCountry = shipTo == null ? null : shipTo.Country, ShipToZip = shipTo == null ? null : shipTo.Zip,
                        ContractName = contract.ContractDescription, ContractNumber = contract.ContractNumber, InvoiceOnMillOn = onMillWeights,
                        MillOrderNumber = contract.ShipToOrderNumber, PurchaseOrderNumber = contract.BillToOrderNumber, DateShipped = shipment.DateShipped ?? shipment.DateCreated,
                        BillOfLadingNumber = shipment.OrderNumber, ShipmentNumber = shipment.ShipmentNumber.ToString(), MillTicket = shipment.MillTicket, Carrier = ShippingCustomerName(carrier),
                        InventoryName = inventory == null ? item.Description : inventory.PrintDescription,
                        GrossWeight = onMillWeights ? item.MillGrossWeight : item.TotalGrossWeight, TareWeight = onMillWeights ? item.MillTareWeight : item.TotalTareWeight,
                        NetWeight = onMillWeights ? item.MillNetWeight : item.TotalNetWeight, ConvertedWeight = onMillWeights ? item.MillNetWeight : item.TotalNetWeight,
                        UnitOfMeasure = item.UnitOfMeasure, InvoiceUnitOfMeasure = item.InvoiceUnitOfMeasure, Price = item.Price, ExtendedAmount = item.ExtendedAmount,
                        RecoveryPercentage = item.RecoveryPercentage, AmountDue = invoice.AmountDue, TotalTaxAmount = taxTotal, VehicleIdNumber = shipment.DeliveryVehicleIdNumber,
                        BookingNumber = shipment.BookingNumber, ContainerNumber = shipment.ContainerNumber, SealNumber = shipment.SealNumber, FreightCost = shipment.FreightCost,
                        PaymentTerms = term == null ? string.Empty : term.Name, CurrencyConversionFactor = invoice.CurrencyFactor, AdjustmentAmount = invoice.AdjustmentAmount
                    });
                }
            }
            return rows;
        }

        #region Shipping helpers
        /// <summary>
        /// Copies the like-named scalar properties (numbers, text, dates, Guids, enums as their int values) from one
        /// object to another; navigation properties and lists are left alone.
        /// </summary>
        private static void ShippingCopy(object source, object destination, params string[] excluded)
        {
            // A null on either side does nothing.
            if (source == null || destination == null) return;
            // Grouping by name keeps the first of any same-named properties, such as a property
            // hidden with new, so the dictionary never meets a duplicate key.
            var targets = destination.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0 && ShippingIsScalar(p.PropertyType))
                .GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First());
            foreach (var property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Excluded names are matched case-sensitively, and source properties with no
                // same-named writable scalar target are skipped.
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || !ShippingIsScalar(property.PropertyType) || excluded.Contains(property.Name)) continue;
                PropertyInfo target;
                if (!targets.TryGetValue(property.Name, out target)) continue;
                var value = property.GetValue(source, null);
                var targetType = Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType;
                // A null clears reference and nullable targets and is skipped for plain value
                // targets. A value of the target type is set, an int becomes an enum and an enum
                // becomes an int, and any other mismatch, such as long into int or int into
                // decimal, is skipped silently.
                if (value == null)
                {
                    if (!target.PropertyType.IsValueType || Nullable.GetUnderlyingType(target.PropertyType) != null) target.SetValue(destination, null, null);
                }
                else if (targetType.IsInstanceOfType(value)) target.SetValue(destination, value, null);
                else if (targetType.IsEnum && value is int) target.SetValue(destination, Enum.ToObject(targetType, value), null);
                else if (targetType == typeof(int) && value is Enum) target.SetValue(destination, Convert.ToInt32(value), null);
            }
        }

        /// <summary>
        /// Nullable types count as their inner type. DateTimeOffset, TimeSpan, arrays and every
        /// class but string are not scalar, so ShippingCopy skips them.
        /// </summary>
        private static bool ShippingIsScalar(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(Guid) || type == typeof(DateTime);
        }

        /// <summary>
        /// The next document number of a kind for a yard from UniqueNumbers (a row is made on first use), never at or
        /// below the highest number already given.
        /// </summary>
        private static long ShippingNextNumber(FenlaRaEntities context, Guid? yardId, NextNumberType numberType, long highestUsed)
        {
            var type = (int)numberType;
            // There is one counter row per yard and number type.
            var row = context.UniqueNumbers.FirstOrDefault(u => u.NumberType == type && u.YardId == yardId);
            if (row == null)
            {
                // A new counter starts at 1 and also stores the type's name as text.
                row = new UniqueNumber { Id = Guid.NewGuid(), YardId = yardId, NumberType = type, Type = numberType.ToString(), NextNumber = 1 };
                context.UniqueNumbers.Add(row);
            }
            // With counter 100 and highest used 120, the result is 121 and the counter becomes
            // 122. With counter 130 and highest 120, the result is 130 and the counter becomes
            // 131.
            var number = Math.Max(row.NextNumber, highestUsed + 1);
            row.NextNumber = number + 1;
            return number;
        }

        /// <summary>
        /// Uses the company name when there is one, else first and last name joined and trimmed. A
        /// missing customer gives an empty string.
        /// </summary>
        private static string ShippingCustomerName(Customer customer)
        {
            if (customer == null) return string.Empty;
            return string.IsNullOrEmpty(customer.Company) ? ((customer.FirstName ?? string.Empty) + " " + (customer.LastName ?? string.Empty)).Trim() : customer.Company;
        }

        /// <summary>
        /// Loads the distinct ids in one query; ids with no customer are simply absent from the
        /// dictionary.
        /// </summary>
        private static Dictionary<Guid, Customer> ShippingCustomers(FenlaRaEntities context, IEnumerable<Guid> ids)
        {
            var list = ids.Distinct().ToList();
            return context.Customers.Where(c => list.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
        }

        /// <summary>
        /// Returns an empty object when the customer is not found, so the caller never gets null.
        /// </summary>
        private static BasicCustomerInformation ShippingBasicCustomer(FenlaRaEntities context, Guid id)
        {
            var information = new BasicCustomerInformation();
            var customer = context.Customers.FirstOrDefault(c => c.Id == id);
            if (customer != null) ShippingCopy(customer, information);
            return information;
        }

        /// <summary>
        /// A null reason writes nothing, so voids without a reason leave no VoidReason row.
        /// </summary>
        private static void ShippingSaveVoidReason(FenlaRaEntities context, VoidReasonInformation reason, Guid referenceId, VoidType voidType)
        {
            if (reason == null) return;
            context.VoidReasons.Add(new VoidReason
            {
                Id = Guid.NewGuid(),
                ReferenceId = referenceId,
                UserListValueId = reason.UserListValueId,
                Description = reason.Description,
                VoidType = (int)voidType,
                EntryDate = DateTime.Now,
                AssociatedVoidReasonId = reason.AssociatedVoidReasonId
            });
        }

        /// <summary>
        /// Copies the item's fields and adds the inventory code, empty when the inventory is
        /// missing.
        /// </summary>
        private static ContractItemInformation ShippingContractItemInfo(ContractItem item, Inventory inventory)
        {
            var information = new ContractItemInformation();
            ShippingCopy(item, information);
            information.InventoryCode = inventory == null ? string.Empty : inventory.Code;
            return information;
        }

        /// <summary>
        /// Shapes a contract head with its customers and bill-of-lading name. With headerOnly set,
        /// the item, note and freight lists are empty but not null.
        /// </summary>
        private static ContractHeadInformation ShippingContractInfo(FenlaRaEntities context, ContractHead contract, bool headerOnly)
        {
            var information = new ContractHeadInformation();
            ShippingCopy(contract, information);
            information.BillTo = ShippingBasicCustomer(context, contract.BillToId);
            information.ShipTo = ShippingBasicCustomer(context, contract.ShipToId);
            var billTo = context.Customers.FirstOrDefault(c => c.Id == contract.BillToId);
            information.BillToIsRelatedCompany = billTo != null && billTo.IsRelated;
            if (contract.BillOfLadingNameUdlvId != null)
            {
                var name = context.UserDefinedListValues.FirstOrDefault(u => u.Id == contract.BillOfLadingNameUdlvId);
                if (name != null) information.BillOfLadingName = name.CodeValue;
            }
            information.ContractItems = new List<ContractItemInformation>();
            information.ContractNotes = new List<ContractNotesInformation>();
            information.FreightRates = new List<FreightRateExpandedInformation>();
            if (headerOnly) return information;
            // Items come in sequence order, void ones included.
            var items = context.ContractItems.Where(i => i.ContractHeadId == contract.Id).OrderBy(i => i.Sequence).ToList();
            var inventoryIds = items.Select(i => i.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            foreach (var item in items)
            {
                Inventory inventory;
                inventories.TryGetValue(item.InventoryId, out inventory);
                information.ContractItems.Add(ShippingContractItemInfo(item, inventory));
            }
            foreach (var note in context.ContractNotes.Where(n => n.ContractHeadId == contract.Id).ToList())
            {
                var noteInformation = new ContractNotesInformation();
                ShippingCopy(note, noteInformation);
                information.ContractNotes.Add(noteInformation);
            }
            information.FreightRates.AddRange(ShippingFreightRatesExpanded(context, context.FreightRates.Where(f => f.ContractHeadId == contract.Id).ToList()));
            return information;
        }

        /// <summary>
        /// Orders the rates by sequence and adds each carrier's customer number; carriers load in
        /// one query.
        /// </summary>
        private static List<FreightRateExpandedInformation> ShippingFreightRatesExpanded(FenlaRaEntities context, List<FreightRate> rates)
        {
            var carriers = ShippingCustomers(context, rates.Select(r => r.CarrierId));
            return rates.OrderBy(r => r.Sequence).Select(r =>
            {
                var information = new FreightRateExpandedInformation();
                ShippingCopy(r, information);
                Customer carrier;
                if (carriers.TryGetValue(r.CarrierId, out carrier)) information.CarrierNumber = carrier.CustomerNumber;
                return information;
            }).ToList();
        }

        /// <summary>
        /// Shapes contracts for list views, newest contract number first. Customers, non-void
        /// shipments and items load once for the whole list.
        /// </summary>
        private static List<ContractListInformation> ShippingContractList(FenlaRaEntities context, IQueryable<ContractHead> query)
        {
            var contracts = query.OrderByDescending(c => c.ContractNumber).ToList();
            var ids = contracts.Select(c => c.Id).ToList();
            var customers = ShippingCustomers(context, contracts.Select(c => c.BillToId).Concat(contracts.Select(c => c.ShipToId)));
            var voided = (int)ShipmentStatus.Void;
            var shipments = context.ShipmentHeads.Where(s => ids.Contains(s.ContractHeadId) && s.ShipmentStatus != voided).ToList();
            var items = context.ContractItems.Where(i => ids.Contains(i.ContractHeadId)).ToList();
            return contracts.Select(c =>
            {
                Customer billTo, shipTo;
                customers.TryGetValue(c.BillToId, out billTo);
                customers.TryGetValue(c.ShipToId, out shipTo);
                var contractShipments = shipments.Where(s => s.ContractHeadId == c.Id).ToList();
                // The shipment weight sums NetWeight over non-void shipments, and the materials
                // list every item's description in sequence order, void items included.
                return new ContractListInformation
                {
                    Id = c.Id,
                    ContractNumber = c.ContractNumber,
                    ContractDescription = c.ContractDescription,
                    ShipToOrderNumber = c.ShipToOrderNumber,
                    BillToId = c.BillToId,
                    ShipToId = c.ShipToId,
                    BillToCompany = ShippingCustomerName(billTo),
                    ShipToCompany = ShippingCustomerName(shipTo),
                    ShipToCustomerNumber = shipTo == null ? string.Empty : shipTo.CustomerNumber,
                    UnitOfMeasure = c.UnitOfMeasure,
                    TotalOrderWeight = c.TotalOrderWeight,
                    TotalShipmentWeight = contractShipments.Sum(s => s.NetWeight),
                    ContractStatus = c.ContractStatus,
                    ShipmentsCount = contractShipments.Count,
                    Materials = items.Where(i => i.ContractHeadId == c.Id).OrderBy(i => i.Sequence).Select(i => i.Description).ToList(),
                    DateCreated = c.DateCreated
                };
            }).ToList();
        }

        /// <summary>
        /// Expands one shipment head with its items, their contract items and materials, and the
        /// invoice, pack list, contract, ship-to and container details.
        /// </summary>
        private static ShipmentHeadInformation ShippingShipmentInfo(FenlaRaEntities context, ShipmentHead shipment)
        {
            var information = new ShipmentHeadInformation();
            ShippingCopy(shipment, information);
            information.ShipmentItems = new List<ShipmentItemInformation>();
            var items = context.ShipmentItems.Where(i => i.ShipmentHeadId == shipment.Id).ToList();
            var contractItemIds = items.Select(i => i.ContractItemId).ToList();
            var contractItems = context.ContractItems.Where(c => contractItemIds.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
            var inventoryIds = contractItems.Values.Select(c => c.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            foreach (var item in items)
            {
                var itemInformation = new ShipmentItemInformation();
                ShippingCopy(item, itemInformation);
                ContractItem contractItem;
                if (contractItems.TryGetValue(item.ContractItemId, out contractItem))
                {
                    Inventory inventory;
                    inventories.TryGetValue(contractItem.InventoryId, out inventory);
                    itemInformation.ContractItemInformation = ShippingContractItemInfo(contractItem, inventory);
                    itemInformation.Material = inventory == null ? contractItem.Description : inventory.PrintDescription;
                    itemInformation.InventoryCost = inventory == null ? 0 : inventory.AverageCost;
                }
                information.ShipmentItems.Add(itemInformation);
            }
            // The materials are joined once each, in item order: two items of material A and one
            // of B give "A, B".
            information.Material = string.Join(", ", information.ShipmentItems.Select(i => i.Material).Where(m => !string.IsNullOrEmpty(m)).Distinct());
            if (shipment.InvoiceHeadId != null)
            {
                var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == shipment.InvoiceHeadId);
                if (invoice != null)
                {
                    information.InvoiceNumber = invoice.InvoiceNumber;
                    information.InvoiceAmount = invoice.AmountDue;
                    information.InvoiceDate = invoice.InvoiceDate;
                    information.InternalInvoiceNumber = invoice.InternalInvoiceNumber;
                }
            }
            if (shipment.PackListHeadId != null)
            {
                var packList = context.PackListHeads.FirstOrDefault(p => p.Id == shipment.PackListHeadId);
                if (packList != null)
                {
                    information.PackListNumber = packList.PackListNumber;
                    information.PackListDate = packList.DateCreated;
                }
            }
            var contract = context.ContractHeads.FirstOrDefault(c => c.Id == shipment.ContractHeadId);
            if (contract != null) information.ContractDescription = contract.ContractDescription;
            information.CustomerName = ShippingCustomerName(context.Customers.FirstOrDefault(c => c.Id == shipment.ShipToId));
            if (shipment.ContainerId != null)
            {
                var container = context.Containers.FirstOrDefault(c => c.Id == shipment.ContainerId);
                if (container != null) information.ContainerStatus = (ContainerStatus)container.ContainerStatus;
            }
            return information;
        }

        /// <summary>
        /// Shapes shipments for list views, highest shipment number first. Items, pack lists,
        /// invoices, contracts and ship-to customers load in one query each.
        /// </summary>
        private static List<ShipmentListInformation> ShippingShipmentList(FenlaRaEntities context, IQueryable<ShipmentHead> query)
        {
            var shipments = query.OrderByDescending(s => s.ShipmentNumber).ToList();
            var ids = shipments.Select(s => s.Id).ToList();
            var items = context.ShipmentItems.Where(i => ids.Contains(i.ShipmentHeadId)).ToList();
            var packListIds = shipments.Where(s => s.PackListHeadId != null).Select(s => s.PackListHeadId.Value).ToList();
            var packLists = context.PackListHeads.Where(p => packListIds.Contains(p.Id)).ToList().ToDictionary(p => p.Id);
            var invoiceIds = shipments.Where(s => s.InvoiceHeadId != null).Select(s => s.InvoiceHeadId.Value).ToList();
            var invoices = context.InvoiceHeads.Where(i => invoiceIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            var contractIds = shipments.Select(s => s.ContractHeadId).Distinct().ToList();
            var contracts = context.ContractHeads.Where(c => contractIds.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
            var customers = ShippingCustomers(context, shipments.Select(s => s.ShipToId));
            return shipments.Select(s =>
            {
                PackListHead packList = null;
                InvoiceHead invoice = null;
                ContractHead contract;
                Customer shipTo;
                if (s.PackListHeadId != null) packLists.TryGetValue(s.PackListHeadId.Value, out packList);
                if (s.InvoiceHeadId != null) invoices.TryGetValue(s.InvoiceHeadId.Value, out invoice);
                contracts.TryGetValue(s.ContractHeadId, out contract);
                customers.TryGetValue(s.ShipToId, out shipTo);
                var shipmentItems = items.Where(i => i.ShipmentHeadId == s.Id).ToList();
                // The extended amount sums all the shipment's items. ShipTo and CustomerName carry
                // the same ship-to name.
                return new ShipmentListInformation
                {
                    Id = s.Id,
                    ContractId = s.ContractHeadId,
                    ShipmentNumber = s.ShipmentNumber,
                    DateShipped = s.DateShipped,
                    PackListNumber = packList == null ? null : packList.PackListNumber,
                    ShipmentNetWeight = s.NetWeight,
                    ShipmentGrossWeight = s.GrossWeight,
                    ShipmentTareWeight = s.TareWeight,
                    TotalExtendedAmount = shipmentItems.Sum(i => i.ExtendedAmount),
                    MillNetWeight = s.MillNetWeight,
                    InvoiceNumber = invoice == null ? null : invoice.InvoiceNumber,
                    InvoiceHeadId = s.InvoiceHeadId,
                    ShipmentStatus = s.ShipmentStatus,
                    Materials = shipmentItems.Select(i => i.Description).ToList(),
                    ShipTo = ShippingCustomerName(shipTo),
                    CustomerName = ShippingCustomerName(shipTo),
                    CustomerNumber = shipTo == null ? string.Empty : shipTo.CustomerNumber,
                    DateCreated = s.DateCreated,
                    ContainerNumber = s.ContainerNumber,
                    UnitOfMeasure = s.UnitOfMeasure,
                    JpeggerPicturesSent = s.JpeggerPicturesSent,
                    JpeggerFetchSent = s.JpeggerFetchSent,
                    SealNumber = s.SealNumber,
                    BookingNumber = s.BookingNumber,
                    BookingId = s.BookingId,
                    ContractNumber = contract == null ? 0 : contract.ContractNumber,
                    ContractDescription = contract == null ? string.Empty : contract.ContractDescription,
                    InternalShipmentNumber = s.InternalShipmentNumber
                };
            }).ToList();
        }

        /// <summary>
        /// Shapes shipments in the order given, so a paged caller's order holds. Lookups load once
        /// for the whole list, with ship-to, bill-to and carrier customers in one query.
        /// </summary>
        private static List<ShipmentExtendedListInformation> ShippingShipmentExtendedList(FenlaRaEntities context, List<ShipmentHead> shipments)
        {
            var ids = shipments.Select(s => s.Id).ToList();
            var items = context.ShipmentItems.Where(i => ids.Contains(i.ShipmentHeadId)).ToList();
            var packListIds = shipments.Where(s => s.PackListHeadId != null).Select(s => s.PackListHeadId.Value).ToList();
            var packLists = context.PackListHeads.Where(p => packListIds.Contains(p.Id)).ToList().ToDictionary(p => p.Id);
            var invoiceIds = shipments.Where(s => s.InvoiceHeadId != null).Select(s => s.InvoiceHeadId.Value).ToList();
            var invoices = context.InvoiceHeads.Where(i => invoiceIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            var contractIds = shipments.Select(s => s.ContractHeadId).Distinct().ToList();
            var contracts = context.ContractHeads.Where(c => contractIds.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
            var customers = ShippingCustomers(context, shipments.Select(s => s.ShipToId).Concat(shipments.Select(s => s.BillToId)).Concat(shipments.Where(s => s.CarrierId != null).Select(s => s.CarrierId.Value)));
            return shipments.Select(s =>
            {
                PackListHead packList = null;
                InvoiceHead invoice = null;
                ContractHead contract;
                Customer shipTo, billTo, carrier = null;
                if (s.PackListHeadId != null) packLists.TryGetValue(s.PackListHeadId.Value, out packList);
                if (s.InvoiceHeadId != null) invoices.TryGetValue(s.InvoiceHeadId.Value, out invoice);
                if (s.CarrierId != null) customers.TryGetValue(s.CarrierId.Value, out carrier);
                contracts.TryGetValue(s.ContractHeadId, out contract);
                customers.TryGetValue(s.ShipToId, out shipTo);
                customers.TryGetValue(s.BillToId, out billTo);
                // DateInFilter is the ship date when set, else the creation date. BillOfLading and
                // CarrierOrder both carry the shipment's order number.
                return new ShipmentExtendedListInformation
                {
                    Id = s.Id,
                    YardId = s.YardId,
                    ShipmentNumber = s.ShipmentNumber,
                    DateShipped = s.DateShipped,
                    PackListNumber = packList == null ? null : packList.PackListNumber,
                    ShipmentNetWeight = s.NetWeight,
                    TotalExtendedAmount = items.Where(i => i.ShipmentHeadId == s.Id).Sum(i => i.ExtendedAmount),
                    MillNetWeight = s.MillNetWeight,
                    InvoiceNumber = invoice == null ? null : invoice.InvoiceNumber,
                    ShipmentStatus = s.ShipmentStatus,
                    BillToCompanyId = s.BillToId,
                    BillToCompany = ShippingCustomerName(billTo),
                    CarrierCompanyId = s.CarrierId,
                    CarrierCompany = ShippingCustomerName(carrier),
                    ShipToCompanyId = s.ShipToId,
                    ShipToCompany = ShippingCustomerName(shipTo),
                    BillToOrder = contract == null ? string.Empty : contract.BillToOrderNumber,
                    BillOfLading = s.OrderNumber,
                    TruckNumber = s.DeliveryVehicleIdNumber,
                    ShipToOrder = s.ShipToOrderNumber,
                    ContractName = contract == null ? string.Empty : contract.ContractDescription,
                    ContractDescription = contract == null ? string.Empty : contract.ContractDescription,
                    CarrierOrder = s.OrderNumber,
                    Driver = s.DriverName,
                    ContractNumber = contract == null ? 0 : contract.ContractNumber,
                    ContractId = s.ContractHeadId,
                    DateInFilter = s.DateShipped ?? s.DateCreated,
                    InternalShipmentNumber = s.InternalShipmentNumber,
                    BookingNumber = s.BookingNumber,
                    DateCreated = s.DateCreated,
                    ContainerNumber = s.ContainerNumber
                };
            }).ToList();
        }

        /// <summary>
        /// The converted weights and unit are the pack's own values. The inventory's description
        /// fills in only when the pack has none.
        /// </summary>
        private static PackListPackInformation ShippingPackListPack(Pack pack, Inventory inventory)
        {
            var information = new PackListPackInformation();
            ShippingCopy(pack, information);
            information.ConvertedGross = pack.GrossWeight;
            information.ConvertedTare = pack.TareWeight;
            information.ConvertedNet = pack.NetWeight;
            information.ConvertedUnitOfMeasure = pack.UnitOfMeasure;
            if (inventory != null && string.IsNullOrEmpty(information.PrintDescription)) information.PrintDescription = inventory.PrintDescription;
            return information;
        }

        /// <summary>
        /// Expands a pack list with each row's pack, material and contract-item price, plus the
        /// first non-void shipment holding it and that shipment's invoice.
        /// </summary>
        private static PackListHeadInformation ShippingPackListInfo(FenlaRaEntities context, PackListHead packList)
        {
            var information = new PackListHeadInformation();
            ShippingCopy(packList, information);
            information.Items = new List<PackListItemInformation>();
            var items = context.PackListItems.Where(i => i.PackListHeadId == packList.Id).ToList();
            var packIds = items.Select(i => i.PackId).ToList();
            var packs = context.Packs.Where(p => packIds.Contains(p.Id)).ToList().ToDictionary(p => p.Id);
            var contractItemIds = items.Select(i => i.ContractItemId).ToList();
            var contractItems = context.ContractItems.Where(c => contractItemIds.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
            var inventoryIds = packs.Values.Select(p => p.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            foreach (var item in items)
            {
                var itemInformation = new PackListItemInformation();
                ShippingCopy(item, itemInformation);
                Pack pack;
                if (packs.TryGetValue(item.PackId, out pack))
                {
                    Inventory inventory;
                    inventories.TryGetValue(pack.InventoryId, out inventory);
                    itemInformation.InventoryId = pack.InventoryId;
                    itemInformation.InventoryDescription = inventory == null ? string.Empty : inventory.PrintDescription;
                    itemInformation.PackInfo = ShippingPackListPack(pack, inventory);
                    itemInformation.UnitOfMeasure = pack.UnitOfMeasure;
                    itemInformation.UnitOfMeasureId = pack.UnitOfMeasureId;
                    itemInformation.YardId = pack.YardId;
                }
                ContractItem contractItem;
                if (contractItems.TryGetValue(item.ContractItemId, out contractItem))
                {
                    itemInformation.Price = contractItem.Price;
                    itemInformation.PriceUom = contractItem.UnitOfMeasure;
                }
                information.Items.Add(itemInformation);
            }
            // Units counts the rows, not the sum of their Units values.
            information.Units = information.Items.Count;
            var voided = (int)ShipmentStatus.Void;
            var shipment = context.ShipmentHeads.FirstOrDefault(s => s.PackListHeadId == packList.Id && s.ShipmentStatus != voided);
            if (shipment != null)
            {
                information.ShipmentHeadId = shipment.Id;
                information.ShipmentNumber = shipment.ShipmentNumber;
                information.DateShipped = shipment.DateShipped;
                information.InvoiceHeadId = shipment.InvoiceHeadId;
                if (shipment.InvoiceHeadId != null)
                {
                    var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == shipment.InvoiceHeadId);
                    if (invoice != null)
                    {
                        information.InvoiceNumber = invoice.InvoiceNumber;
                        information.InvoiceDate = invoice.InvoiceDate;
                    }
                }
            }
            return information;
        }

        /// <summary>
        /// Shapes packs with their inventory code and name, pack type and a pack list number;
        /// lookups load once for the whole list.
        /// </summary>
        private static List<PackInformation> ShippingPackInfos(FenlaRaEntities context, List<Pack> packs)
        {
            var inventoryIds = packs.Select(p => p.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            var typeIds = packs.Select(p => p.PackTypeUdlvId).Distinct().ToList();
            var types = context.UserDefinedListValues.Where(u => typeIds.Contains(u.Id)).ToList().ToDictionary(u => u.Id);
            var packIds = packs.Select(p => p.Id).ToList();
            var listNumbers = (from i in context.PackListItems
                               join h in context.PackListHeads on i.PackListHeadId equals h.Id
                               where packIds.Contains(i.PackId)
                               select new { i.PackId, h.PackListNumber }).ToList();
            return packs.Select(p =>
            {
                var information = new PackInformation();
                ShippingCopy(p, information);
                Inventory inventory;
                UserDefinedListValue type;
                if (inventories.TryGetValue(p.InventoryId, out inventory))
                {
                    information.InventoryCode = inventory.Code;
                    information.InventoryName = inventory.PrintDescription;
                }
                if (types.TryGetValue(p.PackTypeUdlvId, out type)) information.PackType = type.CodeValue;
                var listNumber = listNumbers.FirstOrDefault(l => l.PackId == p.Id);
                // The number comes from the first pack list row found for the pack, whatever that
                // list's status.
                if (listNumber != null) information.PackListNumber = listNumber.PackListNumber;
                return information;
            }).ToList();
        }

        /// <summary>
        /// Adds the items, the source yard name and the carrier's name and address to a sent
        /// transfer's head fields.
        /// </summary>
        private static TransferSentHeadInformation ShippingTransferInfo(FenlaRaEntities context, TransferSentHead transfer)
        {
            var information = new TransferSentHeadInformation();
            ShippingCopy(transfer, information);
            information.Items = ShippingTransferItems(context, transfer.Id);
            var yard = context.Yards.FirstOrDefault(y => y.Id == transfer.YardId);
            if (yard != null) information.FromYardName = yard.YardName;
            if (transfer.CarrierId != null)
            {
                var carrier = context.Customers.FirstOrDefault(c => c.Id == transfer.CarrierId);
                if (carrier != null)
                {
                    information.CarrierName = ShippingCustomerName(carrier);
                    information.CarrierAddress1 = carrier.Address1;
                    information.CarrierAddress2 = carrier.Address2;
                    information.CarrierCity = carrier.City;
                    information.CarrierState = carrier.State;
                    information.CarrierZip = carrier.Zip;
                    information.CarrierCountry = carrier.Country;
                    information.CarrierCustomerNumber = carrier.CustomerNumber;
                }
            }
            return information;
        }

        /// <summary>
        /// Returns a transfer's items in creation order, each with its inventory code, parent and
        /// pack type and a flag for an existing received row.
        /// </summary>
        private static List<TransferSentItemInformation> ShippingTransferItems(FenlaRaEntities context, Guid transferId)
        {
            var items = context.TransferSentItems.Where(i => i.TransferSentHeadId == transferId).OrderBy(i => i.DateCreated).ToList();
            var inventoryIds = items.Select(i => i.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            var itemIds = items.Select(i => i.Id).ToList();
            var received = context.TransferReceivedItems.Where(r => itemIds.Contains(r.TransferSentItemId)).Select(r => r.TransferSentItemId).ToList();
            return items.Select(i =>
            {
                var information = new TransferSentItemInformation();
                ShippingCopy(i, information);
                Inventory inventory;
                if (inventories.TryGetValue(i.InventoryId, out inventory))
                {
                    information.InventoryCode = inventory.Code;
                    information.ParentId = inventory.ParentId;
                    information.PackTypeUdlvId = inventory.PackTypeUdlvId;
                }
                information.HasAssociatedReceivedItem = received.Contains(i.Id);
                return information;
            }).ToList();
        }

        /// <summary>
        /// Fills the instance the caller passes, so a subclass can come back filled. Each row gets
        /// its pack, material and unit.
        /// </summary>
        private static TransferPackListHeadInformation ShippingTransferPackListInfo(FenlaRaEntities context, TransferPackListHead packList, TransferPackListHeadInformation information)
        {
            ShippingCopy(packList, information);
            information.Items = new List<TransferPackListItemInformation>();
            var items = context.TransferPackListItems.Where(i => i.TransferPackListHeadId == packList.Id).ToList();
            var packIds = items.Select(i => i.PackId).ToList();
            var packs = context.Packs.Where(p => packIds.Contains(p.Id)).ToList().ToDictionary(p => p.Id);
            var inventoryIds = packs.Values.Select(p => p.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            foreach (var item in items)
            {
                var itemInformation = new TransferPackListItemInformation();
                ShippingCopy(item, itemInformation);
                Pack pack;
                if (packs.TryGetValue(item.PackId, out pack))
                {
                    Inventory inventory;
                    inventories.TryGetValue(pack.InventoryId, out inventory);
                    itemInformation.InventoryId = pack.InventoryId;
                    itemInformation.InventoryDescription = inventory == null ? string.Empty : inventory.PrintDescription;
                    itemInformation.PackInfo = ShippingPackListPack(pack, inventory);
                    itemInformation.UnitOfMeasure = pack.UnitOfMeasure;
                    itemInformation.UnitOfMeasureId = pack.UnitOfMeasureId;
                }
                information.Items.Add(itemInformation);
            }
            return information;
        }
        #endregion
        #endregion
    }
}
