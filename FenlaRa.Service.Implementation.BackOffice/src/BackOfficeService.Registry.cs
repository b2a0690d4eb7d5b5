/*
 * Keeps a registry of the servers and workstations that run this service, records which yards each
 * server serves, and tracks each workstation's network addresses and printers. Each public
 * operation passes a lambda to Run that gets a FenlaRaEntities context, reads or changes rows, and
 * calls SaveChanges once at the end, so all changes of one call are saved together. Workstations
 * are found by RegistryFindClient, which tries the reported network addresses and then the name.
 * The server itself is found by RegistryThisServer, which uses the machine name. Version rows are
 * shared by servers and workstations, and RegistryVersionRow adds them on demand with a rising
 * Sequence that sets their order.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Registry
        /// <summary>
        /// The Version row of the given name, added (after the last sequence) when missing.
        /// </summary>
        private static FenlaRa.MiddleTier.Version RegistryVersionRow(FenlaRaEntities context, string name)
        {
            // A blank name falls back to the version of this assembly, so callers that report no
            // version are filed under the server's own version.
            if (string.IsNullOrWhiteSpace(name)) name = RegistryServiceVersion();
            // The Local search also finds a row that was added earlier in this context but not yet
            // saved, so two lookups of the same new name before SaveChanges give one row.
            var version = context.Versions.FirstOrDefault(v => v.Name == name)
                          ?? context.Versions.Local.FirstOrDefault(v => v.Name == name);
            if (version != null) return version;
            // Max over an empty table yields null, so the first row gets Sequence 1; with
            // sequences 1 to 4 stored, a new name gets 5.
            var sequence = context.Versions.Select(v => (int?)v.Sequence).Max() ?? 0;
            version = new FenlaRa.MiddleTier.Version { Id = Guid.NewGuid(), Name = name, Description = name, Sequence = sequence + 1 };
            // Only added to the context, not saved: the caller's SaveChanges stores it together
            // with the row that points to it.
            context.Versions.Add(version);
            return version;
        }

        /// <summary>
        /// The version of this service (its assembly).
        /// </summary>
        private static string RegistryServiceVersion()
        {
            // The assembly version in its four-part dotted form, which is used as a Version row
            // name.
            return typeof(BackOfficeService).Assembly.GetName().Version.ToString();
        }

        private static VersionInformation RegistryVersionInformation(FenlaRa.MiddleTier.Version version)
        {
            // A null version gives null, so rows without a version map without error.
            return version == null ? null : new VersionInformation { Id = version.Id, Name = version.Name, Description = version.Description, Sequence = version.Sequence };
        }

        /// <summary>
        /// Expects server.Version to be loaded; every caller loads it with Include("Version").
        /// </summary>
        private static ServerRegistryInformation RegistryServerInformation(ServerRegistry server)
        {
            var information = new ServerRegistryInformation();
            Mapper.Map(server, information);
            // The nested version is set by hand so it is a VersionInformation built from the
            // related row.
            information.VersionInformation = RegistryVersionInformation(server.Version);
            return information;
        }

        private static BasicClientRegistryInformation RegistryBasicClientInformation(ClientRegistry client)
        {
            // Carries only the identifying fields and leaves out version, OS and login data.
            return new BasicClientRegistryInformation { Id = client.Id, Name = client.Name, Description = client.Description, IpAddress = client.IpAddress };
        }

        private static ClientRegistryInformation RegistryClientInformation(ClientRegistry client)
        {
            var information = new ClientRegistryInformation();
            Mapper.Map(client, information);
            // Set by hand because the entity and the contract spell this member differently.
            information.Is64BitOs = client.Is64BitOS;
            information.VersionInformation = RegistryVersionInformation(client.Version);
            return information;
        }

        /// <summary>
        /// The workstation known by one of its network addresses, else by its name.
        /// </summary>
        private static ClientRegistry RegistryFindClient(FenlaRaEntities context, string name, List<MacAddressInformation> addresses)
        {
            // A null list is treated as empty, and blank addresses are dropped, so they can't
            // match a stored blank address.
            var macs = (addresses ?? new List<MacAddressInformation>()).Where(a => !string.IsNullOrEmpty(a.Address)).Select(a => a.Address).ToList();
            ClientRegistry client = null;
            if (macs.Any())
                client = context.ClientRegistries.Include("Version").Where(c => c.ClientMacAddresses.Any(m => macs.Contains(m.Address))).OrderByDescending(c => c.LastLogin).FirstOrDefault();
            // The name is tried only when no address matched, so a renamed machine is still found
            // by its address.
            if (client == null && !string.IsNullOrEmpty(name))
                client = context.ClientRegistries.Include("Version").Where(c => c.Name == name).OrderByDescending(c => c.LastLogin).FirstOrDefault();
            return client;
        }

        /// <summary>
        /// The server registry of the machine this service runs on.
        /// </summary>
        private static ServerRegistry RegistryThisServer(FenlaRaEntities context)
        {
            var name = Environment.MachineName;
            // Relies on AddServerRegistry having stored the server under this same machine name.
            return context.ServerRegistries.Include("Version").FirstOrDefault(s => s.Name == name);
        }

        public AddClientRegistryResponse AddClientRegistry(AddClientRegistryRequest request)
        {
            return Run(request, context =>
            {
                // A failed response returns before anything is changed or saved.
                if (string.IsNullOrWhiteSpace(request.Name)) return new AddClientRegistryResponse { FailureInformation = "The workstation needs a name" };
                var now = DateTime.Now;
                // An existing workstation is updated in place, so one machine keeps one row across
                // restarts and renames.
                var client = RegistryFindClient(context, request.Name, request.MacAddressInformationList);
                if (client == null)
                {
                    client = new ClientRegistry { Id = Guid.NewGuid(), DateCreated = now };
                    context.ClientRegistries.Add(client);
                }
                else client.DateModified = now;
                client.ServerRegistryId = request.ServerRegistryId;
                // The version row is created here if this version was never seen, and it is saved
                // by the SaveChanges below.
                client.VersionId = RegistryVersionRow(context, request.FenlaRaVersion).Id;
                client.Name = request.Name;
                client.Description = request.Description;
                client.IpAddress = request.IpAddress;
                client.CLRVersion = request.CLRVersion;
                client.OSVersion = request.OSVersion;
                client.Is64BitOS = request.Is64BitOS;
                client.TickCount = request.TickCount;
                // Every registration counts as a login, and RegistryFindClient uses this value to
                // pick between rows that match.
                client.LastLogin = now;

                // The workstation's addresses are those it reports now.
                var clientId = client.Id;
                // Stored addresses are removed and the reported ones added, so a null list leaves
                // the workstation with none; clientId is a plain local so the query filters on a
                // simple value.
                foreach (var mac in context.ClientMacAddresses.Where(m => m.ClientRegistryId == clientId).ToList()) context.ClientMacAddresses.Remove(mac);
                foreach (var mac in request.MacAddressInformationList ?? new List<MacAddressInformation>())
                    context.ClientMacAddresses.Add(new ClientMacAddress { Id = Guid.NewGuid(), ClientRegistryId = clientId, Address = mac.Address, Name = mac.Name, Description = mac.Description, Type = mac.Type, DateCreated = now });
                // The workstation, its version row and its address changes are all saved in this
                // one call.
                context.SaveChanges();
                return new AddClientRegistryResponse { Success = true, ClientRegistryId = client.Id };
            });
        }

        public AddServerRegistryResponse AddServerRegistry(AddServerRegistryRequest request)
        {
            return Run(request, context =>
            {
                if (string.IsNullOrWhiteSpace(request.Name)) return new AddServerRegistryResponse { FailureInformation = "The server needs a name" };
                var now = DateTime.Now;
                // Servers are matched by name only, with no address lookup as workstations have.
                var server = context.ServerRegistries.FirstOrDefault(s => s.Name == request.Name);
                if (server == null)
                {
                    // New servers start active; an existing server keeps its IsActive and
                    // IsDistributor flags, which only UpdateServerRegistry changes.
                    server = new ServerRegistry { Id = Guid.NewGuid(), Name = request.Name, DateCreated = now, IsActive = true };
                    context.ServerRegistries.Add(server);
                }
                else server.DateModified = now;
                server.Description = request.Description;
                server.IpAddress = request.IpAddress;
                server.VersionId = RegistryVersionRow(context, request.Version).Id;
                context.SaveChanges();
                return new AddServerRegistryResponse { Success = true, ServerRegistryId = server.Id };
            });
        }

        public UpdateClientLastLogoutDateTimeResponse UpdateClientLastLogoutDateTime(UpdateClientLastLogoutDateTimeRequest request)
        {
            return Run(request, context =>
            {
                // The workstation name comes from SessionWorkstationSecurity and the addresses
                // from the request, so address matching is tried first.
                var client = RegistryFindClient(context, SessionWorkstationSecurity(request.Workstation, request.MachineName), request.MacAddressInformationList);
                if (client == null) return new UpdateClientLastLogoutDateTimeResponse { FailureInformation = "The workstation is not registered" };
                // The time is taken from the request, not from the server clock.
                client.LastLogout = request.LogoutDateTime;
                context.SaveChanges();
                return new UpdateClientLastLogoutDateTimeResponse { Success = true };
            });
        }

        public GetServerRegistryResponse GetServerRegistry(GetServerRegistryRequest request)
        {
            return Run(request, context =>
            {
                // The request's content is not used: the answer is always about the machine
                // running this service.
                var server = RegistryThisServer(context);
                if (server == null) return new GetServerRegistryResponse { FailureInformation = "This server is not registered" };
                return new GetServerRegistryResponse { Success = true, ServerRegistryInformation = RegistryServerInformation(server) };
            });
        }

        public UpdateServerRegistryResponse UpdateServerRegistry(UpdateServerRegistryRequest request)
        {
            return Run(request, context =>
            {
                var information = request.ServerRegistryInformation;
                // A request without information fails as "Server not found" before any lookup.
                var server = information == null ? null : context.ServerRegistries.FirstOrDefault(s => s.Id == information.Id);
                if (server == null) return new UpdateServerRegistryResponse { FailureInformation = "Server not found" };
                // Overwrites every editable field with the given values, even null ones; VersionId
                // is left alone.
                server.Name = information.Name;
                server.Description = information.Description;
                server.IpAddress = information.IpAddress;
                server.IsDistributor = information.IsDistributor;
                server.IsActive = information.IsActive;
                server.DateModified = DateTime.Now;
                context.SaveChanges();
                return new UpdateServerRegistryResponse { Success = true };
            });
        }

        public GetServerRegistryListResponse GetServerRegistryList(GetServerRegistryListRequest request)
        {
            return Run(request, context =>
            {
                // A null or blank search string becomes empty, and the query then returns every
                // server.
                var text = (request.SearchString ?? string.Empty).Trim();
                // The text is matched as a substring of name, IP address or description; Version
                // is included for the mapping.
                var servers = context.ServerRegistries.Include("Version").Where(s => text == "" || s.Name.Contains(text) || s.IpAddress.Contains(text) || s.Description.Contains(text))
                    .OrderBy(s => s.Name).ToList();
                return new GetServerRegistryListResponse { Success = true, ServerRegistryInformationList = servers.Select(RegistryServerInformation).ToList() };
            });
        }

        public GetEarliestServerVersionResponse GetEarliestServerVersion(GetEarliestServerVersionRequest request)
        {
            return Run(request, context =>
            {
                // The lowest Sequence among active servers' versions is the oldest; with active
                // servers on sequences 3 and 5 this returns the version with 3.
                var version = context.ServerRegistries.Where(s => s.IsActive).Select(s => s.Version).OrderBy(v => v.Sequence).FirstOrDefault();
                // Also the result when servers exist but none is active.
                if (version == null) return new GetEarliestServerVersionResponse { FailureInformation = "No server is registered" };
                return new GetEarliestServerVersionResponse { Success = true, VersionInformation = RegistryVersionInformation(version) };
            });
        }

        public CreateRegistryTablesResponse CreateRegistryTables(CreateRegistryTablesRequest request)
        {
            // No request is handed to Run here.
            return Run(null, context =>
            {
                // The registry tables come with the shipped schema: this only proves they are there.
                context.ServerRegistries.Count();
                // The counts are thrown away; only running the queries matters.
                context.ClientRegistries.Count();
                context.ClientPrinters.Count();
                return new CreateRegistryTablesResponse { Success = true };
            });
        }

        public GetIsSingleServerResponse GetIsSingleServer(GetIsSingleServerRequest request)
        {
            // Zero active servers also counts as single: a count of 0 or 1 gives true.
            return Run(request, context => new GetIsSingleServerResponse { Success = true, IsSingleServer = context.ServerRegistries.Count(s => s.IsActive) <= 1 });
        }

        public UpdateClientPrintersResponse UpdateClientPrinters(UpdateClientPrintersRequest request)
        {
            return Run(request, context =>
            {
                // Fails before any change when the workstation id is unknown.
                if (!context.ClientRegistries.Any(c => c.Id == request.ClientRegistryId)) return new UpdateClientPrintersResponse { FailureInformation = "The workstation is not registered" };
                var now = DateTime.Now;
                // A null list is treated as empty, which removes every stored printer.
                var printers = request.Printers ?? new List<PrinterInformation>();
                // Loaded once so that the removals and the matches below work on the same
                // snapshot.
                var existing = context.ClientPrinters.Where(p => p.ClientRegistryId == request.ClientRegistryId).ToList();
                // Printers the workstation no longer reports are dropped; the others are kept up to date.
                foreach (var printer in existing.Where(p => printers.All(i => i.Name != p.Name || i.Server != p.Server))) context.ClientPrinters.Remove(printer);
                foreach (var information in printers)
                {
                    // A printer is known by its Name and Server together; stored A@S1 and B@S1
                    // with B@S1 and C@S2 reported drop A, keep or update B and add C.
                    var printer = existing.FirstOrDefault(p => p.Name == information.Name && p.Server == information.Server);
                    if (printer == null)
                        context.ClientPrinters.Add(new ClientPrinter { Id = Guid.NewGuid(), ClientRegistryId = request.ClientRegistryId, Name = information.Name, Server = information.Server, State = (int)information.State, DateCreated = now });
                    else if (printer.State != (int)information.State)
                    {
                        printer.State = (int)information.State;
                        printer.DateModified = now;
                    }
                }
                context.SaveChanges();
                return new UpdateClientPrintersResponse { Success = true };
            });
        }

        public GetBasicClientRegistryResponse GetBasicClientRegistry(GetBasicClientRegistryRequest request)
        {
            return Run(request, context =>
            {
                // Same lookup as registration: addresses first, then name.
                var client = RegistryFindClient(context, request.Name, request.MacAddressInformationList);
                if (client == null) return new GetBasicClientRegistryResponse { FailureInformation = "The workstation is not registered" };
                return new GetBasicClientRegistryResponse { Success = true, BasicClientRegistryInformation = RegistryBasicClientInformation(client) };
            });
        }

        public GetBasicClientRegistryListResponse GetBasicClientRegistryList(GetBasicClientRegistryListRequest request)
        {
            return Run(request, context =>
            {
                var text = (request.SearchName ?? string.Empty).Trim();
                // A blank search returns every workstation; otherwise the name must contain the
                // text.
                var clients = context.ClientRegistries.Where(c => text == "" || c.Name.Contains(text)).OrderBy(c => c.Name).ToList();
                return new GetBasicClientRegistryListResponse { Success = true, BasicClientRegistryInformationList = clients.Select(RegistryBasicClientInformation).ToList() };
            });
        }

        public GetClientRegistryResponse GetClientRegistry(GetClientRegistryRequest request)
        {
            return Run(request, context =>
            {
                var client = RegistryFindClient(context, request.Name, request.MacAddressInformationList);
                if (client == null) return new GetClientRegistryResponse { FailureInformation = "The workstation is not registered" };
                var information = RegistryClientInformation(client);
                // Server details are added only when a server is linked and that row still exists;
                // otherwise they stay null.
                if (client.ServerRegistryId.HasValue)
                {
                    var server = context.ServerRegistries.Include("Version").FirstOrDefault(s => s.Id == client.ServerRegistryId.Value);
                    if (server != null) information.ServerRegistryInformation = RegistryServerInformation(server);
                }
                return new GetClientRegistryResponse { Success = true, ClientRegistryInformation = information };
            });
        }

        public UpdateClientRegistryResponse UpdateClientRegistry(UpdateClientRegistryRequest request)
        {
            return Run(request, context =>
            {
                var information = request.ClientRegistryInformation;
                var client = information == null ? null : context.ClientRegistries.FirstOrDefault(c => c.Id == information.Id);
                if (client == null) return new UpdateClientRegistryResponse { FailureInformation = "Workstation not found" };
                client.Name = information.Name;
                client.Description = information.Description;
                client.IpAddress = information.IpAddress;
                // Takes the explicit id first, then the id of the nested server information, and
                // otherwise keeps the current server.
                client.ServerRegistryId = information.ServerRegistryId ?? (information.ServerRegistryInformation != null ? information.ServerRegistryInformation.Id : client.ServerRegistryId);
                // A settings id is only set here, never cleared; clearing goes through
                // UpdateClientRegistrySettingsId with an empty id.
                if (information.SettingsId.HasValue) client.SettingsId = information.SettingsId;
                client.DateModified = DateTime.Now;
                context.SaveChanges();
                return new UpdateClientRegistryResponse { Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.RemoveClientRegistryResponse RemoveClientRegistry(FenlaRa.Service.Contracts.BackOffice.Information.RemoveClientRegistryRequest request)
        {
            return Run(request, context =>
            {
                var client = context.ClientRegistries.FirstOrDefault(c => c.Id == request.ClientId);
                if (client == null) return new RemoveClientRegistryResponse { FailureInformation = "Workstation not found" };
                // Addresses and printers are removed together with the workstation and saved in
                // one call.
                foreach (var mac in context.ClientMacAddresses.Where(m => m.ClientRegistryId == client.Id).ToList()) context.ClientMacAddresses.Remove(mac);
                foreach (var printer in context.ClientPrinters.Where(p => p.ClientRegistryId == client.Id).ToList()) context.ClientPrinters.Remove(printer);
                context.ClientRegistries.Remove(client);
                context.SaveChanges();
                return new RemoveClientRegistryResponse { Success = true };
            });
        }

        public GetClientRegistryListByServerIdResponse GetClientRegistryListByServerId(GetClientRegistryListByServerIdRequest request)
        {
            return Run(request, context =>
            {
                // Version is included because RegistryClientInformation maps it.
                var clients = context.ClientRegistries.Include("Version").Where(c => c.ServerRegistryId == request.ServerId).OrderBy(c => c.Name).ToList();
                return new GetClientRegistryListByServerIdResponse { Success = true, ClientRegistryInformationList = clients.Select(RegistryClientInformation).ToList() };
            });
        }

        public UpdateClientRegistrySettingsIdResponse UpdateClientRegistrySettingsId(UpdateClientRegistrySettingsIdRequest request)
        {
            return Run(request, context =>
            {
                var client = context.ClientRegistries.FirstOrDefault(c => c.Id == request.ClientRegistryId);
                if (client == null) return new UpdateClientRegistrySettingsIdResponse { FailureInformation = "Workstation not found" };
                // An empty id takes the workstation off its settings.
                if (request.SettingsId != Guid.Empty && !context.Settings.Any(s => s.Id == request.SettingsId))
                    return new UpdateClientRegistrySettingsIdResponse { FailureInformation = "Settings not found" };
                client.SettingsId = request.SettingsId == Guid.Empty ? null : request.SettingsId;
                client.DateModified = DateTime.Now;
                context.SaveChanges();
                return new UpdateClientRegistrySettingsIdResponse { Success = true };
            });
        }

        public GetClientRegistrySettingsIdResponse GetClientRegistrySettingsId(GetClientRegistrySettingsIdRequest request)
        {
            return Run(request, context =>
            {
                var client = context.ClientRegistries.FirstOrDefault(c => c.Id == request.ClientRegistryId);
                if (client == null) return new GetClientRegistrySettingsIdResponse { FailureInformation = "Workstation not found" };
                // SettingsId can be null when the workstation has no settings.
                return new GetClientRegistrySettingsIdResponse { Success = true, SettingsId = client.SettingsId };
            });
        }

        public GetBasicClientRegistryListBySettingsIdResponse GetBasicClientRegistryListBySettingsId(GetBasicClientRegistryListBySettingsIdRequest request)
        {
            return Run(request, context =>
            {
                // Plain equality on SettingsId, ordered by name.
                var clients = context.ClientRegistries.Where(c => c.SettingsId == request.SettingsId).OrderBy(c => c.Name).ToList();
                return new GetBasicClientRegistryListBySettingsIdResponse { Success = true, BasicClientRegistryInformationList = clients.Select(RegistryBasicClientInformation).ToList() };
            });
        }

        public RemoveClientMacAddressResponse RemoveClientMacAddress(RemoveClientMacAddressRequest request)
        {
            return Run(request, context =>
            {
                // The addresses of the calling workstation.
                var name = SessionWorkstationSecurity(request.Workstation, request.MachineName);
                // Matched by workstation name, so every workstation row with this name loses its
                // addresses; the workstation rows stay.
                var macs = context.ClientMacAddresses.Where(m => m.ClientRegistry.Name == name).ToList();
                foreach (var mac in macs) context.ClientMacAddresses.Remove(mac);
                context.SaveChanges();
                return new RemoveClientMacAddressResponse { Success = true };
            });
        }

        public RemoveClientPrintersResponse RemoveClientPrinters(RemoveClientPrintersRequest request)
        {
            return Run(request, context =>
            {
                var name = SessionWorkstationSecurity(request.Workstation, request.MachineName);
                // Also matched by name, so printers of every workstation with this name are
                // removed.
                foreach (var printer in context.ClientPrinters.Where(p => p.ClientRegistry.Name == name).ToList()) context.ClientPrinters.Remove(printer);
                context.SaveChanges();
                return new RemoveClientPrintersResponse { Success = true };
            });
        }

        public UpdateServerRegistryYardXLinkResponse UpdateServerRegistryYardXLink(UpdateServerRegistryYardXLinkRequest request)
        {
            return Run(request, context =>
            {
                if (!context.ServerRegistries.Any(s => s.Id == request.ServerRegistryId)) return new UpdateServerRegistryYardXLinkResponse { FailureInformation = "Server not found" };
                // Distinct keeps a yard listed twice from getting two links; a null list removes
                // all links.
                var yardIds = (request.YardIdList ?? new List<Guid>()).Distinct().ToList();
                var links = context.ServerRegistryYardXLinks.Where(l => l.ServerRegistryId == request.ServerRegistryId).ToList();
                // Existing links whose yard is not listed are removed; with Y1 and Y2 linked and
                // Y2, Y3 and Y3 sent, Y1 is removed and Y3 is added once.
                foreach (var link in links.Where(l => !yardIds.Contains(l.YardId))) context.ServerRegistryYardXLinks.Remove(link);
                foreach (var yardId in yardIds.Where(id => links.All(l => l.YardId != id)))
                    context.ServerRegistryYardXLinks.Add(new ServerRegistryYardXLink { Id = Guid.NewGuid(), ServerRegistryId = request.ServerRegistryId, YardId = yardId });
                context.SaveChanges();
                return new UpdateServerRegistryYardXLinkResponse { Success = true };
            });
        }

        public RemoveServerRegistryYardXLinkResponse RemoveServerRegistryYardXLink(RemoveServerRegistryYardXLinkRequest request)
        {
            return Run(request, context =>
            {
                // The yard links of this server.
                var server = RegistryThisServer(context);
                // Works on the server this service runs on, not on an id from the request.
                if (server == null) return new RemoveServerRegistryYardXLinkResponse { FailureInformation = "This server is not registered" };
                // Every yard link of this server is removed; the server row stays.
                foreach (var link in context.ServerRegistryYardXLinks.Where(l => l.ServerRegistryId == server.Id).ToList()) context.ServerRegistryYardXLinks.Remove(link);
                context.SaveChanges();
                return new RemoveServerRegistryYardXLinkResponse { Success = true };
            });
        }

        public GetServerRegistryYardXLinkResponse GetServerRegistryYardXLink(GetServerRegistryYardXLinkRequest request)
        {
            return Run(request, context =>
            {
                // ServerRegistry.Version and Yard are included so that both mappings below get
                // their related rows.
                var links = context.ServerRegistryYardXLinks.Include("ServerRegistry.Version").Include("Yard").Where(l => l.ServerRegistryId == request.ServerRegistryId).ToList();
                return new GetServerRegistryYardXLinkResponse
                {
                    Success = true,
                    ServerRegistryYardXLinkInformation = links.Select(l => new ServerRegistryYardXLinkInformation
                    {
                        Id = l.Id,
                        ServerRegistryId = l.ServerRegistryId,
                        YardId = l.YardId,
                        ServerRegistryInformation = RegistryServerInformation(l.ServerRegistry),
                        YardInformation = YardInformationOfYard(l.Yard)
                    }).ToList()
                };
            });
        }

        public GetServerYardAccountNumberListResponse GetServerYardAccountListNumber(GetServerYardAccountNumberListRequest request)
        {
            return Run(request, context =>
            {
                // The yard ids are read first, and the second query filters on that list.
                var yardIds = context.ServerRegistryYardXLinks.Where(l => l.ServerRegistryId == request.ServerRegistryId).Select(l => l.YardId).ToList();
                // Gives the distinct non-null account numbers of all licenses of the linked yards;
                // a server with no links gets an empty list.
                var numbers = context.YardLicenses.Where(l => yardIds.Contains(l.YardId) && l.AccountNumber != null).Select(l => l.AccountNumber).Distinct().ToList();
                return new GetServerYardAccountNumberListResponse { Success = true, AccountNumbers = numbers };
            });
        }
        #endregion
    }
}
