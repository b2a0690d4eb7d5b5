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
        #region Setting
        public GetSettingResponse GetSetting(GetSettingRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingResponse UpdateSetting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingRequest request)
        {
            throw new NotImplementedException();
        }

        public GetClientsAssignedToSettingResponse GetClientsAssignedToSetting(GetClientsAssignedToSettingRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingModulesResponse GetSettingModules(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingModulesRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingModulesResponse UpdateSettingModules(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingModulesRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingCustomerSearchResponse GetSettingCustomerSearch(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingCustomerSearchRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingCustomerSearchResponse UpdateSettingCustomerSearch(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingCustomerSearchRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingBuyResponse GetSettingBuy(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingBuyRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingBuyResponse UpdateSettingBuy(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingBuyRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingShippingResponse GetSettingShipping(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingShippingRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingShippingResponse UpdateSettingShipping(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingShippingRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingInventoryResponse GetSettingInventory(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingInventoryRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingInventoryResponse UpdateSettingInventory(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingInventoryRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingIdDataCaptureResponse GetSettingIdDataCapture(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingIdDataCaptureRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingIdDataCaptureResponse UpdateSettingIdDataCapture(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingIdDataCaptureRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingSignatureResponse GetSettingSignature(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingSignatureRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingSignatureResponse UpdateSettingSignature(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingSignatureRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFingerprintResponse GetSettingFingerprint(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFingerprintRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingFingerprintResponse UpdateSettingFingerprint(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingFingerprintRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingOtherDevicesResponse GetSettingOtherDevices(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingOtherDevicesRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingOtherDevicesResponse UpdateSettingOtherDevices(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingOtherDevicesRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingImagingResponse GetSettingImaging(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingImagingRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingImagingResponse UpdateSettingImaging(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingImagingRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingCheckPrintingResponse GetSettingCheckPrinting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingCheckPrintingRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingCheckPrintingResponse UpdateSettingCheckPrinting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingCheckPrintingRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.AddSettingResponse AddSetting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.AddSettingRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.RemoveSettingResponse RemoveSetting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.RemoveSettingRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFormSettingCollectionResponse GetSettingFormSettingCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFormSettingCollectionRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetCategoryFormTypeCollectionResponse GetCategoryFormTypeCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetCategoryFormTypeCollectionRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFormParameterCollectionResponse GetSettingFormParameterCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingFormParameterCollectionRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingFormSettingCollectionResponse UpdateSettingFormSettingCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingFormSettingCollectionRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingLocalBillOfLadingSettingCollectionResponse GetSettingLocalBillOfLadingSettingCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.GetSettingLocalBillOfLadingSettingCollectionRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingLocalBillOfLadingSettingCollectionResponse UpdateSettingLocalBillOfLadingSettingCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.UpdateSettingLocalBillOfLadingSettingCollectionRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.CopySettingResponse CopySetting(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.CopySettingRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
