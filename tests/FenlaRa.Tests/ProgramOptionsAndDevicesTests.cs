/*
 * Exercises the back-office service end to end for per-computer settings profiles, form and check
 * printing, attached scales, scale weights, yard options and taxes, system numbers, bills of
 * lading, camera capture and business days. Every test except the last runs inside its own
 * TestDatabase scope. Each test seeds rows through BackOffice.Add or through service calls, then
 * reads them back through other calls, so each save is checked against its matching get. Scales,
 * forms, check printers and bills of lading all hang off a settings id, so those tests first
 * create a profile with the shared NewProfile helper. The last test drives the static StringParser
 * directly, with no database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using Xunit;

namespace FenlaRa.Tests
{
    public class ProgramOptionsAndDevicesTests
    {
        /// <summary>
        /// Creates a settings profile under a fresh id. If the service refuses it, the calling test
        /// fails at once, so later steps never run against a missing profile.
        /// </summary>
        private static Guid NewProfile()
        {
            var settingId = Guid.NewGuid();
            Assert.True(BackOffice.Call(s => s.AddSetting(new AddSettingRequest { SettingId = settingId })).Success);
            return settingId;
        }

        /// <summary>
        /// Builds a request that saves one scale and returns the raw response. Callers check
        /// Success themselves, because some of them expect a duplicate scale number to be refused.
        /// </summary>
        private static SaveAttachedScalesResponse SaveScale(Guid settingsId, int number, string name) =>
            BackOffice.Call(s => s.SaveAttachedScales(new SaveAttachedScalesRequest { AttachedScale = new AttachedScaleInformation { SettingsId = settingsId, ScaleNumber = number, ScaleName = name } }));

        [Fact]
        public void ProfileSettingsAreSavedReadBackAndCopied()
        {
            // The scope is disposed when the block ends, whether or not an assertion throws.
            using (new TestDatabase())
            {
                var settingId = NewProfile();
                // Only the buy options named here are set. WarnIfNoTare keeps its default, and the
                // read-back below expects it to come back false.
                Assert.True(BackOffice.Call(s => s.UpdateSettingBuy(new UpdateSettingBuyRequest
                {
                    SettingId = settingId,
                    Information = new SettingBuyInformation { WarnIfUnder18 = true, PayTickets = true, ScreenTimeOutMinutes = 7, DefaultCommodityWeight = (DefaultCommodityWeight)1 }
                })).Success);
                // Module flags are saved by their own call, apart from the buy options. The copy
                // check below expects both the buy flag and this module flag to reach the copied
                // profile.
                Assert.True(BackOffice.Call(s => s.UpdateSettingModules(new UpdateSettingModulesRequest { SettingId = settingId, Information = new SettingModulesInformation { IsDispatchEnabled = true } })).Success);

                var buy = BackOffice.Call(s => s.GetSettingBuy(new GetSettingBuyRequest { SettingId = settingId })).Information;
                Assert.True(buy.WarnIfUnder18 && buy.PayTickets && !buy.WarnIfNoTare);
                Assert.Equal(7, buy.ScreenTimeOutMinutes);
                Assert.Equal((DefaultCommodityWeight)1, buy.DefaultCommodityWeight);

                // The copy's new id comes back in SettingId. The copy is read through the
                // local-computer view, where the buy and module flags appear as Warn18Under and
                // EnableDispatchFeature.
                var copy = BackOffice.Call(s => s.CopySetting(new CopySettingRequest { SettingId = settingId }));
                Assert.True(copy.Success);
                var copied = BackOffice.Call(s => s.GetLocalComputerSettingsWithScaleData(new GetLocalComputerSettingsWithScaleDataRequest { SettingsId = copy.SettingId }));
                Assert.True(copied.LocalComputerSettings.Warn18Under && copied.LocalComputerSettings.EnableDispatchFeature);
                Assert.Equal(string.Empty, copied.LocalComputerSettings.CardEncoderIpAddress);
                // Two profiles exist at this point, the original and its copy, so the list holds
                // 2.
                Assert.Equal(2, BackOffice.Call(s => s.GetLocalComputerSettingsList(new GetLocalComputerSettingsListRequest())).SettingsProfile.Count);

                // After removal, the buy settings under that id can no longer be read, so
                // GetSettingBuy reports failure.
                Assert.True(BackOffice.Call(s => s.RemoveSetting(new RemoveSettingRequest { SettingId = settingId })).Success);
                Assert.False(BackOffice.Call(s => s.GetSettingBuy(new GetSettingBuyRequest { SettingId = settingId })).Success);
            }
        }

        [Fact]
        public void PrintFormsAndCheckPrintersArePerProfile()
        {
            using (new TestDatabase())
            {
                var settingId = NewProfile();
                var accountId = Guid.NewGuid();
                var parameterId = Guid.NewGuid();
                var reportId = Guid.NewGuid();
                // Seeds the account, report and form parameter that the form and check-printer
                // settings below refer to by id. The report's FormType is the value
                // GetFormSettings returns later.
                BackOffice.Add(new CheckAccount { Id = accountId, Name = "Operating" }, new Report { Id = reportId, Name = "Scale ticket", FormType = 3 },
                    new FormParameter { Id = parameterId, CategoryFormTypeId = Guid.NewGuid(), ParameterType = 1 });
                var form = new FenlaRa.Service.Contracts.BackOffice.Information.Form.FormSettingInformation
                {
                    Id = Guid.NewGuid(), ReportId = reportId, Printer = "Laser", Copies = 2, IsPrint = true,
                    FormParameterCollection = new List<FenlaRa.Service.Contracts.BackOffice.Information.Form.FormParameterInformation> { new FenlaRa.Service.Contracts.BackOffice.Information.Form.FormParameterInformation { Id = parameterId, Value = true } }
                };
                Assert.True(BackOffice.Call(s => s.UpdateSettingFormSettingCollection(new UpdateSettingFormSettingCollectionRequest { SettingId = settingId, InformationCollection = { form } })).Success);
                // The same form id is saved again with three copies. This must update the stored
                // row rather than add a second one, since Single below requires exactly one row
                // holding 3.
                form.Copies = 3;
                Assert.True(BackOffice.Call(s => s.UpdateSettingFormSettingCollection(new UpdateSettingFormSettingCollectionRequest { SettingId = settingId, InformationCollection = { form } })).Success);
                var stored = BackOffice.Call(s => s.GetSettingFormSettingCollection(new GetSettingFormSettingCollectionRequest { SettingId = settingId })).InformationCollection.Single();
                Assert.Equal(3, stored.Copies);
                Assert.True(stored.FormParameterCollection.Single().Value);
                // GetFormSettings takes the profile id as LocalComputerSettingsId and reports the
                // FormType of the linked report, which is 3 here.
                Assert.Equal(3, BackOffice.Call(s => s.GetFormSettings(new GetFormSettingsRequest { LocalComputerSettingsId = settingId })).FormSettings.Single().FormType);

                var printing = new SettingCheckPrintingInformation { IsCheckPrinting = true };
                // The checking account is given only by id. The read-back resolves its name,
                // Operating, from the seeded account row.
                printing.SettingCheckingAccountCollection.Add(new FenlaRa.Service.Contracts.BackOffice.Information.LocalComputerSettings.SettingCheckingAccountInformation { CheckingAccountId = accountId, PrinterName = "Checks" });
                Assert.True(BackOffice.Call(s => s.UpdateSettingCheckPrinting(new UpdateSettingCheckPrintingRequest { SettingId = settingId, Information = printing })).Success);
                var read = BackOffice.Call(s => s.GetSettingCheckPrinting(new GetSettingCheckPrintingRequest { SettingId = settingId })).Information;
                Assert.True(read.IsCheckPrinting);
                Assert.Equal("Operating", read.SettingCheckingAccountCollection.Single().Name);
                // The collection is cleared and saved again, and afterwards nothing is stored. A
                // save therefore replaces the stored check printers as a whole instead of merging
                // into them.
                printing.SettingCheckingAccountCollection.Clear();
                BackOffice.Call(s => s.UpdateSettingCheckPrinting(new UpdateSettingCheckPrintingRequest { SettingId = settingId, Information = printing }));
                Assert.Empty(BackOffice.Call(s => s.GetSettingCheckPrinting(new GetSettingCheckPrintingRequest { SettingId = settingId })).Information.SettingCheckingAccountCollection);
            }
        }

        [Fact]
        public void ComputerProfileIsSavedAndAssignedToItsWorkstation()
        {
            using (new TestDatabase())
            {
                var profileId = Guid.NewGuid();
                // One request saves the profile, its settings and its workstation assignment
                // together, all keyed by profileId.
                var save = new SaveLocalComputerSettingsRequest
                {
                    IsWorkstationProfile = true,
                    WorkstationAssignment = new LocalComputerSettingAssignmentInformation { LocalComputerSettingNameId = profileId, WorkstationName = "SCALE1" },
                    LocalComputerSettingsProfile = new LocalComputerSettingsProfileInformation { Id = profileId, Name = "Scale house" },
                    LocalComputerSettings = new LocalComputerSettingsInformation { EnableShippingFeature = true, OcrScannerAutoDetect = true }
                };
                Assert.True(BackOffice.Call(s => s.SaveLocalComputerSettings(save)).Success);
                // The workstation moves to another profile: it keeps one assignment.
                var otherId = NewProfile();
                // The workstation is named in lower case here but was stored in upper case. The
                // assertions below show the match ignores case and the stored name keeps its
                // original spelling.
                Assert.True(BackOffice.Call(s => s.SaveLocalComputerSettingAssignmentByWorkstation(new SaveLocalComputerSettingAssignmentRequest
                    { Assignment = new LocalComputerSettingAssignmentInformation { LocalComputerSettingNameId = otherId, WorkstationName = "scale1" } })).Success);

                var read = BackOffice.Call(s => s.GetLocalComputerSettings(new GetLocalComputerSettingsRequest { Id = profileId }));
                Assert.Equal("Scale house", read.LocalComputerSettingsProfile.Name);
                Assert.True(read.LocalComputerSettings.EnableShippingFeature && read.LocalComputerSettings.OcrScannerAutoDetect);
                // The first profile loses the workstation entirely, so the workstation ends up
                // with a single assignment.
                Assert.Empty(read.AssignedWorkstations);
                Assert.Equal(new[] { "SCALE1" }, BackOffice.Call(s => s.GetLocalComputerSettings(new GetLocalComputerSettingsRequest { Id = otherId })).AssignedWorkstations);

                // ShowWhatsNew is switched off for one settings row by that row's id. ResetAll
                // then turns it back on, as the next read confirms.
                Assert.True(BackOffice.Call(s => s.SetLocalComputerSettingsShowWhatsNew(new SetLocalComputerSettingsShowWhatsNewRequest { Id = read.LocalComputerSettings.Id, ShowWhatsNew = false })).Success);
                Assert.True(BackOffice.Call(s => s.ResetLocalComputerSettingsShowWhatsNew(new ResetLocalComputerSettingsShowWhatsNewRequest { ResetAll = true })).Success);
                Assert.True(BackOffice.Call(s => s.GetLocalComputerSettings(new GetLocalComputerSettingsRequest { Id = profileId })).LocalComputerSettings.ShowWhatsNew);
                // A save request carrying no profile or settings is refused.
                Assert.False(BackOffice.Call(s => s.SaveLocalComputerSettings(new SaveLocalComputerSettingsRequest())).Success);

                // A ticket list's buttons are replaced, not added to, when it is saved again.
                var held = new LocalComputerSettingsTicketViewInformation { SettingsId = profileId, TicketView = (int)TicketViewType.Buying, ButtonList = { new LocalComputerSettingsButtonViewInformation { TicketListFieldId = Guid.NewGuid(), Sequence = 1 } } };
                // The same view is saved twice with one button. The single button read back shows
                // the second save did not append to the first.
                BackOffice.Call(s => s.SaveTicketViewList(new SaveTicketViewListRequest { SettingsTicketView = { held } }));
                BackOffice.Call(s => s.SaveTicketViewList(new SaveTicketViewListRequest { SettingsTicketView = { held } }));
                Assert.Single(BackOffice.Call(s => s.GetTicketViewList(new GetTicketViewListRequest { SettingsId = profileId, TicketView = TicketViewType.Buying })).SettingsTicketView.Single().ButtonList);
                // Views are kept per type, so a profile with only a buying view returns none for
                // shipping.
                Assert.Empty(BackOffice.Call(s => s.GetTicketViewList(new GetTicketViewListRequest { SettingsId = profileId, TicketView = TicketViewType.Shipping })).SettingsTicketView);
            }
        }

        [Fact]
        public void AttachedScalesAreCopiedToAnotherComputer()
        {
            using (new TestDatabase())
            {
                var from = NewProfile();
                var to = NewProfile();
                // Profile from gets scales 1 and 2, and profile to already holds scale 2. A second
                // scale 1 on from is refused, so scale numbers are unique within a profile.
                Assert.True(SaveScale(from, 1, "Floor").Success);
                Assert.True(SaveScale(from, 2, "Truck").Success);
                Assert.True(SaveScale(to, 2, "Platform").Success);
                Assert.False(SaveScale(from, 1, "Again").Success);

                // Copying adds Floor to the target as scale 1 and leaves Platform as scale 2. A
                // number already taken in the target is not overwritten, so Truck is not copied.
                Assert.True(BackOffice.Call(s => s.CopyAttachedScales(new CopyAttachedScalesRequest { OldSettingsId = from, NewSettingsId = to, User = "jdoe" })).Success);
                var scales = BackOffice.Call(s => s.GetAttachedScalesList(new GetAttachedScalesListRequest { SettingsId = to })).AttachedScalesList;
                Assert.Equal(new[] { "Floor", "Platform" }, scales.Select(x => x.ScaleName));
                // Copying a profile onto itself is refused.
                Assert.False(BackOffice.Call(s => s.CopyAttachedScales(new CopyAttachedScalesRequest { OldSettingsId = from, NewSettingsId = from })).Success);

                using (var context = new FenlaRaEntities())
                {
                    // The disable flag is set directly on the entity context. ActiveScalesOnly
                    // then leaves Platform out and returns only Floor.
                    context.LocalComputerScales.First(x => x.ScaleName == "Platform").IsDisabled = true;
                    context.SaveChanges();
                }
                var active = BackOffice.Call(s => s.GetLocalComputerSettingsWithScaleData(new GetLocalComputerSettingsWithScaleDataRequest { SettingsId = to, ActiveScalesOnly = true }));
                Assert.Equal(new[] { "Floor" }, active.Scales.Select(x => x.ScaleName));

                // Scales of a profile that was never saved are orphans; those of a saved one stay.
                var unsaved = Guid.NewGuid();
                Assert.True(SaveScale(unsaved, 1, "Lost").Success);
                BackOffice.Call(s => s.DeleteOrphanScale(new DeleteOrphanScaleRequest { SettingsId = unsaved }));
                BackOffice.Call(s => s.DeleteOrphanScale(new DeleteOrphanScaleRequest { SettingsId = to }));
                Assert.Empty(BackOffice.Call(s => s.GetAttachedScalesList(new GetAttachedScalesListRequest { SettingsId = unsaved })).AttachedScalesList);
                // The saved profile to keeps both of its scales, Floor and Platform.
                Assert.Equal(2, BackOffice.Call(s => s.GetAttachedScalesList(new GetAttachedScalesListRequest { SettingsId = to })).AttachedScalesList.Count);
            }
        }

        [Fact]
        public void ScaleWeightIsLoggedAndOverridesAreReported()
        {
            using (new TestDatabase())
            {
                var yardId = Guid.NewGuid();
                var ticketId = Guid.NewGuid();
                // Three items share one ticket and one scale. Gross is 100 + 50 = 150 and tare is
                // 10 + 5 = 15, so the voided item's 999 is left out of the totals. Shipments 7, 8
                // and 9 set up the override report below.
                BackOffice.Add(new Yard { Id = yardId, Name = "North" },
                    new TicketItem { Id = Guid.NewGuid(), TicketHeadId = ticketId, ScaleUsed = "Floor", GrossWeight = 100, TareWeight = 10 },
                    new TicketItem { Id = Guid.NewGuid(), TicketHeadId = ticketId, ScaleUsed = "Floor", GrossWeight = 50, TareWeight = 5 },
                    new TicketItem { Id = Guid.NewGuid(), TicketHeadId = ticketId, ScaleUsed = "Floor", GrossWeight = 999, TicketItemStatus = (int)TicketItemStatus.Void },
                    new ShipmentHead { Id = Guid.NewGuid(), YardId = yardId, ShipmentNumber = 7, DateCreated = new DateTime(2026, 3, 2), GrossWeight = 40000, ScaleGrossWeight = 39000, TareWeight = 15000, ScaleTareWeight = 15000 },
                    new ShipmentHead { Id = Guid.NewGuid(), YardId = yardId, ShipmentNumber = 8, DateCreated = new DateTime(2026, 3, 2), GrossWeight = 40000, ScaleGrossWeight = 40000 },
                    new ShipmentHead { Id = Guid.NewGuid(), YardId = yardId, ShipmentNumber = 9, DateCreated = new DateTime(2026, 4, 2), GrossWeight = 1, ScaleGrossWeight = 2 });

                // ScaleWeightsList is expected to total the ticket's items per scale, which gives
                // one Floor row here.
                var floor = BackOffice.Call(s => s.ScaleWeightsList(new ScaleWeightsListRequest { Id = ticketId })).ScaleWeightsList.Single();
                Assert.Equal(150m, floor.GrossWeight);
                Assert.Equal(15m, floor.TareWeight);

                // The entered weight of 40000 is logged beside the 39000 read from the scale. An
                // empty request is refused.
                Assert.True(BackOffice.Call(s => s.SaveScaleWeightLog(new SaveScaleWeightLogRequest { Log = new ScaleWeightLogInformation { ReferenceId = ticketId, YardId = yardId, ScaleWeight = 39000, Weight = 40000 } })).Success);
                Assert.False(BackOffice.Call(s => s.SaveScaleWeightLog(new SaveScaleWeightLogRequest())).Success);
                // Exactly one log row exists, and it keeps the entered Weight rather than the
                // scale reading.
                using (var context = new FenlaRaEntities()) Assert.Equal(40000m, context.ScaleWeightLogTables.Single().Weight);

                // Shipment 7 differs on gross (40000 entered, 39000 from the scale) but its tare
                // matches, so it is reported once, with Source Gross. Shipment 8 matches, and
                // shipment 9 was created after the end date.
                var report = BackOffice.Call(s => s.OverridesSalesScaleWeight(new GetSalesScaleWeightOverridesReportRequest
                {
                    Parameters = new List<ReportParameterInformation>
                    {
                        new ReportParameterInformation { ParameterType = ReportParameterControlTypes.StartDate, DateValue = new DateTime(2026, 3, 1) },
                        new ReportParameterInformation { ParameterType = ReportParameterControlTypes.EndDate, DateValue = new DateTime(2026, 3, 31) }
                    }
                }));
                var overridden = report.ReportItems.Collection.Single();
                Assert.Equal(7, overridden.ShipmentNumber);
                Assert.Equal("Gross", overridden.Source);
                Assert.Equal("North", overridden.YardName);

                // Its seeded report's date pickers fill the date filters, as the parameter screen does, and the report reads those dates;
                // its yard picker, holding North in its options as the picker's command leaves it, leaves out another yard's override.
                BackOffice.Add(new ShipmentHead { Id = Guid.NewGuid(), YardId = Guid.NewGuid(), ShipmentNumber = 10, DateCreated = new DateTime(2026, 3, 3), GrossWeight = 1, ScaleGrossWeight = 2 });
                Guid reportId;
                // The seeded report is located by its TypeName.
                using (var context = new FenlaRaEntities()) reportId = context.Reports.Single(r => r.TypeName == "ShipmentScaleOverrideExtended").Id;
                var parameters = BackOffice.Call(s => s.GetReportParameters(new GetReportParameterRequest { ReportId = reportId })).ReportParameters;
                parameters.Single(p => p.ParameterType == ReportParameterControlTypes.DateFieldControl).DateValue = new DateTime(2026, 3, 1);
                // The end date is set one tick before the next month starts, so the whole last day
                // of the range is included.
                parameters.Single(p => p.ParameterType == ReportParameterControlTypes.EndDateFieldControl).DateValue = new DateTime(2026, 4, 1).AddTicks(-1);
                // The yard option narrows the report to North. Shipment 10 is in range but belongs
                // to another yard, so it is left out.
                parameters.Single(p => p.ParameterType == ReportParameterControlTypes.PickYard).ReportParameterOptions.Add(new ReportParameterOptionInformation { GuidValue = yardId });
                // Only filter parameters are passed on, and the result is again shipment 7 alone.
                Assert.Equal(7, BackOffice.Call(s => s.OverridesSalesScaleWeight(new GetSalesScaleWeightOverridesReportRequest { Parameters = parameters.Where(p => p.IsFilter).ToList() })).ReportItems.Collection.Single().ShipmentNumber);
            }
        }

        [Fact]
        public void YardOptionsTaxesAndTaxTypesAreKept()
        {
            using (new TestDatabase())
            {
                var yardId = Guid.NewGuid();
                BackOffice.Add(new Yard { Id = yardId, Name = "North" });
                var stateType = new SalesTaxTypeInformation { Name = "State" };
                Assert.True(BackOffice.Call(s => s.SaveTaxTypes(new SaveTaxTypesRequest { SalesTaxTypes = { stateType } })).Success);
                // Saving State together with a second type named state fails. The later tax-type
                // list still shows a single type.
                Assert.False(BackOffice.Call(s => s.SaveTaxTypes(new SaveTaxTypesRequest { SalesTaxTypes = { stateType, new SalesTaxTypeInformation { Name = "state" } } })).Success);

                var save = new SaveOptionsItemRequest
                {
                    GeneralOptions = new GeneralOptionsInformation { YardId = yardId, AllowDecimal = true, DefaultYards = { yardId } },
                    PaymentOptions = new PaymentOptionsInformation { AllowCashPay = true },
                    SalesTax = { new SalesTaxInformation { TaxName = "State tax", TaxPercent = 6.5m, CollectTax = true, SalesTaxTypeId = stateType.Id } }
                };
                // The same options are saved twice and both saves succeed. The single tax read
                // back below shows the second save did not duplicate the tax.
                Assert.True(BackOffice.Call(s => s.SaveOptionsItem(save)).Success);
                Assert.True(BackOffice.Call(s => s.SaveOptionsItem(save)).Success);
                // A request with no options at all is refused.
                Assert.False(BackOffice.Call(s => s.SaveOptionsItem(new SaveOptionsItemRequest())).Success);

                // The yard comes back by its name, North, not by its id.
                var tax = BackOffice.Call(s => s.GetSalesTaxList(new GetSalesTaxListRequest { YardId = yardId })).SalesTaxes.Single();
                Assert.Equal(6.5m, tax.TaxPercent);
                Assert.Equal("North", tax.Yard);
                // With IncludeRelatedTaxes set, each type lists the taxes that use it. The one
                // State type carries the one tax.
                Assert.Equal("State tax", BackOffice.Call(s => s.GetTaxTypes(new GetTaxTypesRequest { IncludeRelatedTaxes = true })).SalesTaxTypes.Single().RelatedTaxes.Single().TaxName);
                // Read back as the client's YardOptions loads a yard, with its licence list: no module is licensed without a key.
                var options = BackOffice.Call(s => s.GetOptionsItem(new GetOptionsItemRequest { YardId = yardId }));
                Assert.True(options.Success, options.FailureInformation);
                Assert.True(options.GeneralOptions.AllowDecimal);
                Assert.True(options.PaymentOptions.AllowCashPay);
                Assert.Equal(new[] { yardId }, options.GeneralOptions.DefaultYards);
                Assert.NotEmpty(options.LicenseResponse.LicenseList);
                Assert.All(options.LicenseResponse.LicenseList, l => Assert.False(l.HasLicense));
                // A tax type that a tax uses is not removed.
                Assert.False(BackOffice.Call(s => s.SaveTaxTypes(new SaveTaxTypesRequest())).Success);
            }
        }

        [Fact]
        public void SystemVariablesAndNextNumbersAreSaved()
        {
            using (new TestDatabase())
            {
                var yardId = Guid.NewGuid();
                BackOffice.Add(new Yard { Id = yardId, Name = "North" });
                // One call stores the current customer number, a system variable and a per-yard
                // next ticket number of 1200.
                Assert.True(BackOffice.Call(s => s.SaveSystemVariables(new SaveSystemVariablesRequest
                {
                    CurrentCustomerNumber = 5000,
                    SystemVariables = { new SystemVariablesInformation { VariableType = (int)SystemVariableType.Update_Path, Value = @"\\server\updates" } },
                    Yards = { new YardsAndVariablesInformation { YardId = yardId, Numbers = { new YardNumberInformation { NumberType = NextNumberType.Ticket, NextNumber = 1200 } } } }
                })).Success);
                // SaveSystemNumbers then moves the yard's ticket number to 1300, and the read-back
                // below expects 1300 in place of 1200.
                Assert.True(BackOffice.Call(s => s.SaveSystemNumbers(new SaveSystemNumbersRequest { YardId = yardId, NumberType = NextNumberType.Ticket, NextNumber = 1300 })).Success);

                var variable = BackOffice.Call(s => s.GetSystemVariable(new GetSystemVariableRequest { VariableType = (int)SystemVariableType.Update_Path }));
                Assert.Equal(@"\\server\updates", variable.SystemVariable.Value);
                // The variable's Name comes back as the enum member's name.
                Assert.Equal("Update_Path", variable.SystemVariable.Name);
                var numbers = BackOffice.Call(s => s.GetYardsAndVariables(new GetYardsAndVariablesRequest()));
                Assert.Equal(5000, numbers.CustomerNumber);
                Assert.Equal(1300, numbers.Yards.Single(y => y.YardId == yardId).Numbers.Single(n => n.NumberType == NextNumberType.Ticket).NextNumber);

                // A variable type that was never saved is not found. Inserting a type that already
                // exists is refused.
                Assert.False(BackOffice.Call(s => s.GetSystemVariable(new GetSystemVariableRequest { VariableType = (int)SystemVariableType.EmailServer })).Success);
                Assert.False(BackOffice.Call(s => s.InsertSystemVariable(new InsertSystemVariableRequest { SystemVariablesInformation = new SystemVariablesInformation { VariableType = (int)SystemVariableType.Update_Path } })).Success);
            }
        }

        [Fact]
        public void BillsOfLadingArePerProfileAndName()
        {
            using (new TestDatabase())
            {
                var settingsId = NewProfile();
                var straight = Guid.NewGuid();
                var first = new LocalComputerSettingsBillOfLadingInformation { SettingsId = settingsId, NameUdlvId = straight, Printer = "Laser", PrintCopies = 2 };
                Assert.True(BackOffice.Call(s => s.SaveBillOfLading(new SaveBillOfLadingRequest { BillOfLading = first })).Success);
                // A second bill of lading for the same profile and name id is refused, even though
                // its other fields are left unset.
                Assert.False(BackOffice.Call(s => s.SaveBillOfLading(new SaveBillOfLadingRequest { BillOfLading = new LocalComputerSettingsBillOfLadingInformation { SettingsId = settingsId, NameUdlvId = straight } })).Success);

                // The stored item comes back with the printer and copy count it was saved with.
                var item = BackOffice.Call(s => s.GetBillOfLadingItem(new GetBillOfLadingItemRequest { Id = first.Id, SettingsId = settingsId })).BillOfLading;
                Assert.Equal("Laser", item.Printer);
                Assert.Equal(2, item.PrintCopies);
                Assert.Single(BackOffice.Call(s => s.GetBillOfLadingList(new GetBillOfLadingListRequest { SettingsId = settingsId })).BillOfLadingList);
                // The bill of lading also appears in the profile's combined settings-with-scales
                // view.
                Assert.Single(BackOffice.Call(s => s.GetLocalComputerSettingsWithScaleData(new GetLocalComputerSettingsWithScaleDataRequest { SettingsId = settingsId })).BillOfLadingList);
            }
        }

        [Fact]
        public void JpeggerCaptureIsSentToTheJpeggerServer()
        {
            using (new TestDatabase())
            {
                // Port 0 lets the system pick a free loopback port. That port is stored as the
                // yard's Jpegger port so the service connects to this listener.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                try
                {
                    var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                    var yardId = Guid.NewGuid();
                    BackOffice.Add(new GeneralOption { Id = Guid.NewGuid(), YardId = yardId, JpeggerInternalIpAddress = "127.0.0.1", JpeggerInternalIpPort = port });
                    var replies = new[] { "result=<SUCCESS>\r", "result=<FAILED>\r" };
                    var received = new List<string>();
                    // The in-test server accepts one connection per reply, in order: the first
                    // capture gets a success reply and the second a failure reply. The text of
                    // each request is kept for checking.
                    var server = Task.Run(() =>
                    {
                        foreach (var reply in replies)
                            using (var client = listener.AcceptTcpClient())
                            {
                                var buffer = new byte[4096];
                                var stream = client.GetStream();
                                // A single read is decoded as ASCII and stored as the whole
                                // request.
                                received.Add(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
                                var bytes = Encoding.ASCII.GetBytes(reply);
                                stream.Write(bytes, 0, bytes.Length);
                            }
                    });
                    var capture = new JpeggerCameraCaptureRequest { YardId = yardId, CaptureData = new JpeggerCameraCaptureInformation { CameraName = "Gate", TicketNumber = "1001", EventCode = "CLOSE" } };
                    // The same capture is sent twice. It passes on the success reply and fails on
                    // the failure reply.
                    Assert.True(BackOffice.Call(s => s.JpeggerCameraCapture(capture)).Success);
                    Assert.False(BackOffice.Call(s => s.JpeggerCameraCapture(capture)).Success);
                    // Waits up to five seconds for both connections to finish before the received
                    // text is checked.
                    server.Wait(5000);
                    // The first request carries the camera name, event code and ticket number in
                    // this exact command text.
                    Assert.Equal("CAPTURE table=<images> camera_name=<Gate> event_code=<CLOSE> ticket_nbr=<1001> !", received[0]);
                }
                finally
                {
                    // Stopping the listener in finally releases the port even when an assertion
                    // fails.
                    listener.Stop();
                }
                // A request naming no yard is expected to fail. By this point the listener has
                // already been stopped.
                Assert.False(BackOffice.Call(s => s.JpeggerCameraCapture(new JpeggerCameraCaptureRequest { CaptureData = new JpeggerCameraCaptureInformation { CameraName = "Gate" } })).Success);
            }
        }

        [Fact]
        public void BusinessDaysSkipWeekendsAndHolidaysAndTheSchemaIsListed()
        {
            using (new TestDatabase())
            {
                BackOffice.Add(new Holiday { Id = Guid.NewGuid(), HolidayName = "New Year", Date = new DateTime(2027, 1, 1) });
                // Fri 2026-12-25 to Fri 2027-01-01: six weekdays, one a holiday.
                var days = BackOffice.Call(s => s.GetBusinessDays(new GetBusinessDaysRequest { StartDate = new DateTime(2026, 12, 25), EndDate = new DateTime(2027, 1, 1) }));
                Assert.Equal(5, days.NumberOfBusinessDays);
                // The holiday falling inside the range is returned with its name.
                Assert.Equal("New Year", days.Holidays.Single().HolidayName);
                // A start date after the end date is refused.
                Assert.False(BackOffice.Call(s => s.GetBusinessDays(new GetBusinessDaysRequest { StartDate = new DateTime(2027, 1, 2), EndDate = new DateTime(2027, 1, 1) })).Success);

                // The schema lookup lists the named table's columns with their CLR types, and
                // TicketNumber maps to long.
                var schema = BackOffice.Call(s => s.GetSchema(new GetSchemaRequest { TableCollection = { "TicketHead" } })).TableSchemaCollection.Single();
                Assert.Equal("TicketHead", schema.Name);
                Assert.Contains(schema.ColumnSchemaCollection, c => c.Name == "TicketNumber" && c.ClrType == typeof(long));
            }
        }

        // A disclaimer too long for the signature pad is split into pages; from the second page on there is a page to go back to.
        [Fact]
        public void SignaturePadDisclaimerPagesGoBackFromTheSecondPage()
        {
            // StringParser's members are static, so these limits and this text stay set for any
            // later code in the process that uses it.
            FenlaRa.Devices.StringParser.MaxCharacters = 100;
            FenlaRa.Devices.StringParser.MaxCharactersSignature = 1000;
            // Sixty copies of the five-character "word " make 300 characters, three times the
            // 100-character page limit, so the text spans more than one page.
            FenlaRa.Devices.StringParser.Text = string.Concat(Enumerable.Repeat("word ", 60));
            FenlaRa.Devices.StringParser.GetNextPage();
            Assert.False(FenlaRa.Devices.StringParser.HasPreviousPage);
            FenlaRa.Devices.StringParser.GetNextPage();
            Assert.True(FenlaRa.Devices.StringParser.HasPreviousPage);
        }
    }
}
