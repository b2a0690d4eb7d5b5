/*
 * Reads and writes certificate types, customer certificates and their scanned images through the
 * data context that Run hands to each operation. Writing operations change tracked entities and
 * call SaveChanges unless BypassSave is set; in that case the changes stay pending on the context.
 * List results are built by CertificateTypeListOf and CertificateListOf, which add commodity,
 * customer, user, type and yard names to the mapped rows. CertificateCommoditiesOf supplies a
 * type's linked commodities and CertificateValidOf the current certificate a customer holds. A
 * certificate number left blank on save comes from CertificateNextNumber.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Certificate
        public GetCertificateTypeResponse GetCertificateType(GetCertificateTypeRequest request)
        {
            return Run(request, context =>
            {
                var type = context.CertificateTypes.FirstOrDefault(t => t.Id == request.Id);
                if (type == null) return new GetCertificateTypeResponse { FailureInformation = "Certificate type not found" };
                var response = new GetCertificateTypeResponse { Success = true };
                var info = response.CertificateType;
                // Mapper.Map fills the CertificateType object the response already holds, rather
                // than a new one.
                Mapper.Map(type, info);
                var commodities = CertificateCommoditiesOf(context, type.Id);
                info.RelatedCommodities = commodities.Select(c => c.Id).ToList();
                // The linked commodities give both the id list and a joined text. Because
                // CertificateCommoditiesOf sorts by PrintDescription, commodities "Copper" and
                // "Brass" become "Brass, Copper".
                info.Commodity = string.Join(", ", commodities.Select(c => c.PrintDescription));
                // RequiredParameters holds what SaveCertificateType wrote with RulesParameterXml,
                // and RulesParameterList turns it back into a list.
                info.ParameterList = RulesParameterList(type.RequiredParameters);
                return response;
            });
        }

        public SaveCertificateTypeResponse SaveCertificateType(SaveCertificateTypeRequest request)
        {
            return Run(request, context =>
            {
                var info = request.CertificateType;
                if (string.IsNullOrWhiteSpace(info.Code)) return new SaveCertificateTypeResponse { FailureInformation = "A certificate type needs a code" };
                // The id is assigned before the duplicate-code check, so a new type is compared
                // against every existing type's code.
                if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                // Codes must be unique across types. Example: saving type X with code "A" fails if
                // another type already has code "A", but re-saving type X itself with "A" passes.
                if (context.CertificateTypes.Any(t => t.Id != info.Id && t.Code == info.Code)) return new SaveCertificateTypeResponse { FailureInformation = "The code " + info.Code + " is already used" };
                var type = context.CertificateTypes.FirstOrDefault(t => t.Id == info.Id);
                if (type == null)
                {
                    type = new CertificateType { Id = info.Id };
                    context.CertificateTypes.Add(type);
                }
                // The mapping runs on the tracked entity. RequiredParameters is then overwritten
                // with the form built from the parameter list.
                Mapper.Map(info, type);
                type.RequiredParameters = RulesParameterXml(info.ParameterList);
                // Synchronises the commodity links with RelatedCommodities. Example: existing
                // links A and B with related B and C removes A, keeps B and adds C. A null list
                // removes every link.
                var links = context.CertificateTypeCommodityXLinks.Where(l => l.CertificateTypeId == type.Id).ToList();
                var related = info.RelatedCommodities ?? new List<Guid>();
                context.CertificateTypeCommodityXLinks.RemoveRange(links.Where(l => !related.Contains(l.CommodityId)));
                // Distinct stops an id repeated in RelatedCommodities from creating two links.
                foreach (var commodityId in related.Distinct().Where(c => links.All(l => l.CommodityId != c)))
                    context.CertificateTypeCommodityXLinks.Add(new CertificateTypeCommodityXLink { Id = Guid.NewGuid(), CertificateTypeId = type.Id, CommodityId = commodityId });
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCertificateTypeResponse { Success = true };
            });
        }

        public GetCertificateTypesResponse GetCertificateTypes(GetCertificateTypesRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCertificateTypesResponse { Success = true };
                // Disabled types are left out unless IncludeInactive is set. Results are sorted by
                // Code.
                response.CertificateTypes.AddRange(CertificateTypeListOf(context, context.CertificateTypes.Where(t => request.IncludeInactive || !t.IsDisabled).OrderBy(t => t.Code).ToList()));
                return response;
            });
        }

        public GetCertificateTypesByIdsResponse GetCertificateTypesByIds(GetCertificateTypesByIdsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCertificateTypesByIdsResponse { Success = true };
                // Ids with no type are simply absent from the result, and disabled types are
                // included.
                response.CertificateTypes.AddRange(CertificateTypeListOf(context, context.CertificateTypes.Where(t => request.Ids.Contains(t.Id)).OrderBy(t => t.Code).ToList()));
                return response;
            });
        }

        public GetCertificateTypesForTicketResponse GetCertificateTypesForTicket(GetCertificateTypesForTicketRequest request)
        {
            return Run(request, context =>
            {
                var ticket = context.TicketHeads.FirstOrDefault(t => t.Id == request.TicketId);
                // The pay-to party takes precedence over the ticket's customer. Without a ticket,
                // CertificateValidOf searches with an empty customer id.
                var customerId = ticket == null ? Guid.Empty : ticket.PayToId ?? ticket.CustomerId;
                var response = new GetCertificateTypesForTicketResponse { Success = true };
                foreach (var typeInfo in CertificateTypeListOf(context, context.CertificateTypes.Where(t => request.Ids.Contains(t.Id)).OrderBy(t => t.Code).ToList()))
                {
                    var item = new CertificateTypeForTicketListInformation { CertificateTypeInfo = typeInfo, RestrictsAllCommodities = typeInfo.ApplyAllCommodities };
                    item.RestrictedCommodities = CertificateCommoditiesOf(context, typeInfo.Id).Select(c => new UserDefinedListValueQuickInformation { Id = c.Id, CodeValue = c.PrintDescription }).ToList();
                    // Looks for the customer's current active, unexpired certificate of this type
                    // to flag that the customer already holds it.
                    var valid = CertificateValidOf(context, customerId, typeInfo.Id);
                    if (valid != null)
                    {
                        item.CustomerHasValidType = true;
                        // Reuses CertificateListOf on a one-element list so the row gets the same
                        // names as other certificate lists.
                        item.CustomerRelatedCertificate = CertificateListOf(context, new List<CustomerCertificate> { valid }).Single();
                    }
                    response.CertificateTypes.Add(item);
                }
                return response;
            });
        }

        public GetCertificateResponse GetCertificate(GetCertificateRequest request)
        {
            return Run(request, context =>
            {
                var certificate = context.CustomerCertificates.FirstOrDefault(c => c.Id == request.Id);
                if (certificate == null) return new GetCertificateResponse { FailureInformation = "Certificate not found" };
                var response = new GetCertificateResponse { Success = true };
                Mapper.Map(certificate, response.Certificate);
                return response;
            });
        }

        public GetCertificatesByNumberResponse GetCertificatesByNumber(GetCertificatesByNumberRequest request)
        {
            return Run(request, context =>
            {
                // The number is trimmed and matched exactly. An empty CustomerId means
                // certificates of any customer are returned.
                var number = (request.Number ?? string.Empty).Trim();
                var certificates = context.CustomerCertificates.Where(c => c.CertificateNumber == number);
                if (request.CustomerId != Guid.Empty) certificates = certificates.Where(c => c.CustomerId == request.CustomerId);
                if (request.ApplicationOnly) certificates = certificates.Where(c => c.IsApplication);
                var response = new GetCertificatesByNumberResponse { Success = true };
                foreach (var certificate in certificates.OrderByDescending(c => c.DateCreated).ToList())
                {
                    var item = new CertificateInformation();
                    Mapper.Map(certificate, item);
                    response.Certificates.Add(item);
                }
                // Images come from the customer of the newest returned certificate. Face and
                // signature are each taken from the newest identification record that has one, so
                // they may come from different records. The thumb image is the first fingerprint
                // found, in no set order.
                if (request.GetImages && response.Certificates.Count > 0)
                {
                    var customerId = response.Certificates[0].CustomerId;
                    response.FaceImage = context.IdentificationImages.Where(i => i.CustomerId == customerId && i.FaceImage != null).OrderByDescending(i => i.DateCreated).Select(i => i.FaceImage).FirstOrDefault();
                    response.SigImage = context.IdentificationImages.Where(i => i.CustomerId == customerId && i.SignatureImage != null).OrderByDescending(i => i.DateCreated).Select(i => i.SignatureImage).FirstOrDefault();
                    response.ThumbImage = context.Fingerprints.Where(f => f.CustomerId == customerId).Select(f => f.Image).FirstOrDefault();
                }
                return response;
            });
        }

        public SaveCertificateResponse SaveCertificate(SaveCertificateRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Certificate;
                var type = context.CertificateTypes.FirstOrDefault(t => t.Id == info.CertificateTypeId);
                if (type == null) return new SaveCertificateResponse { FailureInformation = "Certificate type not found" };
                if (!context.Customers.Any(c => c.Id == info.CustomerId)) return new SaveCertificateResponse { FailureInformation = "Customer not found" };
                // A new id is assigned here, so the lookup below finds nothing and a new
                // certificate is created.
                if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                var certificate = context.CustomerCertificates.FirstOrDefault(c => c.Id == info.Id);
                if (certificate == null)
                {
                    certificate = new CustomerCertificate { Id = info.Id };
                    context.CustomerCertificates.Add(certificate);
                    // DateTime.MinValue counts as unset. These defaults are written into the
                    // request data before Map so they reach the new entity; an existing
                    // certificate takes whatever values the request carries.
                    if (info.DateCreated == DateTime.MinValue) info.DateCreated = DateTime.Now;
                    // The current user is preferred over the request's UserId when filling in who
                    // created the certificate.
                    if (info.UserId == Guid.Empty) info.UserId = request.CurrentUserId != Guid.Empty ? request.CurrentUserId : request.UserId;
                }
                // A blank number is generated before mapping so it is stored on the entity. The
                // customer existence check above guarantees CertificateNextNumber finds the
                // customer.
                if (string.IsNullOrWhiteSpace(info.CertificateNumber)) info.CertificateNumber = CertificateNextNumber(context, type, info.CustomerId);
                Mapper.Map(info, certificate);
                // LastModifiedDate is set after Map, so any value from the request is replaced.
                certificate.LastModifiedDate = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCertificateResponse { Success = true };
            });
        }

        public SaveCertificateImageResponse SaveCertificateImage(SaveCertificateImageRequest request)
        {
            return Run(request, context =>
            {
                var info = request.CertificateImage;
                if (!context.CustomerCertificates.Any(c => c.Id == info.CertificateId)) return new SaveCertificateImageResponse { FailureInformation = "Certificate not found" };
                // An empty id always creates a new image, while a given id that is not found
                // creates one with that id.
                var image = info.Id == Guid.Empty ? null : context.CertificateImages.FirstOrDefault(i => i.Id == info.Id);
                if (image == null)
                {
                    image = new CertificateImage { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id, DateCreated = DateTime.Now };
                    context.CertificateImages.Add(image);
                }
                image.CertificateId = info.CertificateId;
                image.CertificateImage1 = info.CertificateImage;
                // The existence check above means First finds the certificate. Marking it IsScan
                // records that a scan is attached.
                var certificate = context.CustomerCertificates.First(c => c.Id == info.CertificateId);
                certificate.IsScan = true;
                certificate.LastModifiedDate = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveCertificateImageResponse { Success = true };
            });
        }

        public UpdateCertificatePrintDateResponse UpdateCertificatePrintDate(UpdateCertificatePrintDateRequest request)
        {
            return Run(request, context =>
            {
                // Ids that match no certificate are ignored.
                foreach (var certificate in context.CustomerCertificates.Where(c => request.CertificateIds.Contains(c.Id)).ToList())
                {
                    certificate.LastPrinted = request.DatePrinted;
                    // Clearing BatchPrint removes the certificate from what
                    // GetCertificatesForPrinting returns.
                    if (request.PostBatchPrint) certificate.BatchPrint = false;
                    certificate.LastModifiedDate = DateTime.Now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateCertificatePrintDateResponse { Success = true };
            });
        }

        public GetCertificatesByCustomerResponse GetCertificatesByCustomer(GetCertificatesByCustomerRequest request)
        {
            return Run(request, context =>
            {
                var certificates = context.CustomerCertificates.Where(c => c.CustomerId == request.CustomerId);
                if (request.ActiveOnly)
                {
                    // Active-only means Active status and no expiration date or one on or after
                    // today. A certificate expiring today is still listed; one that expired
                    // yesterday is not.
                    var active = (int)CertificateStatus.Active;
                    var today = DateTime.Today;
                    certificates = certificates.Where(c => c.Status == active && (c.ExpirationDate == null || c.ExpirationDate >= today));
                }
                var response = new GetCertificatesByCustomerResponse { Success = true };
                response.Certificates.AddRange(CertificateListOf(context, certificates.OrderByDescending(c => c.DateCreated).ToList()));
                return response;
            });
        }

        public SearchCertificateTypeResponse SearchCertificateType(SearchCertificateTypeRequest request)
        {
            return Run(request, context =>
            {
                var text = (request.SearchText ?? string.Empty).Trim();
                // Empty search text matches every type. Otherwise the text may appear anywhere in
                // Code or Description.
                var types = context.CertificateTypes.Where(t => (request.IncludeInactive || !t.IsDisabled) && (text == string.Empty || t.Code.Contains(text) || t.Description.Contains(text)));
                var response = new SearchCertificateTypeResponse { Success = true };
                response.Types.AddRange(CertificateTypeListOf(context, types.OrderBy(t => t.Code).ToList()));
                return response;
            });
        }

        public SearchCertificateResponse SearchCertificate(SearchCertificateRequest request)
        {
            return Run(request, context =>
            {
                var text = (request.SearchText ?? string.Empty).Trim();
                // The inner join drops certificates whose customer row is missing. The customer
                // number must start with the text, while the other fields only need to contain it.
                var certificates = from certificate in context.CustomerCertificates
                                   join customer in context.Customers on certificate.CustomerId equals customer.Id
                                   where text == string.Empty || certificate.CertificateNumber.Contains(text) || customer.Company.Contains(text) || customer.LastName.Contains(text) ||
                                         customer.FirstName.Contains(text) || customer.CustomerNumber.StartsWith(text)
                                   select certificate;
                var response = new SearchCertificateResponse { Success = true };
                response.Types.AddRange(CertificateListOf(context, certificates.OrderByDescending(c => c.DateCreated).ToList()));
                return response;
            });
        }

        public UpdateCertificateListDataResponse UpdateCertificateListData(UpdateCertificateListDataRequest request)
        {
            return Run(request, context =>
            {
                foreach (var info in request.Certificates)
                {
                    // Matching by number and customer can update several certificates per entry;
                    // matching by id updates at most one.
                    var certificates = request.UpdateBasedOnNumber
                        ? context.CustomerCertificates.Where(c => c.CertificateNumber == info.CertificateNumber && c.CustomerId == info.CustomerId).ToList()
                        : context.CustomerCertificates.Where(c => c.Id == info.Id).ToList();
                    foreach (var certificate in certificates)
                    {
                        // DateTime.MinValue leaves LastPrinted untouched and a null expiration
                        // keeps the stored one. BatchPrint and Status are always overwritten from
                        // the entry.
                        if (request.DatePrinted != DateTime.MinValue) certificate.LastPrinted = request.DatePrinted;
                        certificate.BatchPrint = info.BatchPrint;
                        certificate.Status = info.Status;
                        if (info.ExpirationDate != null) certificate.ExpirationDate = info.ExpirationDate;
                        certificate.LastModifiedDate = DateTime.Now;
                    }
                }
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateCertificateListDataResponse { Success = true };
            });
        }

        public GetCertificatesForPrintingResponse GetCertificatesForPrinting(GetCertificatesForPrintingRequest request)
        {
            return Run(request, context =>
            {
                // Only certificates flagged for batch printing are returned, oldest first.
                // CertificatesOnly excludes applications, and a null or empty yard list applies no
                // yard filter.
                var certificates = context.CustomerCertificates.Where(c => c.BatchPrint);
                if (request.CertificatesOnly) certificates = certificates.Where(c => !c.IsApplication);
                if (request.YardIds != null && request.YardIds.Count > 0) certificates = certificates.Where(c => request.YardIds.Contains(c.IssuingYardId));
                var response = new GetCertificatesForPrintingResponse { Success = true };
                response.Certificates.AddRange(CertificateListOf(context, certificates.OrderBy(c => c.DateCreated).ToList()));
                return response;
            });
        }

        public GetCertificateForApplicationResponse GetCertificateForApplication(GetCertificateForApplicationRequest request)
        {
            return Run(request, context =>
            {
                var application = context.CustomerCertificates.FirstOrDefault(c => c.Id == request.ApplicationId);
                if (application == null) return new GetCertificateForApplicationResponse { FailureInformation = "Application not found" };
                // Without a requested number, the application's own number is used to find the
                // certificate.
                var number = string.IsNullOrWhiteSpace(request.CertificateNumber) ? application.CertificateNumber : request.CertificateNumber;
                // Returns the newest issued certificate, not an application, with the same
                // customer, type and number as the application.
                var certificate = context.CustomerCertificates.Where(c => c.CustomerId == application.CustomerId && c.CertificateTypeId == application.CertificateTypeId && !c.IsApplication && c.CertificateNumber == number)
                    .OrderByDescending(c => c.DateCreated).FirstOrDefault();
                if (certificate == null) return new GetCertificateForApplicationResponse { FailureInformation = "No certificate issued for this application" };
                return new GetCertificateForApplicationResponse { Success = true, Certificate = CertificateListOf(context, new List<CustomerCertificate> { certificate }).Single() };
            });
        }

        public GetCertificateImageResponse GetCertificateImage(GetCertificateImageRequest request)
        {
            return Run(request, context =>
            {
                var certificate = context.CustomerCertificates.FirstOrDefault(c => c.Id == request.CertificateId);
                if (certificate == null) return new GetCertificateImageResponse { FailureInformation = "Certificate not found" };
                var response = new GetCertificateImageResponse { Success = true };
                // Only the newest scan of the certificate is returned. With none, CertificateImage
                // is left as the response holds it.
                var image = context.CertificateImages.Where(i => i.CertificateId == certificate.Id).OrderByDescending(i => i.DateCreated).FirstOrDefault();
                if (image != null) response.CertificateImage = new CertificateImageInformation { Id = image.Id, CertificateId = image.CertificateId, CertificateImage = image.CertificateImage1, DateCreated = image.DateCreated };
                response.FaceImage = context.IdentificationImages.Where(i => i.CustomerId == certificate.CustomerId && i.FaceImage != null).OrderByDescending(i => i.DateCreated).Select(i => i.FaceImage).FirstOrDefault();
                response.SigImage = context.IdentificationImages.Where(i => i.CustomerId == certificate.CustomerId && i.SignatureImage != null).OrderByDescending(i => i.DateCreated).Select(i => i.SignatureImage).FirstOrDefault();
                response.ThumbImage = context.Fingerprints.Where(f => f.CustomerId == certificate.CustomerId).Select(f => f.Image).FirstOrDefault();
                return response;
            });
        }

        private static List<Commodity> CertificateCommoditiesOf(FenlaRaEntities context, Guid typeId)
        {
            // Returns the commodities linked to the type, sorted by PrintDescription. A type with
            // no links gives an empty list.
            return (from link in context.CertificateTypeCommodityXLinks
                    join commodity in context.Commodities on link.CommodityId equals commodity.Id
                    where link.CertificateTypeId == typeId
                    orderby commodity.PrintDescription
                    select commodity).ToList();
        }

        /// <summary>The customer's active, unexpired certificate of the type (the latest), or null.</summary>
        private static CustomerCertificate CertificateValidOf(FenlaRaEntities context, Guid customerId, Guid typeId)
        {
            var active = (int)CertificateStatus.Active;
            var today = DateTime.Today;
            // The Status field is compared against the Active value converted to int, and
            // applications never count. When several qualify, the newest by DateCreated wins.
            return context.CustomerCertificates.Where(c => c.CustomerId == customerId && c.CertificateTypeId == typeId && c.Status == active && !c.IsApplication && (c.ExpirationDate == null || c.ExpirationDate >= today))
                .OrderByDescending(c => c.DateCreated).FirstOrDefault();
        }

        private static string CertificateNextNumber(FenlaRaEntities context, CertificateType type, Guid customerId)
        {
            // First requires the customer to exist; SaveCertificate checks this before calling.
            var customer = context.Customers.First(c => c.Id == customerId);
            // A type with no DefaultNumberType is treated as Auto_Generate. Numbering by customer
            // number or ID number returns those customer fields directly; every other value falls
            // through to the numeric sequence below.
            switch ((CertificateNumberType)(type.DefaultNumberType ?? (int)CertificateNumberType.Auto_Generate))
            {
                case CertificateNumberType.Customer_Number: return customer.CustomerNumber;
                case CertificateNumberType.Drivers_License: return customer.IdNumber;
            }
            // Takes the highest numeric number among this type's certificates and adds one,
            // skipping non-numeric ones. Example: "7", "12" and "X-3" give "13"; with no numeric
            // numbers the result is "1".
            long highest = 0;
            foreach (var number in context.CustomerCertificates.Where(c => c.CertificateTypeId == type.Id).Select(c => c.CertificateNumber).ToList())
            {
                long value;
                if (long.TryParse(number, out value) && value > highest) highest = value;
            }
            return (highest + 1).ToString();
        }

        private static List<CertificateTypeListInformation> CertificateTypeListOf(FenlaRaEntities context, List<CertificateType> types)
        {
            var list = new List<CertificateTypeListInformation>();
            foreach (var type in types)
            {
                var item = new CertificateTypeListInformation();
                Mapper.Map(type, item);
                var commodities = CertificateCommoditiesOf(context, type.Id);
                // Example: a type without ApplyAllCommodities and with two linked commodities gets
                // Many; with none it gets None. ApplyAllCommodities gives All regardless of the
                // links.
                item.CommoditiesDetail = type.ApplyAllCommodities ? CertificateTypeCommodities.All : commodities.Count == 0 ? CertificateTypeCommodities.None : commodities.Count == 1 ? CertificateTypeCommodities.Single : CertificateTypeCommodities.Many;
                item.Commodity = string.Join(", ", commodities.Select(c => c.PrintDescription));
                // Shows the name of the origination yard, or an empty string when no yard matches.
                item.Yard = context.Yards.Where(y => y.Id == type.OriginationYardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty;
                list.Add(item);
            }
            return list;
        }

        /// <summary>The certificates as listed, their customers, users, types and yards read once for all of them.</summary>
        private static List<CertificateListInformation> CertificateListOf(FenlaRaEntities context, List<CustomerCertificate> certificates)
        {
            // One query per kind of related row serves all certificates, and the output keeps the
            // input order.
            var customerIds = certificates.Select(c => c.CustomerId).Distinct().ToList();
            var customers = context.Customers.Where(c => customerIds.Contains(c.Id)).ToList();
            var userIds = certificates.Select(c => c.UserId).Distinct().ToList();
            var users = context.Users.Where(u => userIds.Contains(u.Id)).Select(u => new { u.Id, u.UserName }).ToList();
            var typeIds = certificates.Select(c => c.CertificateTypeId).Distinct().ToList();
            var types = context.CertificateTypes.Where(t => typeIds.Contains(t.Id)).ToList();
            var yardIds = certificates.Select(c => c.IssuingYardId).Distinct().ToList();
            var yards = context.Yards.Where(y => yardIds.Contains(y.Id)).Select(y => new { y.Id, y.Name }).ToList();
            var list = new List<CertificateListInformation>();
            foreach (var certificate in certificates)
            {
                var item = new CertificateListInformation();
                Mapper.Map(certificate, item);
                var customer = customers.FirstOrDefault(c => c.Id == certificate.CustomerId);
                // Missing customers, users and yards become empty strings, so every certificate
                // still produces a row.
                item.Customer = customer == null ? string.Empty : CustomerDisplayName(customer);
                item.User = users.Where(u => u.Id == certificate.UserId).Select(u => u.UserName).FirstOrDefault() ?? string.Empty;
                var type = types.FirstOrDefault(t => t.Id == certificate.CertificateTypeId);
                // When the type is missing, its code, application type and customer-provided flag
                // keep the values Map left on the item.
                if (type != null)
                {
                    item.CertificateType = type.Code;
                    item.ApplicationType = type.ApplicationType;
                    item.IsProvidedByCustomer = type.IsProvidedByCustomer;
                }
                item.Yard = yards.Where(y => y.Id == certificate.IssuingYardId).Select(y => y.Name).FirstOrDefault() ?? string.Empty;
                list.Add(item);
            }
            return list;
        }
        #endregion
    }
}
