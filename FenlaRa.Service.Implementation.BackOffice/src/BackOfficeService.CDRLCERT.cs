/*
 * Builds the data for a customer certificate report. It finds the certificate named by the
 * CertificateId parameter, then gathers its customer, issuing yard, gender and ID type codes,
 * newest identification image, newest signature image, a fingerprint and the issuing user's seal
 * into one report object. The request's parameters are echoed back with the report.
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
        #region CDRLCERT
        public TexasDpsCertificateResponse TexasDpsCertificate(TexasDpsCertificateRequest request)
        {
            return Run(request, context =>
            {
                // Takes the Guid value of the first parameter named CertificateId.
                var certificateId = request.Parameters.Where(p => p.ParameterName == "CertificateId").Select(p => p.GuidValue).FirstOrDefault();
                var certificate = context.CustomerCertificates.FirstOrDefault(c => c.Id == certificateId);
                if (certificate == null) return new TexasDpsCertificateResponse { FailureInformation = "Certificate not found" };
                // A missing customer or yard is replaced by a blank entity, so the lookups and
                // field reads below still run.
                var customer = context.Customers.FirstOrDefault(c => c.Id == certificate.CustomerId) ?? new Customer();
                var yard = context.Yards.FirstOrDefault(y => y.Id == certificate.IssuingYardId) ?? new Yard();
                // The gender code is empty when no value is found. Any code starting with F, in
                // any case, marks the report as female.
                var gender = context.UserDefinedListValues.Where(v => v.Id == customer.GenderUdlvId).Select(v => v.CodeValue).FirstOrDefault() ?? string.Empty;
                // Upper-casing lets the ID type checks match any case. A code of dl, or a value
                // containing driver, marks a driver's license type.
                var idType = (context.UserDefinedListValues.Where(v => v.Id == customer.IdTypeUdlvId).Select(v => v.CodeValue).FirstOrDefault() ?? string.Empty).ToUpperInvariant();
                // The newest image of any kind supplies the photo. The signature comes from the
                // newest image that has one, which may be an older record.
                var image = context.IdentificationImages.Where(i => i.CustomerId == customer.Id).OrderByDescending(i => i.DateCreated).FirstOrDefault();
                var signature = context.IdentificationImages.Where(i => i.CustomerId == customer.Id && i.SignatureImage != null).OrderByDescending(i => i.DateCreated).FirstOrDefault();
                // Any fingerprint of the customer serves. When there is none,
                // ThumbprintUnavailable is set.
                var fingerprint = context.Fingerprints.FirstOrDefault(f => f.CustomerId == customer.Id);
                var report = new TexasCertificateReportInformation
                {
                    DefaultNumber = certificate.CertificateNumber, ExpirationDate = certificate.ExpirationDate, YardName = yard.Name, StateRegistrationNumber = yard.DealerIdentifier,
                    IsRenewal = certificate.IsRenewal, CustomerName = CustomerDisplayName(customer), IsFemale = gender.StartsWith("F", StringComparison.OrdinalIgnoreCase),
                    DateOfBirth = customer.BirthDate, IdNumber = customer.IdNumber, IdState = customer.IdState, IsDlIdType = idType.Contains("DRIVER") || idType == "DL",
                    IsMilitaryIdType = idType.Contains("MILITARY"), IsIdCardType = idType.Contains("ID CARD") || idType == "ID", Address1 = customer.Address1, Address2 = customer.Address2,
                    Phone = customer.Phone, City = customer.City, State = customer.State, Zip = customer.Zip, ThumbprintUnavailable = fingerprint == null,
                    CustomerImageId = image == null ? Guid.Empty : image.Id, ThumbprintId = fingerprint == null ? Guid.Empty : fingerprint.Id,
                    CustomerSignatureId = signature == null ? Guid.Empty : signature.Id, UserSignature = context.Users.Where(u => u.Id == certificate.UserId).Select(u => u.UserSeal).FirstOrDefault(),
                    DateCreated = certificate.DateCreated, FullImage = image == null ? null : image.FullImage
                };
                // UseImage is true only when the newest image carries a full image.
                var response = new TexasDpsCertificateResponse { Success = true, Report = report, UseImage = report.FullImage != null };
                // Each parameter is echoed with its Guid value when that is set, and otherwise
                // with its text value.
                foreach (var parameter in request.Parameters)
                    response.Parameters.Add(new KeyValuePair<string, object>(parameter.ParameterName, parameter.GuidValue != Guid.Empty ? parameter.GuidValue : parameter.TextValue));
                return response;
            });
        }
        #endregion
    }
}
