/*
 * Loads and saves a yard's back-office options: the combo-box lists, the yard's details, and its
 * general, payment, camera-service, sales-tax, image and license settings. Each public method does
 * its work inside Run with an entity context. The read path turns null columns into empty strings
 * and stamps the yard id on each options block even when no row is stored. The save path reuses
 * the first stored row for the yard or adds a new one for each options table, and commits
 * everything in one SaveChanges at the end. The two private helpers build the list-value and
 * sales-tax information objects.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region GeneralOptions
        public GetGeneralOptionsComboListsResponse GetGeneralOptionsComboLists(GetGeneralOptionsComboListsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetGeneralOptionsComboListsResponse { Success = true };
                // Sorting happens in the database, and ToList pulls the rows into memory before
                // the projection into LanguageInformation runs.
                response.Languages = context.Languages.OrderBy(l => l.Language1).ToList().Select(l => new LanguageInformation { Id = l.Id, Language = l.Language1 }).ToList();
                response.Tiers = GeneralOptionsListValues(context, UserDefinedType.LoyaltyTier);
                response.PaymentMethods = GeneralOptionsListValues(context, UserDefinedType.PayMethod);
                response.CurrencyTypes = GeneralOptionsListValues(context, UserDefinedType.Currency);
                response.GeneralLedgerAccounts = GeneralOptionsListValues(context, UserDefinedType.GeneralLedger);
                // Both properties hold the same list instance, so changing one list in place also
                // changes the other.
                response.TaxAccountCollection = response.GeneralLedgerAccounts;
                return response;
            });
        }

        public GetOptionsItemResponse GetOptionsItem(GetOptionsItemRequest request)
        {
            return Run(request, context =>
            {
                // YardId wins when it is set, and Id is only the fallback. For example, YardId =
                // Guid.Empty and Id = X loads yard X.
                var yardId = request.YardId != Guid.Empty ? request.YardId : request.Id;
                var yard = context.Yards.FirstOrDefault(y => y.Id == yardId);
                // The failure response leaves Success at its default and carries only the message.
                if (yard == null) return new GetOptionsItemResponse { FailureInformation = "Yard not found" };
                var response = new GetOptionsItemResponse
                {
                    YardName = yard.YardName ?? string.Empty,
                    YardDisplayName = yard.Name ?? string.Empty,
                    YardMemo = yard.Memo ?? string.Empty,
                    CustomerNumberPrefix = yard.CustomerNumberPrefix ?? string.Empty,
                    YardState = yard.State ?? string.Empty,
                    YardAddress1 = yard.Address1 ?? string.Empty,
                    YardAddress2 = yard.Address2 ?? string.Empty,
                    YardCity = yard.City ?? string.Empty,
                    YardZip = yard.Zip ?? string.Empty,
                    YardDealerId = yard.DealerIdentifier ?? string.Empty,
                    Success = true
                };

                var general = context.GeneralOptions.FirstOrDefault(g => g.YardId == yardId);
                if (general != null)
                {
                    // The stored row is mapped into the response's existing GeneralOptions object,
                    // which is then extended with the ids from the default-yard link rows.
                    Mapper.Map(general, response.GeneralOptions);
                    response.GeneralOptions.DefaultYards = context.DefaultYardGeneralOptionsXLinks.Where(x => x.GeneralOptionsId == general.Id).Select(x => x.DefaultYardId).ToList();
                }
                // The yard id is set even when no row exists, because SaveOptionsItem takes its
                // yard only from GeneralOptions.YardId.
                response.GeneralOptions.YardId = yardId;

                var payment = context.PaymentOptions.FirstOrDefault(p => p.YardId == yardId);
                if (payment != null) Mapper.Map(payment, response.PaymentOptions);
                response.PaymentOptions.YardId = yardId;

                var belmeVex = context.BelmeVexServices.FirstOrDefault(b => b.YardId == yardId);
                if (belmeVex != null)
                {
                    Mapper.Map(belmeVex, response.BelmeVexService);
                    response.BelmeVexService.CameraList = context.BelmeVexServiceCameraXLinks.Where(c => c.BelmeVexServiceId == belmeVex.Id).OrderBy(c => c.CameraName).ToList()
                        .Select(c => new FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService.BelmeVexServiceCameraInformation { Id = c.Id, CameraName = c.CameraName }).ToList();
                }
                response.BelmeVexService.YardId = yardId;

                response.SalesTax = GeneralOptionsSalesTaxes(context, context.SalesTaxes.Where(t => t.YardId == yardId));
                // TaxNumber is only the count of this yard's tax rows.
                response.TaxNumber = response.SalesTax.Count;
                response.LiveFeedCameraExemptList = context.LiveFeedCameraExempts.Where(c => c.YardId == yardId).OrderBy(c => c.CameraName).ToList()
                    .Select(c => new LiveFeedCameraExemptInformation { Id = c.Id, YardId = c.YardId, CameraName = c.CameraName }).ToList();
                // The stored integer ImageType is cast to the ApplicationImageType enum after the
                // rows are loaded.
                response.ApplicationImages = context.ApplicationImages.Where(i => i.YardId == yardId).ToList()
                    .Select(i => new ApplicationImageInformation { Id = i.Id, YardId = i.YardId, ImageType = (ApplicationImageType)i.ImageType, Image = i.Image, Enabled = i.Enabled }).ToList();

                var license = context.YardLicenses.FirstOrDefault(l => l.YardId == yardId);
                // An empty string is returned both when there is no license row and when the row's
                // AccountNumber is null.
                response.AccountNumber = license != null ? license.AccountNumber ?? string.Empty : string.Empty;
                // The current context travels inside the request, so GetYardLicense reads through
                // the same context.
                response.LicenseResponse = GetYardLicense(new GetYardLicenseRequest { YardId = yardId, Context = context });
                return response;
            });
        }

        public SaveOptionsItemResponse SaveOptionsItem(SaveOptionsItemRequest request)
        {
            return Run(request, context =>
            {
                // A missing GeneralOptions block gives Guid.Empty, which fails the check below
                // with "Yard not found".
                var yardId = request.GeneralOptions != null ? request.GeneralOptions.YardId : Guid.Empty;
                if (yardId == Guid.Empty || !context.Yards.Any(y => y.Id == yardId)) return new SaveOptionsItemResponse { FailureInformation = "Yard not found" };

                var general = context.GeneralOptions.FirstOrDefault(g => g.YardId == yardId);
                if (general == null)
                {
                    general = new GeneralOption { Id = Guid.NewGuid() };
                    context.GeneralOptions.Add(general);
                }
                // Id is excluded so the mapping cannot overwrite the stored key or the newly
                // generated one.
                Mapper.Map(request.GeneralOptions, general, new MappingOptions { ExcludedFields = { "Id" } });
                general.YardId = yardId;
                general.LastModifiedDate = DateTime.Now;
                // The id is copied to a local before it is used in the query expressions.
                var generalId = general.Id;
                // The default-yard links are replaced as a whole: every stored link is removed and
                // the requested set is added. Distinct turns [A, A, B] into two links, and a null
                // list leaves no links at all.
                context.DefaultYardGeneralOptionsXLinks.RemoveRange(context.DefaultYardGeneralOptionsXLinks.Where(x => x.GeneralOptionsId == generalId));
                foreach (var defaultYardId in (request.GeneralOptions.DefaultYards ?? new List<Guid>()).Distinct())
                    context.DefaultYardGeneralOptionsXLinks.Add(new DefaultYardGeneralOptionsXLink { Id = Guid.NewGuid(), GeneralOptionsId = generalId, DefaultYardId = defaultYardId, EntryDate = DateTime.Now });

                // A null PaymentOptions block leaves the stored payment row untouched, and the
                // same holds for the BelmeVex and SalesTax blocks below.
                if (request.PaymentOptions != null)
                {
                    var payment = context.PaymentOptions.FirstOrDefault(p => p.YardId == yardId);
                    if (payment == null)
                    {
                        payment = new PaymentOption { Id = Guid.NewGuid() };
                        context.PaymentOptions.Add(payment);
                    }
                    Mapper.Map(request.PaymentOptions, payment, new MappingOptions { ExcludedFields = { "Id" } });
                    payment.YardId = yardId;
                    payment.LastUpdate = DateTime.Now;
                }

                if (request.BelmeVexService != null) YardSaveBelmeVexYard(context, yardId, request.BelmeVexService);

                if (request.SalesTax != null)
                {
                    // The yard's tax rows are loaded once and matched by Id. Stored taxes missing
                    // from the request are kept, not deleted.
                    var stored = context.SalesTaxes.Where(t => t.YardId == yardId).ToList();
                    foreach (var information in request.SalesTax)
                    {
                        var tax = stored.FirstOrDefault(t => t.Id == information.Id);
                        if (tax == null)
                        {
                            // A request Id that does not match a stored row for this yard is kept
                            // as the new row's key, and only Guid.Empty gets a fresh Guid.
                            tax = new SalesTax { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                            context.SalesTaxes.Add(tax);
                        }
                        tax.YardId = yardId;
                        tax.PayTax = information.PayTax;
                        tax.CollectTax = information.CollectTax;
                        tax.TaxOnPreviousTaxId = information.TaxOnPreviousTaxId;
                        tax.TaxPercent = information.TaxPercent;
                        tax.TaxName = information.TaxName;
                        tax.GlAccountUdlvId = information.GlAccountUdlvId;
                        // Guid.Empty stands for "no type" and is stored as null.
                        // GeneralOptionsSalesTaxes turns null back into Guid.Empty on read.
                        tax.SalesTaxTypeId = information.SalesTaxTypeId == Guid.Empty ? null : information.SalesTaxTypeId;
                    }
                }

                // With BypassSave set, the changes stay pending in the context and are not
                // committed here, yet the response still reports Success.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveOptionsItemResponse { Success = true };
            });
        }

        /// <summary>
        /// The enabled values of the user-defined list of the given type (the list's CodeMastEnum names the type).
        /// </summary>
        private static List<UserDefinedListValueQuickInformation> GeneralOptionsListValues(FenlaRaEntities context, UserDefinedType type)
        {
            // The list's CodeMastEnum may hold either the enum name or its number as text, and
            // both forms match. For example, a type with value 3 matches "3" or its name.
            var name = type.ToString();
            var number = ((int)type).ToString();
            return context.UserDefinedListValues.Where(v => !v.IsDisabled && (v.UserDefinedList.CodeMastEnum == name || v.UserDefinedList.CodeMastEnum == number))
                .OrderBy(v => v.CodeValue).ToList().Select(v => new UserDefinedListValueQuickInformation { Id = v.Id, CodeValue = v.CodeValue, ReportDescription = v.ReportDescription }).ToList();
        }

        /// <summary>
        /// Include loads the yard and the list value so their display text is there after ToList. A
        /// missing yard or list value gives an empty string.
        /// </summary>
        private static List<SalesTaxInformation> GeneralOptionsSalesTaxes(FenlaRaEntities context, IQueryable<SalesTax> taxes)
        {
            return taxes.Include("Yard").Include("UserDefinedListValue").OrderBy(t => t.TaxName).ToList().Select(t => new SalesTaxInformation
            {
                Id = t.Id,
                YardId = t.YardId,
                PayTax = t.PayTax,
                CollectTax = t.CollectTax,
                TaxOnPreviousTaxId = t.TaxOnPreviousTaxId,
                TaxPercent = t.TaxPercent,
                TaxName = t.TaxName,
                GlAccountUdlvId = t.GlAccountUdlvId,
                SalesTaxTypeId = t.SalesTaxTypeId ?? Guid.Empty,
                Yard = t.Yard != null ? t.Yard.Name : string.Empty,
                Account = t.UserDefinedListValue != null ? t.UserDefinedListValue.CodeValue : string.Empty
            }).ToList();
        }
        #endregion
    }
}
