/*
 * Runs back-office reads and writes on settings profiles. Each profile is a Setting row whose
 * options live in one LocalComputerSetting row and in side tables that are filtered by the profile
 * id: scales, bill-of-lading rows, check-account links, ticket view lists and form settings. Every
 * public method does its work through Run with a data context, and each writing method ends with
 * one SaveChanges call unless BypassSave is set. The paired Get/Update section methods share
 * SettingSectionGet and SettingSectionUpdate, which find the profile's row, copy like-named fields
 * with Mapper and pass the row to a per-section delegate for casts and other tables. AddSetting,
 * RemoveSetting and CopySetting create, tear down and clone a profile across all of these tables.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Form;
using FenlaRa.Service.Contracts.BackOffice.Information.LocalComputerSettings;
using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Setting
        /// <summary>
        /// Looks up the Setting row by SettingId and copies its like-named properties into a new
        /// SettingInformation. An unknown id gives a response that carries only the failure text,
        /// with Success not set.
        /// </summary>
        public GetSettingResponse GetSetting(GetSettingRequest request)
        {
            return Run(request, context =>
            {
                var setting = context.Settings.FirstOrDefault(s => s.Id == request.SettingId);
                if (setting == null) return new GetSettingResponse { FailureInformation = "Setting not found" };
                var response = new GetSettingResponse { Information = new SettingInformation(), Success = true };
                Mapper.Map(setting, response.Information);
                return response;
            });
        }

        /// <summary>
        /// Renames and re-describes an existing profile and stamps LastUpdate. No other column of
        /// the Setting row is written here, so section data is changed only through the section
        /// update methods.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingResponse UpdateSetting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Information;
                // A null Information is folded into the lookup, so it returns the same not-found
                // failure instead of throwing when information.Id is read.
                var setting = information == null ? null : context.Settings.FirstOrDefault(s => s.Id == information.Id);
                if (setting == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingResponse { FailureInformation = "Setting not found" };
                setting.Name = information.Name;
                setting.Description = information.Description;
                setting.LastUpdate = DateTime.Now;
                // With BypassSave set, the row is changed in the context but SaveChanges is not
                // called here. Every writing method in this class follows the same pattern.
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingResponse { Success = true };
            });
        }

        /// <summary>
        /// Lists the client registrations whose SettingsId points at the profile, sorted by Name.
        /// An id with no clients gives an empty collection that still reports success.
        /// </summary>
        public GetClientsAssignedToSettingResponse GetClientsAssignedToSetting(GetClientsAssignedToSettingRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetClientsAssignedToSettingResponse { Success = true };
                // ToList runs the query once before the loop, so mapping each client does not go
                // back to the database.
                foreach (var client in context.ClientRegistries.Where(c => c.SettingsId == request.SettingsId).OrderBy(c => c.Name).ToList())
                {
                    var information = new ClientRegistryInformation();
                    Mapper.Map(client, information);
                    // Set by hand after the mapping because the entity spells the property
                    // Is64BitOS while the information uses Is64BitOs.
                    information.Is64BitOs = client.Is64BitOS;
                    response.InformationCollection.Add(information);
                }
                return response;
            });
        }

        /// <summary>
        /// Returns the profile's five feature switches, renamed from the Enable*Feature columns to
        /// the Is*Enabled flags. It also returns the LocalComputerSetting row's own id in
        /// LocalComputerSettingsId.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingModulesResponse GetSettingModules(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingModulesRequest request)
        {
            // Only this section's fill uses the response argument, and it does so to hand back the
            // row id. The other sections use only the information argument.
            return SettingSectionGet<SettingModulesInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingModulesResponse>(request, request.SettingId, (context, local, information, response) =>
            {
                information.IsScrapBuyingEnabled = local.EnableScrapBuyFeature;
                information.IsUserMenuEnabled = local.EnableUserMenuFeature;
                information.IsDispatchEnabled = local.EnableDispatchFeature;
                information.IsShippingEnabled = local.EnableShippingFeature;
                information.IsInventoryEnabled = local.EnableInventoryFeature;
                response.LocalComputerSettingsId = local.Id;
            });
        }

        /// <summary>
        /// Inverse of GetSettingModules. It writes the five Is*Enabled flags back to the
        /// Enable*Feature columns after the shared like-named mapping has run.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingModulesResponse UpdateSettingModules(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingModulesRequest request)
        {
            return SettingSectionUpdate<SettingModulesInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingModulesResponse>(request, request.SettingId, request.Information, (context, information, local) =>
            {
                local.EnableScrapBuyFeature = information.IsScrapBuyingEnabled;
                local.EnableUserMenuFeature = information.IsUserMenuEnabled;
                local.EnableDispatchFeature = information.IsDispatchEnabled;
                local.EnableShippingFeature = information.IsShippingEnabled;
                local.EnableInventoryFeature = information.IsInventoryEnabled;
            });
        }

        /// <summary>
        /// The stored filter is an int column cast straight to CustomerSearchFilter. The cast does
        /// not check the range, so a stored number outside the enum comes back as an undefined
        /// member of it.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingCustomerSearchResponse GetSettingCustomerSearch(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingCustomerSearchRequest request)
        {
            return SettingSectionGet<SettingCustomerSearchInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingCustomerSearchResponse>(request, request.SettingId, (context, local, information, response) =>
                information.DefaultCustomerSearchFilter = (CustomerSearchFilter)local.DefaultCustomerSearchFilter);
        }

        /// <summary>
        /// Stores the chosen filter as its underlying int, the reverse of the cast in
        /// GetSettingCustomerSearch.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingCustomerSearchResponse UpdateSettingCustomerSearch(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingCustomerSearchRequest request)
        {
            return SettingSectionUpdate<SettingCustomerSearchInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingCustomerSearchResponse>(request, request.SettingId, request.Information, (context, information, local) =>
                local.DefaultCustomerSearchFilter = (int)information.DefaultCustomerSearchFilter);
        }

        /// <summary>
        /// Buy-screen options. Entity and information name these fields differently, so twelve
        /// fields are copied one to one, and two enums are cast from their int columns.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingBuyResponse GetSettingBuy(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingBuyRequest request)
        {
            return SettingSectionGet<SettingBuyInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingBuyResponse>(request, request.SettingId, (context, local, information, response) =>
            {
                information.WarnIfNoTare = local.WarnNoTareWeight;
                information.WarnIfWeightChange = local.WarnWeightChanged;
                information.WarnIfHeldTickets = local.WarnHeldTickets;
                information.WarnIfNoDeliveryVehicle = local.WarnNoDeliveryVehicle;
                information.WarnIfNoCertificate = local.WarnNoCertificate;
                information.WarnIfUnder18 = local.Warn18Under;
                information.PayTickets = local.AllowPayTickets;
                information.HidePriceDisplay = local.HidePriceOnDisplay;
                information.PromptForIdImageCapture = local.PromptForIdentificationImage;
                information.TicketsByWorkOrder = local.CreateTicketsByWorkOrder;
                information.HoldDescriptionScreen = local.DisplayHoldDescriptionScreen;
                information.IsInputEnteredRightToLeft = local.IsInputEnteredFromRightToLeft;
                // Both enums are stored as ints and cast without a range check, in the same way as
                // the customer search filter.
                information.DefaultCommodityWeight = (DefaultCommodityWeight)local.DefaultCommodityWeightMethod;
                information.ReceiptDescription = (ReceiptDescription)local.ReceiptDescriptionDisplaySource;
            });
        }

        /// <summary>
        /// Writes the same fourteen fields back and casts the two enums to int. This list must
        /// match GetSettingBuy field for field, or a value would read back differently from how it
        /// was saved.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingBuyResponse UpdateSettingBuy(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingBuyRequest request)
        {
            return SettingSectionUpdate<SettingBuyInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingBuyResponse>(request, request.SettingId, request.Information, (context, information, local) =>
            {
                local.WarnNoTareWeight = information.WarnIfNoTare;
                local.WarnWeightChanged = information.WarnIfWeightChange;
                local.WarnHeldTickets = information.WarnIfHeldTickets;
                local.WarnNoDeliveryVehicle = information.WarnIfNoDeliveryVehicle;
                local.WarnNoCertificate = information.WarnIfNoCertificate;
                local.Warn18Under = information.WarnIfUnder18;
                local.AllowPayTickets = information.PayTickets;
                local.HidePriceOnDisplay = information.HidePriceDisplay;
                local.PromptForIdentificationImage = information.PromptForIdImageCapture;
                local.CreateTicketsByWorkOrder = information.TicketsByWorkOrder;
                local.DisplayHoldDescriptionScreen = information.HoldDescriptionScreen;
                local.IsInputEnteredFromRightToLeft = information.IsInputEnteredRightToLeft;
                local.DefaultCommodityWeightMethod = (int)information.DefaultCommodityWeight;
                local.ReceiptDescriptionDisplaySource = (int)information.ReceiptDescription;
            });
        }

        /// <summary>
        /// Passes no fill delegate, so every Shipping field comes from the LocalComputerSetting row
        /// by name match alone. Adding a field to this section only needs the same name on both
        /// sides.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingShippingResponse GetSettingShipping(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingShippingRequest request)
        {
            return SettingSectionGet<SettingShippingInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingShippingResponse>(request, request.SettingId, null);
        }

        /// <summary>
        /// Name matching alone, as in GetSettingShipping. SettingSectionUpdate keeps the row's Id
        /// and SettingsId unchanged.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingShippingResponse UpdateSettingShipping(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingShippingRequest request)
        {
            return SettingSectionUpdate<SettingShippingInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingShippingResponse>(request, request.SettingId, request.Information, null);
        }

        /// <summary>
        /// Inventory fields are read purely by name match, with no extra step.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingInventoryResponse GetSettingInventory(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingInventoryRequest request)
        {
            return SettingSectionGet<SettingInventoryInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingInventoryResponse>(request, request.SettingId, null);
        }

        /// <summary>
        /// Inventory fields are written purely by name match.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingInventoryResponse UpdateSettingInventory(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingInventoryRequest request)
        {
            return SettingSectionUpdate<SettingInventoryInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingInventoryResponse>(request, request.SettingId, request.Information, null);
        }

        /// <summary>
        /// ID data capture fields are read by name match only.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingIdDataCaptureResponse GetSettingIdDataCapture(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingIdDataCaptureRequest request)
        {
            return SettingSectionGet<SettingIdDataCaptureInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingIdDataCaptureResponse>(request, request.SettingId, null);
        }

        /// <summary>
        /// ID data capture fields are written by name match only.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingIdDataCaptureResponse UpdateSettingIdDataCapture(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingIdDataCaptureRequest request)
        {
            return SettingSectionUpdate<SettingIdDataCaptureInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingIdDataCaptureResponse>(request, request.SettingId, request.Information, null);
        }

        /// <summary>
        /// Signature fields are read by name match only.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingSignatureResponse GetSettingSignature(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingSignatureRequest request)
        {
            return SettingSectionGet<SettingSignatureInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingSignatureResponse>(request, request.SettingId, null);
        }

        /// <summary>
        /// Signature fields are written by name match only.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingSignatureResponse UpdateSettingSignature(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingSignatureRequest request)
        {
            return SettingSectionUpdate<SettingSignatureInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingSignatureResponse>(request, request.SettingId, request.Information, null);
        }

        /// <summary>
        /// Fingerprint fields are read by name match only.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFingerprintResponse GetSettingFingerprint(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFingerprintRequest request)
        {
            return SettingSectionGet<SettingFingerprintInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFingerprintResponse>(request, request.SettingId, null);
        }

        /// <summary>
        /// Fingerprint fields are written by name match only.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingFingerprintResponse UpdateSettingFingerprint(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingFingerprintRequest request)
        {
            return SettingSectionUpdate<SettingFingerprintInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingFingerprintResponse>(request, request.SettingId, request.Information, null);
        }

        /// <summary>
        /// EncodeType is the only field here that needs a cast from its int column. The rest of the
        /// section maps by name.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingOtherDevicesResponse GetSettingOtherDevices(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingOtherDevicesRequest request)
        {
            return SettingSectionGet<SettingOtherDevicesInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingOtherDevicesResponse>(request, request.SettingId, (context, local, information, response) =>
                information.EncodeType = (EncodeTypes)local.EncodeType);
        }

        /// <summary>
        /// Writes EncodeType back as its int value after the name-matched fields are copied.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingOtherDevicesResponse UpdateSettingOtherDevices(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingOtherDevicesRequest request)
        {
            return SettingSectionUpdate<SettingOtherDevicesInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingOtherDevicesResponse>(request, request.SettingId, request.Information, (context, information, local) =>
                local.EncodeType = (int)information.EncodeType);
        }

        /// <summary>
        /// Imaging fields are read by name match only.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingImagingResponse GetSettingImaging(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingImagingRequest request)
        {
            return SettingSectionGet<SettingImagingInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingImagingResponse>(request, request.SettingId, null);
        }

        /// <summary>
        /// Imaging fields are written by name match only.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingImagingResponse UpdateSettingImaging(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingImagingRequest request)
        {
            return SettingSectionUpdate<SettingImagingInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingImagingResponse>(request, request.SettingId, request.Information, null);
        }

        /// <summary>
        /// Besides the row's fields, loads the profile's check-account links with their
        /// CheckAccount included, so SettingCheckingAccounts can read each account's name and yard.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingCheckPrintingResponse GetSettingCheckPrinting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingCheckPrintingRequest request)
        {
            return SettingSectionGet<SettingCheckPrintingInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingCheckPrintingResponse>(request, request.SettingId, (context, local, information, response) =>
            {
                // Filters on local.SettingsId. It equals the requested SettingId, because that
                // value is how the row was found.
                information.SettingCheckingAccountCollection = SettingCheckingAccounts(context.SettingsCheckAccountXLinks.Include("CheckAccount").Where(l => l.SettingsId == local.SettingsId).ToList());
            });
        }

        /// <summary>
        /// Writes the check-printing fields by name and then hands the account links to
        /// LocalComputerSettingsCheckAccountSync, keyed by request.SettingId. A null collection is
        /// replaced by an empty list, so the sync is still called and never receives null.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingCheckPrintingResponse UpdateSettingCheckPrinting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingCheckPrintingRequest request)
        {
            return SettingSectionUpdate<SettingCheckPrintingInformation, FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingCheckPrintingResponse>(request, request.SettingId, request.Information, (context, information, local) =>
                LocalComputerSettingsCheckAccountSync(context, request.SettingId, information.SettingCheckingAccountCollection ?? new List<SettingCheckingAccountInformation>()));
        }

        /// <summary>
        /// Creates a profile with an empty name and description, plus its LocalComputerSetting row
        /// built by LocalComputerSettingsNewRow. This way the section getters find a row for the
        /// new id at once.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.AddSettingResponse AddSetting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.AddSettingRequest request)
        {
            return Run(request, context =>
            {
                // Guid.Empty means the service generates the id. Any other value is used as sent
                // and is checked for duplicates next.
                var settingId = request.SettingId == Guid.Empty ? Guid.NewGuid() : request.SettingId;
                // A duplicate id fails before anything is added, so a second AddSetting with the
                // same id leaves the existing profile untouched.
                if (context.Settings.Any(s => s.Id == settingId)) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.AddSettingResponse { FailureInformation = "Setting already exists" };
                context.Settings.Add(new MiddleTier.Setting { Id = settingId, Name = string.Empty, Description = string.Empty, LastUpdate = DateTime.Now });
                context.LocalComputerSettings.Add(LocalComputerSettingsNewRow(settingId));
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.AddSettingResponse { Success = true };
            });
        }

        /// <summary>
        /// Deletes a profile and the rows in every table filtered by its id. Client registrations
        /// are kept but detached.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.RemoveSettingResponse RemoveSetting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.RemoveSettingRequest request)
        {
            return Run(request, context =>
            {
                var setting = context.Settings.FirstOrDefault(s => s.Id == request.SettingId);
                if (setting == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.RemoveSettingResponse { FailureInformation = "Setting not found" };
                // ToList loads the clients first, and each client's SettingsId is then set to
                // null. The clients stay in the database without a profile.
                foreach (var client in context.ClientRegistries.Where(c => c.SettingsId == setting.Id).ToList()) client.SettingsId = null;
                // The form-setting ids are pulled into a list first, so the parameter links can be
                // matched with Contains before the form settings themselves are marked for
                // removal.
                var formSettingIds = context.FormSettings.Where(f => f.LocalComputerSettingsId == setting.Id).Select(f => f.Id).ToList();
                // Links are marked before their form settings. All removals are only marked here
                // and are committed together by the single SaveChanges.
                context.FormSettingsParameterXLinks.RemoveRange(context.FormSettingsParameterXLinks.Where(x => formSettingIds.Contains(x.FormSettingsId)));
                context.FormSettings.RemoveRange(context.FormSettings.Where(f => f.LocalComputerSettingsId == setting.Id));
                context.LocalBillOfLadingSettings.RemoveRange(context.LocalBillOfLadingSettings.Where(b => b.SettingsId == setting.Id));
                context.LocalComputerScales.RemoveRange(context.LocalComputerScales.Where(s => s.SettingsId == setting.Id));
                context.LocalComputerSettingAssignments.RemoveRange(context.LocalComputerSettingAssignments.Where(a => a.LocalComputerSettingNameId == setting.Id));
                context.SettingsCheckAccountXLinks.RemoveRange(context.SettingsCheckAccountXLinks.Where(x => x.SettingsId == setting.Id));
                context.SettingsTicketViewLists.RemoveRange(context.SettingsTicketViewLists.Where(v => v.SettingsId == setting.Id));
                // The LocalComputerSettings rows and then the Setting row are removed after every
                // other table filtered by the profile id.
                context.LocalComputerSettings.RemoveRange(context.LocalComputerSettings.Where(l => l.SettingsId == setting.Id));
                context.Settings.Remove(setting);
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.RemoveSettingResponse { Success = true };
            });
        }

        /// <summary>
        /// Returns each form setting of the profile with its parameter values, one
        /// FormParameterInformation per link.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFormSettingCollectionResponse GetSettingFormSettingCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFormSettingCollectionRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFormSettingCollectionResponse { Success = true };
                // The Include path loads each form setting's links and each link's FormParameter
                // with the same query, so the loop below can read CategoryFormTypeId and
                // ParameterType from link.FormParameter.
                foreach (var formSetting in context.FormSettings.Include("FormSettingsParameterXLinks.FormParameter").Where(f => f.LocalComputerSettingsId == request.SettingId).ToList())
                {
                    // Starts as an empty list, so a form with no links returns an empty collection
                    // rather than null.
                    var information = new FormSettingInformation { FormParameterCollection = new List<FenlaRa.Service.Contracts.BackOffice.Information.Form.FormParameterInformation>() };
                    Mapper.Map(formSetting, information);
                    // Id is the parameter's id, not the link's, and Value carries the link's
                    // BoolValue for this form. For example, a link with parameter P and BoolValue
                    // true becomes an entry with Id P and Value true.
                    foreach (var link in formSetting.FormSettingsParameterXLinks)
                        information.FormParameterCollection.Add(new FenlaRa.Service.Contracts.BackOffice.Information.Form.FormParameterInformation
                        {
                            Id = link.FormParameterId,
                            CategoryFormTypeId = link.FormParameter.CategoryFormTypeId,
                            FormParameterType = (FormParameterType)link.FormParameter.ParameterType,
                            FormSettingId = formSetting.Id,
                            Value = link.BoolValue
                        });
                    response.InformationCollection.Add(information);
                }
                return response;
            });
        }

        /// <summary>
        /// Lists every category and form-type pair, sorted by Catergory and then by FormType. The
        /// profile is not consulted.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetCategoryFormTypeCollectionResponse GetCategoryFormTypeCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetCategoryFormTypeCollectionRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetCategoryFormTypeCollectionResponse { Success = true };
                foreach (var category in context.CategoryFormTypes.OrderBy(c => c.Catergory).ThenBy(c => c.FormType).ToList())
                    response.InformationCollection.Add(new CategoryFormTypeInformation { Id = category.Id, FormCategoryType = category.Catergory, FormType = category.FormType });
                return response;
            });
        }

        /// <summary>
        /// Lists every form parameter ordered by ParameterType. FormSettingId and Value are left
        /// unset because these entries are not tied to any form setting.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFormParameterCollectionResponse GetSettingFormParameterCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFormParameterCollectionRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFormParameterCollectionResponse { Success = true };
                foreach (var parameter in context.FormParameters.OrderBy(p => p.ParameterType).ToList())
                    response.InformationCollection.Add(new FenlaRa.Service.Contracts.BackOffice.Information.Form.FormParameterInformation
                    {
                        Id = parameter.Id,
                        CategoryFormTypeId = parameter.CategoryFormTypeId,
                        FormParameterType = (FormParameterType)parameter.ParameterType
                    });
                return response;
            });
        }

        /// <summary>
        /// Saves the profile's form settings. The stored rows and their links are loaded once and
        /// passed to LocalComputerSettingsFormSettingSave for each incoming form, so every call
        /// works on the same tracked list, and one SaveChanges commits them all.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingFormSettingCollectionResponse UpdateSettingFormSettingCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingFormSettingCollectionRequest request)
        {
            return Run(request, context =>
            {
                var stored = context.FormSettings.Include("FormSettingsParameterXLinks").Where(f => f.LocalComputerSettingsId == request.SettingId).ToList();
                // A null InformationCollection or FormParameterCollection is read as empty.
                // Parameters are reduced to pairs of parameter Id and Value; for example, Id P
                // with Value false becomes the pair P and false.
                foreach (var information in request.InformationCollection ?? new List<FormSettingInformation>())
                    LocalComputerSettingsFormSettingSave(context, stored, request.SettingId, information.Id, information.ReportId, information.Printer, information.Copies, information.IsPrint,
                        (information.FormParameterCollection ?? new List<FenlaRa.Service.Contracts.BackOffice.Information.Form.FormParameterInformation>()).Select(p => new KeyValuePair<Guid, bool>(p.Id, p.Value)));
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingFormSettingCollectionResponse { Success = true };
            });
        }

        /// <summary>
        /// Returns the profile's bill-of-lading rows mapped by name, in no set order.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingLocalBillOfLadingSettingCollectionResponse GetSettingLocalBillOfLadingSettingCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingLocalBillOfLadingSettingCollectionRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingLocalBillOfLadingSettingCollectionResponse { Success = true };
                foreach (var billOfLading in context.LocalBillOfLadingSettings.Where(b => b.SettingsId == request.SettingId).ToList())
                {
                    var information = new SettingLocalBillOfLadingSettingInformation();
                    Mapper.Map(billOfLading, information);
                    response.InformationCollection.Add(information);
                }
                return response;
            });
        }

        /// <summary>
        /// Inserts or updates bill-of-lading rows for the profile. Stored rows that the request
        /// does not mention stay as they are, and nothing is deleted.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingLocalBillOfLadingSettingCollectionResponse UpdateSettingLocalBillOfLadingSettingCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingLocalBillOfLadingSettingCollectionRequest request)
        {
            return Run(request, context =>
            {
                var stored = context.LocalBillOfLadingSettings.Where(b => b.SettingsId == request.SettingId).ToList();
                foreach (var information in request.SettingLocalBillOfLadingSettingCollection ?? new List<SettingLocalBillOfLadingSettingInformation>())
                {
                    // Matched first by Id and then by NameUdlvId. For example, an item with a new
                    // Id but the NameUdlvId of a stored row updates that row instead of adding a
                    // second row for the same name.
                    var billOfLading = stored.FirstOrDefault(b => b.Id == information.Id) ?? stored.FirstOrDefault(b => b.NameUdlvId == information.NameUdlvId);
                    if (billOfLading == null)
                    {
                        // A new row keeps the sent Id unless it is Guid.Empty, in which case a new
                        // one is generated.
                        billOfLading = new LocalBillOfLadingSetting { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                        context.LocalBillOfLadingSettings.Add(billOfLading);
                        // Adding the new row to stored lets a later item in the same request with
                        // the same NameUdlvId find and overwrite it, rather than add a duplicate.
                        stored.Add(billOfLading);
                    }
                    // Excluding Id keeps the matched row's key when the row was found by
                    // NameUdlvId while the incoming Id differs.
                    Mapper.Map(information, billOfLading, new MappingOptions { ExcludedFields = { "Id" } });
                    // Forced to the request's profile after the mapping, so an item carrying
                    // another SettingsId cannot move the row to a different profile.
                    billOfLading.SettingsId = request.SettingId;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingLocalBillOfLadingSettingCollectionResponse { Success = true };
            });
        }

        /// <summary>
        /// Clones a profile under a new id and returns that id in SettingId. Client registrations
        /// and LocalComputerSettingAssignments are not copied and stay with the source only.
        /// </summary>
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.CopySettingResponse CopySetting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.CopySettingRequest request)
        {
            return Run(request, context =>
            {
                var source = context.Settings.FirstOrDefault(s => s.Id == request.SettingId);
                if (source == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.CopySettingResponse { FailureInformation = "Setting not found" };
                // The copy's name gets a prefix: a source named Yard A yields Copy of Yard A. The
                // description is copied unchanged.
                var copy = new MiddleTier.Setting { Id = Guid.NewGuid(), Name = "Copy of " + source.Name, Description = source.Description, LastUpdate = DateTime.Now };
                context.Settings.Add(copy);
                // Each side table is read with ToList before rows are added to the same set, so
                // the query is not enumerated while the set grows. SettingCopyRow gives every
                // copied row a new Id and the copy's SettingsId.
                foreach (var local in context.LocalComputerSettings.Where(l => l.SettingsId == source.Id).ToList())
                    context.LocalComputerSettings.Add(SettingCopyRow(local, copy.Id));
                foreach (var scale in context.LocalComputerScales.Where(l => l.SettingsId == source.Id).ToList())
                    context.LocalComputerScales.Add(SettingCopyRow(scale, copy.Id));
                foreach (var billOfLading in context.LocalBillOfLadingSettings.Where(l => l.SettingsId == source.Id).ToList())
                    context.LocalBillOfLadingSettings.Add(SettingCopyRow(billOfLading, copy.Id));
                foreach (var account in context.SettingsCheckAccountXLinks.Where(l => l.SettingsId == source.Id).ToList())
                    context.SettingsCheckAccountXLinks.Add(SettingCopyRow(account, copy.Id));
                foreach (var view in context.SettingsTicketViewLists.Where(l => l.SettingsId == source.Id).ToList())
                    context.SettingsTicketViewLists.Add(SettingCopyRow(view, copy.Id));
                // Form settings are filtered by LocalComputerSettingsId and copied field by field.
                // Each gets a new Id and the copy's id, and each parameter link is recreated with
                // a new Id pointing at the new form row.
                foreach (var formSetting in context.FormSettings.Include("FormSettingsParameterXLinks").Where(f => f.LocalComputerSettingsId == source.Id).ToList())
                {
                    var formCopy = new FormSetting { Id = Guid.NewGuid(), LocalComputerSettingsId = copy.Id, ReportId = formSetting.ReportId, Printer = formSetting.Printer, Copies = formSetting.Copies, IsPrint = formSetting.IsPrint };
                    context.FormSettings.Add(formCopy);
                    foreach (var link in formSetting.FormSettingsParameterXLinks)
                        context.FormSettingsParameterXLinks.Add(new FormSettingsParameterXLink { Id = Guid.NewGuid(), FormSettingsId = formCopy.Id, FormParameterId = link.FormParameterId, BoolValue = link.BoolValue });
                }
                if (!request.BypassSave) context.SaveChanges();
                // The response carries the copy's id even when BypassSave left the rows unsaved in
                // the context.
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.CopySettingResponse { SettingId = copy.Id, Success = true };
            });
        }

        /// <summary>
        /// Reads one section of a profile's settings: the LocalComputerSetting row of SettingsId, its like-named
        /// columns copied to the section's information, then the section's own columns (fill).
        /// </summary>
        private static TResponse SettingSectionGet<TInformation, TResponse>(BaseRequest request, Guid settingId, Action<FenlaRaEntities, LocalComputerSetting, TInformation, TResponse> fill)
            where TInformation : BaseInformation, new()
            where TResponse : GetResponse<TInformation>, new()
        {
            return Run(request, context =>
            {
                // The row is found by its SettingsId, not by its own Id. A profile without a
                // LocalComputerSetting row gets its own failure message, distinct from the one for
                // an unknown Setting.
                var local = context.LocalComputerSettings.FirstOrDefault(l => l.SettingsId == settingId);
                if (local == null) return new TResponse { FailureInformation = "Local computer settings not found" };
                var response = new TResponse { Information = new TInformation(), Success = true };
                // Mapper fills the like-named properties first. fill then runs after it, so any
                // value that fill sets overrides the name-matched one.
                Mapper.Map(local, response.Information);
                // A null fill is how sections whose fields all match by name skip the extra step.
                if (fill != null) fill(context, local, response.Information, response);
                return response;
            });
        }

        /// <summary>
        /// Writes one section of a profile's settings into the LocalComputerSetting row of SettingsId (its id kept),
        /// then the section's own columns and rows (fill), in one save.
        /// </summary>
        private static TResponse SettingSectionUpdate<TInformation, TResponse>(BaseRequest request, Guid settingId, TInformation information, Action<FenlaRaEntities, TInformation, LocalComputerSetting> fill)
            where TInformation : BaseInformation
            where TResponse : BaseResponse, new()
        {
            return Run(request, context =>
            {
                // The null check comes before any query, so a request without information touches
                // nothing and does not update LastUpdate.
                if (information == null) return new TResponse { FailureInformation = "No settings were sent" };
                var local = context.LocalComputerSettings.FirstOrDefault(l => l.SettingsId == settingId);
                if (local == null) return new TResponse { FailureInformation = "Local computer settings not found" };
                // Id and SettingsId are excluded so the incoming information cannot re-key the row
                // or move it to another profile.
                Mapper.Map(information, local, new MappingOptions { ExcludedFields = { "Id", "SettingsId" } });
                // fill runs after the mapping, so its casts and side-table writes override the
                // name-matched values.
                if (fill != null) fill(context, information, local);
                // The parent Setting's LastUpdate is bumped when the row is found. A missing
                // Setting row does not fail the update, because the section data has already been
                // written to the context.
                var setting = context.Settings.FirstOrDefault(s => s.Id == settingId);
                if (setting != null) setting.LastUpdate = DateTime.Now;
                if (!request.BypassSave) context.SaveChanges();
                return new TResponse { Success = true };
            });
        }

        /// <summary>
        /// Flattens check-account links into SettingCheckingAccountInformation and renames
        /// CheckReportPrinter and PdfToJpegger on the way. When a link's CheckAccount is null, Name
        /// falls back to an empty string and YardId to Guid.Empty.
        /// </summary>
        private static List<SettingCheckingAccountInformation> SettingCheckingAccounts(IEnumerable<SettingsCheckAccountXLink> links)
        {
            return links.Select(l => new SettingCheckingAccountInformation
            {
                Id = l.Id,
                CheckingAccountId = l.CheckAccountId,
                SettingsId = l.SettingsId,
                Name = l.CheckAccount != null ? l.CheckAccount.Name : string.Empty,
                YardId = l.CheckAccount != null ? l.CheckAccount.YardId : Guid.Empty,
                PrinterName = l.CheckReportPrinter,
                SavePdfToJpegger = l.PdfToJpegger
            }).ToList();
        }

        /// <summary>
        /// A copy of a settings row, under a new id, for the profile copyId.
        /// </summary>
        private static T SettingCopyRow<T>(T row, Guid copyId) where T : class, new()
        {
            // Starts from a new instance filled by name from the source row, then overwrites the
            // key and owner below.
            var copy = new T();
            Mapper.Map(row, copy);
            var type = typeof(T);
            // T must have writable Id and SettingsId properties. For a type without them,
            // GetProperty returns null and the SetValue call throws a NullReferenceException.
            type.GetProperty("Id").SetValue(copy, Guid.NewGuid(), null);
            type.GetProperty("SettingsId").SetValue(copy, copyId, null);
            // Every writable property with a virtual getter is reset. A generic one gets a new
            // empty HashSet built on its generic argument, so an ICollection<X> property becomes
            // an empty HashSet<X>, and any other is set to null. As a result the copy holds no
            // related objects copied from the source row.
            foreach (var navigation in type.GetProperties().Where(p => p.GetGetMethod().IsVirtual && p.CanWrite))
                navigation.SetValue(copy, navigation.PropertyType.IsGenericType ? Activator.CreateInstance(typeof(HashSet<>).MakeGenericType(navigation.PropertyType.GetGenericArguments())) : null, null);
            return copy;
        }
        #endregion
    }
}
