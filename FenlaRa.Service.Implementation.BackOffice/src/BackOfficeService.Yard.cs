/*
 * Runs the back office's yard operations. Each public method passes Run its request and a lambda
 * that receives a context, reads or edits yard rows and the child rows tied to them by YardId, and
 * returns a response with Success or FailureInformation set. The child rows are general and
 * payment options, sales taxes, a BelmeVex service row and its camera links, ledger account
 * numbers and vendors, camera exemptions and application images. Saves start in YardSaveRowYard,
 * which creates or updates the yard row and writes the final id back into the request contract.
 * SaveYardWithOptions then keys every child row on that id before its single SaveChanges call.
 * Reads turn rows into contracts through the two mapping helpers.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;
using YardInformation = FenlaRa.Service.Contracts.BackOffice.Information.Yard.YardInformation;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Yard
        /// <summary>
        /// Builds the lighter list contract used by SearchYards, GetYardList and
        /// GetYardWithMapping. Each call creates a new contract, so no two results share an
        /// instance.
        /// </summary>
        private static YardListInformation YardListInformationOfYard(Yard yard)
        {
            var information = new YardListInformation();
            Mapper.Map(yard, information);
            return information;
        }

        /// <summary>
        /// Builds the full yard contract used by GetYard, GetYardWithOptions and GetYardsByIdList.
        /// </summary>
        private static YardInformation YardInformationOfYard(Yard yard)
        {
            var information = new YardInformation();
            Mapper.Map(yard, information);
            return information;
        }

        /// <summary>
        /// Writes the yard fields of the contract onto the row (a new row for an unknown or empty id).
        /// </summary>
        private static Yard YardSaveRowYard(FenlaRaEntities context, YardInformation information)
        {
            // Guid.Empty marks a new yard and skips the lookup. A non-empty id that no row matches
            // also falls through to creation below, which keeps the caller's id.
            var yard = information.Id == Guid.Empty ? null : context.Yards.FirstOrDefault(y => y.Id == information.Id);
            if (yard == null)
            {
                // CreationDate is set only here, on creation, so later saves keep the first
                // timestamp.
                yard = new Yard { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, CreationDate = DateTime.Now };
                context.Yards.Add(yard);
            }
            // Id is excluded so the mapping cannot overwrite the key chosen above, for example
            // with the Guid.Empty of a new contract.
            Mapper.Map(information, yard, new MappingOptions { ExcludedFields = new List<string> { "Id" } });
            // Each of Name and YardName is filled from the other when it is empty. Saving Name
            // "North" with an empty YardName stores "North" in both; when both are empty, both
            // stay empty.
            if (string.IsNullOrEmpty(yard.YardName)) yard.YardName = yard.Name;
            if (string.IsNullOrEmpty(yard.Name)) yard.Name = yard.YardName;
            // Writing the id back lets the caller read the generated key of a new yard from the
            // request contract after the save.
            information.Id = yard.Id;
            return yard;
        }

        /// <summary>
        /// Writes the yard's BelmeVex service row (a new one when the yard has none); its cameras are those given.
        /// </summary>
        private static void YardSaveBelmeVexYard(FenlaRaEntities context, Guid yardId, BelmeVexServiceInformation information)
        {
            // Only the first service row found for the yard is read and updated.
            var belmeVex = context.BelmeVexServices.FirstOrDefault(b => b.YardId == yardId);
            if (belmeVex == null) context.BelmeVexServices.Add(belmeVex = new FenlaRa.MiddleTier.BelmeVexService { Id = Guid.NewGuid(), YardId = yardId });
            // Id and YardId are excluded so the row keeps its key and its link to this yard.
            Mapper.Map(information, belmeVex, new MappingOptions { ExcludedFields = new List<string> { "Id", "YardId" } });
            // The key is held in a local so the delete query and the new links below both use the
            // same value, which is set even for a row added just now.
            var belmeVexId = belmeVex.Id;
            // Every existing camera link is removed before re-adding, so the stored set ends up
            // equal to CameraList. ToList loads the rows first, so the set is not changed while it
            // is being enumerated.
            foreach (var camera in context.BelmeVexServiceCameraXLinks.Where(c => c.BelmeVexServiceId == belmeVexId).ToList()) context.BelmeVexServiceCameraXLinks.Remove(camera);
            // A null CameraList leaves the service with no camera links at all.
            foreach (var camera in information.CameraList ?? new List<BelmeVexServiceCameraInformation>())
                context.BelmeVexServiceCameraXLinks.Add(new BelmeVexServiceCameraXLink { Id = Guid.NewGuid(), BelmeVexServiceId = belmeVexId, CameraName = camera.CameraName });
        }

        /// <summary>
        /// Saves only the yard row; no child rows are touched.
        /// </summary>
        public SaveYardResponse SaveYard(SaveYardRequest request)
        {
            return Run(request, context =>
            {
                // Name is checked, and YardName only when Name is null. An empty but non-null Name
                // fails even when YardName is set, because ?? replaces only null.
                if (request.Yard == null || string.IsNullOrWhiteSpace(request.Yard.Name ?? request.Yard.YardName))
                    return new SaveYardResponse { FailureInformation = "The yard needs a name" };
                YardSaveRowYard(context, request.Yard);
                // With BypassSave the changes stay pending in the context and nothing is written
                // here.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveYardResponse { Success = true };
            });
        }

        /// <summary>
        /// Saves the yard and brings each child section in line with the request, keying every
        /// section on the id returned by YardSaveRowYard.
        /// </summary>
        public SaveYardWithOptionsResponse SaveYardWithOptions(SaveYardWithOptionsRequest request)
        {
            return Run(request, context =>
            {
                if (request.Yard == null || string.IsNullOrWhiteSpace(request.Yard.Name ?? request.Yard.YardName))
                    return new SaveYardWithOptionsResponse { FailureInformation = "The yard needs a name" };
                var yard = YardSaveRowYard(context, request.Yard);
                var yardId = yard.Id;
                // These shared options keep each child row's key and yard link from being
                // overwritten when the request is mapped onto it.
                var keepId = new MappingOptions { ExcludedFields = new List<string> { "Id", "YardId" } };

                // A null GeneralOptions leaves the stored options as they are. The list sections
                // further down work differently: there, null counts as empty and deletes rows.
                if (request.GeneralOptions != null)
                {
                    var options = context.GeneralOptions.FirstOrDefault(o => o.YardId == yardId);
                    // When the yard has no options row, one is created and tied to it.
                    if (options == null) context.GeneralOptions.Add(options = new GeneralOption { Id = Guid.NewGuid(), YardId = yardId });
                    Mapper.Map(request.GeneralOptions, options, keepId);
                    options.LastModifiedDate = DateTime.Now;
                }
                if (request.PaymentOptions != null)
                {
                    var payment = context.PaymentOptions.FirstOrDefault(o => o.YardId == yardId);
                    if (payment == null) context.PaymentOptions.Add(payment = new PaymentOption { Id = Guid.NewGuid(), YardId = yardId });
                    Mapper.Map(request.PaymentOptions, payment, keepId);
                    payment.LastUpdate = DateTime.Now;
                }

                // Sales taxes: those of the request are kept, the yard's others are dropped.
                var taxes = request.SalesTax ?? new List<SalesTaxInformation>();
                // The ids are taken into a plain list so the query below can test membership with
                // Contains.
                var taxIds = taxes.Select(t => t.Id).ToList();
                // Tax rows of this yard whose ids are absent from the request are deleted, so a
                // request with no taxes deletes every one of them.
                foreach (var tax in context.SalesTaxes.Where(t => t.YardId == yardId && !taxIds.Contains(t.Id)).ToList()) context.SalesTaxes.Remove(tax);
                foreach (var information in taxes)
                {
                    // A non-empty id is looked up in every yard's taxes, and the YardId assignment
                    // below then ties the found row to this yard.
                    var tax = information.Id == Guid.Empty ? null : context.SalesTaxes.FirstOrDefault(t => t.Id == information.Id);
                    if (tax == null) context.SalesTaxes.Add(tax = new SalesTax { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id });
                    Mapper.Map(information, tax, keepId);
                    // YardId is excluded from the mapping and set here, so a yard id sent in the
                    // contract never applies.
                    tax.YardId = yardId;
                    // An empty type id is stored as null rather than as Guid.Empty.
                    tax.SalesTaxTypeId = information.SalesTaxTypeId == Guid.Empty ? null : information.SalesTaxTypeId;
                }

                // A null BelmeVexService leaves the stored service row and its cameras unchanged.
                if (request.BelmeVexService != null) YardSaveBelmeVexYard(context, yardId, request.BelmeVexService);

                // Ledger account numbers are rebuilt from scratch. All of the yard's rows are
                // removed, then one row is added per entry that has a GlAccountUdlvId. For
                // example, three entries where one lacks that id produce two rows.
                var gl = request.GlAccountNumbers ?? new List<GlAccountNumberInformation>();
                foreach (var account in context.GeneralLedgerAccountNumbers.Where(a => a.YardId == yardId).ToList()) context.GeneralLedgerAccountNumbers.Remove(account);
                foreach (var account in gl.Where(a => a.GlAccountUdlvId.HasValue))
                    context.GeneralLedgerAccountNumbers.Add(new GeneralLedgerAccountNumber { Id = Guid.NewGuid(), YardId = yardId, AccountType = (int)account.AccountType, CurrencyId = account.CurrencyId, GlAccountUdlvId = account.GlAccountUdlvId.Value });

                // Vendors are merged by id, the same way as sales taxes: absent ones are deleted,
                // known ids are updated and empty ids get new rows.
                var vendors = request.GeneralLedgerVendors ?? new List<GeneralLedgerVendorInformation>();
                var vendorIds = vendors.Select(v => v.Id).ToList();
                foreach (var vendor in context.GeneralLedgerVendors.Where(v => v.YardId == yardId && !vendorIds.Contains(v.Id)).ToList()) context.GeneralLedgerVendors.Remove(vendor);
                foreach (var information in vendors)
                {
                    var vendor = information.Id == Guid.Empty ? null : context.GeneralLedgerVendors.FirstOrDefault(v => v.Id == information.Id);
                    if (vendor == null) context.GeneralLedgerVendors.Add(vendor = new GeneralLedgerVendor { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id });
                    vendor.YardId = yardId;
                    vendor.Name = information.Name;
                    // An empty currency is stored as null. GetYardWithOptions turns null back into
                    // Guid.Empty, so the value round-trips.
                    vendor.CurrencyId = information.CurrencyId == Guid.Empty ? null : information.CurrencyId;
                }

                // Camera exemptions are replaced wholesale, so a null or empty list removes all of
                // them.
                var exempt = request.LiveFeedCameraExemptList ?? new List<LiveFeedCameraExemptInformation>();
                foreach (var camera in context.LiveFeedCameraExempts.Where(c => c.YardId == yardId).ToList()) context.LiveFeedCameraExempts.Remove(camera);
                foreach (var camera in exempt)
                    context.LiveFeedCameraExempts.Add(new LiveFeedCameraExempt { Id = Guid.NewGuid(), YardId = yardId, CameraName = camera.CameraName });

                // Images are matched on yard and image type. A type present in the request is
                // updated or added, and types not in the request are left alone. Nothing here
                // deletes an image.
                foreach (var image in request.ApplicationImages ?? new List<ApplicationImageInformation>())
                {
                    // The enum is cast to int before the query so it can be compared with the
                    // stored integer column.
                    var type = (int)image.ImageType;
                    var row = context.ApplicationImages.FirstOrDefault(i => i.YardId == yardId && i.ImageType == type);
                    if (row == null) context.ApplicationImages.Add(row = new ApplicationImage { Id = Guid.NewGuid(), YardId = yardId, ImageType = type });
                    row.Image = image.Image;
                    row.Enabled = image.Enabled;
                }

                // Every section above is written in this one call unless BypassSave is set.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveYardWithOptionsResponse { Success = true };
            });
        }

        public SearchYardsResponse SearchYards(SearchYardsRequest request)
        {
            return Run(request, context =>
            {
                // A null or whitespace search text trims to empty and returns every yard.
                var text = (request.SearchText ?? string.Empty).Trim();
                var query = context.Yards.AsQueryable();
                // The text may appear anywhere in the name, yard name, city, state or zip.
                if (text.Length > 0)
                    query = query.Where(y => y.Name.Contains(text) || y.YardName.Contains(text) || y.City.Contains(text) || y.State.Contains(text) || y.Zip.Contains(text));
                // The rows are sorted by name and loaded with ToList first, so the mapping helper
                // runs in memory rather than inside the query.
                return new SearchYardsResponse { Success = true, Yards = query.OrderBy(y => y.Name).ToList().Select(YardListInformationOfYard).ToList() };
            });
        }

        public AutoCompleteSuggestionsResponse GetYardAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                var text = (request.SearchText ?? string.Empty).Trim();
                // A MaxReturn of zero or less falls back to 10. For example, 0 gives 10 and 25
                // gives 25.
                var max = request.MaxReturn > 0 ? request.MaxReturn : 10;
                // An empty text matches every name, because StartsWith with an empty string is
                // true. The result is then the first max names in alphabetical order.
                var names = context.Yards.Where(y => y.Name.StartsWith(text)).OrderBy(y => y.Name).Select(y => y.Name).Take(max).ToList();
                return new AutoCompleteSuggestionsResponse { Success = true, AutoCompleteSuggestionsList = names.Select(n => new AutoCompleteSuggestionsInformation { Suggestion = n }).ToList() };
            });
        }

        public GetYardListResponse GetYardList(GetYardListRequest request)
        {
            return Run(request, context =>
            {
                var query = context.Yards.AsQueryable();
                // ActiveOnly drops disabled yards. The two filters combine, so both flags give
                // active yards the user belongs to.
                if (request.ActiveOnly) query = query.Where(y => !y.IsDisabled);
                // Member yards: those the signed-in user holds a position in.
                if (request.MemberYardsOnly)
                {
                    var userId = request.UserId;
                    // The user-link test runs as a subquery, and each yard appears once however
                    // many positions the user holds there.
                    query = query.Where(y => context.UserPositionYardXLinks.Any(l => l.YardId == y.Id && l.UserId == userId));
                }
                return new GetYardListResponse { Success = true, Yards = query.OrderBy(y => y.Name).ToList().Select(YardListInformationOfYard).ToList() };
            });
        }

        public GetYardResponse GetYard(GetYardRequest request)
        {
            return Run(request, context =>
            {
                var yard = context.Yards.FirstOrDefault(y => y.Id == request.Id);
                // An unknown id yields a failure message, not a null yard.
                if (yard == null) return new GetYardResponse { FailureInformation = "Yard not found" };
                return new GetYardResponse { Success = true, Yard = YardInformationOfYard(yard) };
            });
        }

        /// <summary>
        /// Returns the yard with every child section that SaveYardWithOptions writes, so a client
        /// can edit the response and send it back.
        /// </summary>
        public GetYardWithOptionsResponse GetYardWithOptions(GetYardWithOptionsRequest request)
        {
            return Run(request, context =>
            {
                var yard = context.Yards.FirstOrDefault(y => y.Id == request.Id);
                if (yard == null) return new GetYardWithOptionsResponse { FailureInformation = "Yard not found" };
                var yardId = yard.Id;
                var response = new GetYardWithOptionsResponse { Success = true, Yard = YardInformationOfYard(yard) };

                var options = context.GeneralOptions.FirstOrDefault(o => o.YardId == yardId);
                // Both options contracts carry the yard id even when no row exists, so callers
                // always get a non-null object they can fill in and save.
                response.GeneralOptions = new GeneralOptionsInformation { YardId = yardId };
                if (options != null) Mapper.Map(options, response.GeneralOptions);
                var payment = context.PaymentOptions.FirstOrDefault(o => o.YardId == yardId);
                response.PaymentOptions = new PaymentOptionsInformation { YardId = yardId };
                if (payment != null) Mapper.Map(payment, response.PaymentOptions);

                response.SalesTax = GeneralOptionsSalesTaxes(context, context.SalesTaxes.Where(t => t.YardId == yardId));
                // TaxNumber is the count of the list returned just above.
                response.TaxNumber = response.SalesTax.Count;

                // The service contract is never null and starts with an empty camera list, which
                // stays empty when the yard has no service row.
                response.BelmeVexService = new BelmeVexServiceInformation { CameraList = new List<BelmeVexServiceCameraInformation>() };
                var belmeVex = context.BelmeVexServices.FirstOrDefault(b => b.YardId == yardId);
                if (belmeVex != null)
                {
                    Mapper.Map(belmeVex, response.BelmeVexService);
                    response.BelmeVexService.CameraList = context.BelmeVexServiceCameraXLinks.Where(c => c.BelmeVexServiceId == belmeVex.Id)
                        .Select(c => new BelmeVexServiceCameraInformation { Id = c.Id, CameraName = c.CameraName }).ToList();
                }

                response.LiveFeedCameraExemptData = context.LiveFeedCameraExempts.Where(c => c.YardId == yardId)
                    .Select(c => new LiveFeedCameraExemptInformation { Id = c.Id, YardId = c.YardId, CameraName = c.CameraName }).ToList();
                // The enum name is turned into a string because the list's code is compared as
                // text.
                var glList = UserDefinedType.GeneralLedger.ToString();
                // This is every enabled value of the ledger list, not only those the yard uses. It
                // gives the client the choices its account numbers may pick from.
                response.UdlvGlAccountNumbers = context.UserDefinedListValues.Where(v => v.UserDefinedList.CodeMastEnum == glList && !v.IsDisabled)
                    .Select(v => new UserDefinedListValueQuickDescInformation { Id = v.Id, CodeValue = v.CodeValue, Description = v.ReportDescription }).ToList();
                // Include loads the linked list value so its code and description can be read
                // after ToList. An account with no linked value gets null for both.
                response.YardGlAccountNumbers = context.GeneralLedgerAccountNumbers.Include("UserDefinedListValue").Where(a => a.YardId == yardId).ToList().Select(a => new GlAccountNumberInformation
                {
                    Id = a.Id,
                    YardId = a.YardId,
                    AccountType = (GlAccountType)a.AccountType,
                    GlAccountUdlvId = a.GlAccountUdlvId,
                    CurrencyId = a.CurrencyId,
                    CodeValue = a.UserDefinedListValue != null ? a.UserDefinedListValue.CodeValue : null,
                    Description = a.UserDefinedListValue != null ? a.UserDefinedListValue.ReportDescription : null
                }).ToList();
                // A null currency becomes Guid.Empty, the same value that SaveYardWithOptions
                // turns back into null.
                response.GeneralLedgerVendors = context.GeneralLedgerVendors.Where(v => v.YardId == yardId).ToList()
                    .Select(v => new GeneralLedgerVendorInformation { Id = v.Id, YardId = yardId, CurrencyId = v.CurrencyId ?? Guid.Empty, Name = v.Name }).ToList();
                response.ApplicationImages = context.ApplicationImages.Where(i => i.YardId == yardId).ToList()
                    .Select(i => new ApplicationImageInformation { Id = i.Id, YardId = i.YardId, ImageType = (ApplicationImageType)i.ImageType, Image = i.Image, Enabled = i.Enabled }).ToList();
                return response;
            });
        }

        public GetYardTypesResponse GetYardTypes(GetYardTypesRequest request)
        {
            // Yard types come from the user-defined list keyed by CompanyType, not from the yard
            // table.
            return Run(request, context => new GetYardTypesResponse { Success = true, YardTypes = UserDefinedListQuickValues(context, UserDefinedType.CompanyType) });
        }

        public DeleteYardResponse DeleteYard(DeleteYardRequest request)
        {
            return Run(request, context =>
            {
                var yard = context.Yards.FirstOrDefault(y => y.Id == request.Id);
                if (yard == null) return new DeleteYardResponse { FailureInformation = "Yard not found" };
                // A yard that has tickets or user position links is refused before anything is
                // removed.
                if (context.TicketHeads.Any(t => t.YardId == request.Id) || context.UserPositionYardXLinks.Any(l => l.YardId == request.Id))
                    return new DeleteYardResponse { FailureInformation = "The yard is in use (tickets or users) and cannot be deleted; disable it instead" };
                // Child rows are removed in the same save as the yard itself.
                foreach (var row in context.GeneralOptions.Where(o => o.YardId == request.Id).ToList()) context.GeneralOptions.Remove(row);
                foreach (var row in context.PaymentOptions.Where(o => o.YardId == request.Id).ToList()) context.PaymentOptions.Remove(row);
                foreach (var row in context.SalesTaxes.Where(o => o.YardId == request.Id).ToList()) context.SalesTaxes.Remove(row);
                foreach (var row in context.ApplicationImages.Where(o => o.YardId == request.Id).ToList()) context.ApplicationImages.Remove(row);
                foreach (var row in context.ServerRegistryYardXLinks.Where(o => o.YardId == request.Id).ToList()) context.ServerRegistryYardXLinks.Remove(row);
                context.Yards.Remove(yard);
                // Unlike the save methods, deletion has no BypassSave and always writes.
                context.SaveChanges();
                return new DeleteYardResponse { Success = true };
            });
        }

        public HasHeadQuarterBeenDefinedResponse HasHeadQuarterBeenDefined(HasHeadQuarterBeenDefinedRequest request)
        {
            return Run(request, context =>
            {
                // Looks for a headquarters yard other than the given id, so passing the yard being
                // edited lets it keep or take the flag without a conflict. The cast to Guid? makes
                // FirstOrDefault return null rather than Guid.Empty when there is no match.
                var headquarters = context.Yards.Where(y => y.Headquarters && y.Id != request.HeadquartersId).Select(y => (Guid?)y.Id).FirstOrDefault();
                return new HasHeadQuarterBeenDefinedResponse { Success = true, HeadquartersExists = headquarters.HasValue, HeadquartersId = headquarters ?? Guid.Empty };
            });
        }

        public SaveJpeggerConfigurationResponse SaveJpeggerConfiguration(SaveJpeggerConfigurationRequest request)
        {
            return Run(request, context =>
            {
                // The options row must already exist; this method never creates one.
                var options = context.GeneralOptions.FirstOrDefault(o => o.YardId == request.YardId);
                if (options == null) return new SaveJpeggerConfigurationResponse { FailureInformation = "The yard has no options" };
                // IsExternal decides which address and port pair is overwritten. The other pair
                // stays as it was.
                if (request.IsExternal)
                {
                    options.JpeggerExternalIpAddress = request.IpAddress;
                    options.JpeggerExternalIpPort = request.IpPort;
                }
                else
                {
                    options.JpeggerInternalIpAddress = request.IpAddress;
                    options.JpeggerInternalIpPort = request.IpPort;
                }
                options.LastModifiedDate = DateTime.Now;
                context.SaveChanges();
                return new SaveJpeggerConfigurationResponse { Success = true };
            });
        }

        public GetRewardTierResponse GetRewardTier(GetRewardTierRequest request)
        {
            return Run(request, context =>
            {
                var options = context.GeneralOptions.FirstOrDefault(o => o.YardId == request.YardId);
                // A yard without an options row reports a failure rather than a default tier.
                if (options == null) return new GetRewardTierResponse { FailureInformation = "The yard has no options" };
                return new GetRewardTierResponse { Success = true, Tier = options.LoyaltyTier };
            });
        }

        public GetYardsByIdListResponse GetYardsByIdList(GetYardsByIdListRequest request)
        {
            return Run(request, context =>
            {
                // A null id list yields an empty result. Ids with no matching yard are skipped,
                // and the order is by name, not by the list.
                var ids = request.YardIdList ?? new List<Guid>();
                var yards = context.Yards.Where(y => ids.Contains(y.Id)).OrderBy(y => y.Name).ToList();
                return new GetYardsByIdListResponse { Success = true, YardInformationList = yards.Select(YardInformationOfYard).ToList() };
            });
        }

        public GetYardLocationCodeResponse GetYardLocationCode(GetYardLocationCodeRequest request)
        {
            return Run(request, context =>
            {
                var options = context.GeneralOptions.FirstOrDefault(o => o.YardId == request.YardId);
                // As with the other options-based calls, a yard without an options row yields a
                // failure message.
                if (options == null) return new GetYardLocationCodeResponse { FailureInformation = "The yard has no options" };
                return new GetYardLocationCodeResponse { Success = true, LocationCode = options.JpeggerLocationCode };
            });
        }

        public UpdateInventoryProcessingForYardResponse UpdateInventoryProcessingForYard(UpdateInventoryProcessingForYardRequest request)
        {
            return Run(request, context =>
            {
                var options = context.GeneralOptions.FirstOrDefault(o => o.YardId == request.YardId);
                if (options == null) return new UpdateInventoryProcessingForYardResponse { FailureInformation = "The yard has no options" };
                // Only the inventory flag and the modified date change on the options row.
                options.InventoryUpdate = request.InventoryUpdate;
                options.LastModifiedDate = DateTime.Now;
                context.SaveChanges();
                return new UpdateInventoryProcessingForYardResponse { Success = true };
            });
        }

        public GetDefaultWeightUnitByYardResponse GetDefaultWeightUnitByYard(GetDefaultWeightUnitByYardRequest request)
        {
            return Run(request, context =>
            {
                var options = context.GeneralOptions.FirstOrDefault(o => o.YardId == request.YardId);
                if (options == null) return new GetDefaultWeightUnitByYardResponse { FailureInformation = "The yard has no options" };
                // The stored integer is cast directly to the enum.
                return new GetDefaultWeightUnitByYardResponse { Success = true, DefaultScaleWeight = (DefaultScaleWeight)options.DefaultScaleWeight };
            });
        }

        public UpdateYardLocationResponse UpdateYardLocation(UpdateYardLocationRequest request)
        {
            return Run(request, context =>
            {
                // Only the coordinates change, and they are saved at once.
                var yard = context.Yards.FirstOrDefault(y => y.Id == request.YardId);
                if (yard == null) return new UpdateYardLocationResponse { FailureInformation = "Yard not found" };
                yard.Latitude = request.Latitude;
                yard.Longitude = request.Longitude;
                context.SaveChanges();
                return new UpdateYardLocationResponse { Success = true };
            });
        }

        public GetYardWithMappingResponse GetYardWithMapping(GetYardWithMappingRequest request)
        {
            return Run(request, context =>
            {
                var yard = context.Yards.FirstOrDefault(y => y.Id == request.Id);
                if (yard == null) return new GetYardWithMappingResponse { FailureInformation = "Yard not found" };
                // Despite the method's name, this returns the same list contract that searches
                // use.
                return new GetYardWithMappingResponse { Success = true, Yard = YardListInformationOfYard(yard) };
            });
        }

        public GetBasicYardInfoWithTimeZoneResponse GetBasicYardInfoWithTimeZone(GetBasicYardInfoWithTimeZoneRequest request)
        {
            return Run(request, context =>
            {
                // An empty id asks for every yard.
                var rows = (from y in context.Yards
                            where request.Id == Guid.Empty || y.Id == request.Id
                            from o in context.GeneralOptions.Where(o => o.YardId == y.Id).DefaultIfEmpty()
                            orderby y.Name
                            select new { y.Id, y.Name, TimeZoneId = o == null ? null : o.TimeZoneId }).ToList();
                // The left join above keeps yards that have no options row and gives them a null
                // TimeZoneId. A yard with several option rows would appear once per row.
                return new GetBasicYardInfoWithTimeZoneResponse
                {
                    Success = true,
                    YardInformationList = rows.Select(r => new BasicYardWithTimeZoneInformation { Id = r.Id, Name = r.Name, TimeZoneId = r.TimeZoneId }).ToList()
                };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard.DoesYardHaveAnyUsersResponse DoesYardHaveAnyUsers(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard.DoesYardHaveAnyUsersRequest request)
        {
            return Run(request, context => new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard.DoesYardHaveAnyUsersResponse
            {
                Success = true,
                Value = context.UserPositionYardXLinks.Any(l => l.YardId == request.YardId)
            });
        }
        #endregion
    }
}
