/*
 * Serves the back office's shipping contracts: searching and listing contract headers, suggesting
 * descriptions, loading one contract with its shipments, pack lists and invoices, and saving a
 * contract together with everything edited alongside it. Each public method does its work in a
 * lambda passed to Run with an entity context. The list methods build an IQueryable<ContractHead>
 * with ContractQuery, may narrow it with ContractSearchQuery or extra filters, and hand it to
 * ShippingContractList. SaveContract writes the header through ContractSaveHead first, because
 * items, notes and freight rates take the header's Id, and it calls SaveChanges once at the end
 * unless the request bypasses it.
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
        #region ShippingContract
        public SearchContractResponse SearchContract(SearchContractRequest request)
        {
            return Run(request, context =>
            {
                var response = new SearchContractResponse { Success = true };
                // The filters compose. The yard, finished and voided rules from ContractQuery come
                // first, then the search text narrows that same query. So a finished contract that
                // matches the text is still left out unless IncludeFinished is set.
                response.Contracts.AddRange(ShippingContractList(context, ContractSearchQuery(context, ContractQuery(context, request.Yards, request.IncludeFinished, request.IncludeVoided), request.SearchText)));
                return response;
            });
        }

        public AutoCompleteSuggestionsResponse GetContractAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var response = new AutoCompleteSuggestionsResponse { Success = true };
                // A null search text becomes empty so StartsWith always gets a string.
                // Descriptions are made distinct before sorting, so MaxReturn counts different
                // descriptions, not contracts: six contracts all described "Copper" give one
                // suggestion.
                var text = request.SearchText ?? string.Empty;
                foreach (var description in context.ContractHeads.Where(c => c.ContractDescription.StartsWith(text)).Select(c => c.ContractDescription).Distinct().OrderBy(d => d).Take(request.MaxReturn).ToList())
                    response.AutoCompleteSuggestionsList.Add(new AutoCompleteSuggestionsInformation { Suggestion = description });
                return response;
            });
        }

        public SaveContractResponse SaveContract(SaveContractRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Contract;
                // With no contract, or an empty Id, nothing is written and the response still
                // reports success. A contract lacking either a bill-to or a ship-to customer is
                // refused before any change is made.
                if (information == null || information.Id == Guid.Empty) return new SaveContractResponse { Success = true };
                if (information.BillToId == Guid.Empty || information.ShipToId == Guid.Empty) return new SaveContractResponse { FailureInformation = "A contract needs a bill-to and a ship-to customer" };
                var contract = ContractSaveHead(context, request, information);
                foreach (var itemInformation in information.ContractItems ?? new List<ContractItemInformation>())
                {
                    // Each item is tied to this header before ContractSaveItem writes it. An item
                    // with no yard takes the contract's yard.
                    itemInformation.ContractHeadId = contract.Id;
                    if (itemInformation.YardId == Guid.Empty) itemInformation.YardId = contract.YardId;
                    ContractSaveItem(context, itemInformation);
                }
                var notes = information.ContractNotes ?? new List<ContractNotesInformation>();
                // Notes are replaced as a set: any stored note of this contract whose Id is not in
                // the incoming list is removed, so a null or empty list deletes all of the
                // contract's notes. ToList runs the query before Remove touches the set.
                var noteIds = notes.Select(n => n.Id).ToList();
                foreach (var removed in context.ContractNotes.Where(n => n.ContractHeadId == contract.Id && !noteIds.Contains(n.Id)).ToList()) context.ContractNotes.Remove(removed);
                foreach (var noteInformation in notes)
                {
                    // A note found by Id is updated; an unknown Id creates a note, and an empty Id
                    // creates one with a new Guid.
                    var note = context.ContractNotes.FirstOrDefault(n => n.Id == noteInformation.Id);
                    if (note == null)
                    {
                        note = new ContractNote { Id = noteInformation.Id == Guid.Empty ? Guid.NewGuid() : noteInformation.Id };
                        context.ContractNotes.Add(note);
                    }
                    ShippingCopy(noteInformation, note, "Id");
                    // Set after ShippingCopy, so the note ends up on this contract whatever header
                    // Id the incoming note carried.
                    note.ContractHeadId = contract.Id;
                }
                foreach (var rateInformation in information.FreightRates ?? new List<FreightRateExpandedInformation>())
                {
                    rateInformation.ContractHeadId = contract.Id;
                    FreightRateSave(context, rateInformation, request.UserId);
                }
                foreach (var shipmentInformation in request.Shipments ?? new List<ShipmentHeadInformation>())
                {
                    var shipment = context.ShipmentHeads.FirstOrDefault(s => s.Id == shipmentInformation.Id);
                    // Only shipments already on this contract take the new status. An unknown Id,
                    // or a shipment of another contract, is skipped without error. Pack lists
                    // below follow the same rule for status and seal number.
                    if (shipment != null && shipment.ContractHeadId == contract.Id) shipment.ShipmentStatus = shipmentInformation.ShipmentStatus;
                }
                foreach (var packListInformation in request.PackLists ?? new List<PackListHeadInformation>())
                {
                    var packList = context.PackListHeads.FirstOrDefault(p => p.Id == packListInformation.Id);
                    if (packList != null && packList.ContractHeadId == contract.Id)
                    {
                        packList.PackListStatus = packListInformation.PackListStatus;
                        packList.SealNumber = packListInformation.SealNumber;
                    }
                }
                // With BypassSave set, this method writes none of the pending changes. The
                // response carries the header's Id either way.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveContractResponse { ContractHeadId = contract.Id, Success = true };
            });
        }

        public GetContractResponse GetContract(GetContractRequest request)
        {
            return Run(request, context =>
            {
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == request.Id);
                if (contract == null) return new GetContractResponse { FailureInformation = "Contract not found" };
                var response = new GetContractResponse { Contract = ShippingContractInfo(context, contract, request.HeaderOnly), Success = true };
                // HeaderOnly is also passed to ShippingContractInfo. Here it stops early, so
                // shipments, pack lists and invoices are loaded only for a full request.
                if (request.HeaderOnly) return response;
                foreach (var shipment in context.ShipmentHeads.Where(s => s.ContractHeadId == contract.Id).OrderBy(s => s.ShipmentNumber).ToList())
                    response.Shipments.Add(ShippingShipmentInfo(context, shipment));
                foreach (var packList in context.PackListHeads.Where(p => p.ContractHeadId == contract.Id).OrderBy(p => p.PackListNumber).ToList())
                    response.PackLists.Add(ShippingPackListInfo(context, packList));
                // Invoices come from the shipments' invoice links plus the contract's own invoice,
                // each Id once. Shipments on invoices A, A and B and a contract on C give A, B and
                // C, listed by invoice number.
                var invoiceIds = response.Shipments.Where(s => s.InvoiceHeadId != null).Select(s => s.InvoiceHeadId.Value).Distinct().ToList();
                if (contract.InvoiceHeadId != null && !invoiceIds.Contains(contract.InvoiceHeadId.Value)) invoiceIds.Add(contract.InvoiceHeadId.Value);
                foreach (var invoice in context.InvoiceHeads.Where(i => invoiceIds.Contains(i.Id)).OrderBy(i => i.InvoiceNumber).ToList())
                    response.Invoices.Add(InvoiceInfo(context, invoice));
                return response;
            });
        }

        public GetContractsResponse GetContracts(GetContractsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetContractsResponse { Success = true };
                var query = ContractQuery(context, request.YardIds, request.IncludeFinished, request.IncludeVoided);
                if (request.WithPackList)
                {
                    // Only contracts with at least one pack list that is not void pass. The enum
                    // is cast to an int local so it can be compared with the status column in the
                    // query.
                    var voided = (int)PackListStatus.Void;
                    query = query.Where(c => context.PackListHeads.Any(p => p.ContractHeadId == c.Id && p.PackListStatus != voided));
                }
                response.Contracts.AddRange(ShippingContractList(context, query));
                return response;
            });
        }

        public GetContractsByStatusResponse GetContractsByStatus(GetContractsByStatusRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetContractsByStatusResponse { Success = true };
                // This list does not go through ContractQuery, so finished and voided contracts
                // appear when their status matches. An empty YardId means every yard.
                response.Contracts.AddRange(ShippingContractList(context, context.ContractHeads.Where(c => c.ContractStatus == request.ContractStatus && (request.YardId == Guid.Empty || c.YardId == request.YardId))));
                return response;
            });
        }

        private static IQueryable<ContractHead> ContractQuery(FenlaRaEntities context, List<Guid> yards, bool includeFinished, bool includeVoided)
        {
            var voided = (int)ContractStatus.Void;
            var query = context.ContractHeads.AsQueryable();
            // A null or empty yard list means no yard filter. The query is only built here, not
            // run, so callers can add Where clauses and the whole filter reaches the database as
            // one query.
            if (yards != null && yards.Count > 0) query = query.Where(c => yards.Contains(c.YardId));
            if (!includeFinished) query = query.Where(c => !c.IsFinished);
            if (!includeVoided) query = query.Where(c => c.ContractStatus != voided);
            return query;
        }

        private static IQueryable<ContractHead> ContractSearchQuery(FenlaRaEntities context, IQueryable<ContractHead> query, string searchText)
        {
            var text = searchText ?? string.Empty;
            if (text == string.Empty) return query;
            long number;
            // Text that parses as a whole number can match a contract number exactly; other text
            // sets number to -1. For "1042", a contract numbered 1042 matches, and so does any
            // contract whose description, order numbers or booking number contain 1042.
            if (!long.TryParse(text, out number)) number = -1;
            // customerIds is left as a query, so it becomes a subquery of the contract query
            // instead of being loaded. A contract matches when its bill-to or its ship-to customer
            // matches by company, first or last name, or customer number.
            var customerIds = context.Customers.Where(c => c.Company.Contains(text) || c.LastName.Contains(text) || c.FirstName.Contains(text) || c.CustomerNumber.Contains(text)).Select(c => c.Id);
            return query.Where(c => c.ContractNumber == number || c.ContractDescription.Contains(text) || c.ShipToOrderNumber.Contains(text) || c.BillToOrderNumber.Contains(text)
                                    || c.BookingNumber.Contains(text) || customerIds.Contains(c.BillToId) || customerIds.Contains(c.ShipToId));
        }

        private static ContractHead ContractSaveHead(FenlaRaEntities context, BaseRequest request, ContractHeadInformation information)
        {
            var contract = context.ContractHeads.FirstOrDefault(c => c.Id == information.Id);
            // wasVoid is read before ShippingCopy overwrites the status. The void date, user and
            // reason are therefore recorded only when this save moves the contract into Void, not
            // when an already void contract is saved again.
            var wasVoid = contract != null && contract.ContractStatus == (int)ContractStatus.Void;
            if (contract == null)
            {
                contract = new ContractHead { Id = information.Id, DateCreated = DateTime.Now, CreatedByUserId = request.UserId };
                context.ContractHeads.Add(contract);
            }
            ShippingCopy(information, contract, "Id", "DateCreated", "CreatedByUserId", "ContractNumber", "VoidDate", "VoidedByUserId");
            // A header at number 0 takes the number sent in. Failing that, it takes one from
            // ShippingNextNumber, given the yard and the highest contract number in the database
            // across all yards, or 0 when there is none.
            if (contract.ContractNumber == 0)
                contract.ContractNumber = information.ContractNumber != 0 ? information.ContractNumber
                    : ShippingNextNumber(context, contract.YardId, NextNumberType.Contract, context.ContractHeads.Select(c => (long?)c.ContractNumber).Max() ?? 0);
            if (contract.ContractStatus == (int)ContractStatus.Void && !wasVoid)
            {
                contract.VoidDate = DateTime.Now;
                contract.VoidedByUserId = request.UserId;
                ShippingSaveVoidReason(context, information.VoidReason, contract.Id, VoidType.ContractHead);
            }
            return contract;
        }

        private static ContractItem ContractSaveItem(FenlaRaEntities context, ContractItemInformation information)
        {
            var item = context.ContractItems.FirstOrDefault(i => i.Id == information.Id);
            if (item == null)
            {
                item = new ContractItem { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = DateTime.Now };
                // Only a new item with no sequence sent gets one. The value is written onto the
                // information, which is then passed to ShippingCopy.
                if (information.Sequence == 0) information.Sequence = ContractNextSequence(context, information.ContractHeadId);
                context.ContractItems.Add(item);
            }
            ShippingCopy(information, item, "Id", "DateCreated");
            return item;
        }

        /// <summary>
        /// The sequence after the highest of a contract's items, saved or about to be.
        /// </summary>
        private static int ContractNextSequence(FenlaRaEntities context, Guid contractId)
        {
            // Items added earlier in the same save are not in the database yet, so Local, the
            // context's tracked rows, is checked as well. With saved sequences up to 3 and new
            // items at 4 and 5 in this call, the next is 6; a contract with no items gets 1.
            var saved = context.ContractItems.Where(i => i.ContractHeadId == contractId).Select(i => (int?)i.Sequence).Max() ?? 0;
            var added = context.ContractItems.Local.Where(i => i.ContractHeadId == contractId).Select(i => (int?)i.Sequence).Max() ?? 0;
            return Math.Max(saved, added) + 1;
        }
        #endregion
    }
}
