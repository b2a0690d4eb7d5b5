/*
 * Builds report data for certificate cards and customer mailing labels from report parameters.
 * Each public method does its work inside Run with a data context. It pulls ids from a named
 * parameter through CashCardIds and returns all parameters as name/value pairs through
 * CashCardParameters. CashCardInformation combines one certificate with its customer, its issuing
 * yard and the customer's newest identification image into a card. A missing customer or yard
 * leaves those card fields unset, while a missing certificate gives null, which the callers turn
 * into a failure response.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Cash Transaction Card
        public CashTransactionCardReportResponse CashTransactionCardReport(CashTransactionCardReportRequest request)
        {
            return Run(request, context =>
            {
                var ids = CashCardIds(request.Parameters, "CertificateId");
                // Only the first id from the CertificateId parameter is used. An empty id list and
                // an unknown certificate both end in the same failure message.
                var card = ids.Count == 0 ? null : CashCardInformation(context, ids[0]);
                if (card == null) return new CashTransactionCardReportResponse { FailureInformation = "Certificate not found" };
                // UseImage tells the report whether this card carries a full identification image
                // to print.
                return new CashTransactionCardReportResponse { Report = card, Parameters = CashCardParameters(request.Parameters), UseImage = card.FullImage != null, Success = true };
            });
        }

        public BatchPrintCashTransactionCardReportResponse BatchPrintCashTransactionCardReport(BatchPrintCashTransactionCardReportRequest request)
        {
            return Run(request, context =>
            {
                // Certificates that are not found are dropped, so the call fails only when none of
                // the ids exists. UseImage is set as soon as at least one card has an image.
                var cards = CashCardIds(request.Parameters, "CertificateId").Select(id => CashCardInformation(context, id)).Where(c => c != null).ToList();
                if (cards.Count == 0) return new BatchPrintCashTransactionCardReportResponse { FailureInformation = "Certificate not found" };
                return new BatchPrintCashTransactionCardReportResponse { Report = cards, Parameters = CashCardParameters(request.Parameters), UseImage = cards.Any(c => c.FullImage != null), Success = true };
            });
        }

        public BatchPrintMailingLabelsReportResponse BatchPrintMailingLabelsReport(BatchPrintMailingLabelsReportRequest request)
        {
            return Run(request, context =>
            {
                var ids = CashCardIds(request.Parameters, "Customers");
                // Customers are loaded first and then sorted in memory by their position in the id
                // list, so labels follow the order the ids were given. Ids with no customer are
                // skipped, and an empty label list still counts as success.
                var labels = context.Customers.Where(c => ids.Contains(c.Id)).ToList()
                    .OrderBy(c => ids.IndexOf(c.Id))
                    .Select(c => new MailingLabelReportInformation
                    {
                        CustomerNumber = c.CustomerNumber,
                        CustomerName = ApprovalCustomerName(c),
                        Address1 = c.Address1,
                        Address2 = c.Address2,
                        City = c.City,
                        State = c.State,
                        Zip = c.Zip
                    }).ToList();
                return new BatchPrintMailingLabelsReportResponse { Report = labels, Parameters = CashCardParameters(request.Parameters), Success = true };
            });
        }
        #endregion

        #region Cash Transaction Card helpers
        /// <summary>The ids a report parameter carries: its own GuidValue and those of its chosen options.</summary>
        private static List<Guid> CashCardIds(List<ReportParameterInformation> parameters, string name)
        {
            var ids = new List<Guid>();
            // Matching on the parameter name ignores case, and every parameter with that name
            // contributes. A null parameter list gives an empty result.
            foreach (var parameter in (parameters ?? new List<ReportParameterInformation>()).Where(p => string.Equals(p.ParameterName, name, StringComparison.OrdinalIgnoreCase)))
            {
                if (parameter.GuidValue != Guid.Empty) ids.Add(parameter.GuidValue);
                // Example: a CertificateId parameter with GuidValue G1 and options G1 and G2
                // collects G1, G1, G2. Empty Guids are never added, and Distinct below removes the
                // repeated G1.
                if (parameter.ReportParameterOptions != null) ids.AddRange(parameter.ReportParameterOptions.Select(o => o.GuidValue).Where(g => g != Guid.Empty));
            }
            return ids.Distinct().ToList();
        }

        private static List<KeyValuePair<string, object>> CashCardParameters(List<ReportParameterInformation> parameters)
        {
            // Each parameter becomes one pair. Its value is the GuidValue when that is not empty,
            // otherwise TextValue, and GenericValue only when TextValue is null.
            return (parameters ?? new List<ReportParameterInformation>()).Select(p => new KeyValuePair<string, object>(p.ParameterName,
                p.GuidValue != Guid.Empty ? p.GuidValue : p.TextValue ?? p.GenericValue)).ToList();
        }

        private static CashTransactionCardInformation CashCardInformation(FenlaRaEntities context, Guid certificateId)
        {
            var certificate = context.CustomerCertificates.FirstOrDefault(c => c.Id == certificateId);
            // Null is returned only when the certificate itself is missing. A missing customer or
            // yard still yields a card.
            if (certificate == null) return null;
            var customer = context.Customers.FirstOrDefault(c => c.Id == certificate.CustomerId);
            var yard = context.Yards.FirstOrDefault(y => y.Id == certificate.IssuingYardId);
            // Takes the newest identification image of the certificate's customer by DateCreated.
            // With none, the card gets Guid.Empty as image id and a null image.
            var image = context.IdentificationImages.Where(i => i.CustomerId == certificate.CustomerId).OrderByDescending(i => i.DateCreated).FirstOrDefault();
            var card = new CashTransactionCardInformation
            {
                CertificateNumber = certificate.CertificateNumber,
                ExpirationDate = certificate.ExpirationDate,
                CustomerName = ApprovalCustomerName(customer),
                CustomerImageId = image == null ? Guid.Empty : image.Id,
                FullImage = image == null ? null : image.FullImage
            };
            if (customer != null)
            {
                card.CustomerNumber = customer.CustomerNumber;
                card.Address1 = customer.Address1;
                card.Address2 = customer.Address2;
                card.City = customer.City;
                card.State = customer.State;
                card.Zip = customer.Zip;
            }
            if (yard != null)
            {
                card.YardName = yard.Name;
                card.DealerIdentifier = yard.DealerIdentifier;
                card.YardAddress1 = yard.Address1;
                card.YardAddress2 = yard.Address2;
                card.YardCity = yard.City;
                card.YardState = yard.State;
                card.YardZip = yard.Zip;
            }
            return card;
        }
        #endregion
    }
}
