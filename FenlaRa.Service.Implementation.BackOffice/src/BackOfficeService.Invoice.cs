/*
 * Recalculates an invoice's money and manages its sales taxes. RecalculateInvoice gathers the
 * invoice's shipments and the contract of the first one, and InvoiceCalculate prices their items
 * to set the merchandise amount. InvoiceReplaceTaxes then deletes every stored tax link, re-adds
 * the given taxes as percentages of that amount and sets the amount due. The tax step reads
 * MerchandiseAmount, so it must run after pricing. RemoveInvoiceTaxes and AddInvoiceTaxes reuse
 * the replace step with an empty or a merged list. Changes reach the database only when BypassSave
 * is false.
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
        #region Invoice
        public RecalculateInvoiceResponse RecalculateInvoice(RecalculateInvoiceRequest request)
        {
            return Run(request, context =>
            {
                var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == request.InvoiceId);
                if (invoice == null) return new RecalculateInvoiceResponse { FailureInformation = "Invoice not found" };
                var shipments = context.ShipmentHeads.Where(s => s.InvoiceHeadId == invoice.Id).ToList();
                // With no shipments, FirstOrDefault yields the default id, no contract is normally
                // found, and pricing falls back to ship weights.
                var contractId = shipments.Select(s => s.ContractHeadId).FirstOrDefault();
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == contractId);
                InvoiceCalculate(context, invoice, shipments, contract != null && contract.InvoiceOnMillOn);
                // A null InvoiceTaxList counts as empty, so recalculating without a list drops
                // every stored tax.
                InvoiceReplaceTaxes(context, invoice, request.InvoiceTaxList);
                // With BypassSave the changes stay pending in the context for the caller to save.
                if (!request.BypassSave) context.SaveChanges();
                return new RecalculateInvoiceResponse { Success = true };
            });
        }

        public GetInvoiceShipmentsResponse GetInvoiceShipments(GetInvoiceShipmentsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetInvoiceShipmentsResponse { Success = true };
                // The query is materialized first, so the queries made inside ShippingShipmentInfo
                // do not run while this one is still being read.
                foreach (var shipment in context.ShipmentHeads.Where(s => s.InvoiceHeadId == request.InvoiceId).OrderBy(s => s.ShipmentNumber).ToList())
                    response.ShipmentHeadList.Add(ShippingShipmentInfo(context, shipment));
                return response;
            });
        }

        public RemoveInvoiceTaxesResponse RemoveInvoiceTaxes(RemoveInvoiceTaxesRequest request)
        {
            return Run(request, context =>
            {
                var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == request.InvoiceId);
                if (invoice == null) return new RemoveInvoiceTaxesResponse { FailureInformation = "Invoice not found" };
                // An empty list deletes every link and leaves AmountDue as merchandise plus
                // adjustment.
                InvoiceReplaceTaxes(context, invoice, new List<InvoiceTaxInformation>());
                if (!request.BypassSave) context.SaveChanges();
                return new RemoveInvoiceTaxesResponse { Success = true };
            });
        }

        public AddInvoiceTaxesResponse AddInvoiceTaxes(AddInvoiceTaxesRequest request)
        {
            return Run(request, context =>
            {
                var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == request.InvoiceId);
                if (invoice == null) return new AddInvoiceTaxesResponse { FailureInformation = "Invoice not found" };
                // Converting to a list first lets the projection into InvoiceTaxInformation run in
                // memory.
                var taxes = context.InvoiceHeadSalesTaxXLinks.Where(t => t.InvoiceHeadId == invoice.Id).ToList()
                    .Select(t => new InvoiceTaxInformation { Id = t.Id, InvoiceHeadId = t.InvoiceHeadId, SalesTaxId = t.SalesTaxId, TaxPercent = t.TaxPercent, TaxAmount = t.TaxAmount }).ToList();
                // Stored taxes win on a clash. For example, with A at 5% stored and A at 7% plus B
                // at 2% requested, A stays at 5% and B is added. All amounts are then recomputed
                // and every link is rewritten with a new Id.
                taxes.AddRange((request.InvoiceTaxList ?? new List<InvoiceTaxInformation>()).Where(t => taxes.All(e => e.SalesTaxId != t.SalesTaxId)));
                InvoiceReplaceTaxes(context, invoice, taxes);
                if (!request.BypassSave) context.SaveChanges();
                return new AddInvoiceTaxesResponse { Success = true };
            });
        }

        /// <summary>
        /// Prices each shipment item (price times ship or mill net weight, times its recovery percentage) and sets
        /// the invoice's ship-weight, mill-weight and merchandise amounts.
        /// </summary>
        private static void InvoiceCalculate(FenlaRaEntities context, InvoiceHead invoice, List<ShipmentHead> shipments, bool onMillWeights)
        {
            var ids = shipments.Select(s => s.Id).ToList();
            decimal shipAmount = 0, millAmount = 0;
            foreach (var item in context.ShipmentItems.Where(i => ids.Contains(i.ShipmentHeadId)).ToList())
            {
                // A recovery of 0 counts as 100%. For example, price 0.5, weight 2000 and recovery
                // 90 give 0.5 × 2000 × 0.9 = 900.00.
                var recovery = (item.RecoveryPercentage == 0 ? 100 : item.RecoveryPercentage) / 100m;
                // Both amounts are rounded per item before summing, so the invoice totals equal
                // the sum of the rounded item amounts.
                var ship = Math.Round(item.Price * item.TotalNetWeight * recovery, 2);
                var mill = Math.Round(item.Price * item.MillNetWeight * recovery, 2);
                item.ExtendedAmount = onMillWeights ? mill : ship;
                shipAmount += ship;
                millAmount += mill;
            }
            invoice.ShipWeightBasedAmount = shipAmount;
            invoice.MillWeightBasedAmount = millAmount;
            invoice.MerchandiseAmount = onMillWeights ? millAmount : shipAmount;
        }

        /// <summary>
        /// Replaces the invoice's taxes, each a percentage of the merchandise amount, and sets the amount due.
        /// </summary>
        private static void InvoiceReplaceTaxes(FenlaRaEntities context, InvoiceHead invoice, List<InvoiceTaxInformation> taxes)
        {
            // Old links are removed even when the new list is null or empty.
            foreach (var old in context.InvoiceHeadSalesTaxXLinks.Where(t => t.InvoiceHeadId == invoice.Id).ToList()) context.InvoiceHeadSalesTaxXLinks.Remove(old);
            decimal taxTotal = 0;
            foreach (var tax in taxes ?? new List<InvoiceTaxInformation>())
            {
                // Math.Round uses banker's rounding by default. For example, 1234.56 at 7.25%
                // gives 89.5056, which rounds to 89.51, while an exact 0.125 would round to 0.12.
                var amount = Math.Round(invoice.MerchandiseAmount * tax.TaxPercent / 100m, 2);
                // This writes the computed amount back into the caller's objects.
                tax.TaxAmount = amount;
                taxTotal += amount;
                context.InvoiceHeadSalesTaxXLinks.Add(new InvoiceHeadSalesTaxXLink { Id = Guid.NewGuid(), InvoiceHeadId = invoice.Id, SalesTaxId = tax.SalesTaxId, TaxPercent = tax.TaxPercent, TaxAmount = amount });
            }
            // A null AdjustmentAmount counts as zero.
            invoice.AmountDue = invoice.MerchandiseAmount + taxTotal + (invoice.AdjustmentAmount ?? 0);
        }

        /// <summary>
        /// Builds the invoice's outward view: copied header fields, tax lines, shipment ids and
        /// currency code.
        /// </summary>
        private static InvoiceInformation InvoiceInfo(FenlaRaEntities context, InvoiceHead invoice)
        {
            var information = new InvoiceInformation();
            ShippingCopy(invoice, information);
            // A left join keeps tax links whose sales tax row is missing; for those, TaxName comes
            // back null.
            information.Taxes = (from t in context.InvoiceHeadSalesTaxXLinks
                                 where t.InvoiceHeadId == invoice.Id
                                 join s in context.SalesTaxes on t.SalesTaxId equals s.Id into taxes
                                 from s in taxes.DefaultIfEmpty()
                                 select new { t.Id, t.InvoiceHeadId, t.SalesTaxId, t.TaxAmount, t.TaxPercent, s.TaxName }).ToList()
                .Select(t => new InvoiceTaxInformation { Id = t.Id, InvoiceHeadId = t.InvoiceHeadId, SalesTaxId = t.SalesTaxId, TaxAmount = t.TaxAmount, TaxPercent = t.TaxPercent, TaxName = t.TaxName }).ToList();
            information.ShipmentIds = context.ShipmentHeads.Where(s => s.InvoiceHeadId == invoice.Id).Select(s => s.Id).ToList();
            var currency = context.Currencies.FirstOrDefault(c => c.Id == invoice.CurrencyId);
            // If the currency is unknown, the name is an empty string.
            information.CurrencyName = currency == null ? string.Empty : currency.Code;
            return information;
        }
        #endregion
    }
}
