using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FenlaRaHelp;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Registry
        public AddClientRegistryResponse AddClientRegistry(AddClientRegistryRequest request)
        {
            throw new NotImplementedException();
        }

        public AddServerRegistryResponse AddServerRegistry(AddServerRegistryRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateClientLastLogoutDateTimeResponse UpdateClientLastLogoutDateTime(UpdateClientLastLogoutDateTimeRequest request)
        {
            throw new NotImplementedException();
        }

        public GetServerRegistryResponse GetServerRegistry(GetServerRegistryRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateServerRegistryResponse UpdateServerRegistry(UpdateServerRegistryRequest request)
        {
            throw new NotImplementedException();
        }

        public GetServerRegistryListResponse GetServerRegistryList(GetServerRegistryListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetEarliestServerVersionResponse GetEarliestServerVersion(GetEarliestServerVersionRequest request)
        {
            throw new NotImplementedException();
        }

        public CreateRegistryTablesResponse CreateRegistryTables(CreateRegistryTablesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetIsSingleServerResponse GetIsSingleServer(GetIsSingleServerRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateClientPrintersResponse UpdateClientPrinters(UpdateClientPrintersRequest request)
        {
            throw new NotImplementedException();
        }

        public GetBasicClientRegistryResponse GetBasicClientRegistry(GetBasicClientRegistryRequest request)
        {
            throw new NotImplementedException();
        }

        public GetBasicClientRegistryListResponse GetBasicClientRegistryList(GetBasicClientRegistryListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetClientRegistryResponse GetClientRegistry(GetClientRegistryRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateClientRegistryResponse UpdateClientRegistry(UpdateClientRegistryRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.RemoveClientRegistryResponse RemoveClientRegistry(FenlaRa.Service.Contracts.BackOffice.Information.RemoveClientRegistryRequest request)
        {
            throw new NotImplementedException();
        }

        public GetClientRegistryListByServerIdResponse GetClientRegistryListByServerId(GetClientRegistryListByServerIdRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateClientRegistrySettingsIdResponse UpdateClientRegistrySettingsId(UpdateClientRegistrySettingsIdRequest request)
        {
            throw new NotImplementedException();
        }

        public GetClientRegistrySettingsIdResponse GetClientRegistrySettingsId(GetClientRegistrySettingsIdRequest request)
        {
            throw new NotImplementedException();
        }

        public GetBasicClientRegistryListBySettingsIdResponse GetBasicClientRegistryListBySettingsId(GetBasicClientRegistryListBySettingsIdRequest request)
        {
            throw new NotImplementedException();
        }

        public RemoveClientMacAddressResponse RemoveClientMacAddress(RemoveClientMacAddressRequest request)
        {
            throw new NotImplementedException();
        }

        public RemoveClientPrintersResponse RemoveClientPrinters(RemoveClientPrintersRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateServerRegistryYardXLinkResponse UpdateServerRegistryYardXLink(UpdateServerRegistryYardXLinkRequest request)
        {
            throw new NotImplementedException();
        }

        public RemoveServerRegistryYardXLinkResponse RemoveServerRegistryYardXLink(RemoveServerRegistryYardXLinkRequest request)
        {
            throw new NotImplementedException();
        }

        public GetServerRegistryYardXLinkResponse GetServerRegistryYardXLink(GetServerRegistryYardXLinkRequest request)
        {
            throw new NotImplementedException();
        }

        public GetServerYardAccountNumberListResponse GetServerYardAccountListNumber(GetServerYardAccountNumberListRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
