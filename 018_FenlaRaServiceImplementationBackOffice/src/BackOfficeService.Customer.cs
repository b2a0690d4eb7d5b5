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
        #region Customer
        public GetCustomerFingerprintImageResponse GetCustomerFingerprintImage(GetCustomerFingerprintImageRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveCustomerFingerprintImageResponse SaveCustomerFingerprintImage(SaveCustomerFingerprintImageRequest request)
        {
            throw new NotImplementedException();
        }

        public SearchCustomersResponse SearchCustomers(SearchCustomersRequest request)
        {
            throw new NotImplementedException();
        }

        public SearchApiCustomersResponse SearchApiCustomers(SearchApiCustomersRequest request)
        {
            throw new NotImplementedException();
        }

        public AutoCompleteSuggestionsResponse GetCustomerAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerUpdateListInformationResponse GetCustomerUpdateListInformation(GetCustomerUpdateListInformationRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerResponse GetCustomer(GetCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetDefaultCustomerResponse GetDefaultCustomer(GetDefaultCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerListWithImagesResponse GetCustomerListWithImages(GetCustomerListWithImagesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerComboListsResponse GetCustomerComboLists(GetCustomerComboListsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerComboListsForScannerResponse GetCustomerComboListsForScanner(GetCustomerComboListsForScannerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerMergeInformationResponse GetCustomerMergeInformation(GetCustomerMergeInformationRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerDefaultPaymentResponse GetCustomerDefaultPayment(GetCustomerDefaultPaymentRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveCustomerResponse SaveCustomer(SaveCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveCustomerVehicleResponse SaveCustomerVehicle(SaveCustomerVehicleRequest request)
        {
            throw new NotImplementedException();
        }

        public DeleteCustomerResponse DeleteCustomer(DeleteCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public MergeCustomerResponse MergeCustomer(MergeCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckForDuplicateCustomerResponse CheckForDuplicateCustomer(CheckForDuplicateCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetDuplicateCustomerListResponse GetDuplicateCustomerList(GetDuplicateCustomerListRequest request)
        {
            throw new NotImplementedException();
        }

        public DeleteOrphanScanImageResponse DeleteOrphanScanImage(DeleteOrphanScanImageRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveIdentificationImagesResponse SaveIdentificationImages(SaveIdentificationImagesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetIdentificationFullImageResponse GetIdentificationFullImage(GetIdentificationFullImageRequest request)
        {
            throw new NotImplementedException();
        }

        public GetIdentificationFaceImageResponse GetIdentificationFaceImage(GetIdentificationFaceImageRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateIdentificationImageCustomerIdResponse UpdateIdentificationImageCustomerId(UpdateIdentificationImageCustomerIdRequest request)
        {
            throw new NotImplementedException();
        }

        public VerifyIdentificationImageResponse VerifyIdentificationImage(VerifyIdentificationImageRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerAgeResponse GetCustomerAge(GetCustomerAgeRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckCustomerCertificatesResponse CheckCustomerCertificates(CheckCustomerCertificatesRequest request)
        {
            throw new NotImplementedException();
        }

        public OverrideRewardsResponse OverrideRewards(OverrideRewardsRequest request)
        {
            throw new NotImplementedException();
        }

        public ResetRewardsResponse ResetRewards(ResetRewardsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerTemplatesResponse GetCustomerTemplates(GetCustomerTemplatesRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveCustomerTemplatesResponse SaveCustomerTemplates(SaveCustomerTemplatesRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckCustomerRequirementsResponse CheckCustomerRequirements(CheckCustomerRequirementsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTypeCustomerResponse GetTypeCustomer(GetTypeCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerAddressesResponse GetCustomerAddresses(GetCustomerAddressesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetAllCustomerAddressesResponse GetAllCustomerAddresses(GetAllCustomerAddressesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerAddressResponse GetCustomerAddress(GetCustomerAddressRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerListByIdsResponse GetCustomerListByIds(GetCustomerListByIdsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetReceiptReportWithCustomerDetailsResponse GetReceiptReportWithCustomerDetails(GetReceiptReportWithCustomerDetailsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerTaxesResponse GetCustomerTaxes(GetCustomerTaxesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerShortListReportResponse GetCustomerShortList(GetCustomerShortListReportRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerCheckInformationResponse GetCustomerCheckInformation(GetCustomerCheckInformationRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerByGroupResponse GetCustomerByGroup(GetCustomerByGroupRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerForTicketItemResponse GetCustomerForTicketItem(GetCustomerForTicketItemRequest request)
        {
            throw new NotImplementedException();
        }

        public GetBasicCustomerInformationResponse GetBasicCustomerInformation(GetBasicCustomerInformationRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateCustomerListInformationResponse UpdateCustomerListInformation(UpdateCustomerListInformationRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer.GetCustomerScaleTicketPrintCopiesResponse GetCustomerScaleTicketPrintCopies(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer.GetCustomerScaleTicketPrintCopiesRequest request)
        {
            throw new NotImplementedException();
        }

        public GetApiCustomerResponse GetApiCustomer(GetApiCustomerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCustomerPriceListsResponse GetCustomerPriceLists(GetCustomerPriceListsRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
