/*
 * Exercises back-office behaviour end to end. Each test opens a TestDatabase scope, seeds rows
 * with BackOffice.Add, and then calls IBackOfficeService, or ISecurityService through
 * ServiceClient. It asserts on the responses and, in places, reads the tables directly through
 * FenlaRaEntities. The NewUser, Lock and IsValid helpers build the user, lock and session-check
 * requests the session tests repeat. Most tests also check a refusal path, where a response has
 * Success false for an unknown id or incomplete input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Service.Implementation.Security;
using Xunit;
using YardInformation = FenlaRa.Service.Contracts.BackOffice.Information.Yard.YardInformation;

namespace FenlaRa.Tests
{
    /// <summary>
    /// The first start, sessions, the workstation registry, shortcuts, user menus, yards, the yard licence
    /// and translations, through IBackOfficeService as the client calls it.
    /// </summary>
    public class StartUsersAndYardsTests
    {
        /// <summary>
        /// Each user gets a new id, and the password is stored encrypted with
        /// SecurityService.PasswordKey rather than as plain text.
        /// </summary>
        private static User NewUser(string name) => new User { Id = Guid.NewGuid(), UserName = name, Password = SecurityHelper.EncryptString("pw", SecurityService.PasswordKey) };

        /// <summary>
        /// Requests an edit/release session holding one ticket-head item for the user at the
        /// workstation. With takeover set, it asks to take the item from whoever holds it.
        /// </summary>
        private static GetNewSessionResponse Lock(User user, string workstation, Guid item, bool takeover = false) =>
            BackOffice.Call(s => s.GetNewSession(new GetNewSessionRequest
            {
                UserId = user.Id, WorkstationName = workstation, ItemId = item, SessionItemType = (int)SessionItemType.TicketHead,
                SessionType = (int)SessionType.Edit_Release, IsSessionTakeover = takeover
            }));

        /// <summary>
        /// True while the given session still holds the ticket-head item; the tests use it to see
        /// that expiry and takeover end a lock.
        /// </summary>
        private static bool IsValid(Guid sessionId, Guid item) =>
            BackOffice.Call(s => s.GetIsSessionValid(new GetIsSessionValidRequest
            {
                CurrentSession = new CurrentSessionInformation { SessionId = sessionId, ItemIds = new List<Guid> { item }, SessionItemType = (int)SessionItemType.TicketHead }
            })).IsSessionValid;

        [Fact]
        public void FirstStartSignsInTheSeededAdministratorAndFindsItsYard()
        {
            using (new TestDatabase())
            {
                // The update screen's start reads the system lock before it registers the workstation.
                Assert.Equal("false", BackOffice.Call(s => s.GetSystemVariable(new GetSystemVariableRequest { VariableType = (int)SystemVariableType.SystemLock })).SystemVariable?.Value);
                IsUserValidResponse signedIn = null;
                // ServiceClient.Call takes an action, so the response is captured into signedIn
                // through the closure; the sign-in uses the seeded administrator's account.
                ServiceClient.Call<ISecurityService>(s => signedIn = s.IsUserValid(new IsUserValidRequest { UserName = "admin", Password = "admin" }));
                Assert.True(signedIn.Success, signedIn.FailureInformation);

                // Active member yards of the signed-in user: the fresh database gives exactly one,
                // named Main Yard.
                var yards = BackOffice.Call(s => s.GetYardList(new GetYardListRequest { ActiveOnly = true, MemberYardsOnly = true, UserId = signedIn.UserId }));
                Assert.Equal("Main Yard", Assert.Single(yards.Yards).Name);
                // The assert runs inside the service call, on the roles the user has at that yard,
                // and needs the admin-menu role among them.
                ServiceClient.Call<ISecurityService>(s => Assert.Contains(s.GetRolesPositionPermission(new GetRolesPositionPermissionRequest { UserId = signedIn.UserId, YardId = yards.Yards[0].Id }).Roles,
                    r => r.RoleTypeNumber == (int)RoleType.See_Admin_Menu));
            }
        }

        [Fact]
        public void AnItemLockedByOneUserIsRefusedToAnotherUntilTakenOver()
        {
            using (new TestDatabase())
            {
                // Both users are saved before any lock, so a refused lock can name the holder by
                // user name.
                User ann = NewUser("ann"), bob = NewUser("bob");
                BackOffice.Add(ann, bob);
                var ticket = Guid.NewGuid();

                var first = Lock(ann, "PC1", ticket);
                Assert.True(first.WasSessionObtained);
                Assert.True(IsValid(first.SessionId.Value, ticket));

                // A refused lock is still a successful call: Success is true and
                // WasSessionObtained false, and the response names ann and PC1 as the holder.
                var refused = Lock(bob, "PC2", ticket);
                Assert.True(refused.Success);
                Assert.False(refused.WasSessionObtained);
                Assert.Equal("ann", refused.CreatedByUser.UserName);
                Assert.Equal("PC1", refused.CreatedByWorkstation);

                // Taking over gives bob the item and leaves ann's earlier session no longer valid
                // for the ticket.
                var taken = Lock(bob, "PC2", ticket, takeover: true);
                Assert.True(taken.WasSessionObtained);
                Assert.False(IsValid(first.SessionId.Value, ticket));

                // Bob now has exactly one session, and it holds exactly the ticket.
                var sessions = BackOffice.Call(s => s.GetSessionsByUserId(new GetSessionsByUserIdRequest { UserId = bob.Id })).Sessions;
                Assert.Equal(ticket, Assert.Single(Assert.Single(sessions).SessionItems).ItemId);
                // Removing bob's sessions, with ann as the current user, frees the ticket so ann
                // can lock it again.
                Assert.True(BackOffice.Call(s => s.RemoveSessionsByUserId(new RemoveSessionsByUserIdRequest { UserId = bob.Id, CurrentUserId = ann.Id })).Success);
                Assert.True(Lock(ann, "PC1", ticket).WasSessionObtained);
            }
        }

        [Fact]
        public void SessionRulesExpiryOwnWorkstationItemsAndRemoval()
        {
            using (new TestDatabase())
            {
                User ann = NewUser("ann"), bob = NewUser("bob");
                BackOffice.Add(ann, bob);
                Guid ticket = Guid.NewGuid(), other = Guid.NewGuid();

                // An expired session keeps nobody out.
                var stale = Lock(ann, "PC1", ticket);
                using (var context = new FenlaRaEntities())
                {
                    // Expiry is forced by writing ExpirationDate a minute into the past directly
                    // in the table.
                    context.Sessions.Single(s => s.Id == stale.SessionId.Value).ExpirationDate = DateTime.Now.AddMinutes(-1);
                    context.SaveChanges();
                }
                Assert.False(IsValid(stale.SessionId.Value, ticket));
                var bobs = Lock(bob, "PC2", ticket);
                Assert.True(bobs.WasSessionObtained);

                // The same user on the same workstation gets the item again; an item is added to a session only when free.
                Assert.True(Lock(bob, "PC2", ticket).WasSessionObtained);
                var anns = Lock(ann, "PC1", other);
                // Adding the ticket to ann's session is refused while bob holds it, and the
                // response names bob as the holder.
                var added = BackOffice.Call(s => s.AddSessionItem(new AddSessionItemRequest { SessionId = anns.SessionId.Value, ItemId = ticket, SessionItemType = (int)SessionItemType.TicketHead }));
                Assert.False(added.WasItemAdded);
                Assert.Equal("bob", added.CreatedByUser.UserName);
                // An unknown session id makes AddSessionItem fail outright, with Success false
                // rather than just a refusal.
                Assert.False(BackOffice.Call(s => s.AddSessionItem(new AddSessionItemRequest { SessionId = Guid.NewGuid(), ItemId = ticket })).Success);

                // Releasing an item frees it; no item at all is refused.
                var bobsNow = BackOffice.Call(s => s.GetSessionsByUserId(new GetSessionsByUserIdRequest { UserId = bob.Id })).Sessions.Single();
                // Releases the ticket from bob's session, after which the same AddSessionItem call
                // that was refused before succeeds.
                BackOffice.Call(s => s.RemoveSessionItem(new RemoveSessionItemRequest { SessionId = bobsNow.Id, ItemIds = new List<Guid> { ticket } }));
                Assert.True(BackOffice.Call(s => s.AddSessionItem(new AddSessionItemRequest { SessionId = anns.SessionId.Value, ItemId = ticket, SessionItemType = (int)SessionItemType.TicketHead })).WasItemAdded);
                // GetNewSession with a user but no item fails.
                Assert.False(BackOffice.Call(s => s.GetNewSession(new GetNewSessionRequest { UserId = ann.Id })).Success);

                // RemoveAllSessions empties both Sessions and SessionItems and writes at least one
                // SessionClearLogs row.
                Assert.True(BackOffice.Call(s => s.RemoveAllSessions(new RemoveAllSessionsRequest { CurrentUserId = ann.Id })).Success);
                using (var context = new FenlaRaEntities())
                {
                    Assert.Empty(context.Sessions);
                    Assert.Empty(context.SessionItems);
                    Assert.NotEmpty(context.SessionClearLogs);
                }
            }
        }

        [Fact]
        public void AWorkstationIsRegisteredOnceByItsNetworkAddressWithItsPrinters()
        {
            using (new TestDatabase())
            {
                // The MAC address list identifies the workstation; both registrations and the
                // lookup send the same list.
                var mac = new List<MacAddressInformation> { new MacAddressInformation { Address = "00AA11BB22CC", Name = "eth0", Type = "Ethernet" } };
                var server = BackOffice.Call(s => s.AddServerRegistry(new AddServerRegistryRequest { Name = Environment.MachineName, IpAddress = "127.0.0.1" }));
                var first = BackOffice.Call(s => s.AddClientRegistry(new AddClientRegistryRequest { ServerRegistryId = server.ServerRegistryId, Name = "SCALE1", FenlaRaVersion = "1.0.0.0", MacAddressInformationList = mac }));
                // Registering again with the same MAC but a new name returns the first
                // registration's id, and the lookup then shows the new name.
                var again = BackOffice.Call(s => s.AddClientRegistry(new AddClientRegistryRequest { ServerRegistryId = server.ServerRegistryId, Name = "SCALE1-RENAMED", FenlaRaVersion = "1.0.0.0", MacAddressInformationList = mac }));
                Assert.Equal(first.ClientRegistryId, again.ClientRegistryId);

                var found = BackOffice.Call(s => s.GetClientRegistry(new GetClientRegistryRequest { MacAddressInformationList = mac }));
                Assert.Equal("SCALE1-RENAMED", found.ClientRegistryInformation.Name);
                Assert.Equal(Environment.MachineName, found.ClientRegistryInformation.ServerRegistryInformation.Name);
                // The server registry's version name matches the FenlaRaVersion the client sent.
                Assert.Equal("1.0.0.0", BackOffice.Call(s => s.GetServerRegistry(new GetServerRegistryRequest())).ServerRegistryInformation.VersionInformation.Name);

                var printers = new List<PrinterInformation> { new PrinterInformation { Name = "Tickets" }, new PrinterInformation { Name = "Checks" } };
                BackOffice.Call(s => s.UpdateClientPrinters(new UpdateClientPrintersRequest { ClientRegistryId = first.ClientRegistryId.Value, Printers = printers }));
                // The second update sends only Tickets and one ClientPrinters row remains, so each
                // update replaces the workstation's printer list.
                BackOffice.Call(s => s.UpdateClientPrinters(new UpdateClientPrintersRequest { ClientRegistryId = first.ClientRegistryId.Value, Printers = printers.Take(1).ToList() }));
                using (var context = new FenlaRaEntities())
                    Assert.Equal("Tickets", context.ClientPrinters.Single().Name);

                // A MAC that was never registered gives Success false.
                Assert.False(BackOffice.Call(s => s.GetBasicClientRegistry(new GetBasicClientRegistryRequest { MacAddressInformationList = new List<MacAddressInformation> { new MacAddressInformation { Address = "FFFFFFFFFFFF" } } })).Success);
                // With the one server registered, the system reports a single server.
                Assert.True(BackOffice.Call(s => s.GetIsSingleServer(new GetIsSingleServerRequest())).IsSingleServer);
            }
        }

        [Fact]
        public void AShortcutReachesTheUsersOfItsPositionsOnly()
        {
            using (new TestDatabase())
            {
                User clerk = NewUser("clerk"), driver = NewUser("driver");
                var desk = new Position { Id = Guid.NewGuid(), Name = "Desk" };
                // Only the clerk is linked to the Desk position; the driver has no position.
                BackOffice.Add(clerk, driver, desk, new UserAndPositionXLink { Id = Guid.NewGuid(), UserId = clerk.Id, PositionId = desk.Id });

                // The shortcut is placed in Desk; the Id on ShortcutPositionInformation is the
                // position's id.
                var shortcut = new ShortcutEditInformation { Name = "Scale log", AppPathOrUrl = "http://127.0.0.1/log", Positions = new List<ShortcutPositionInformation> { new ShortcutPositionInformation { Id = desk.Id, ShortcutIsInPosition = true } } };
                Assert.True(BackOffice.Call(s => s.SaveShortcutAndPositions(new SaveShortcutAndPositionsRequest { Shortcut = shortcut })).Success);

                // The clerk gets the shortcut through Desk, while the driver, who has no position,
                // gets none.
                Assert.Equal("Scale log", Assert.Single(BackOffice.Call(s => s.GetShortcutsForUser(new GetShortcutsForUserRequest { UserId = clerk.Id })).Shortcuts).Name);
                Assert.Empty(BackOffice.Call(s => s.GetShortcutsForUser(new GetShortcutsForUserRequest { UserId = driver.Id })).Shortcuts);
                // shortcut.Id is read after the save, and the read-back still flags Desk as
                // holding the shortcut.
                Assert.True(BackOffice.Call(s => s.GetShortcutAndPositions(new GetShortcutAndPositionsRequest { ShortcutId = shortcut.Id })).Shortcut.Positions.Single(p => p.Id == desk.Id).ShortcutIsInPosition);

                // Taking the position off (only changed positions are sent) and disabling hide it.
                shortcut.Positions[0].ShortcutIsInPosition = false;
                BackOffice.Call(s => s.SaveShortcutAndPositions(new SaveShortcutAndPositionsRequest { Shortcut = shortcut }));
                Assert.Empty(BackOffice.Call(s => s.GetShortcutsForUser(new GetShortcutsForUserRequest { UserId = clerk.Id })).Shortcuts);
                // A shortcut with a name but no AppPathOrUrl is refused.
                Assert.False(BackOffice.Call(s => s.SaveShortcutAndPositions(new SaveShortcutAndPositionsRequest { Shortcut = new ShortcutEditInformation { Name = "No path" } })).Success);
            }
        }

        [Fact]
        public void AUserMenuShowsTheItemsOfTheUsersPositionAndCountsAccess()
        {
            using (new TestDatabase())
            {
                var clerk = NewUser("clerk");
                var desk = new Position { Id = Guid.NewGuid(), Name = "Desk" };
                var tickets = new UserMenuItem { Id = Guid.NewGuid(), Name = "tickets", Caption = "Tickets", ControllerName = "Ticket", ViewName = "List" };
                var reports = new UserMenuItem { Id = Guid.NewGuid(), Name = "reports", Caption = "Reports" };
                // The clerk holds Desk at a yard id that has no Yard row, yet the menu is still
                // found for the clerk.
                BackOffice.Add(clerk, desk, tickets, reports, new UserPositionYardXLink { Id = Guid.NewGuid(), UserId = clerk.Id, PostionId = desk.Id, YardId = Guid.NewGuid() });

                // Only the tickets item is linked to Desk; reports stays unlinked.
                BackOffice.Call(s => s.SaveUserMenuItemPositionXLinkList(new SaveUserMenuItemPositionXLinkListRequest
                {
                    UserMenuPositionXLinkItems = new List<UserMenuItemPositionXLinkInformation> { new UserMenuItemPositionXLinkInformation { UserMenuItemId = tickets.Id, PositionId = desk.Id } }
                }));
                var menu = BackOffice.Call(s => s.GetUserMenuList(new GetUserMenuItemsQuickInformationRequest { UserId = clerk.Id }));
                Assert.Equal("Tickets", Assert.Single(menu.UserMenuItems).Caption);
                // The list for security assignments returns both items, linked or not.
                Assert.Equal(2, BackOffice.Call(s => s.GetUserMenuListForSecurityAssignments(new GetUserMenuItemsQuickInformationRequest())).UserMenuItems.Count);

                // Saving the same item and user link twice, with counts 1 then 2, keeps a single
                // row holding the later count.
                for (var count = 1; count <= 2; count++)
                    BackOffice.Call(s => s.SaveUserMenuItemAndUserXLink(new SaveUserMenuItemAndUserXLinkRequest
                    {
                        UserMenuItemAndUserXLink = new UserMenuItemAndUserXLinkInformation { UserMenuItemId = tickets.Id, UserId = clerk.Id, AccessCount = count }
                    }));
                using (var context = new FenlaRaEntities())
                    Assert.Equal(2, context.UserMenuItemAndUserXLinks.Single().AccessCount);
                var shown = Assert.Single(BackOffice.Call(s => s.GetUserMenuList(new GetUserMenuItemsQuickInformationRequest { UserId = clerk.Id })).UserMenuItems);
                Assert.Equal("Ticket", shown.ControllerName);
                Assert.Equal(2, shown.AccessCount);

                // The single position link is read back and sent as deleted, which empties the
                // clerk's menu.
                var link = BackOffice.Call(s => s.GetUserMenuItemPositionXLinkList(new GetUserMenuItemPositionXLinkListRequest())).UserMenuPositionXLinkItems.Single();
                BackOffice.Call(s => s.SaveUserMenuItemPositionXLinkList(new SaveUserMenuItemPositionXLinkListRequest { DeletedXLinkItems = new List<UserMenuItemPositionXLinkInformation> { link } }));
                Assert.Empty(BackOffice.Call(s => s.GetUserMenuList(new GetUserMenuItemsQuickInformationRequest { UserId = clerk.Id })).UserMenuItems);
            }
        }

        [Fact]
        public void AYardIsSavedWithItsOptionsFoundAndKeptFromDeletionWhileInUse()
        {
            using (new TestDatabase())
            {
                // One request carries the yard together with its general options, payment options
                // and sales tax rows.
                var request = new SaveYardWithOptionsRequest
                {
                    Yard = new YardInformation { Name = "North Yard", City = "Dayton", State = "OH", Headquarters = true, CustomerNumberPrefix = "E-" },
                    GeneralOptions = new GeneralOptionsInformation { InventoryUpdate = true, JpeggerLocationCode = "N1", LoyaltyTier = 2 },
                    PaymentOptions = new PaymentOptionsInformation { AllowCashPay = true },
                    SalesTax = new List<SalesTaxInformation> { new SalesTaxInformation { TaxName = "State", TaxPercent = 5.75m, CollectTax = true } }
                };
                Assert.True(BackOffice.Call(s => s.SaveYardWithOptions(request)).Success);
                // The new yard's id is read from the request object after the save.
                var id = request.Yard.Id;
                // A General Ledger user-defined list with one value is added, and the yard read
                // below returns it as a GL account number.
                var glList = new UserDefinedList { Id = Guid.NewGuid(), CodeMast = "General Ledger", CodeMastEnum = UserDefinedType.GeneralLedger.ToString() };
                BackOffice.Add(glList, new UserDefinedListValue { Id = Guid.NewGuid(), ListId = glList.Id, CodeValue = "4000", ReportDescription = "Sales" });

                var read = BackOffice.Call(s => s.GetYardWithOptions(new GetYardWithOptionsRequest { Id = id }));
                Assert.Equal("Dayton", read.Yard.City);
                Assert.True(read.Yard.Headquarters);
                Assert.Equal("E-", read.Yard.CustomerNumberPrefix);
                Assert.True(read.GeneralOptions.InventoryUpdate);
                Assert.True(read.PaymentOptions.AllowCashPay);
                Assert.Equal(5.75m, Assert.Single(read.SalesTax).TaxPercent);
                Assert.Equal("4000", Assert.Single(read.UdlvGlAccountNumbers).CodeValue);
                Assert.Equal("N1", BackOffice.Call(s => s.GetYardLocationCode(new GetYardLocationCodeRequest { YardId = id })).LocationCode);
                Assert.Equal(2, BackOffice.Call(s => s.GetRewardTier(new GetRewardTierRequest { YardId = id })).Tier);
                // Lower-case search text finds the yard, whose city was saved as Dayton.
                Assert.Equal(id, Assert.Single(BackOffice.Call(s => s.SearchYards(new SearchYardsRequest { SearchText = "dayton" })).Yards).Id);
                // Asking with this yard's own id reports no headquarters, although the yard was
                // saved with Headquarters true.
                Assert.False(BackOffice.Call(s => s.HasHeadQuarterBeenDefined(new HasHeadQuarterBeenDefinedRequest { HeadquartersId = id })).HeadquartersExists);

                // Once a user-position link points at the yard, DeleteYard fails.
                BackOffice.Add(new UserPositionYardXLink { Id = Guid.NewGuid(), UserId = Guid.NewGuid(), PostionId = Guid.NewGuid(), YardId = id });
                Assert.False(BackOffice.Call(s => s.DeleteYard(new DeleteYardRequest { Id = id })).Success);
                // A yard with no fields set is refused by SaveYard.
                Assert.False(BackOffice.Call(s => s.SaveYard(new SaveYardRequest { Yard = new YardInformation() })).Success);
            }
        }

        [Fact]
        public void TheYardLicenceIsRefusedWithoutAVerifiedKey()
        {
            using (new TestDatabase())
            {
                var yard = new Yard { Id = Guid.NewGuid(), Name = "Licensed?" };
                var license = new YardLicense { Id = Guid.NewGuid(), YardId = yard.Id, LicenseKey = Guid.NewGuid(), AccountNumber = "A-1" };
                // The module key is a made-up string, and with it the licence comes back refused.
                BackOffice.Add(yard, license, new YardLicenseModuleKey { Id = Guid.NewGuid(), YardLicenseId = license.Id, ModuleKey = "FENLARA-ANY-KEY", ModuleType = (int)SoftwareModule.FenlaRa });

                var response = BackOffice.Call(s => s.GetYardLicense(new GetYardLicenseRequest { YardId = yard.Id }));
                // The call fails, yet the list still includes the FenlaRa module, and no module in
                // it is marked HasLicense.
                Assert.False(response.Success);
                Assert.Contains(response.LicenseList, m => m.SoftwareType == SoftwareModule.FenlaRa);
                Assert.DoesNotContain(response.LicenseList, m => m.HasLicense);
                // An unknown yard fails, and so does an update carrying only a yard id.
                Assert.False(BackOffice.Call(s => s.GetYardLicense(new GetYardLicenseRequest { YardId = Guid.NewGuid() })).Success);
                Assert.False(BackOffice.Call(s => s.UpdateYardLicenseData(new UpdateYardLicenseDataRequest { YardId = yard.Id })).Success);
            }
        }

        [Fact]
        public void ATranslationTheUserChangedIsTheTextOfItsLanguage()
        {
            using (new TestDatabase())
            {
                // English is present in the fresh database, and the Greeting translation is
                // attached to its id.
                var english = BackOffice.Call(s => s.GetLanguages(new GetLanguagesRequest())).Languages.Single(l => l.Language == "English");
                var spanish = new LanguageInformation { Language = "Spanish" };
                var binding = new ApplicationTextBinding { Id = Guid.NewGuid(), BindingCode = "Greeting", BindingCodeEnum = "Greeting" };
                BackOffice.Add(binding, new ApplicationTextBindingLanguageXLink { Id = Guid.NewGuid(), ApplicationTextBindingId = binding.Id, LanguageId = english.Id, Translation = "Close" });

                // A new language starts from the English texts.
                Assert.True(BackOffice.Call(s => s.SaveLanguage(new SaveLanguageRequest { Language = spanish })).Success);
                // A name that differs from Spanish only in case is refused.
                Assert.False(BackOffice.Call(s => s.SaveLanguage(new SaveLanguageRequest { Language = new LanguageInformation { Language = "spanish" } })).Success);
                // Spanish's id is read after its save, and its Greeting starts as the English text
                // Close.
                var text = BackOffice.Call(s => s.GetTextTranslation(new GetTextTranslationRequest { LanguageId = spanish.Id })).Translations.Single(t => t.BindingCode == "Greeting");
                Assert.Equal("Close", text.Text);

                text.Text = "Cerrar";
                Assert.True(BackOffice.Call(s => s.SaveTextTranslationList(new SaveTextTranslationListRequest { TranslationList = new List<ApplicationTextTranslationInformation> { text } })).Success);
                // After Cerrar is saved, the reread shows it together with the unchanged English
                // text.
                var reread = BackOffice.Call(s => s.GetTextTranslation(new GetTextTranslationRequest { LanguageId = spanish.Id })).Translations.Single(t => t.BindingCode == "Greeting");
                Assert.Equal("Cerrar", reread.Text);
                Assert.Equal("Close", reread.EnglishTranslation);
                // An unknown language id fails.
                Assert.False(BackOffice.Call(s => s.GetTextTranslation(new GetTextTranslationRequest { LanguageId = Guid.NewGuid() })).Success);
            }
        }

        [Fact]
        public void AButtonMenuIsSavedWithItsButtonsAndExpiresWhenChanged()
        {
            using (new TestDatabase())
            {
                var menu = new MenuInformation
                {
                    Name = "Ferrous", Rows = 2, Columns = 3, MenuType = (int)MenuType.Commodity,
                    Buttons = new List<MenuButtonInformation> { new MenuButtonInformation { Caption = "Shred", Row = 1, Column = 2, BehaviorType = TouchViewActionBehavior.Blank } }
                };
                // menu.Id is read after this save and used by every later call.
                Assert.True(BackOffice.Call(s => s.SaveButtonMenu(new SaveButtonMenuRequest { Menu = menu })).Success);
                var read = BackOffice.Call(s => s.GetButtonMenu(new GetButtonMenuRequest { Id = menu.Id })).Menu;
                Assert.Equal("Shred", Assert.Single(read.Buttons).Caption);
                // The list filters by MenuType: the commodity menu appears under Commodity, and
                // nothing appears under Inventory.
                Assert.Equal(menu.Id, Assert.Single(BackOffice.Call(s => s.GetButtonMenuList(new GetButtonMenuListRequest { MenuType = MenuType.Commodity })).Menus).Id);
                Assert.Empty(BackOffice.Call(s => s.GetButtonMenuList(new GetButtonMenuListRequest { MenuType = MenuType.Inventory })).Menus);

                // Taken before the second save, so the change made after this time counts as
                // expired against it.
                var queried = DateTime.Now;
                Assert.False(BackOffice.Call(s => s.IsMenuExpired(new IsMenuExpiredRequest { MenuId = menu.Id, LastQueriedDate = queried })).IsMenuExpired);
                menu.Buttons.Clear();
                // Saving with an empty button list removes the button and makes the menu count as
                // changed.
                BackOffice.Call(s => s.SaveButtonMenu(new SaveButtonMenuRequest { Menu = menu }));
                Assert.True(BackOffice.Call(s => s.IsMenuExpired(new IsMenuExpiredRequest { MenuId = menu.Id, LastQueriedDate = queried })).IsMenuExpired);
                Assert.Empty(BackOffice.Call(s => s.GetButtonMenu(new GetButtonMenuRequest { Id = menu.Id })).Menu.Buttons);

                // A menu another menu's button goes to stays.
                var home = new MenuInformation { Name = "Home", Rows = 1, Columns = 1, Buttons = new List<MenuButtonInformation> { new MenuButtonInformation { Caption = "Ferrous", GoToMenuId = menu.Id } } };
                BackOffice.Call(s => s.SaveButtonMenu(new SaveButtonMenuRequest { Menu = home }));
                // Ferrous can't be deleted while Home's button goes to it; Home, which no button
                // points at, can be.
                Assert.False(BackOffice.Call(s => s.DeleteMenu(new DeleteMenuRequest { MenuId = menu.Id })).Success);
                Assert.True(BackOffice.Call(s => s.DeleteMenu(new DeleteMenuRequest { MenuId = home.Id })).Success);
                // A deleted menu also reports expired.
                Assert.True(BackOffice.Call(s => s.IsMenuExpired(new IsMenuExpiredRequest { MenuId = home.Id, LastQueriedDate = queried })).IsMenuExpired);
            }
        }

        [Fact]
        public void ADatabaseUpdateRecordsItsVersionForTheUpdateScreen()
        {
            using (new TestDatabase())
            {
                // The fresh database starts out compatible with the server.
                Assert.True(BackOffice.Call(s => s.GetIsServerCompatibleWithDatabase(new GetIsServerCompatibleWithDatabaseRequest())).IsServerCompatibleWithDatabase);
                // After a schema update to 1.1 the server reports incompatible, and finalization
                // for 1.1 is recorded only once a Finalization update runs.
                Assert.True(BackOffice.Call(s => s.UpdateDatabase(new UpdateDatabaseRequest { UpdateType = UpdateType.Schema, UpdateToVersion = new System.Version(1, 1) })).Success);
                Assert.False(BackOffice.Call(s => s.GetIsServerCompatibleWithDatabase(new GetIsServerCompatibleWithDatabaseRequest())).IsServerCompatibleWithDatabase);
                Assert.False(BackOffice.Call(s => s.GetHasDatabaseFinalizationBeenRun(new GetHasDatabaseFinalizationBeenRunRequest { Version = new System.Version(1, 1) })).HasDatabaseFinalizationBeenRun);
                BackOffice.Call(s => s.UpdateDatabase(new UpdateDatabaseRequest { UpdateType = UpdateType.Finalization, UpdateToVersion = new System.Version(1, 1) }));
                Assert.True(BackOffice.Call(s => s.GetHasDatabaseFinalizationBeenRun(new GetHasDatabaseFinalizationBeenRunRequest { Version = new System.Version(1, 1) })).HasDatabaseFinalizationBeenRun);
                BackOffice.Call(s => s.SyncVersions(new BaseRequest()));
                Assert.Equal(new[] { "1.1" }, BackOffice.Call(s => s.GetVersionsFromRange(new GetVersionsFromRangeRequest { OldVersion = "1.0.0.0", NewVersion = "1.1" })).Versions);
            }
        }

        [Fact]
        public void ASettlementKeepsTheLineItemsOfItsLastSave()
        {
            using (new TestDatabase())
            {
                Guid customer = Guid.NewGuid(), first = Guid.NewGuid(), second = Guid.NewGuid();
                // A pending settlement whose first save links it to the first AP line item.
                var settlement = new SettlementInformation
                {
                    CustomerId = customer, SettlementNumber = 12, SettlementStatus = (int)SettlementStatus.Pending,
                    SettlementHeadAccountPayableLineItemXLinkInformationList = new List<SettlementHeadAccountPayableLineItemXLinkInformation> { new SettlementHeadAccountPayableLineItemXLinkInformation { AccountPayableLineItemId = first } }
                };
                BackOffice.Call(s => s.SaveSettlement(new SaveSettlementRequest { SettlementInfo = settlement }));
                // The second save sends a list with only the second item, and the read shows only
                // that item, so a save replaces the links.
                settlement.SettlementHeadAccountPayableLineItemXLinkInformationList = new List<SettlementHeadAccountPayableLineItemXLinkInformation> { new SettlementHeadAccountPayableLineItemXLinkInformation { AccountPayableLineItemId = second } };
                BackOffice.Call(s => s.SaveSettlement(new SaveSettlementRequest { SettlementInfo = settlement }));

                var pending = Assert.Single(BackOffice.Call(s => s.GetSettlementList(new GetSettlementListRequest { CustomerId = customer, SettlementStatusList = new List<int> { (int)SettlementStatus.Pending } })).SettlementList);
                Assert.Equal(12, pending.SettlementNumber);
                Assert.Equal(second, Assert.Single(pending.SettlementHeadAccountPayableLineItemXLinkInformationList).AccountPayableLineItemId);
                // Filtering the same customer by Paid finds nothing.
                Assert.Empty(BackOffice.Call(s => s.GetSettlementList(new GetSettlementListRequest { CustomerId = customer, SettlementStatusList = new List<int> { (int)SettlementStatus.Paid } })).SettlementList);
            }
        }
    }
}
