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
        #region Vehicle
        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.SaveVehicleIdentificationNumbersResponse SaveVehicleIdentificationNumber(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.SaveVehicleIdentificationNumbersRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationNumberListResponse GetVehicleIdentificationNumber(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationNumberListRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationDecodeResponse GetVehicleIdentificationDecode(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleIdentificationDecodeRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleListResponse GetVehicleList(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleListRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleMakeModelListResponse GetVehicleMakeModelList(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleMakeModeListRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetCustomerVehicleListResponse GetCustomerVehicleList(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetCustomerVehicleListRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetQuickCustomerVechicleListResponse GetQuickCustomerVechicleList(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetQuickCustomerVechicleListRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleComboListsResponse GetVehicleComboLists(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleComboListsRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveVehicleMakeResponse SaveVehicleMake(SaveVehicleMakeRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveVehicleModelListResponse SaveVehicleModelList(SaveVehicleModelListRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.SaveVehicleComboListsResponse SaveVehicleComboLists(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.SaveVehicleComboListsRequest request)
        {
            throw new NotImplementedException();
        }

        public AutoCompleteSuggestionsResponse GetLicenseAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleMakesResponse GetVehicleMakes(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleMakesRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleModelsByMakeResponse GetVehicleModelsByMake(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetVehicleModelsByMakeRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleModelExistResponse GetDoesVehicleModelExist(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleModelExistRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleMakeExistResponse GetDoesVehicleMakeExist(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.GetDoesVehicleMakeExistRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.CheckVinExistsResponse CheckVinExists(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle.CheckVinExistsRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
