/*
 * Saves and reads pack lists: heads are stored in PackListHeads, and their rows are stored in
 * PackListItems, one per pack. SavePackList hands the request to PackListSave. That method
 * validates the list, writes the head, numbers the list when it is new and reconciles its items,
 * and then the list is saved unless BypassSave is set. A failure text from PackListSave comes back
 * as FailureInformation. The read methods turn stored heads into information objects through
 * ShippingPackListInfo.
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
        #region PackList
        public SavePackListResponse SavePackList(SavePackListRequest request)
        {
            return Run(request, context =>
            {
                string failure;
                PackListSave(context, request, request.PackList, out failure);
                // PackListSave sets every failure before it adds or changes anything in the
                // context, so nothing is pending on this path.
                if (failure != null) return new SavePackListResponse { FailureInformation = failure };
                if (!request.BypassSave) context.SaveChanges();
                return new SavePackListResponse { Success = true };
            });
        }

        public GetPackingListResponse GetPackingList(GetPackingListRequest request)
        {
            return Run(request, context =>
            {
                var packList = context.PackListHeads.FirstOrDefault(p => p.Id == request.Id);
                if (packList == null) return new GetPackingListResponse { FailureInformation = "Pack list not found" };
                return new GetPackingListResponse { PackList = ShippingPackListInfo(context, packList), Success = true };
            });
        }

        public GetPackingListsByShipmentResponse GetPackingListsByShipment(GetPackingListsByShipmentRequest request)
        {
            // The request names no shipment and the response carries no list: there is nothing to read.
            return Run(request, context => new GetPackingListsByShipmentResponse { Success = true });
        }

        public GetPackListsByContractResponse GetPackListsByContract(GetPackListsByContractRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetPackListsByContractResponse { Success = true };
                // Heads are loaded with ToList before ShippingPackListInfo is called for each one,
                // and are returned in order of pack list number.
                foreach (var packList in context.PackListHeads.Where(p => p.ContractHeadId == request.ContractId).OrderBy(p => p.PackListNumber).ToList())
                    response.PackLists.Add(ShippingPackListInfo(context, packList));
                return response;
            });
        }

        /// <summary>
        /// Writes a pack list and its items (the list's items are those given: others are taken off); numbers a new
        /// list. A pack may be on one open pack list only.
        /// </summary>
        private static PackListHead PackListSave(FenlaRaEntities context, BaseRequest request, PackListHeadInformation information, out string failure)
        {
            failure = null;
            // A missing information object and an empty ContractHeadId are both refused with the
            // same message.
            if (information == null || information.ContractHeadId == Guid.Empty)
            {
                failure = "A pack list needs a contract";
                return null;
            }
            var items = information.Items ?? new List<PackListItemInformation>();
            var packIds = items.Select(i => i.PackId).ToList();
            var voided = (int)PackListStatus.Void;
            // This looks for any requested pack on a different head that is not void. For example,
            // saving list 15 with a pack that is on open list 12 fails, naming list 12; if list 12
            // is void, the save goes on. Only the first conflict found is reported.
            var elsewhere = (from i in context.PackListItems
                             join h in context.PackListHeads on i.PackListHeadId equals h.Id
                             where packIds.Contains(i.PackId) && h.Id != information.Id && h.PackListStatus != voided
                             select new { i.PackId, h.PackListNumber }).FirstOrDefault();
            if (elsewhere != null)
            {
                // The pack's tag number is read for the message only; a missing pack leaves the
                // tag blank.
                var tag = context.Packs.Where(p => p.Id == elsewhere.PackId).Select(p => p.TagNumber).FirstOrDefault();
                failure = "Pack " + tag + " is already on pack list " + elsewhere.PackListNumber;
                return null;
            }
            var packList = context.PackListHeads.FirstOrDefault(p => p.Id == information.Id);
            if (packList == null)
            {
                // A new head keeps the caller's Id, so items and later saves refer to the same
                // list.
                packList = new PackListHead { Id = information.Id, DateCreated = DateTime.Now, CreatedByUserId = request.UserId };
                context.PackListHeads.Add(packList);
            }
            ShippingCopy(information, packList, "Id", "DateCreated", "CreatedByUserId", "PackListNumber", "LockedByUserId", "LockedOn", "LockedWorkstation");
            // A number of zero marks a list that has not been numbered yet.
            if (packList.PackListNumber == 0)
            {
                var contract = context.ContractHeads.Find(packList.ContractHeadId);
                var yardId = contract == null ? (Guid?)null : contract.YardId;
                // A number supplied by the caller is kept. Otherwise, ShippingNextNumber is given
                // the contract's yard (null when the contract is not found) and the highest stored
                // pack list number, or 0 when no list has one.
                packList.PackListNumber = information.PackListNumber != 0 ? information.PackListNumber
                    : ShippingNextNumber(context, yardId, NextNumberType.PackingList, context.PackListHeads.Select(p => (long?)p.PackListNumber).Max() ?? 0);
            }
            var existing = context.PackListItems.Where(i => i.PackListHeadId == packList.Id).ToList();
            // Items whose pack is not in the request are removed. An empty item list therefore
            // clears the whole list. The removal walks a list already loaded by ToList, not the
            // live query.
            foreach (var removed in existing.Where(e => !packIds.Contains(e.PackId))) context.PackListItems.Remove(removed);
            foreach (var itemInformation in items)
            {
                // Items are matched by pack, so resending a pack updates its row in place instead
                // of adding a second one.
                var item = existing.FirstOrDefault(e => e.PackId == itemInformation.PackId);
                if (item == null)
                {
                    // A new row takes the caller's item Id, or a fresh one when that Id is empty.
                    item = new PackListItem { Id = itemInformation.Id == Guid.Empty ? Guid.NewGuid() : itemInformation.Id, PackId = itemInformation.PackId };
                    context.PackListItems.Add(item);
                }
                item.PackListHeadId = packList.Id;
                item.ContractItemId = itemInformation.ContractItemId;
                item.Units = itemInformation.Units;
            }
            // The final number is written back into the caller's information object.
            information.PackListNumber = packList.PackListNumber;
            return packList;
        }
        #endregion
    }
}
