/*
 * Registers this machine with the back-office service and looks up its registration records. Each
 * service operation has the same shape. A private wrapper sends the request through ServiceHelper
 * and puts a PopulateNullResponse result in place of anything unusable. A public or internal
 * method then builds the request, checks Success, and either returns the payload or reports the
 * failure text through the static StatusEventHandler event. Register runs the steps in a fixed
 * order: the server registry id feeds client registration, and the client id feeds printer
 * registration. Later lookups identify the client by the MAC addresses of its active network
 * interfaces.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using CODE.Framework.Wpf.Mvvm;
using CODE.Framework.Core.Utilities;
using System.Threading;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Models.Update;
using System.ComponentModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class RegistryHelper
    {
        /// <summary>
        /// Raised with a null sender, since every member is static, so subscribers get only the
        /// Status text.
        /// </summary>
        public static event EventHandler<StatusEventArgs> StatusEventHandler;
        /// <summary>
        /// The steps run in order and never stop early: a failing step reports its message, pauses,
        /// and the next step still runs. If server registration fails, whatever ServerRegistryId
        /// the substituted response carries is still passed to RegisterClient. Printers are
        /// registered only when RegisterClient yields an id.
        /// </summary>
        public static void Register()
        {
            //Register Server and Client
            GenerateRegistryTables();
            SyncVersions();
            RegisterClientPrinters(RegisterClient(RegisterServer()));
        }

        private static UpdateClientPrintersResponse UpdateClientPrinters(UpdateClientPrintersRequest request)
        {
            // The as cast treats a null result and a result of another response type alike and
            // replaces both. Callers can therefore read Success without a null check. The other
            // typed wrappers below repeat this shape.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateClientPrinters(request)) as UpdateClientPrintersResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateClientPrintersResponse>();
            }
            return response;
        }

        private static void RegisterClientPrinters(Guid? clientId)
        {
            if (clientId.HasValue)
            {
                // Unwrapped here so the lambda below captures a plain Guid rather than the
                // nullable.
                var id = clientId.Value;
                // Printer information is gathered on the calling thread, before the work is handed
                // to AsyncWorker.
                var printers = Helper.GetPrinterInformation();
                // The first delegate makes the service call and its response is passed to the
                // second. A failure is only reported, with no retry.
                AsyncWorker.Execute(() => UpdateClientPrinters(new UpdateClientPrintersRequest
                {
                    ClientRegistryId = id,
                    Printers = printers
                }), response =>
                {
                    if (!response.Success)
                    {
                        OnStatusEvent(response.FailureInformation);
                        Thread.Sleep(200);
                    }
                });
            }
        }

        private static void OnStatusEvent(string status)
        {
            // With no subscriber attached, the status message is simply dropped.
            if (StatusEventHandler != null)
                StatusEventHandler(null, new StatusEventArgs() { Status = status });
        }

        private static BaseResponse SyncVersions(BaseRequest request)
        {
            // Unlike the other wrappers, the result is not cast, so only a null result gets
            // replaced.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SyncVersions(request));
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<BaseResponse>();
            }
            return response;
        }

        private static void SyncVersions()
        {
            var response = SyncVersions(new BaseRequest());
            if (!response.Success)
            {
                OnStatusEvent(response.FailureInformation);
                // Blocks the calling thread for one second after a failed sync before Register
                // moves on; the other steps pause 200 ms.
                Thread.Sleep(1000);
            }
        }

        private static CreateRegistryTablesResponse CreateRegistryTables(CreateRegistryTablesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.CreateRegistryTables(request)) as CreateRegistryTablesResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<CreateRegistryTablesResponse>();
            }
            return response;
        }

        private static void GenerateRegistryTables()
        {
            var response = CreateRegistryTables(new CreateRegistryTablesRequest());
            if (!response.Success)
            {
                OnStatusEvent(response.FailureInformation);
                Thread.Sleep(200);
            }
        }

        private static UpdateClientLastLogoutDateTimeResponse UpdateClientLastLogoutDateTime(UpdateClientLastLogoutDateTimeRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateClientLastLogoutDateTime(request)) as UpdateClientLastLogoutDateTimeResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateClientLastLogoutDateTimeResponse>();
            }
            return response;
        }

        public static BaseResponse UpdateClientLastLogoutDateTime()
        {
            // Stamped with local time from DateTime.Now, not UTC, and the MAC list tells the
            // service which client logged out. The response goes back as-is, with no status event.
            var request = new UpdateClientLastLogoutDateTimeRequest
            {
                LogoutDateTime = DateTime.Now,
                MacAddressInformationList = GetMacAddressInformation()
            };
            return UpdateClientLastLogoutDateTime(request);
        }
        private static AddClientRegistryResponse AddClientRegistry(AddClientRegistryRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.AddClientRegistry(request)) as AddClientRegistryResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<AddClientRegistryResponse>();
            }
            return response;
        }
        private static Guid? RegisterClient(Guid? serverRegistryId)
        {
            var clientVersion = VersionHelper.GetClientVersion();

            var macAddressInformationList = GetMacAddressInformation();
            // TickCount is milliseconds since system start held in an int, so after about 24.9
            // days of uptime it wraps to negative values. Description is always sent empty.
            var request = new AddClientRegistryRequest
            {
                ServerRegistryId = serverRegistryId,
                Name = Environment.MachineName,
                Description = "",
                IpAddress = GetMyIpAddress(),
                FenlaRaVersion = clientVersion,
                CLRVersion = Environment.Version.ToString(),
                OSVersion = Environment.OSVersion.ToString(),
                Is64BitOS = Environment.Is64BitOperatingSystem,
                TickCount = Environment.TickCount,
                MacAddressInformationList = macAddressInformationList
            };

            var response = AddClientRegistry(request);
            if (!response.Success)
            {
                OnStatusEvent(response.FailureInformation);
                Thread.Sleep(200);
            }
            // Returned even when Success is false, so the caller receives whatever id the failed
            // response carries.
            return response.ClientRegistryId;
        }
        private static AddServerRegistryResponse AddServerRegistry(AddServerRegistryRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.AddServerRegistry(request)) as AddServerRegistryResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<AddServerRegistryResponse>();
            }
            return response;
        }

        private static Guid? RegisterServer()
        {
            // The server is registered under this machine's own name and address, so client and
            // server registration describe the same host.
            var request = new AddServerRegistryRequest
            {
                Name = Environment.MachineName,
                Description = "",
                IpAddress = GetMyIpAddress()
            };

            var response = AddServerRegistry(request);
            if (!response.Success)
            {
                OnStatusEvent(response.FailureInformation);
                Thread.Sleep(200);
            }
            // Like RegisterClient, the id is returned whether or not the call succeeded.
            return response.ServerRegistryId;
        }
        private static GetServerRegistryResponse GetServerRegistry(GetServerRegistryRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetServerRegistry(request)) as GetServerRegistryResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetServerRegistryResponse>();
            }
            return response;
        }
        public static ServerRegistryInformation GetServerRegistryInformation()
        {
            // On failure this returns null without raising a status event, unlike the registration
            // steps.
            var response = GetServerRegistry(new GetServerRegistryRequest());
            if (response.Success)
            {
                return response.ServerRegistryInformation;
            }
            return null;
        }

        private static string GetMyIpAddress()
        {
            string output = "";

            foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                // IPv4 Version
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    output = ip.ToString();
                }
            }
            // With no IPv4 address, the empty string is still returned after the status message,
            // and callers send it as the IpAddress.
            if (output == string.Empty)
            {
                OnStatusEvent("Failed to obtain IpAddress.");
            }
            return output;
        }

        internal static List<MacAddressInformation> GetMacAddressInformation()
        {
            // Keeps only interfaces that are up and of the listed wired, dial-up, DSL or Wi-Fi
            // types, so loopback and tunnel adapters drop out. PhysicalAddress.ToString gives hex
            // digits with no separators, such as 001122AABBCC. The list is empty when no such
            // interface is up.
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus == OperationalStatus.Up &&
                    (nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet3Megabit ||
                    nic.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx ||
                    nic.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT ||
                    nic.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet ||
                    nic.NetworkInterfaceType == NetworkInterfaceType.Ppp ||
                    nic.NetworkInterfaceType == NetworkInterfaceType.VeryHighSpeedDsl ||
                    nic.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                .Select(nic => new MacAddressInformation()
            {
                Address = nic.GetPhysicalAddress().ToString(),
                Name = nic.Name,
                Description = nic.Description,
                Type = nic.NetworkInterfaceType.ToString()
            }).ToList();
        }

        /// <summary>
        /// Register the local printers with the server.
        /// </summary>
        internal static void RegisterPrinters()
        {
            // Any exception, including one from the MAC or printer lookup, is logged and mailed
            // rather than rethrown. A missing registry is skipped without any message.
            try
            {
                var clientRegistryInformation = RegistryHelper.GetBasicClientRegistry(); //We need the unique id for the client... This ID can only be obtained from an actual query
                if (clientRegistryInformation != null)
                    RegisterClientPrinters(clientRegistryInformation.Id);
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Exception);
                new EmailHelper().Send(ex, "");
            }
        }

        /// <summary>
        /// Unlike RegisterPrinters, this runs the update synchronously and returns its response. A
        /// missing registry or any exception becomes FailureInformation on a fresh BaseResponse.
        /// </summary>
        internal static BaseResponse RegisterClientPrinters()
        {
            var response = new BaseResponse();
            try
            {
                var clientRegistryInformation = RegistryHelper.GetBasicClientRegistry(); //We need the unique id for the client... This ID can only be obtained from an actual query
                if (clientRegistryInformation == null)
                    throw new Exception("Unable to find client registry");

                var printers = Helper.GetPrinterInformation();
                var request = new UpdateClientPrintersRequest()
                {
                    ClientRegistryId = clientRegistryInformation.Id,
                    Printers = printers
                };
                response = UpdateClientPrinters(request);
            }
            catch (Exception ex)
            {
                // Only the exception message is kept. The response here is still the BaseResponse
                // created above, because the exception prevented the assignment from
                // UpdateClientPrinters.
                response.FailureInformation = ex.Message;
            }
            return response;
        }

        private static UpdateClientRegistrySettingsIdResponse UpdateClientRegistrySettingsId(UpdateClientRegistrySettingsIdRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateClientRegistrySettingsId(request)) as UpdateClientRegistrySettingsIdResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateClientRegistrySettingsIdResponse>();
            }
            return response;
        }

        internal static void UpdateSettingsId(Guid? settingsId = null)
        {
            // GetClientRegistry returns null when the call fails; that case is reported and
            // nothing is sent.
            var clientRegistryInformation = GetClientRegistry();
            if (clientRegistryInformation == null)
            {
                OnStatusEvent("Unable to find client registry");
                return;
            }

            // Sends only when the registry has no settings id yet or the caller passes one. For
            // example, if the registry already holds an id, a call with no argument sends nothing,
            // while a call with an explicit id always overwrites it.
            if (clientRegistryInformation.SettingsId == null || settingsId != null)
            {
                if (settingsId == null)//Use the default for the client
                    settingsId = GetDefaultSettingsId();

                var request = new UpdateClientRegistrySettingsIdRequest()
                {
                    ClientRegistryId = clientRegistryInformation.Id,
                    SettingsId = settingsId ?? Guid.Empty
                };
                var response = UpdateClientRegistrySettingsId(request);
                // Failure is reported without the pause the registration steps use.
                if (!response.Success)
                {
                    OnStatusEvent(response.FailureInformation);
                }
            }
        }

        public static Guid? GetDefaultSettingsId()
        {
            // Any exception while reading the application settings becomes null, and
            // UpdateSettingsId then sends Guid.Empty.
            try
            {
                return Properties.Settings.Default.SettingsId;
            }
            catch
            {
                return null;
            }
        }



        private static GetBasicClientRegistryResponse GetBasicClientRegistry(GetBasicClientRegistryRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBasicClientRegistry(request)) as GetBasicClientRegistryResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetBasicClientRegistryResponse>();
            }
            return response;
        }
        private static BasicClientRegistryInformation GetBasicClientRegistry()
        {
            // Looks the client up by its current MAC list. On failure it returns null with no
            // status event, and the printer methods treat that as a missing registry.
            var response = GetBasicClientRegistry(new GetBasicClientRegistryRequest() { MacAddressInformationList = GetMacAddressInformation() });
            if (response.Success)
            {
                return response.BasicClientRegistryInformation;
            }
            return null;
        }
        private static GetClientRegistryResponse GetClientRegistry(GetClientRegistryRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetClientRegistry(request)) as GetClientRegistryResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetClientRegistryResponse>();
            }
            return response;
        }
        internal static ClientRegistryInformation GetClientRegistry()
        {
            // Same MAC-based lookup as the basic variant, but returns the full record, whose
            // SettingsId UpdateSettingsId inspects.
            var response = GetClientRegistry(new GetClientRegistryRequest() { MacAddressInformationList = GetMacAddressInformation() });
            if (response.Success)
            {
                return response.ClientRegistryInformation;
            }
            return null;
        }
        private static GetBasicClientRegistryListResponse GetBasicClientRegistryList(GetBasicClientRegistryListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBasicClientRegistryList(request)) as GetBasicClientRegistryListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetBasicClientRegistryListResponse>();
            }
            return response;
        }
        internal static List<BasicClientRegistryInformation> GetBasicClientRegistryList(string searchName = "")
        {
            // An empty SearchName is the default. A null result means the call failed, so callers
            // must check for it.
            var response = GetBasicClientRegistryList(new GetBasicClientRegistryListRequest { SearchName = searchName });
            if (response.Success)
            {
                return response.BasicClientRegistryInformationList;
            }
            return null;
        }

        private static GetClientRegistrySettingsIdResponse GetClientRegistrySettingsId(GetClientRegistrySettingsIdRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetClientRegistrySettingsId(request)) as GetClientRegistrySettingsIdResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetClientRegistrySettingsIdResponse>();
            }
            return response;
        }

        internal static Guid? GetClientRegistrySettingsId()
        {
            // Makes two round trips: the basic lookup by MAC list supplies the id, and then the
            // settings id is fetched. Null comes back when no registry is found, when the second
            // call fails (which is reported), or when the service returns no settings id.
            var registry = RegistryHelper.GetBasicClientRegistry();
            if (registry != null)
            {
                var response = GetClientRegistrySettingsId(new GetClientRegistrySettingsIdRequest { ClientRegistryId = registry.Id });
                if (!response.Success)
                {
                    OnStatusEvent(response.FailureInformation);
                }
                else
                {
                    return response.SettingsId;
                }
            }
            return null;
        }
    }
}
