/*
 * Records the receipt of a transfer sent between yards: a received head and its items are added or
 * updated from the given information. Reading looks the receipt up by the sent transfer it
 * answers. Adding and updating both go through TransferReceivedSave after their own checks. That
 * helper fills defaults from the sent head and, when the receipt has Received status, moves the
 * items' packs to the receiving yard and marks the sent transfer Arrived.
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
        #region TransferReceived
        public UpdateTransferReceivedHeadResponse UpdateTransferReceivedHead(UpdateTransferReceivedHeadRequest request)
        {
            return Run(request, context =>
            {
                var information = request.TransferReceivedHead;
                // Updating needs an existing received head with the given Id; it never creates
                // one.
                if (information == null || !context.TransferReceivedHeads.Any(r => r.Id == information.Id)) return new UpdateTransferReceivedHeadResponse { FailureInformation = "Received transfer not found" };
                TransferReceivedSave(context, request, information);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateTransferReceivedHeadResponse { Success = true };
            });
        }

        public AddTransferReceivedHeadResponse AddTransferReceivedHead(AddTransferReceivedHeadRequest request)
        {
            return Run(request, context =>
            {
                var information = request.TransferReceivedHead;
                if (information == null || !context.TransferSentHeads.Any(t => t.Id == information.TransferSentHeadId)) return new AddTransferReceivedHeadResponse { FailureInformation = "Sent transfer not found" };
                // A sent transfer can be received only once. A second receipt is refused whether
                // it reuses the Id or the sent transfer.
                if (context.TransferReceivedHeads.Any(r => r.Id == information.Id || r.TransferSentHeadId == information.TransferSentHeadId))
                    return new AddTransferReceivedHeadResponse { FailureInformation = "The transfer has been received already" };
                TransferReceivedSave(context, request, information);
                if (!request.BypassSave) context.SaveChanges();
                return new AddTransferReceivedHeadResponse { Success = true };
            });
        }

        public GetTransferReceivedHeadResponse GetTransferReceivedHead(GetTransferReceivedHeadRequest request)
        {
            return Run(request, context =>
            {
                // The lookup is keyed by the sent transfer's id. No receipt yet is a successful
                // answer with TransferReceivedHeadExists false, not a failure.
                var received = context.TransferReceivedHeads.FirstOrDefault(r => r.TransferSentHeadId == request.TransferSentHeadId);
                if (received == null) return new GetTransferReceivedHeadResponse { TransferReceivedHeadExists = false, Success = true };
                var information = new TransferReceivedHeadInformation();
                ShippingCopy(received, information);
                information.Items = context.TransferReceivedItems.Where(i => i.TransferReceivedHeadId == received.Id).OrderBy(i => i.DateCreated).ToList().Select(i =>
                {
                    var item = new TransferReceivedItemInformation();
                    ShippingCopy(i, item);
                    // Each item carries the head's transfer number.
                    item.TransferNumber = received.TransferNumber;
                    return item;
                }).ToList();
                return new GetTransferReceivedHeadResponse { TransferReceivedHead = information, TransferReceivedHeadExists = true, Success = true };
            });
        }

        /// <summary>
        /// Writes a received transfer and its items. Once received, the sent transfer is arrived and each received
        /// pack is a closed pack of the receiving yard; a rejected (void) item leaves its pack where it was.
        /// </summary>
        private static TransferReceivedHead TransferReceivedSave(FenlaRaEntities context, BaseRequest request, TransferReceivedHeadInformation information)
        {
            // First throws when no sent transfer matches; AddTransferReceivedHead checks for this
            // before calling.
            var sent = context.TransferSentHeads.First(t => t.Id == information.TransferSentHeadId);
            var received = context.TransferReceivedHeads.FirstOrDefault(r => r.Id == information.Id);
            if (received == null)
            {
                received = new TransferReceivedHead { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                context.TransferReceivedHeads.Add(received);
            }
            ShippingCopy(information, received, "Id", "LockedByUserId", "LockedOn", "LockedWorkstation");
            // These defaults fill only what the copied information left empty: the accepting user
            // from the request, the yard from the sent head's ToYardId, the delivery date as now,
            // and the internal transfer number from the sent head. The transfer number itself is
            // always taken from the sent head.
            if (received.AcceptedByUserId == Guid.Empty) received.AcceptedByUserId = request.UserId;
            if (received.YardId == Guid.Empty) received.YardId = sent.ToYardId;
            if (received.DateDelivered == DateTime.MinValue) received.DateDelivered = DateTime.Now;
            received.TransferNumber = sent.TransferNumber;
            if (string.IsNullOrEmpty(received.InternalTransferNumber)) received.InternalTransferNumber = sent.InternalTransferNumber;
            // Net weight is recomputed when gross or tare is set; for example, gross 12000 and
            // tare 4000 give 8000. When both are zero, the copied NetWeight is kept.
            if (received.GrossWeight != 0 || received.TareWeight != 0) received.NetWeight = received.GrossWeight - received.TareWeight;
            // This is read once, after the copy, so the head status in this request decides both
            // the pack moves for every item and the update of the sent head.
            var isReceived = received.TransferReceivedStatus == (int)TransferReceivedStatus.Received;
            foreach (var itemInformation in information.Items ?? new List<TransferReceivedItemInformation>())
            {
                var item = context.TransferReceivedItems.FirstOrDefault(i => i.Id == itemInformation.Id);
                if (item == null)
                {
                    item = new TransferReceivedItem { Id = itemInformation.Id == Guid.Empty ? Guid.NewGuid() : itemInformation.Id, DateCreated = DateTime.Now };
                    context.TransferReceivedItems.Add(item);
                }
                ShippingCopy(itemInformation, item, "Id", "DateCreated");
                item.TransferReceivedHeadId = received.Id;
                if (item.GrossWeight != 0 || item.TareWeight != 0) item.NetWeight = item.GrossWeight - item.TareWeight;
                // Only non-void items whose pack is found are moved. A missing pack is passed over
                // without failing.
                if (isReceived && item.PackId != null && item.ItemStatus != (int)TransferItemStatus.Void)
                {
                    var pack = context.Packs.FirstOrDefault(p => p.Id == item.PackId);
                    if (pack != null)
                    {
                        pack.YardId = received.YardId;
                        pack.PackStatus = (int)PackStatus.Closed;
                    }
                }
            }
            // The sent transfer's delivery date follows the receipt's, including the default set
            // above.
            if (isReceived)
            {
                sent.TransferStatus = (int)TransferSentStatus.Arrived;
                sent.DateDelivered = received.DateDelivered;
            }
            return received;
        }
        #endregion
    }
}
