/*
 * Maintains local computer settings profiles: a Settings row holding the name and description,
 * plus a LocalComputerSetting row whose SettingsId is that same id, with form print settings and
 * their parameter values, check-account printers, workstation assignments, ticket view lists,
 * scales and bill of lading rows. SaveLocalComputerSettings writes all of these through private
 * helpers in one context and saves once at the end unless BypassSave is set. Readers map rows into
 * information objects, and LocalComputerSettingsToInformation fills report names by matching
 * property names through reflection. The orphan deletes remove scales or ticket views only when
 * their settings id no longer has a Settings row.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.LocalComputerSettings;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region LocalComputerSettings
        public SaveLocalComputerSettingsResponse SaveLocalComputerSettings(SaveLocalComputerSettingsRequest request)
        {
            return Run(request, context =>
            {
                var profile = request.LocalComputerSettingsProfile;
                // The profile id keys both the Settings row and LocalComputerSetting.SettingsId,
                // so an empty id or missing settings returns a failure without touching data.
                if (profile == null || profile.Id == Guid.Empty || request.LocalComputerSettings == null)
                    return new SaveLocalComputerSettingsResponse { FailureInformation = "No settings profile was sent" };
                var setting = context.Settings.FirstOrDefault(s => s.Id == profile.Id);
                if (setting == null)
                {
                    // A new Settings row takes the profile id as its Id, which keeps Settings.Id
                    // and LocalComputerSetting.SettingsId equal.
                    setting = new MiddleTier.Setting { Id = profile.Id };
                    context.Settings.Add(setting);
                }
                setting.Name = profile.Name;
                setting.Description = profile.Description;
                setting.LastUpdate = DateTime.Now;

                var local = context.LocalComputerSettings.FirstOrDefault(l => l.SettingsId == profile.Id);
                if (local == null)
                {
                    // A new row starts with empty strings rather than nulls before the request is
                    // mapped onto it.
                    local = LocalComputerSettingsNewRow(profile.Id);
                    context.LocalComputerSettings.Add(local);
                }
                // Id and SettingsId are excluded so the mapped information can neither re-key the
                // row nor move it to another profile.
                Mapper.Map(request.LocalComputerSettings, local, new MappingOptions { ExcludedFields = { "Id", "SettingsId" } });
                // This value lives under a different property name on the row, so it is copied by
                // hand here and in LocalComputerSettingsToInformation.
                local.OcrScannerAutoDetectState = request.LocalComputerSettings.OcrScannerAutoDetect;

                // The profile's form settings are loaded once, with their parameter links, so the
                // helper can match rows and links in memory; stored form settings absent from the
                // request are neither changed nor removed.
                var formSettings = context.FormSettings.Include("FormSettingsParameterXLinks").Where(f => f.LocalComputerSettingsId == profile.Id).ToList();
                foreach (var information in request.FormSettings ?? new List<FormSettingsInformation>())
                    LocalComputerSettingsFormSettingSave(context, formSettings, profile.Id, information.Id, information.ReportId, information.Printer, information.Copies, information.IsPrint,
                        (information.FormParameters ?? new List<FormSettingsParameterInformation>()).Select(p => new KeyValuePair<Guid, bool>(p.FormParameterId, p.BoolValue)));

                // Sync runs only when at least one printer is sent, so a null or empty list keeps
                // the stored check-account links instead of clearing them.
                if (request.AccountPrinters != null && request.AccountPrinters.Any())
                    LocalComputerSettingsCheckAccountSync(context, profile.Id, request.AccountPrinters.Select(a => new SettingCheckingAccountInformation { CheckingAccountId = a.CheckAccountId, SettingsId = profile.Id, PrinterName = a.CheckReportPrinter, SavePdfToJpegger = a.PdfToJpegger }).ToList());

                // Workstation assignment happens only for workstation profiles that also send an
                // assignment.
                if (request.IsWorkstationProfile && request.WorkstationAssignment != null)
                    LocalComputerSettingsAssign(context, request.WorkstationAssignment, profile.Id);

                // One save covers the profile, local row, form settings, printers and assignment
                // together.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveLocalComputerSettingsResponse { Success = true };
            });
        }

        public GetLocalComputerSettingsResponse GetLocalComputerSettings(GetLocalComputerSettingsRequest request)
        {
            return Run(request, context =>
            {
                var setting = context.Settings.FirstOrDefault(s => s.Id == request.Id);
                var local = context.LocalComputerSettings.FirstOrDefault(l => l.SettingsId == request.Id);
                // Both the Settings row and the local row must exist; either one missing gives a
                // failure.
                if (setting == null || local == null) return new GetLocalComputerSettingsResponse { FailureInformation = "Local computer settings not found" };
                var response = new GetLocalComputerSettingsResponse { Success = true };
                Mapper.Map(setting, response.LocalComputerSettingsProfile);
                LocalComputerSettingsToInformation(context, local, response.LocalComputerSettings);
                // Assigned workstations are returned as names only, sorted alphabetically.
                response.AssignedWorkstations = context.LocalComputerSettingAssignments.Where(a => a.LocalComputerSettingNameId == request.Id).OrderBy(a => a.WorkstationName).Select(a => a.WorkstationName).ToList();
                response.AccountPrinters = LocalComputerSettingsAccountPrinters(context, request.Id);
                return response;
            });
        }

        public GetLocalComputerSettingsItemResponse GetLocalComputerSettingsItem(GetLocalComputerSettingsItemRequest request)
        {
            return Run(request, context =>
            {
                var setting = context.Settings.FirstOrDefault(s => s.Id == request.Id);
                if (setting == null) return new GetLocalComputerSettingsItemResponse { FailureInformation = "Settings profile not found" };
                var response = new GetLocalComputerSettingsItemResponse { Success = true };
                Mapper.Map(setting, response.LocalComputerSettingsProfile);
                return response;
            });
        }

        public GetLocalComputerSettingsListResponse GetLocalComputerSettingsList(GetLocalComputerSettingsListRequest request)
        {
            return Run(request, context =>
            {
                var settings = context.Settings.AsQueryable();
                // When the caller may only see assigned settings, the list shrinks to the single
                // profile request.Id; otherwise every profile is returned, sorted by name.
                if (request.CanOnlyViewAssignedSettings) settings = settings.Where(s => s.Id == request.Id);
                var response = new GetLocalComputerSettingsListResponse { Success = true };
                foreach (var setting in settings.OrderBy(s => s.Name).ToList())
                {
                    var profile = new LocalComputerSettingsProfileInformation();
                    Mapper.Map(setting, profile);
                    response.SettingsProfile.Add(profile);
                }
                return response;
            });
        }

        public DeleteLocalComputerSettingsItemResponse DeleteLocalComputerSettingsItem(DeleteLocalComputerSettingsItemRequest request)
        {
            // Deletion is handed to RemoveSetting with the same context and BypassSave, and its
            // Success and FailureInformation are copied unchanged.
            var removed = RemoveSetting(new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.RemoveSettingRequest { Context = request.Context, BypassSave = request.BypassSave, SettingId = request.Id });
            return new DeleteLocalComputerSettingsItemResponse { Success = removed.Success, FailureInformation = removed.FailureInformation };
        }

        public DeleteOrphanScaleResponse DeleteOrphanScale(DeleteOrphanScaleRequest request)
        {
            return Run(request, context =>
            {
                // Scales count as orphans only when no Settings row has this id; if the profile
                // still exists nothing is removed, yet Success is still true.
                if (!context.Settings.Any(s => s.Id == request.SettingsId))
                {
                    context.LocalComputerScales.RemoveRange(context.LocalComputerScales.Where(s => s.SettingsId == request.SettingsId));
                    if (!request.BypassSave) context.SaveChanges();
                }
                return new DeleteOrphanScaleResponse { Success = true };
            });
        }

        public DeleteOrphanTicketSettingsResponse DeleteOrphanTicketSettings(DeleteOrphanTicketSettingsRequest request)
        {
            return Run(request, context =>
            {
                if (!context.Settings.Any(s => s.Id == request.SettingsId))
                {
                    var views = context.SettingsTicketViewLists.Where(v => v.SettingsId == request.SettingsId).ToList();
                    // The view ids are materialized into a list so the Contains filters below can
                    // run in the query for both link tables before the views themselves are
                    // removed.
                    var viewIds = views.Select(v => v.Id).ToList();
                    context.TicketViewListButtonAndFieldXLinks.RemoveRange(context.TicketViewListButtonAndFieldXLinks.Where(b => viewIds.Contains(b.SettingsTicketViewListId)));
                    context.TicketViewListSortingAndFieldXLinks.RemoveRange(context.TicketViewListSortingAndFieldXLinks.Where(s => viewIds.Contains(s.SettingsTicketViewListId)));
                    context.SettingsTicketViewLists.RemoveRange(views);
                    if (!request.BypassSave) context.SaveChanges();
                }
                return new DeleteOrphanTicketSettingsResponse { Success = true };
            });
        }

        public GetLocalComputerSettingsWithScaleDataResponse GetLocalComputerSettingsWithScaleData(GetLocalComputerSettingsWithScaleDataRequest request)
        {
            return Run(request, context =>
            {
                // The lookup is by SettingsId (the profile id), not by the row's own Id.
                var local = context.LocalComputerSettings.FirstOrDefault(l => l.SettingsId == request.SettingsId);
                if (local == null) return new GetLocalComputerSettingsWithScaleDataResponse { FailureInformation = "Local computer settings not found" };
                var response = new GetLocalComputerSettingsWithScaleDataResponse { Success = true };
                LocalComputerSettingsToInformation(context, local, response.LocalComputerSettings);

                var scales = context.LocalComputerScales.Include("UnitsOfMeasure").Where(s => s.SettingsId == request.SettingsId);
                if (request.ActiveScalesOnly) scales = scales.Where(s => !s.IsDisabled);
                // ToList comes before the conversion, so AttachedScaleToInformation runs in memory
                // on scales already ordered by number; the bill of lading list below follows the
                // same order of steps.
                response.Scales = scales.OrderBy(s => s.ScaleNumber).ToList().Select(AttachedScaleToInformation).ToList();

                response.PrintFormSettings = FormControlSettingsOf(context, request.SettingsId);

                response.AccountPrinters = LocalComputerSettingsAccountPrinters(context, request.SettingsId);
                response.BillOfLadingList = context.LocalBillOfLadingSettings.Include("Report").Include("UserDefinedListValue").Where(b => b.SettingsId == request.SettingsId).ToList().Select(LocalComputerSettingsBillOfLadingToInformation).ToList();
                return response;
            });
        }

        public GetTicketViewListResponse GetTicketViewList(GetTicketViewListRequest request)
        {
            return Run(request, context =>
            {
                // The enum is cast to int so it can be compared with the stored column.
                var ticketView = (int)request.TicketView;
                var views = context.SettingsTicketViewLists.Include("TicketViewListButtonAndFieldXLinks").Include("TicketViewListSortingAndFieldXLinks").Where(v => v.SettingsId == request.SettingsId && v.TicketView == ticketView);
                // A non-empty Id narrows the result to a single view of that profile and ticket
                // view.
                if (request.Id != Guid.Empty) views = views.Where(v => v.Id == request.Id);
                var response = new GetTicketViewListResponse { Success = true };
                foreach (var view in views.OrderBy(v => v.ViewStyle).ToList())
                {
                    var information = new LocalComputerSettingsTicketViewInformation();
                    Mapper.Map(view, information);
                    information.ButtonList = view.TicketViewListButtonAndFieldXLinks.OrderBy(b => b.Sequence).Select(b => new LocalComputerSettingsButtonViewInformation { Id = b.Id, SettingsTicketViewListId = b.SettingsTicketViewListId, TicketListFieldId = b.TicketListFieldId, Sequence = b.Sequence }).ToList();
                    information.SortList = view.TicketViewListSortingAndFieldXLinks.OrderBy(s => s.Sequence).Select(s => new LocalComputerSettingsSortingViewInformation { Id = s.Id, SettingsTicketViewListId = s.SettingsTicketViewListId, TicketViewListFieldId = s.TicketViewListFieldId, SortOrder = s.SortOrder, Sequence = s.Sequence }).ToList();
                    response.SettingsTicketView.Add(information);
                }
                return response;
            });
        }

        public SaveTicketViewListResponse SaveTicketViewList(SaveTicketViewListRequest request)
        {
            return Run(request, context =>
            {
                foreach (var information in request.SettingsTicketView ?? new List<LocalComputerSettingsTicketViewInformation>())
                {
                    // A view is matched by Id, or else by profile, ticket view and view style, so
                    // a view re-sent without its stored Id replaces the existing one instead of
                    // adding a duplicate.
                    var view = context.SettingsTicketViewLists.FirstOrDefault(v => v.Id == information.Id)
                               ?? context.SettingsTicketViewLists.FirstOrDefault(v => v.SettingsId == information.SettingsId && v.TicketView == information.TicketView && v.ViewStyle == information.ViewStyle);
                    if (view == null)
                    {
                        view = new SettingsTicketViewList { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                        context.SettingsTicketViewLists.Add(view);
                    }
                    else
                    {
                        // All button and sort links of an existing view are removed and then
                        // rebuilt from the request, so the stored lists end up exactly as sent,
                        // with new link ids on every save.
                        var viewId = view.Id;
                        context.TicketViewListButtonAndFieldXLinks.RemoveRange(context.TicketViewListButtonAndFieldXLinks.Where(b => b.SettingsTicketViewListId == viewId));
                        context.TicketViewListSortingAndFieldXLinks.RemoveRange(context.TicketViewListSortingAndFieldXLinks.Where(s => s.SettingsTicketViewListId == viewId));
                    }
                    // Id is excluded so a view found by the second lookup keeps its stored key.
                    Mapper.Map(information, view, new MappingOptions { ExcludedFields = { "Id" } });
                    foreach (var button in information.ButtonList ?? new List<LocalComputerSettingsButtonViewInformation>())
                        context.TicketViewListButtonAndFieldXLinks.Add(new TicketViewListButtonAndFieldXLink { Id = Guid.NewGuid(), SettingsTicketViewListId = view.Id, TicketListFieldId = button.TicketListFieldId, Sequence = button.Sequence });
                    foreach (var sort in information.SortList ?? new List<LocalComputerSettingsSortingViewInformation>())
                        context.TicketViewListSortingAndFieldXLinks.Add(new TicketViewListSortingAndFieldXLink { Id = Guid.NewGuid(), SettingsTicketViewListId = view.Id, TicketViewListFieldId = sort.TicketViewListFieldId, SortOrder = sort.SortOrder, Sequence = sort.Sequence });
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTicketViewListResponse { Success = true };
            });
        }

        public SaveLocalComputerSettingAssignmentResponse SaveLocalComputerSettingAssignmentByWorkstation(SaveLocalComputerSettingAssignmentRequest request)
        {
            return Run(request, context =>
            {
                var assignment = request.Assignment;
                // A workstation name is required because LocalComputerSettingsAssign matches
                // assignments by name.
                if (assignment == null || string.IsNullOrWhiteSpace(assignment.WorkstationName))
                    return new SaveLocalComputerSettingAssignmentResponse { FailureInformation = "No workstation was named" };
                // The target profile must exist before a workstation is pointed at it.
                if (!context.Settings.Any(s => s.Id == assignment.LocalComputerSettingNameId))
                    return new SaveLocalComputerSettingAssignmentResponse { FailureInformation = "Settings profile not found" };
                LocalComputerSettingsAssign(context, assignment, assignment.LocalComputerSettingNameId);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveLocalComputerSettingAssignmentResponse { Success = true };
            });
        }

        public DeleteScalesResponse DeleteScales(DeleteScalesRequest request)
        {
            return Run(request, context =>
            {
                // Every scale of the profile is removed whether or not the profile still exists,
                // unlike DeleteOrphanScale.
                context.LocalComputerScales.RemoveRange(context.LocalComputerScales.Where(s => s.SettingsId == request.SettingsId));
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteScalesResponse { Success = true };
            });
        }

        public GetClientPrintersResponse GetClientPrinters(GetClientPrintersRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetClientPrintersResponse { Success = true };
                // These are the printers of the client registry request.Id, sorted by name, with
                // the stored int state cast to PrinterState.
                foreach (var printer in context.ClientPrinters.Where(p => p.ClientRegistryId == request.Id).OrderBy(p => p.Name).ToList())
                    response.PrinterInformationList.Add(new PrinterInformation { Id = printer.Id, Name = printer.Name, Server = printer.Server, State = (PrinterState)printer.State, DateCreated = printer.DateCreated, DateModified = printer.DateModified });
                return response;
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings.UpdateSettingsCheckingAccountCollectionResponse UpdateSettingsCheckingAccountCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings.UpdateSettingsCheckingAccountCollectionRequest request)
        {
            return Run(request, context =>
            {
                // Entries are grouped by SettingsId and each profile is synced only against its
                // own entries; profiles not in the collection keep their links.
                var collection = request.Collection ?? new List<SettingCheckingAccountInformation>();
                foreach (var settingsId in collection.Select(c => c.SettingsId).Distinct().ToList())
                    LocalComputerSettingsCheckAccountSync(context, settingsId, collection.Where(c => c.SettingsId == settingsId).ToList());
                if (!request.BypassSave) context.SaveChanges();
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings.UpdateSettingsCheckingAccountCollectionResponse { Success = true };
            });
        }

        public ResetLocalComputerSettingsShowWhatsNewResponse ResetLocalComputerSettingsShowWhatsNew(ResetLocalComputerSettingsShowWhatsNewRequest request)
        {
            return Run(request, context =>
            {
                // ResetAll turns ShowWhatsNew on for every row; otherwise only the row whose own
                // Id (not SettingsId) matches is changed. A missing row is a failure only when
                // ResetAll is off.
                var locals = request.ResetAll ? context.LocalComputerSettings.ToList() : context.LocalComputerSettings.Where(l => l.Id == request.Id).ToList();
                if (!request.ResetAll && !locals.Any()) return new ResetLocalComputerSettingsShowWhatsNewResponse { FailureInformation = "Local computer settings not found" };
                foreach (var local in locals) local.ShowWhatsNew = true;
                if (!request.BypassSave) context.SaveChanges();
                return new ResetLocalComputerSettingsShowWhatsNewResponse { Success = true };
            });
        }

        public SetLocalComputerSettingsShowWhatsNewResponse SetLocalComputerSettingsShowWhatsNew(SetLocalComputerSettingsShowWhatsNewRequest request)
        {
            return Run(request, context =>
            {
                // The row is found by its own Id, not by SettingsId.
                var local = context.LocalComputerSettings.FirstOrDefault(l => l.Id == request.Id);
                if (local == null) return new SetLocalComputerSettingsShowWhatsNewResponse { FailureInformation = "Local computer settings not found" };
                local.ShowWhatsNew = request.ShowWhatsNew;
                if (!request.BypassSave) context.SaveChanges();
                return new SetLocalComputerSettingsShowWhatsNewResponse { Success = true };
            });
        }

        public SetLocalComputerSettingsWhatsNewVersionResponse SetLocalComputerSettingsWhatsNewVersion(SetLocalComputerSettingsWhatsNewVersionRequest request)
        {
            return Run(request, context =>
            {
                var local = context.LocalComputerSettings.FirstOrDefault(l => l.Id == request.Id);
                if (local == null) return new SetLocalComputerSettingsWhatsNewVersionResponse { FailureInformation = "Local computer settings not found" };
                local.WhatsNewVersion = request.Version;
                if (!request.BypassSave) context.SaveChanges();
                return new SetLocalComputerSettingsWhatsNewVersionResponse { Success = true };
            });
        }

        /// <summary>
        /// A new LocalComputerSetting row of a profile, its texts empty rather than null (as the information's defaults).
        /// </summary>
        private static LocalComputerSetting LocalComputerSettingsNewRow(Guid settingsId)
        {
            var local = new LocalComputerSetting { Id = Guid.NewGuid(), SettingsId = settingsId };
            // Mapping a fresh LocalComputerSettingsInformation gives the new row that type's
            // defaults; every string property still null afterwards is then set to an empty string
            // through reflection.
            Mapper.Map(new LocalComputerSettingsInformation(), local, new MappingOptions { ExcludedFields = { "Id", "SettingsId" } });
            foreach (var text in typeof(LocalComputerSetting).GetProperties().Where(p => p.PropertyType == typeof(string) && p.GetValue(local, null) == null))
                text.SetValue(local, string.Empty, null);
            return local;
        }

        private static void LocalComputerSettingsToInformation(FenlaRaEntities context, LocalComputerSetting local, LocalComputerSettingsInformation information)
        {
            Mapper.Map(local, information);
            information.OcrScannerAutoDetect = local.OcrScannerAutoDetectState;
            // Every nullable Guid property ending in "ReportId" that holds a value is collected
            // without duplicates, so all report names come from one query.
            var reportIds = typeof(LocalComputerSetting).GetProperties().Where(p => p.Name.EndsWith("ReportId") && p.PropertyType == typeof(Guid?))
                .Select(p => (Guid?)p.GetValue(local, null)).Where(g => g.HasValue).Select(g => g.Value).Distinct().ToList();
            var names = context.Reports.Where(r => reportIds.Contains(r.Id)).ToDictionary(r => r.Id, r => r.Name);
            foreach (var name in typeof(LocalComputerSettingsInformation).GetProperties().Where(p => p.Name.EndsWith("ReportName") && p.CanWrite))
            {
                // The stem is the information property name minus "ReportName": for example
                // "XReportName" gives "X", which can match "XReportId", "XTicketReportId" or
                // "XCashReportId" on the row, taking whichever GetProperties returns first. When
                // no id is found, or the report is not stored, the mapped name is left as it is.
                var stem = name.Name.Substring(0, name.Name.Length - "ReportName".Length);
                var id = typeof(LocalComputerSetting).GetProperties().FirstOrDefault(p => p.PropertyType == typeof(Guid?) && (p.Name == stem + "ReportId" || p.Name == stem + "TicketReportId" || p.Name == stem + "CashReportId"));
                var reportId = id == null ? null : (Guid?)id.GetValue(local, null);
                if (reportId.HasValue && names.ContainsKey(reportId.Value)) name.SetValue(information, names[reportId.Value], null);
            }
        }

        private static List<CheckAccountPrinterSettingInformation> LocalComputerSettingsAccountPrinters(FenlaRaEntities context, Guid settingsId)
        {
            // Rows are fetched first and converted in memory.
            return context.SettingsCheckAccountXLinks.Where(l => l.SettingsId == settingsId).ToList()
                .Select(l => new CheckAccountPrinterSettingInformation { Id = l.Id, SettingsId = l.SettingsId, CheckAccountId = l.CheckAccountId, CheckReportPrinter = l.CheckReportPrinter, PdfToJpegger = l.PdfToJpegger }).ToList();
        }

        private static LocalComputerSettingsBillOfLadingInformation LocalComputerSettingsBillOfLadingToInformation(LocalBillOfLadingSetting billOfLading)
        {
            var information = new LocalComputerSettingsBillOfLadingInformation();
            Mapper.Map(billOfLading, information);
            // A missing report or list value gives an empty name rather than null.
            information.PrintReportName = billOfLading.Report != null ? billOfLading.Report.Name : string.Empty;
            information.Name = billOfLading.UserDefinedListValue != null ? billOfLading.UserDefinedListValue.CodeValue : string.Empty;
            return information;
        }

        /// <summary>
        /// Writes one print-form setting of a profile (a new row when its id is not among those stored) and the values
        /// of its parameters (parameter id, value).
        /// </summary>
        private static void LocalComputerSettingsFormSettingSave(FenlaRaEntities context, List<FormSetting> stored, Guid settingsId, Guid id, Guid reportId, string printer, int copies, bool isPrint, IEnumerable<KeyValuePair<Guid, bool>> parameterValues)
        {
            // The match is made only against the profile's preloaded rows; an id not among them
            // becomes a new row with that id, or with a new Guid when it is empty.
            var formSetting = stored.FirstOrDefault(f => f.Id == id);
            if (formSetting == null)
            {
                formSetting = new FormSetting { Id = id == Guid.Empty ? Guid.NewGuid() : id };
                context.FormSettings.Add(formSetting);
            }
            // Owner, report, printer, copies and print flag are overwritten on existing rows as
            // well as new ones.
            formSetting.LocalComputerSettingsId = settingsId;
            formSetting.ReportId = reportId;
            formSetting.Printer = printer;
            formSetting.Copies = copies;
            formSetting.IsPrint = isPrint;
            foreach (var parameter in parameterValues)
            {
                // Links are matched by parameter id: existing ones get the new value, missing ones
                // are added, and stored links not sent are left unchanged.
                var link = formSetting.FormSettingsParameterXLinks.FirstOrDefault(x => x.FormParameterId == parameter.Key);
                if (link == null)
                {
                    link = new FormSettingsParameterXLink { Id = Guid.NewGuid(), FormSettingsId = formSetting.Id, FormParameterId = parameter.Key };
                    context.FormSettingsParameterXLinks.Add(link);
                }
                link.BoolValue = parameter.Value;
            }
        }

        /// <summary>
        /// Makes the check-account printers of a profile those given: each given account added or updated, the others removed.
        /// </summary>
        private static void LocalComputerSettingsCheckAccountSync(FenlaRaEntities context, Guid settingsId, List<SettingCheckingAccountInformation> accounts)
        {
            // Links whose account is not among those given are removed first; each given account
            // then updates its link or adds one.
            var links = context.SettingsCheckAccountXLinks.Where(l => l.SettingsId == settingsId).ToList();
            foreach (var link in links.Where(l => accounts.All(a => a.CheckingAccountId != l.CheckAccountId)))
                context.SettingsCheckAccountXLinks.Remove(link);
            foreach (var account in accounts)
            {
                var link = links.FirstOrDefault(l => l.CheckAccountId == account.CheckingAccountId);
                if (link == null)
                {
                    link = new SettingsCheckAccountXLink { Id = Guid.NewGuid(), SettingsId = settingsId, CheckAccountId = account.CheckingAccountId };
                    context.SettingsCheckAccountXLinks.Add(link);
                    // The new link also goes into the local list, so a second entry for the same
                    // account updates that link instead of adding another; the last entry's
                    // printer and flag are kept.
                    links.Add(link);
                }
                link.CheckReportPrinter = account.PrinterName;
                link.PdfToJpegger = account.SavePdfToJpegger;
            }
        }

        /// <summary>
        /// A workstation has one profile: its assignment is made or moved to settingsId.
        /// </summary>
        private static void LocalComputerSettingsAssign(FenlaRaEntities context, LocalComputerSettingAssignmentInformation information, Guid settingsId)
        {
            // Assignments are keyed by workstation name, so an existing one is moved to
            // settingsId; its creator and creation date are overwritten with the given values even
            // when it is only moved.
            var assignment = context.LocalComputerSettingAssignments.FirstOrDefault(a => a.WorkstationName == information.WorkstationName);
            if (assignment == null)
            {
                assignment = new LocalComputerSettingAssignment { Id = Guid.NewGuid(), WorkstationName = information.WorkstationName };
                context.LocalComputerSettingAssignments.Add(assignment);
            }
            assignment.LocalComputerSettingNameId = settingsId;
            assignment.CreatedByUserId = information.CreatedByUserId;
            assignment.CreatedDate = information.CreatedDate;
        }
        #endregion
    }
}
