/*
 * Declares the IBackOfficeService WCF service contract. Every member is an OperationContract that
 * takes one request object and returns one response object, and the members are grouped by subject
 * into regions that have no effect on the wire. Request and response types resolve through the
 * using directives, or through an explicit RequestAndResponse or Information qualifier where a
 * short name could be ambiguous. Several operations share one request type, such as
 * AutoCompleteSuggestionsRequest, the by-user unlock types and some report types, so for those the
 * operation name alone chooses what happens. No operation is one-way, initiating or terminating,
 * so WCF accepts the calls in any order, and the order of pairs such as lock, check and unlock is
 * up to callers.
 */
using System;
using System.Linq;
using System.ServiceModel;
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

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Every member of this interface is exposed as a WCF operation of one service contract. WCF
    /// rejects two operations with the same name unless one is given an explicit Name, so each
    /// method name here must stay unique. The default SOAP action is built from the contract and
    /// method names, so renaming a method breaks clients built against the current contract.
    /// </summary>
    [ServiceContract]
    public interface IBackOfficeService
    {
        #region ACH Transfer Methods
        /// <summary>
        /// Each operation takes exactly one request object and returns one response object. New
        /// inputs are added as request properties rather than extra parameters, so existing clients
        /// keep matching the operation.
        /// </summary>
        [OperationContract]
        GetChecksForAchTransferResponse GetChecksForAchTransfer(GetChecksForAchTransferRequest request);
        /// <summary>
        /// Like every operation in this contract, this one leaves IsOneWay at its default of false.
        /// Each call therefore gets back a GetAchTransferSettingsResponse message or a fault; it
        /// does not return as soon as the request is sent.
        /// </summary>
        [OperationContract]
        GetAchTransferSettingsResponse GetAchTransferSettings(GetAchTransferSettingsRequest request);
        /// <summary>
        /// The method name is singular while both types end in LastLogs. Only the method name
        /// reaches the wire, so the request is wrapped in a GetAchTransferLastLog element and the
        /// reply in GetAchTransferLastLogResponse, which holds GetAchTransferLastLogResult.
        /// </summary>
        [OperationContract]
        GetAchTransferLastLogsResponse GetAchTransferLastLog(GetAchTransferLastLogsRequest request);
        /// <summary>
        /// No FaultContract is declared here or anywhere else in the contract. A failure while
        /// saving therefore reaches the client only as an untyped FaultException, and its details
        /// stay hidden unless the host is set to include exception details in faults.
        /// </summary>
        [OperationContract]
        SaveAchTransferSettingsResponse SaveAchTransferSettings(SaveAchTransferSettingsRequest request);
        /// <summary>
        /// SaveAchTransfer and SaveAchTransferSettings are separate operations with separate types.
        /// The declarations do not order them, so WCF accepts either one first.
        /// </summary>
        [OperationContract]
        SaveAchTransferResponse SaveAchTransfer(SaveAchTransferRequest request);
        #endregion

        #region AccountingParameter Methods
        /// <summary>
        /// Update and Get for accounting parameters are two independent request-reply calls, and
        /// the contract keeps no state of its own between them.
        /// </summary>
        [OperationContract]
        UpdateAccountingParameterResponse UpdateAccountingParameter(UpdateAccountingParameterRequest request);

        [OperationContract]
        GetAccountingParameterResponse GetAccountingParameter(GetAccountingParameterRequest request);

        #endregion

        #region Text Translation
        /// <summary>
        /// The single translation and the list of translations are separate operations with
        /// separate request types. A change to the members of one request leaves the other
        /// operation's message unchanged.
        /// </summary>
        [OperationContract]
        GetTextTranslationResponse GetTextTranslation(GetTextTranslationRequest request);

        [OperationContract]
        GetTextTranslationListResponse GetTextTranslationList(GetTextTranslationListRequest request);

        /// <summary>
        /// The whole list travels in one buffered request message. How many translations one call
        /// can save is therefore capped by the binding's message size quota, not by this
        /// declaration.
        /// </summary>
        [OperationContract]
        SaveTextTranslationListResponse SaveTextTranslationList(SaveTextTranslationListRequest request);

        /// <summary>
        /// SaveLanguage, GetLanguage and GetLanguages each have their own request and response
        /// types and share none with the translation operations above.
        /// </summary>
        [OperationContract]
        SaveLanguageResponse SaveLanguage(SaveLanguageRequest request);

        [OperationContract]
        GetLanguageResponse GetLanguage(GetLanguageRequest request);

        [OperationContract]
        GetLanguagesResponse GetLanguages(GetLanguagesRequest request);
        
        #endregion

        #region Account Payable Methods
        [OperationContract]
        GetAccountPayableResponse GetAccountPayable(GetAccountPayableRequest request);

        /// <summary>
        /// The Ap line item lookups in this region differ only by the key they take: customer,
        /// customers, ticket number, ticket numbers, cashier line, ticket id, ticket ids, ticket
        /// range and date range. Each key has its own request and response types, so no field
        /// inside a shared request chooses between them.
        /// </summary>
        [OperationContract]
        GetApLineItemsByCustomerResponse GetApLineItemsByCustomer(GetApLineItemsByCustomerRequest request);

        /// <summary>
        /// The plural form is an operation of its own, not an overload of GetApLineItemsByCustomer.
        /// Without an explicit Name, WCF would reject an overload when the host opens.
        /// </summary>
        [OperationContract]
        GetApLineItemsByCustomersResponse GetApLineItemsByCustomers(GetApLineItemsByCustomersRequest request);

        [OperationContract]
        GetApLineItemsByTicketNumberResponse GetApLineItemsByTicketNumber(GetApLineItemsByTicketNumberRequest request);

        /// <summary>
        /// Ticket numbers and ticket ids are served by different operations; the id forms come
        /// further down. A caller holding one kind of key must pick the matching operation.
        /// </summary>
        [OperationContract]
        GetApLineItemsByTicketNumbersResponse GetApLineItemsByTicketNumbers(GetApLineItemsByTicketNumbersRequest request);
        
        [OperationContract]
        GetApLineItemsByCashierLineResponse GetApLineItemsByCashierLine(GetApLineItemsByCashierLineRequest request);

        /// <summary>
        /// SaveAccountPayable and the cashier and void operations after it are distinct
        /// request-reply calls. Nothing here bundles them, so a caller that needs several sends
        /// several messages, and each one can succeed or fault on its own.
        /// </summary>
        [OperationContract]
        SaveAccountPayableResponse SaveAccountPayable(SaveAccountPayableRequest request);

        /// <summary>
        /// The method, request and response names agree exactly here, so the body wrapper, the
        /// reply wrapper and the type names all read SaveAccountPayableCashierFromApLine.
        /// </summary>
        [OperationContract]
        SaveAccountPayableCashierFromApLineResponse SaveAccountPayableCashierFromApLine(SaveAccountPayableCashierFromApLineRequest request);

        /// <summary>
        /// This is one of three void-from-Ap-line operations, along with
        /// VoidAccountPayableAndCashier below and the credit card form at the end of the region.
        /// Each has its own types.
        /// </summary>
        [OperationContract]
        VoidAccountPayableCheckFromApLineResponse VoidAccountPayableCheckFromApLine(VoidAccountPayableCheckFromApLineRequest request);        
        
        /// <summary>
        /// The parameter name becomes the element name that wraps the request in the message body.
        /// Renaming it changes the wire format that existing clients send.
        /// </summary>
        [OperationContract]
        VoidAccountPayableAndCashierResponse VoidAccountPayableAndCashier(VoidAccountPayableAndCashierRequest reqeust);

        [OperationContract]
        GetApCashierLinesResponse GetApCashierLines(GetApCashierLinesRequest request);

        /// <summary>
        /// This lookup is keyed by receipt number, a different key from the ticket-based lookups
        /// around it.
        /// </summary>
        [OperationContract]
        GetPaymentMethodFromReceiptNumberResponse GetPaymentMethodFromReceiptNumber(GetPaymentMethodFromReceiptNumberRequest request);

        [OperationContract]
        GetBatchCheckLineItemsResponse GetBatchCheckLineItems(GetBatchCheckLineItemsRequest request);

        /// <summary>
        /// The id-keyed lookups sit apart from the ticket number lookups above but follow the same
        /// pairing of a single form and a plural form.
        /// </summary>
        [OperationContract]
        GetApLineItemsByTicketIdResponse GetApLineItemsByTicketId(GetApLineItemsByTicketIdRequest request);

        [OperationContract]
        GetApLineItemsByTicketIdsResponse GetApLineItemsByTicketIds(GetApLineItemsByTicketIdsRequest request);

        /// <summary>
        /// Its place in the payable region has no effect. Regions are only editor folding, and WCF
        /// exposes the operation the same way wherever it is declared.
        /// </summary>
        [OperationContract]
        ShowCustomerCertificateResponse ShowCustomerCertificate(ShowCustomerCertificateRequest request);

        /// <summary>
        /// A range lookup carries both ends of the range inside its request type. This declaration
        /// states neither whether the ends are inclusive nor what an inverted range returns.
        /// </summary>
        [OperationContract]
        GetApLineItemsByTicketRangeResponse GetApLineItemsByTicketRange(GetApLineItemsByTicketRangeRequest request);

        /// <summary>
        /// This has the same shape as the ticket range lookup but its own request type for the date
        /// bounds.
        /// </summary>
        [OperationContract]
        GetApLineItemsByDateRangeResponse GetApLineItemsByDateRange(GetApLineItemsByDateRangeRequest request);

        /// <summary>
        /// The credit card void mirrors the check void above. The two have separate types, so
        /// either message can change without touching the other.
        /// </summary>
        [OperationContract]
        VoidAccountPayableCreditCardFromApLineResponse VoidAccountPayableCreditCardFromApLine(VoidAccountPayableCreditCardFromApLineRequest request);
        #endregion

        #region ScaleWeight
        /// <summary>
        /// ScaleWeightsList stands alone in its region, and its request and response types are
        /// named after the operation.
        /// </summary>
        [OperationContract]
        ScaleWeightsListResponse ScaleWeightsList(ScaleWeightsListRequest request);

        #endregion

        #region AttachedScale
        /// <summary>
        /// The attached scale list and the combo lists are separate operations, so a caller that
        /// needs both makes two round trips.
        /// </summary>
        [OperationContract]
        GetAttachedScalesListResponse GetAttachedScalesList(GetAttachedScalesListRequest request);

        [OperationContract]
        GetAttachedScaleComboListsResponse GetAttachedScaleComboLists(GetAttachedScaleComboListsRequest request);

        [OperationContract]
        GetAttachedScaleResponse GetAttachedScale(GetAttachedScaleRequest request);

        /// <summary>
        /// SaveAttachedScales is plural, and the contract offers no singular SaveAttachedScale
        /// beside it.
        /// </summary>
        [OperationContract]
        SaveAttachedScalesResponse SaveAttachedScales(SaveAttachedScalesRequest request);

        /// <summary>
        /// CopyAttachedScales is a request-reply operation of its own. The contract does not pair
        /// it with a save, so a copy is a single message.
        /// </summary>
        [OperationContract]
        CopyAttachedScalesResponse CopyAttachedScales(CopyAttachedScalesRequest request);

        /// <summary>
        /// AutoCompleteSuggestionsRequest is shared by many suggestion operations, so the request
        /// alone does not say which entity is searched. The operation name selects the entity, and
        /// a new suggestion source needs its own operation, not a new request type.
        /// </summary>
        [OperationContract]
        AutoCompleteSuggestionsResponse GetAttachedScaleAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);
        #endregion

        #region ScaleWeightLog
        /// <summary>
        /// This is the only operation in its region, and it shares no types with the attached scale
        /// operations.
        /// </summary>
        [OperationContract]
        SaveScaleWeightLogResponse SaveScaleWeightLog(SaveScaleWeightLogRequest request);
        #endregion

        #region BillOfLading
        /// <summary>
        /// The bill of lading save, list and item read follow the save, list and item trio used
        /// across this contract, each with its own types.
        /// </summary>
        [OperationContract]
        SaveBillOfLadingResponse SaveBillOfLading(SaveBillOfLadingRequest request);
        [OperationContract]
        GetBillOfLadingListResponse GetBillOfLadingList(GetBillOfLadingListRequest request);
        [OperationContract]
        GetBillOfLadingItemResponse GetBillOfLadingItem(GetBillOfLadingItemRequest request);
        #endregion        

        #region Booking

        /// <summary>
        /// Booking operations cover get, save, list, search and suggestions. The search and
        /// suggestion forms take different request types, so each has its own message shape.
        /// </summary>
        [OperationContract]
        GetBookingResponse GetBooking(GetBookingRequest request);

        [OperationContract]
        SaveBookingResponse SaveBooking(SaveBookingRequest request);

        [OperationContract]
        GetBookingListResponse GetBookingList(GetBookingListRequest request);

        /// <summary>
        /// SearchBooking has a dedicated request type, unlike the suggestion operation below, which
        /// uses the shared suggestion request.
        /// </summary>
        [OperationContract]
        SearchBookingResponse SearchBooking(SearchBookingRequest request);

        /// <summary>
        /// This takes the same shared suggestion request as the other GetXxxAutoCompleteSuggestions
        /// operations. Only the operation name ties it to bookings.
        /// </summary>
        [OperationContract]
        AutoCompleteSuggestionsResponse GetBookingAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        #endregion
        #region BusinessDay
        /// <summary>
        /// GetBusinessDays is alone in its region and has its own request and response types.
        /// </summary>
        [OperationContract]
        GetBusinessDaysResponse GetBusinessDays(GetBusinessDaysRequest request);

        #endregion

        #region ButtonMenu

        /// <summary>
        /// The button menu group has list, single, save, by-yard and by-ids reads, plus DeleteMenu,
        /// AddMenu and IsMenuExpired. Those three drop the word Button from their names, and their
        /// types follow the same shorter names.
        /// </summary>
        [OperationContract]        
        GetButtonMenuListResponse GetButtonMenuList(GetButtonMenuListRequest request);
        [OperationContract]
        GetButtonMenuResponse GetButtonMenu(GetButtonMenuRequest request);
        [OperationContract]
        SaveButtonMenuResponse SaveButtonMenu(SaveButtonMenuRequest request);

        [OperationContract]
        GetButtonMenuByYardResponse GetButtonMenuByYard(GetButtonMenuByYardRequest request);

        /// <summary>
        /// Lookups by ids appear across the contract, for menus, certificate types, checking
        /// accounts, commodities and more. Each has its own request type; there is no single shared
        /// ids request.
        /// </summary>
        [OperationContract]
        GetButtonMenuListByIdsResponse GetButtonMenuListByIds(GetButtonMenuListByIdsRequest request);

        [OperationContract]
        DeleteMenuResponse DeleteMenu(DeleteMenuRequest request);

        [OperationContract]
        AddMenuResponse AddMenu(AddMenuRequest request);

        /// <summary>
        /// IsMenuExpired answers with a response object rather than a bool, in line with the rule
        /// of one request and one response per operation.
        /// </summary>
        [OperationContract]
        IsMenuExpiredResponse IsMenuExpired(IsMenuExpiredRequest request);

        #endregion

        #region Certificate

        #region Certificate Type

        /// <summary>
        /// Certificate types and certificates sit in nested regions, and the nesting changes
        /// nothing on the wire.
        /// </summary>
        [OperationContract]
        GetCertificateTypeResponse GetCertificateType(GetCertificateTypeRequest request);

        [OperationContract]
        SaveCertificateTypeResponse SaveCertificateType(SaveCertificateTypeRequest request);

        [OperationContract]
        GetCertificateTypesResponse GetCertificateTypes(GetCertificateTypesRequest request);

        [OperationContract]
        GetCertificateTypesByIdsResponse GetCertificateTypesByIds(GetCertificateTypesByIdsRequest request);

        [OperationContract]
        GetCertificateTypesForTicketResponse GetCertificateTypesForTicket(GetCertificateTypesForTicketRequest request);
        #endregion

        #region Certificate

        /// <summary>
        /// Certificate reads are split by key: single certificate, by number, by customer, for
        /// printing and for application. Each has its own request type.
        /// </summary>
        [OperationContract]
        GetCertificateResponse GetCertificate(GetCertificateRequest request);

        [OperationContract]
        GetCertificatesByNumberResponse GetCertificatesByNumber(GetCertificatesByNumberRequest request);

        [OperationContract]
        SaveCertificateResponse SaveCertificate(SaveCertificateRequest request);

        /// <summary>
        /// If the request carries image bytes, they travel inside one buffered message. A large
        /// image can then exceed the receiving side's quota and fault before this operation is
        /// reached.
        /// </summary>
        [OperationContract]
        SaveCertificateImageResponse SaveCertificateImage(SaveCertificateImageRequest request);

        [OperationContract]
        UpdateCertificatePrintDateResponse UpdateCertificatePrintDate(UpdateCertificatePrintDateRequest request);

        [OperationContract]
        GetCertificatesByCustomerResponse GetCertificatesByCustomer(GetCertificatesByCustomerRequest request);

        /// <summary>
        /// SearchCertificateType sits among the certificate operations even though its types are
        /// named for certificate types. Its placement has no effect.
        /// </summary>
        [OperationContract]
        SearchCertificateTypeResponse SearchCertificateType(SearchCertificateTypeRequest request);

        [OperationContract]
        SearchCertificateResponse SearchCertificate(SearchCertificateRequest request);

        [OperationContract]
        UpdateCertificateListDataResponse UpdateCertificateListData(UpdateCertificateListDataRequest request);

        [OperationContract]
        GetCertificatesForPrintingResponse GetCertificatesForPrinting(GetCertificatesForPrintingRequest request);

        [OperationContract]
        GetCertificateForApplicationResponse GetCertificateForApplication(GetCertificateForApplicationRequest request);


        /// <summary>
        /// The reply for this operation is bounded by the client's receive quota, just as the image
        /// save's request is bounded by the service's quota.
        /// </summary>
        [OperationContract]
        GetCertificateImageResponse GetCertificateImage(GetCertificateImageRequest request);


        #endregion
        #endregion
        #region Cash Transaction Card
        /// <summary>
        /// The card report, its batch print and the mailing label batch share a region but not
        /// types. Each report operation has its own request and response.
        /// </summary>
        [OperationContract]
        CashTransactionCardReportResponse CashTransactionCardReport(CashTransactionCardReportRequest request);

        [OperationContract]
        BatchPrintCashTransactionCardReportResponse BatchPrintCashTransactionCardReport(BatchPrintCashTransactionCardReportRequest request);

        [OperationContract]
        BatchPrintMailingLabelsReportResponse BatchPrintMailingLabelsReport(BatchPrintMailingLabelsReportRequest request);
        #endregion
        #region CDRLCERT
        /// <summary>
        /// The region label never reaches clients; only the method name identifies this operation.
        /// </summary>
        [OperationContract]
        TexasDpsCertificateResponse TexasDpsCertificate(TexasDpsCertificateRequest request);
        #endregion
        #region CheckingAccount
        /// <summary>
        /// Checking account reads come in several forms: single, list, short list, by sequence,
        /// plural and by ids. There is also a save, and each has its own types.
        /// </summary>
        [OperationContract]
        GetCheckingAccountResponse GetCheckingAccount(GetCheckingAccountRequest request);

        [OperationContract]
        SaveCheckingAccountResponse SaveCheckingAccount(SaveCheckingAccountRequest request);

        [OperationContract]
        GetCheckingAccountListResponse GetCheckingAccountList(GetCheckingAccountListRequest request);

        [OperationContract]
        GetCheckingAccountShortListResponse GetCheckingAccountShortList(GetCheckingAccountShortListRequest request);

        [OperationContract]
        GetCheckingAccountBySequenceResponse GetCheckingAccountBySequence(GetCheckingAccountBySequenceRequest request);

        /// <summary>
        /// GetCheckingAccounts and GetCheckingAccountList are different operations despite their
        /// similar names, so callers must use the exact method name.
        /// </summary>
        [OperationContract]
        GetCheckingAccountsResponse GetCheckingAccounts(GetCheckingAccountsRequest request);

        /// <summary>
        /// DeleteYardOrphans sits in the checking account region, but its types are named only for
        /// yard orphans. The region means nothing on the wire.
        /// </summary>
        [OperationContract]
        DeleteYardOrphansResponse DeleteYardOrphans(DeleteYardOrphansRequest request);

        [OperationContract]
        GetCheckingAccountListByIdsResponse GetCheckingAccountListByIds(GetCheckingAccountListByIdsRequest request);

        /// <summary>
        /// The request and response types are written with their full namespace so they resolve to
        /// the LocalComputerSettings types, even if another imported namespace declares a type with
        /// the same name.
        /// </summary>
        [OperationContract]
        RequestAndResponse.LocalComputerSettings.GetLocalComputerSettingsCheckingAccountCollectionResponse GetLocalComputerSettingsCheckingAccountCollection(RequestAndResponse.LocalComputerSettings.GetLocalComputerSettingsCheckingAccountCollectionRequest request);

        #endregion
        #region Check
        /// <summary>
        /// The check operations update clearance and check numbers and read by clearance, by number
        /// or by check. The contract declares no order between the updates and the reads.
        /// </summary>
        [OperationContract]
        UpdateCheckClearanceResponse UpdateCheckClearance(UpdateCheckClearanceRequest request);

        [OperationContract]
        GetChecksByClearanceResponse GetChecksByClearance(GetChecksByClearanceRequest request);

        [OperationContract]
        GetTicketByCheckResponse GetTicketByCheck(GetTicketByCheckRequest request);

        [OperationContract]
        UpdateCheckNumberResponse UpdateCheckNumber(UpdateCheckNumberRequest request);

        [OperationContract]
        GetCheckNumbersResponse GetCheckNumbers(GetCheckNumbersRequest request);

        /// <summary>
        /// GetCheckNumber and GetCheckNumbers are separate operations, not overloads, so the
        /// singular and plural forms each keep their own types.
        /// </summary>
        [OperationContract]
        GetCheckNumberResponse GetCheckNumber(GetCheckNumberRequest request);

        /// <summary>
        /// Validation is an operation of its own, so validating a range and later updating numbers
        /// are two messages. Other callers can act between them, because the contract does not join
        /// the two into one step.
        /// </summary>
        [OperationContract] 
        ValidateCheckNumberRangeResponse ValidateCheckNumberRange(ValidateCheckNumberRangeRequest request);
        #endregion
        #region Commodity
        /// <summary>
        /// Every commodity operation in this region has its own request and response types, except
        /// the suggestion operation, which uses the shared request.
        /// </summary>
        [OperationContract]
        GetDoesCommodityExistResponse GetDoesCommodityExist(GetDoesCommodityExistRequest request);

        /// <summary>
        /// SearchCommodityList takes its own request type, separate from the shared suggestion
        /// request used by the next operation.
        /// </summary>
        [OperationContract]
        SearchCommodityListResponse SearchCommodityList(SearchCommodityListRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetCommodityAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        /// <summary>
        /// List, quick list, single, collection and by-ids reads of commodities are all separate
        /// operations. A client gets the shape it needs by calling the matching method.
        /// </summary>
        [OperationContract]
        GetCommodityListResponse GetCommodityList(GetCommodityListRequest request);

        [OperationContract]
        GetCommodityQuickListResponse GetCommodityQuickList(GetCommodityQuickListRequest request);

        [OperationContract]
        GetCommodityResponse GetCommodity(GetCommodityRequest request);

        [OperationContract]
        SaveCommodityResponse SaveCommodity(SaveCommodityRequest request);

        /// <summary>
        /// DeleteCommodity is independent of CanDeleteCommodity further down. The contract does not
        /// require the check to come first, and the two calls are separate messages.
        /// </summary>
        [OperationContract]
        DeleteCommodityResponse DeleteCommodity(DeleteCommodityRequest request);

        [OperationContract]
        GetCommodityUnitListResponse GetCommodityUnitList(GetCommodityUnitListRequest request);

        [OperationContract]
        GetCommodityComboListsResponse GetCommodityComboLists(GetCommodityComboListsRequest request);

        [OperationContract]
        SaveCommodityScalePriceResponse SaveCommodityScalePrice(SaveCommodityScalePriceRequest request);

        /// <summary>
        /// The request type is used under its current name, which differs in spelling from the
        /// operation. Clients built from the published metadata refer to that name, so it stays as
        /// it stands.
        /// </summary>
        [OperationContract]
        CanDeleteCommodityResponse CanDeleteCommodity(CanDeleteCommodityReqeust request);

        /// <summary>
        /// The method, request and response names agree letter for letter here, so the operation
        /// and both wrapper elements use CreateChildCommoiditiesFromParents as written.
        /// </summary>
        [OperationContract]
        CreateChildCommoiditiesFromParentsResponse CreateChildCommoiditiesFromParents(CreateChildCommoiditiesFromParentsRequest request);

        /// <summary>
        /// The request type name differs from the operation and response names. The operation is
        /// still found by its method name, RefreshCommodityList.
        /// </summary>
        [OperationContract]
        RefreshCommodityListResponse RefreshCommodityList(RefreshCommoidtyListRequest request);

        [OperationContract]
        SaveCommodityDisplayResponse SaveCommodityDisplay(SaveCommodityDisplayRequest request);

        [OperationContract]
        GetCommodityListFromInventoryResponse GetCommodityListFromInventory(GetCommodityListFromInventoryRequest request);

        /// <summary>
        /// GetFreightCommodityList and GetHasFreightCommodity at the end of the region are separate
        /// calls, each with its own response type.
        /// </summary>
        [OperationContract]
        GetFreightCommodityListResponse GetFreightCommodityList(GetFreightCommodityListRequest request);

        /// <summary>
        /// The method name adds "Import" to the request and response type names. The operation is
        /// addressed by the method name, so callers must use SaveCommodityListPricingImport.
        /// </summary>
        [OperationContract]
        SaveCommodityListPricingResponse SaveCommodityListPricingImport(SaveCommodityListPricingRequest request);

        /// <summary>
        /// Like the list pricing import, this operation is named with "Import" while its types are
        /// not. Callers address it by the method name.
        /// </summary>
        [OperationContract]
        SaveCommodityTierPricingResponse SaveCommodityTierPricingImport(SaveCommodityTierPricingRequest request);

        [OperationContract]
        GetCommodityListByIdsResponse GetCommodityListByIds(GetCommodityListByIdsRequest request);

        [OperationContract]
        GetCommodityYardResponse GetCommodityYard(GetCommodityYardRequest request);

        /// <summary>
        /// Its types are named for closed tickets by account type; the commodity region around it
        /// has no effect on the contract.
        /// </summary>
        [OperationContract]
        GetClosedTicketsByAccountTypeResponse GetClosedTicketsByAccountType(GetClosedTicketsByAccountTypeRequest request);

        [OperationContract]
        GetCommodityQuickInformationResponse GetCommodityQuickInformation(GetCommodityQuickInformationRequest request);

        [OperationContract]
        GetCommodityCollectionResponse GetCommodityCollection(GetCommodityCollectionRequest request);
        [OperationContract]
        GetHasFreightCommodityResponse GetHasFreightCommodity(GetHasFreightCommodityRequest request);
        #endregion

        #region Computer Profile, Scale Settings
        /// <summary>
        /// The operation names say ComputerProfile while the types say Settings. The wrapper
        /// elements follow the method names, for example GetComputerProfileItem and
        /// GetComputerProfileItemResponse, not GetSettingsItem.
        /// </summary>
        [OperationContract]
        GetSettingsItemResponse GetComputerProfileItem(GetSettingsItemRequest request);

        /// <summary>
        /// GetTicketViewFieldList sits among the profile operations but uses its own ticket view
        /// types.
        /// </summary>
        [OperationContract]
        GetTicketViewFieldListResponse GetTicketViewFieldList(GetTicketViewFieldListRequest request);

        /// <summary>
        /// GetSettingsListRequest is the request type here. The reply wrapper is still
        /// GetComputerProfileListResponse, because it follows the method name.
        /// </summary>
        [OperationContract]
        GetSettingsListResponse GetComputerProfileList(GetSettingsListRequest request);

        [OperationContract]
        DeleteSettingsItemResponse DeleteComputerProfileItem(DeleteSettingsItemRequest request);

        #endregion
        
        #region LocalComputerSettings
        /// <summary>
        /// Local computer settings are saved, read whole, read as an item or as a list, and deleted
        /// by separate operations. Nothing in the contract ties a read to an earlier save.
        /// </summary>
        [OperationContract]
        SaveLocalComputerSettingsResponse SaveLocalComputerSettings(SaveLocalComputerSettingsRequest request);

        [OperationContract]
        GetLocalComputerSettingsResponse GetLocalComputerSettings(GetLocalComputerSettingsRequest request);

        [OperationContract]
        GetLocalComputerSettingsItemResponse GetLocalComputerSettingsItem(GetLocalComputerSettingsItemRequest request);

        [OperationContract]
        GetLocalComputerSettingsListResponse GetLocalComputerSettingsList(GetLocalComputerSettingsListRequest request);

        [OperationContract]
        DeleteLocalComputerSettingsItemResponse DeleteLocalComputerSettingsItem(DeleteLocalComputerSettingsItemRequest request);

        /// <summary>
        /// The orphan deletes for scales and for ticket settings are separate operations with their
        /// own types, so clearing both takes two calls.
        /// </summary>
        [OperationContract]
        DeleteOrphanScaleResponse DeleteOrphanScale(DeleteOrphanScaleRequest request);

        [OperationContract]
        DeleteOrphanTicketSettingsResponse DeleteOrphanTicketSettings(DeleteOrphanTicketSettingsRequest request);

        [OperationContract]
        GetLocalComputerSettingsWithScaleDataResponse GetLocalComputerSettingsWithScaleData(GetLocalComputerSettingsWithScaleDataRequest request);
        
        /// <summary>
        /// The ticket view list read and save form a pair, each with separate types.
        /// </summary>
        [OperationContract]
        GetTicketViewListResponse GetTicketViewList(GetTicketViewListRequest request);

        [OperationContract]
        SaveTicketViewListResponse SaveTicketViewList(SaveTicketViewListRequest request);
        /// <summary>
        /// The method adds ByWorkstation to the SaveLocalComputerSettingAssignment type names, and
        /// the operation is called by its full method name.
        /// </summary>
        [OperationContract]
        SaveLocalComputerSettingAssignmentResponse SaveLocalComputerSettingAssignmentByWorkstation(SaveLocalComputerSettingAssignmentRequest request);

        /// <summary>
        /// DeleteScales is plural and separate from DeleteOrphanScale above; the two take different
        /// request types.
        /// </summary>
        [OperationContract]
        DeleteScalesResponse DeleteScales(DeleteScalesRequest request);

        [OperationContract]
        GetClientPrintersResponse GetClientPrinters(GetClientPrintersRequest request);

        /// <summary>
        /// This is qualified with the LocalComputerSettings namespace, like the checking account
        /// collection read in the CheckingAccount region, so the read and this update bind to the
        /// same namespace's types.
        /// </summary>
        [OperationContract]
        RequestAndResponse.LocalComputerSettings.UpdateSettingsCheckingAccountCollectionResponse UpdateSettingsCheckingAccountCollection(RequestAndResponse.LocalComputerSettings.UpdateSettingsCheckingAccountCollectionRequest request);

        /// <summary>
        /// Reset, set and set-version for the what's-new state are three operations. The contract
        /// allows them in any order, so a caller that depends on a sequence must keep it itself.
        /// </summary>
        [OperationContract]
        ResetLocalComputerSettingsShowWhatsNewResponse ResetLocalComputerSettingsShowWhatsNew(ResetLocalComputerSettingsShowWhatsNewRequest request);

        [OperationContract]
        SetLocalComputerSettingsShowWhatsNewResponse SetLocalComputerSettingsShowWhatsNew(SetLocalComputerSettingsShowWhatsNewRequest request);

        [OperationContract]
        SetLocalComputerSettingsWhatsNewVersionResponse SetLocalComputerSettingsWhatsNewVersion(SetLocalComputerSettingsWhatsNewVersionRequest request);
        #endregion

        #region Container (Enclosures, truck/tractor beds, rail cars etc..)
        /// <summary>
        /// Container operations follow the usual get, save, list, search and suggestion set; only
        /// the suggestion form uses the shared request.
        /// </summary>
        [OperationContract]
        GetContainerResponse GetContainer(GetContainerRequest request);

        [OperationContract]
        SaveContainerResponse SaveContainer(SaveContainerRequest request);

        [OperationContract]
        GetContainerListResponse GetContainerList(GetContainerListRequest request);

        [OperationContract]
        SearchContainerResponse SearchContainer(SearchContainerRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetContainerAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        /// <summary>
        /// UpdateContainerStatus is a separate write beside SaveContainer, with its own request
        /// type, so each write has its own message shape.
        /// </summary>
        [OperationContract]
        UpdateContainerStatusResponse UpdateContainerStatus(UpdateContainerStatusRequest request);
        #endregion
        #region ContractItem
        /// <summary>
        /// This is the only operation in its region. The other contract item reads, in the shipping
        /// regions, use different types.
        /// </summary>
        [OperationContract]
        GetContractItemCollectionResponse GetContractItemCollection(GetContractItemCollectionRequest request);

        #endregion
        #region Currency

        /// <summary>
        /// Currency offers list, single, save and delete, plus a yard currency read, a conversion
        /// log, conversions and a conversion factor read. Each has its own request and response.
        /// </summary>
        [OperationContract]
        GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request);

        [OperationContract]
        GetCurrencyResponse GetCurrency(GetCurrencyRequest request);

        [OperationContract]
        SaveCurrencyResponse SaveCurrency(SaveCurrencyRequest request);

        [OperationContract]
        DeleteCurrencyResponse DeleteCurrency(DeleteCurrencyRequest request);

        [OperationContract]
        GetYardCurrencyResponse GetYardCurrency(GetYardCurrencyRequest request);

        /// <summary>
        /// Adding a conversion log entry and reading the log back are two separate operations with
        /// their own types.
        /// </summary>
        [OperationContract]
        AddTicketHeadCurrencyConversionLogEntryResponse AddTicketHeadCurrencyConversionLogEntry(AddTicketHeadCurrencyConversionLogEntryRequest request);

        [OperationContract]
        GetTicketHeadCurrencyConversionLogResponse GetTicketHeadCurrencyConversionLog(GetTicketHeadCurrencyConversionLogRequest request);

        [OperationContract]
        GetCurrencyConversionsResponse GetCurrencyConversions(GetCurrencyConversionsRequest request);

        [OperationContract]
        GetCurrencyConversionFactorResponse GetCurrencyConversionFactor(GetCurrencyConversionFactorRequest request);

        #endregion

        #region Customer
        /// <summary>
        /// The customer region covers records, images, search, merge, duplicates, certificates,
        /// rewards, templates, addresses and many lookups. Each operation has its own types except
        /// the suggestion call.
        /// </summary>
        [OperationContract]
        GetCustomerFingerprintImageResponse GetCustomerFingerprintImage(GetCustomerFingerprintImageRequest request);

        /// <summary>
        /// Fingerprint image get and save are a pair with separate types. Whatever payload the save
        /// carries must fit within the binding's size quota.
        /// </summary>
        [OperationContract]
        SaveCustomerFingerprintImageResponse SaveCustomerFingerprintImage(SaveCustomerFingerprintImageRequest request);

        [OperationContract]
        SearchCustomersResponse SearchCustomers(SearchCustomersRequest request);

        /// <summary>
        /// SearchApiCustomers is distinct from SearchCustomers and has its own request and response
        /// types. The Api prefix is part of the operation name and must be used as written.
        /// </summary>
        [OperationContract]
        SearchApiCustomersResponse SearchApiCustomers(SearchApiCustomersRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetCustomerAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request);

        [OperationContract]
        GetCustomerUpdateListInformationResponse GetCustomerUpdateListInformation(GetCustomerUpdateListInformationRequest request);

        /// <summary>
        /// GetDefaultCustomer has its own request type, so it is a separate operation, not
        /// GetCustomer with a flag.
        /// </summary>
        [OperationContract]
        GetCustomerResponse GetCustomer(GetCustomerRequest request);

        [OperationContract]
        GetDefaultCustomerResponse GetDefaultCustomer(GetDefaultCustomerRequest request);

        [OperationContract]
        GetCustomerListWithImagesResponse GetCustomerListWithImages(GetCustomerListWithImagesRequest request);

        /// <summary>
        /// Combo lists come in a general form and a scanner form: two operations with different
        /// types.
        /// </summary>
        [OperationContract]
        GetCustomerComboListsResponse GetCustomerComboLists(GetCustomerComboListsRequest request);

        [OperationContract]
        GetCustomerComboListsForScannerResponse GetCustomerComboListsForScanner(GetCustomerComboListsForScannerRequest request);

        /// <summary>
        /// Reading merge information and performing the merge are separate calls. The data read
        /// here can change before MergeCustomer runs, since the contract holds no lock across the
        /// two.
        /// </summary>
        [OperationContract]
        GetCustomerMergeInformationResponse GetCustomerMergeInformation(GetCustomerMergeInformationRequest request);

        [OperationContract]
        GetCustomerDefaultPaymentResponse GetCustomerDefaultPayment(GetCustomerDefaultPaymentRequest request);

        [OperationContract]
        SaveCustomerResponse SaveCustomer(SaveCustomerRequest request);

        [OperationContract]
        SaveCustomerVehicleResponse SaveCustomerVehicle(SaveCustomerVehicleRequest request);

        [OperationContract]
        DeleteCustomerResponse DeleteCustomer(DeleteCustomerRequest request);

        [OperationContract]
        MergeCustomerResponse MergeCustomer(MergeCustomerRequest request);

        /// <summary>
        /// Checking for a duplicate and listing duplicates are separate operations. A duplicate
        /// report operation also appears in the dashboard region.
        /// </summary>
        [OperationContract]
        CheckForDuplicateCustomerResponse CheckForDuplicateCustomer(CheckForDuplicateCustomerRequest request);

        [OperationContract]
        GetDuplicateCustomerListResponse GetDuplicateCustomerList(GetDuplicateCustomerListRequest request);

        /// <summary>
        /// DeleteOrphanScanImage is separate from DeleteIdentificationImage in the dashboard
        /// region, and the two take different request types.
        /// </summary>
        [OperationContract]
        DeleteOrphanScanImageResponse DeleteOrphanScanImage(DeleteOrphanScanImageRequest request);

        /// <summary>
        /// Identification images are saved through this operation and read back as full or face
        /// images through two distinct operations.
        /// </summary>
        [OperationContract]
        SaveIdentificationImagesResponse SaveIdentificationImages(SaveIdentificationImagesRequest request);

        [OperationContract]
        GetIdentificationFullImageResponse GetIdentificationFullImage(GetIdentificationFullImageRequest request);

        [OperationContract]
        GetIdentificationFaceImageResponse GetIdentificationFaceImage(GetIdentificationFaceImageRequest request);

        /// <summary>
        /// Updating the customer id on an identification image is a write of its own, separate from
        /// SaveIdentificationImages.
        /// </summary>
        [OperationContract]
        UpdateIdentificationImageCustomerIdResponse UpdateIdentificationImageCustomerId(UpdateIdentificationImageCustomerIdRequest request);


        [OperationContract]
        VerifyIdentificationImageResponse VerifyIdentificationImage(VerifyIdentificationImageRequest request);

        [OperationContract]
        GetCustomerAgeResponse GetCustomerAge(GetCustomerAgeRequest request);

        /// <summary>
        /// CheckCustomerCertificates and CheckCustomerRequirements below are separate checks with
        /// separate types.
        /// </summary>
        [OperationContract]
        CheckCustomerCertificatesResponse CheckCustomerCertificates(CheckCustomerCertificatesRequest request);
        /// <summary>
        /// Overriding and resetting rewards are two distinct operations, and the contract does not
        /// require one before the other.
        /// </summary>
        [OperationContract]
        OverrideRewardsResponse OverrideRewards(OverrideRewardsRequest request);
        [OperationContract]
        ResetRewardsResponse ResetRewards(ResetRewardsRequest request);
        [OperationContract]
        GetCustomerTemplatesResponse GetCustomerTemplates(GetCustomerTemplatesRequest request);
        [OperationContract]
        SaveCustomerTemplatesResponse SaveCustomerTemplates(SaveCustomerTemplatesRequest request);
        [OperationContract]
        CheckCustomerRequirementsResponse CheckCustomerRequirements(CheckCustomerRequirementsRequest request);
        [OperationContract]
        GetTypeCustomerResponse GetTypeCustomer(GetTypeCustomerRequest request);

        /// <summary>
        /// Addresses are read for one customer, for all customers, or as a single address, each
        /// through its own operation.
        /// </summary>
        [OperationContract]
        GetCustomerAddressesResponse GetCustomerAddresses(GetCustomerAddressesRequest request);

        [OperationContract]
        GetAllCustomerAddressesResponse GetAllCustomerAddresses(GetAllCustomerAddressesRequest request);

        [OperationContract]
        GetCustomerAddressResponse GetCustomerAddress(GetCustomerAddressRequest request);

        [OperationContract]
        GetCustomerListByIdsResponse GetCustomerListByIds(GetCustomerListByIdsRequest request);

        [OperationContract]
        GetReceiptReportWithCustomerDetailsResponse GetReceiptReportWithCustomerDetails(GetReceiptReportWithCustomerDetailsRequest request);

        [OperationContract]
        GetCustomerTaxesResponse GetCustomerTaxes(GetCustomerTaxesRequest request);

        /// <summary>
        /// The method is GetCustomerShortList while its types carry Report in their names; the
        /// wrapper elements follow the method name.
        /// </summary>
        [OperationContract]
        GetCustomerShortListReportResponse GetCustomerShortList(GetCustomerShortListReportRequest request);

        [OperationContract]
        GetCustomerCheckInformationResponse GetCustomerCheckInformation(GetCustomerCheckInformationRequest request);

        [OperationContract]
        GetCustomerByGroupResponse GetCustomerByGroup(GetCustomerByGroupRequest request);

        [OperationContract]
        GetCustomerForTicketItemResponse GetCustomerForTicketItem(GetCustomerForTicketItemRequest request);

        [OperationContract]
        GetBasicCustomerInformationResponse GetBasicCustomerInformation(GetBasicCustomerInformationRequest request);

        [OperationContract]
        UpdateCustomerListInformationResponse UpdateCustomerListInformation(UpdateCustomerListInformationRequest request);

        /// <summary>
        /// This is fully qualified with the Customer namespace, as the dashboard region also does
        /// for UpdateCustomerIsDispatch.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Customer.GetCustomerScaleTicketPrintCopiesResponse GetCustomerScaleTicketPrintCopies(RequestAndResponse.Customer.GetCustomerScaleTicketPrintCopiesRequest request);

        /// <summary>
        /// GetApiCustomer is distinct from GetCustomer, and the Api prefix is part of its wire
        /// name.
        /// </summary>
        [OperationContract]
        GetApiCustomerResponse GetApiCustomer(GetApiCustomerRequest request);

        [OperationContract]
        GetCustomerPriceListsResponse GetCustomerPriceLists(GetCustomerPriceListsRequest request);
        #endregion

        #region Customer Rewards
        /// <summary>
        /// The reward tier update and the points balance read are independent calls with their own
        /// types.
        /// </summary>
        [OperationContract]
        UpdateCustomerRewardTierResponse UpdateCustomerRewardTier(UpdateCustomerRewardTierRequest request);

        [OperationContract]
        GetCustomerRewardPointsBalanceResponse GetCustomerRewardPointsBalance(GetCustomerRewardPointsBalanceRequest request);
        #endregion

        #region DashBoard

        /// <summary>
        /// Most operations in this region carry customer or identification names; only the last two
        /// are named for the dashboard. The region has no bearing on the contract.
        /// </summary>
        [OperationContract]
        DeleteIdentificationImageResponse DeleteIdentificationImage(DeleteIdentificationImageRequest request);
        [OperationContract]
        UpdateCustomerVehicleFromBuyResponse UpdateCustomerVehicleFromBuy(UpdateCustomerVehicleFromBuyRequest request);


        [OperationContract]
        RequestAndResponse.Customer.UpdateCustomerIsDispatchResponse UpdateCustomerIsDispatch(RequestAndResponse.Customer.UpdateCustomerIsDispatchRequest request);
        
        [OperationContract]
        DuplicateCustomerReportResponse DuplicateCustomerReport(DuplicateCustomerReportRequest request);
        
        /// <summary>
        /// The two dashboard reads are separate operations, so a caller that wants both statuses
        /// makes two calls.
        /// </summary>
        [OperationContract]
        GetDashboardBuyStatusResponse GetDashboardBuyStatus(GetDashboardBuyStatusRequest request);

        [OperationContract]
        GetDashboardCashDrawerStatusResponse GetDashboardCashDrawerStatus(GetDashboardCashDrawerStatusRequest request);
        #endregion

        #region DispatchLocation

        /// <summary>
        /// Only GetDispatchLocation, UpdateDispatchLocation and UpdateDispatchLocationId here are
        /// named for dispatch locations; the rest are named for yard locations. Method and type
        /// names agree operation by operation.
        /// </summary>
        [OperationContract]
        GetDispatchLocationResponse GetDispatchLocation(GetDispatchLocationRequest request);

        [OperationContract]
        SaveYardLocationResponse SaveYardLocation(SaveYardLocationRequest request);

        [OperationContract]
        GetYardLocationResponse GetYardLocation(GetYardLocationRequest request);

        [OperationContract]
        GetYardLocationListResponse GetYardLocationList(GetYardLocationListRequest request);

        [OperationContract]
        SearchYardLocationResponse SearchYardLocation(SearchYardLocationRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetYardLocationAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        UpdateDispatchLocationResponse UpdateDispatchLocation(UpdateDispatchLocationRequest request);

        [OperationContract]
        GetYardLocationByIdsResponse GetYardLocationByIds(GetYardLocationByIdsRequest request);

        [OperationContract]
        GetDefaultYardLocationForYardResponse GetDefaultYardLocationForYard(GetDefaultYardLocationForYardRequest request);
        /// <summary>
        /// UpdateDispatchLocationId is separate from UpdateDispatchLocation and has its own types.
        /// </summary>
        [OperationContract]
        UpdateDispatchLocationIdResponse UpdateDispatchLocationId(UpdateDispatchLocationIdRequest request);
        #endregion

        #region Dispatch Truck
        /// <summary>
        /// Trucks and truck types each get save, get, list, search, suggestion and by-ids
        /// operations, and truck statuses get by-ids and list reads. Both suggestion calls use the
        /// shared suggestion request.
        /// </summary>
        [OperationContract]
        SaveTruckResponse SaveTruck(SaveTruckRequest request);

        [OperationContract]
        GetTruckResponse GetTruck(GetTruckRequest request);

        [OperationContract]
        GetTruckListResponse GetTruckList(GetTruckListRequest request);

        [OperationContract]
        SearchTruckResponse SearchTruck(SearchTruckRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetTruckAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        SaveTruckTypeResponse SaveTruckType(SaveTruckTypeRequest request);

        [OperationContract]
        GetTruckTypeResponse GetTruckType(GetTruckTypeRequest request);


        [OperationContract]
        GetTruckTypeListResponse GetTruckTypeList(GetTruckTypeListRequest request);

        [OperationContract]
        SearchTruckTypeResponse SearchTruckType(SearchTruckTypeRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetTruckTypeAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        GetTruckByIdsResponse GetTruckByIds(GetTruckByIdsRequest request);

        [OperationContract]
        GetTruckTypeByIdsResponse GetTruckTypeByIds(GetTruckTypeByIdsRequest request);

        /// <summary>
        /// Truck statuses are read by ids or as a whole list, and both operations have their own
        /// types.
        /// </summary>
        [OperationContract]
        GetTruckStatusByIdsResponse GetTruckStatusByIds(GetTruckStatusByIdsRequest request);

        [OperationContract]
        GetTruckStatusListResponse GetTruckStatusList(GetTruckStatusListRequest request);
        #endregion

        #region Drivers
        /// <summary>
        /// Drivers follow the save, get, list, search, suggestions and by-ids pattern, plus a
        /// trips-by-date read.
        /// </summary>
        [OperationContract]
        SaveDriverResponse SaveDriver(SaveDriverRequest request);

        [OperationContract]
        GetDriverResponse GetDriver(GetDriverRequest request);

        [OperationContract]
        GetDriverListResponse GetDriverList(GetDriverListRequest request);

        [OperationContract]
        SearchDriverResponse SearchDriver(SearchDriverRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetDriverAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        GetDriverByIdsResponse GetDriverByIds(GetDriverByIdsRequest request);

        /// <summary>
        /// DriverTripsReport in the dispatch reports region is a separate operation from this one,
        /// with different types.
        /// </summary>
        [OperationContract]
        GetDriverTripsByDateResponse GetDriverTripsByDate(GetDriverTripsByDateRequest request);
        #endregion

        #region Dispatch Container (Collection of similar containers, like dumpster or any other reuasble assets)
        /// <summary>
        /// Dispatch containers can be added through the Api-prefixed operation or saved through
        /// SaveDispatchContainer, and the two take different request types.
        /// </summary>
        [OperationContract]
        UpdateDispatchContainerLocationResponse UpdateDispatchContainerLocation(UpdateDispatchContainerLocationRequest request);

        [OperationContract]
        ApiAddDispatchContainerResponse ApiAddDispatchContainer(ApiAddDispatchContainerRequest request);

        [OperationContract]
        SaveDispatchContainerResponse SaveDispatchContainer(SaveDispatchContainerRequest request);

        [OperationContract]
        GetDispatchContainerResponse GetDispatchContainer(GetDispatchContainerRequest request);

        [OperationContract]
        GetDispatchContainerListResponse GetDispatchContainerList(GetDispatchContainerListRequest request);

        /// <summary>
        /// The for-customer list is an operation of its own, not a filter flag on the general list.
        /// </summary>
        [OperationContract]
        GetDispatchContainerListForCustomerResponse GetDispatchContainerListForCustomer(GetDispatchContainerListForCustomerRequest request);

        [OperationContract]
        SearchDispatchContainerResponse SearchDispatchContainer(SearchDispatchContainerRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetDispatchContainerAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        #endregion

        #region Dispatch Container Type (Like dumpster)

        /// <summary>
        /// Container types offer save, get, list, an Api-prefixed list, by-ids, search and
        /// suggestions.
        /// </summary>
        [OperationContract]
        SaveDispatchContainerTypeResponse SaveDispatchContainerType(SaveDispatchContainerTypeRequest request);

        [OperationContract]
        GetDispatchContainerTypeResponse GetDispatchContainerType(GetDispatchContainerTypeRequest request);

        [OperationContract]
        GetDispatchContainerTypeListResponse GetDispatchContainerTypeList(GetDispatchContainerTypeListRequest request);

        /// <summary>
        /// ApiGetDispatchContainerTypeList and GetDispatchContainerTypeList are separate operations
        /// with separate types, so a client must call the one whose response it expects.
        /// </summary>
        [OperationContract]
        ApiGetDispatchContainerTypeListResponse ApiGetDispatchContainerTypeList(ApiGetDispatchContainerTypeListRequest request);
        
        [OperationContract]
        GetDispatchContainerTypeByIdsResponse GetDispatchContainerTypeByIds(GetDispatchContainerTypeByIdsRequest request);

        [OperationContract]
        SearchDispatchContainerTypeResponse SearchDispatchContainerType(SearchDispatchContainerTypeRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetDispatchContainerTypeAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);
        #endregion

        #region DispatchContainerLocation

        /// <summary>
        /// UpdateContainerLocation differs from UpdateDispatchContainerLocation at the start of the
        /// dispatch container region in both method name and request type.
        /// </summary>
        [OperationContract]
        UpdateContainerLocationResponse UpdateContainerLocation(UpdateContainerLocationRequest request);

        /// <summary>
        /// GetContainerByIds uses Container types, matching the Container region rather than
        /// dispatch containers.
        /// </summary>
        [OperationContract]
        GetContainerByIdsResponse GetContainerByIds(GetContainerByIdsRequest request);
        #endregion

        #region CustomerLocation

        /// <summary>
        /// Map directions and hours for customer addresses each have save and get operations. Hours
        /// also have a list read, and UpdateCustomerLocation stands beside them.
        /// </summary>
        [OperationContract]
        SaveCustomerAddressMapDirectionResponse SaveCustomerAddressMapDirection(SaveCustomerAddressMapDirectionRequest request);

        [OperationContract]
        GetCustomerAddressMapDirectionResponse GetCustomerAddressMapDirection(GetCustomerAddressMapDirectionRequest request);

        [OperationContract]
        SaveCustomerAddressHoursResponse SaveCustomerAddressHours(SaveCustomerAddressHoursRequest request);

        [OperationContract]
        GetCustomerAddressHoursResponse GetCustomerAddressHours(GetCustomerAddressHoursRequest request);

        [OperationContract]
        UpdateCustomerLocationResponse UpdateCustomerLocation(UpdateCustomerLocationRequest request);

        [OperationContract]
        GetCustomerAddressHoursListResponse GetCustomerAddressHoursList(GetCustomerAddressHoursListRequest request);
        #endregion

        #region DispatchTask (Task on a container - like drop 3 dumpsters on a job site)
        /// <summary>
        /// Task functions and tasks are separate families. Functions have save, get, list and
        /// search; tasks have a single save, a plural save and a get; and an Api-prefixed detail
        /// update follows.
        /// </summary>
        [OperationContract]
        SaveTaskFunctionResponse SaveTaskFunction(SaveTaskFunctionRequest request);

        [OperationContract]
        GetTaskFunctionResponse GetTaskFunction(GetTaskFunctionRequest request);

        [OperationContract]
        GetTaskFunctionListResponse GetTaskFunctionList(GetTaskFunctionListRequest request);

        [OperationContract]
        SearchTaskFunctionResponse SearchTaskFunction(SearchTaskFunctionRequest request);

        [OperationContract]
        SaveTaskResponse SaveTask(SaveTaskRequest request);

        /// <summary>
        /// SaveTasks is a separate operation from SaveTask, with its own request and response, not
        /// an overload.
        /// </summary>
        [OperationContract]
        SaveTasksResponse SaveTasks(SaveTasksRequest request);

        [OperationContract]
        GetTaskResponse GetTask(GetTaskRequest request);

        [OperationContract]
        ApiUpdateDispatchTaskDetailsResponse ApiUpdateDispatchTaskDetails(ApiUpdateDispatchTaskDetailsRequest request);
        #endregion

        #region WorkOrder
        /// <summary>
        /// Work orders have several read shapes: plain, for edit, list, list information, quick for
        /// trip, for trip planning and for buy. Each is its own operation.
        /// </summary>
        [OperationContract]
        SaveWorkOrderResponse SaveWorkOrder(SaveWorkOrderRequest request);
        [OperationContract]
        GetWorkOrderResponse GetWorkOrder(GetWorkOrderRequest request);
        [OperationContract]
        GetWorkOrderForEditResponse GetWorkOrderForEdit(GetWorkOrderForEditRequest request);
        [OperationContract]
        GetWorkOrderListResponse GetWorkOrderList(GetWorkOrderListRequest request);
        [OperationContract]
        GetWorkOrderListInformationResponse GetWorkOrderListInformation(GetWorkOrderListInformationRequest request);
        /// <summary>
        /// There are three search operations for work orders (general, for trip and for buy), each
        /// with its own request type.
        /// </summary>
        [OperationContract]
        SearchWorkOrderResponse SearchWorkOrder(SearchWorkOrderRequest request);

        [OperationContract]
        SearchWorkOrderForTripResponse SearchWorkOrderForTrip(SearchWorkOrderForTripRequest request);

        [OperationContract]
        SearchWorkOrdersForBuyResponse SearchWorkOrdersForBuy(SearchWorkOrdersForBuyRequest request);
        [OperationContract]
        AutoCompleteSuggestionsResponse GetWorkOrderAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        GetWorkOrdersForTripPlanningResponse GetWorkOrdersForTripPlanning(GetWorkOrdersForTripPlanningRequest request);
        /// <summary>
        /// The trip info, status, agreement and task-by-trip updates are four separate writes. Each
        /// carries only its own request and runs as an independent call.
        /// </summary>
        [OperationContract]
        UpdateWorkOrderTripInfoResponse UpdateWorkOrderTripInfo(UpdateWorkOrderTripInfoRequest request);
        [OperationContract]
        UpdateWorkOrderStatusResponse UpdateWorkOrderStatus(UpdateWorkOrderStatusRequest request);
        /// <summary>
        /// GetWorkOrdersForBuy and SearchWorkOrdersForBuy are different operations with different
        /// request types.
        /// </summary>
        [OperationContract]
        GetWorkOrdersForBuyResponse GetWorkOrdersForBuy(GetWorkOrdersForBuyRequest request);

        [OperationContract]
        GetWorkOrderQuickForTripResponse GetWorkOrderQuickForTrip(GetWorkOrderQuickForTripRequest request);

        /// <summary>
        /// Images are listed by work order id here and by trip id in the trip region; deleting one
        /// image is a separate call.
        /// </summary>
        [OperationContract]
        GetWorkOrderImagesByWorkOrderIdResponse GetWorkOrderImagesByWorkOrderId(GetWorkOrderImagesByWorkOrderIdRequest request);

        [OperationContract]
        DeleteWorkOrderImageResponse DeleteWorkOrderImage(DeleteWorkOrderImageRequest request);

        [OperationContract]
        UpdateWorkOrderAgreementResponse UpdateWorkOrderAgreement(UpdateWorkOrderAgreementRequest request);

        [OperationContract]
        UpdateWorkOrderTaskByTripResponse UpdateWorkOrderTaskByTrip(UpdateWorkOrderTaskByTripRequest request);
        #endregion

        #region DispatchAgreement

        /// <summary>
        /// Dispatch agreements offer save, get, list and search, with no suggestion operation.
        /// </summary>
        [OperationContract]
        SaveDispatchAgreementResponse SaveDispatchAgreement(SaveDispatchAgreementRequest request);

        [OperationContract]
        GetDispatchAgreementResponse GetDispatchAgreement(GetDispatchAgreementRequest request);

        [OperationContract]
        GetDispatchAgreementListResponse GetDispatchAgreementList(GetDispatchAgreementListRequest request);

        [OperationContract]
        SearchDispatchAgreementResponse SearchDispatchAgreement(SearchDispatchAgreementRequest request);
        #endregion

        #region DispatchRoute

        /// <summary>
        /// Routes add a route location read and a map icon brush read to the usual save, get, list,
        /// search and suggestion set.
        /// </summary>
        [OperationContract]
        SaveRouteResponse SaveRoute(SaveRouteRequest request);

        [OperationContract]
        GetRouteResponse GetRoute(GetRouteRequest request);

        [OperationContract]
        GetRouteListResponse GetRouteList(GetRouteListRequest request);

        [OperationContract]
        SearchRouteResponse SearchRoute(SearchRouteRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetRouteAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        GetRouteLocationResponse GetRouteLocation(GetRouteLocationRequest request);

        [OperationContract]
        GetMapIconBrushResponse GetMapIconBrush(GetMapIconBrushRequest request);
        #endregion

        #region Dispatch Trip / Route
        /// <summary>
        /// Trips are saved singly or in batches, updated quickly and read in several forms.
        /// SaveTrips is an operation of its own, not an overload of SaveTrip.
        /// </summary>
        [OperationContract]
        SaveTripResponse SaveTrip(SaveTripRequest request);

        [OperationContract]
        SaveTripsResponse SaveTrips(SaveTripsRequest request);

        [OperationContract]
        UpdateTripQuickResponse UpdateTripQuick(UpdateTripQuickRequest request);

        [OperationContract]
        GetTripResponse GetTrip(GetTripRequest request);

        [OperationContract]
        GetTripForEditResponse GetTripForEdit(GetTripForEditRequest request);
        /// <summary>
        /// GetTripsById has a plural name and its own GetTripsById types, separate from GetTrip.
        /// </summary>
        [OperationContract]
        GetTripsByIdResponse GetTripsById(GetTripsByIdRequest request);

        [OperationContract]
        GetTripListResponse GetTripList(GetTripListRequest request);

        [OperationContract]
        SearchTripResponse SearchTrip(SearchTripRequest request);

        /// <summary>
        /// The container check and the truck-and-driver check are separate calls from ScheduleTrip.
        /// A check's result can change before the trip is scheduled, because the contract does not
        /// join them.
        /// </summary>
        [OperationContract]
        CheckContainersForTripResponse CheckContainersForTrip(CheckContainersForTripRequest request);

        [OperationContract]
        CheckTruckAndDriverAvailableResponse CheckTruckAndDriverAvailable(CheckTruckAndDriverAvailableRequest request);

        [OperationContract]
        GetTripQuickListResponse GetTripQuickList(GetTripQuickListRequest request);

        [OperationContract]
        ScheduleTripResponse ScheduleTrip(ScheduleTripRequest request);

        [OperationContract]
        GetWorkOrderImagesByTripIdResponse GetWorkOrderImagesByTripId(GetWorkOrderImagesByTripIdRequest request);

        /// <summary>
        /// Like every operation here, this returns a response object, not a bare number.
        /// </summary>
        [OperationContract]
        GetTripsInProcessCountResponse GetTripsInProcessCount(GetTripsInProcessCountRequest request);

        /// <summary>
        /// The driver and the truck on a trip are changed by two separate operations.
        /// </summary>
        [OperationContract]
        UpdateTripDriverResponse UpdateTripDriver(UpdateTripDriverRequest request);

        [OperationContract]
        UpdateTripTruckResponse UpdateTripTruck(UpdateTripTruckRequest request);

        [OperationContract]
        GetWorkOrdersByTripIdResponse GetWorkOrdersByTripId(GetWorkOrdersByTripIdRequest request);

        /// <summary>
        /// MergeTrip is a single request-reply call. The contract does not make it depend on
        /// LockTrip, so any locking before a merge is up to the caller.
        /// </summary>
        [OperationContract]
        MergeTripResponse MergeTrip(MergeTripRequest request);

        #endregion

        #region Dispatch Mobility Methods

        /// <summary>
        /// The mobile reads each return their own response type, separate from the operations with
        /// similar names outside this region, so the two message shapes can differ.
        /// </summary>
        [OperationContract]
        GetMobileDispatchInformationResponse GetMobileDispatchInformation(GetMobileDispatchInformationRequest request);

        [OperationContract]
        GetMobileTripResponse GetMobileTrip(GetMobileTripRequest request);

        [OperationContract]
        GetMobileTaskResponse GetMobileTask(GetMobileTaskRequest request);

        [OperationContract]
        GetMobileWorkOrderResponse GetMobileWorkOrder(GetMobileWorkOrderRequest request);

        [OperationContract]
        GetMobileContainersResponse GetMobileContainers(GetMobileContainersRequest request);

        [OperationContract]
        GetMobileCustomerAddressesResponse GetMobileCustomerAddresses(GetMobileCustomerAddressesRequest request);

        [OperationContract]
        GetMobileYardLocationsResponse GetMobileYardLocations(GetMobileYardLocationsRequest request);

        [OperationContract]
        GetMobileCustomerPhysicalAddressResponse GetMobileCustomerPhysicalAddress(GetMobileCustomerPhysicalAddressRequest request);

        /// <summary>
        /// The two mobile updates write a task and a container link; each is a separate
        /// request-reply call.
        /// </summary>
        [OperationContract]
        UpdateMobileDispatchTaskResponse UpdateMobileDispatchTask(UpdateMobileDispatchTaskRequest request);

        [OperationContract]
        UpdateMobileDispatchContainerXLinkResponse UpdateMobileDispatchContainerXLink(UpdateMobileDispatchContainerXLinkRequest request);

        /// <summary>
        /// The Api-prefixed reads that close the region take their own request types, distinct from
        /// the GetMobile reads above.
        /// </summary>
        [OperationContract]
        ApiGetDispatchTaskContainersResponse ApiGetDispatchTaskContainers(ApiGetDispatchTaskContainersRequest request);

        [OperationContract]
        ApiGetDispatchContainerResponse ApiGetDispatchContainer(ApiGetDispatchContainerRequest request);

        [OperationContract]
        ApiGetDispatchContainersByLocationIdResponse ApiGetDispatchContainersByLocationId(ApiGetDispatchContainersByLocationIdRequest request);

        [OperationContract]
        ApiGetDispatchWorkOrderResponse ApiGetDispatchWorkOrder(ApiGetDispatchWorkOrderRequest request);
        
        #endregion

        #region Dispatch Record Lock Methods

        /// <summary>
        /// LockTrip, CheckTripLock, UnlockTrip and UnlockAllTrips are independent operations. None
        /// is marked IsInitiating or IsTerminating and nothing binds them to a session, so WCF
        /// accepts them in any order; keeping lock before unlock is left to callers.
        /// </summary>
        [OperationContract]
        LockTripResponse LockTrip(LockTripRequest request);

        /// <summary>
        /// CheckTripLock is a call of its own. A lock can change between this check and a later
        /// LockTrip, because the contract offers no combined check-and-lock.
        /// </summary>
        [OperationContract]
        CheckTripLockResponse CheckTripLock(CheckTripLockRequest request);

        [OperationContract]
        UnlockTripResponse UnlockTrip(UnlockTripRequest request);

        /// <summary>
        /// UnlockAllTrips has its own request type, separate from UnlockTrip.
        /// </summary>
        [OperationContract]
        UnlockAllTripsResponse UnlockAllTrips(UnlockAllTripsRequest request);

        #region Work Order Lock Methods
        
        /// <summary>
        /// Work order locks mirror the trip locks: lock, check, unlock and unlock all, with a
        /// get-all read just after the nested region.
        /// </summary>
        [OperationContract]
        LockWorkOrderResponse LockWorkOrder(LockWorkOrderRequest request);

        [OperationContract]
        CheckWorkOrderLockResponse CheckWorkOrderLock(CheckWorkOrderLockRequest request);

        [OperationContract]
        UnlockWorkOrderResponse UnlockWorkOrder(UnlockWorkOrderRequest request);

        [OperationContract]
        UnlockAllWorkOrdersResponse UnlockAllWorkOrders(UnlockAllWorkOrdersRequest request);

        #endregion

        /// <summary>
        /// The two get-all reads sit outside the nested region; region nesting has no effect on the
        /// contract.
        /// </summary>
        [OperationContract]
        GetAllLockedTripsResponse GetAllLockedTrips(GetAllLockedTripsRequest request);

        [OperationContract]
        GetAllLockedWorkOrdersResponse GetAllLockedWorkOrders(GetAllLockedWorkOrdersRequest request);
        #endregion
        #region Dispatch Reports

        /// <summary>
        /// Each dispatch report is an operation of its own with its own request and response. The
        /// print operations further down are separate from the reports they resemble.
        /// </summary>
        [OperationContract]
        ContainerListReportResponse ContainerListReport(ContainerListReportRequest request);

        [OperationContract]
        ServiceAgreementReportResponse ServiceAgreementReport(ServiceAgreementReportRequest request);

        [OperationContract]
        TruckListReportResponse TruckListReport(TruckListReportRequest request);

        [OperationContract]
        WorkOrderReportResponse WorkOrderReport(WorkOrderReportRequest request);

        [OperationContract]
        ContainerMovementHistoryReportResponse ContainerMovementHistoryReport(ContainerMovementHistoryReportRequest request);

        [OperationContract]
        ContainerStatusReportResponse ContainerStatusReport(ContainerStatusReportRequest request);

        [OperationContract]
        DriverComplianceReportResponse DriverComplianceReport(DriverComplianceReportRequest request);

        [OperationContract]
        PrintWorkOrderResponse PrintWorkOrder(PrintWorkOrderRequest request);

        [OperationContract]
        PrintTripTicketResponse PrintTripTicket(PrintTripTicketRequest request);

        [OperationContract]
        PrintServiceAgreementResponse PrintServiceAgreement(PrintServiceAgreementRequest request);

        [OperationContract]
        PrintDispatchContainerResponse PrintDispatchContainer(PrintDispatchContainerRequest request);

        /// <summary>
        /// The method is StateByCountyOrZipReport but the types are named
        /// StateByCountyOrZipExtended; the wrapper elements follow the method name.
        /// </summary>
        [OperationContract]
        StateByCountyOrZipExtendedResponse StateByCountyOrZipReport(StateByCountyOrZipExtendedRequest request);

        [OperationContract]
        TruckMileageReportResponse TruckMileageReport(TruckMileageReportRequest request);

        /// <summary>
        /// DriverTripsReport is separate from GetDriverTripsByDate in the drivers region, and the
        /// two take different request types.
        /// </summary>
        [OperationContract]
        DriverTripsReportResponse DriverTripsReport(DriverTripsReportRequest request);
        #endregion

        #region Dispatch View Controller
        /// <summary>
        /// This is the only operation in its region and has its own types.
        /// </summary>
        [OperationContract]
        GetCustomerDispatchMenuInfoResponse GetCustomerDispatchMenuInfo(GetCustomerDispatchMenuInfoRequest request);
        #endregion
        #region Drawer

        /// <summary>
        /// Drawer operations include search, suggestions, list, combo lists, a single read, a
        /// close-out read and the close-out itself, denominations, save, delete, change, adding and
        /// removing cash, and balance reads.
        /// </summary>
        [OperationContract]
        SearchDrawerListResponse SearchDrawerList(SearchDrawerListRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetDrawerAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        GetDrawerListResponse GetDrawerList(GetDrawerListRequest request);

        [OperationContract]
        GetDrawerComboListsResponse GetDrawerComboLists(GetDrawerComboListsRequest request);

        [OperationContract]
        GetDrawerResponse GetDrawer(GetDrawerRequest request);

        /// <summary>
        /// Reading close-out data and closing out are two messages, so the data read here can
        /// change before CloseOutDrawer runs.
        /// </summary>
        [OperationContract]
        GetCloseOutDrawerResponse GetCloseOutDrawer(GetCloseOutDrawerRequest request);

        [OperationContract]
        CloseOutDrawerResponse CloseOutDrawer(CloseOutDrawerRequest request);

        [OperationContract]
        GetDenominationsResponse GetDenominations(GetDenominationsRequest request);

        [OperationContract]
        SaveDrawerResponse SaveDrawer(SaveDrawerRequest request);

        [OperationContract]
        DeleteDrawerResponse DeleteDrawer(DeleteDrawerRequest request);

        [OperationContract]
        ChangeDrawerResponse ChangeDrawer(ChangeDrawerRequest request);

        /// <summary>
        /// Saving an add or remove of cash and reading those transactions take three separate
        /// operations: save, list and single transaction.
        /// </summary>
        [OperationContract]
        SaveAddRemoveCashResponse SaveAddRemoveCash(SaveAddRemoveCashRequest request);

        [OperationContract]
        GetAddRemoveCashListResponse GetAddRemoveCashList(GetAddRemoveCashListRequest request);

        [OperationContract]
        GetAddRemoveCashTransactionResponse GetAddRemoveCashTransaction(GetAddRemoveCashTransactionRequest request);

        [OperationContract]
        GetDrawersByYardResponse GetDrawersByYard(GetDrawersByYardRequest request);

        [OperationContract]
        GetCashDrawerByDrawerResponse GetCashDrawerByDrawer(GetCashDrawerByDrawerRequest request);

        [OperationContract]
        GetDenominationCountResponse GetDenominationCount(GetDenominationCountRequest request);

        [OperationContract]
        CheckCashDrawerStatusResponse CheckCashDrawerStatus(CheckCashDrawerStatusRequest request);

        [OperationContract]
        GetDrawerListByIdsResponse GetDrawerListByIds(GetDrawerListByIdsRequest request);

        /// <summary>
        /// This is qualified with the Drawer namespace so that the currency-valid types resolve
        /// there.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Drawer.GetIsDrawerCurrencyValidResponse GetIsDrawerCurrencyValid(RequestAndResponse.Drawer.GetIsDrawerCurrencyValidRequest request);

        [OperationContract]
        GetCashDrawerBalanceResponse GetCashDrawerBalance(GetCashDrawerBalanceRequest request);

        #endregion

        #region Email
        /// <summary>
        /// The first Email region covers stored email information: get by id, list, add, update and
        /// delete, each with its own types.
        /// </summary>
        [OperationContract]
        GetEmailInformationByIdResponse GetEmailInformationById(GetEmailInformationByIdRequest request);

        [OperationContract]
        GetEmailInformationListResponse GetEmailInformationList(GetEmailInformationListRequest request);

        [OperationContract]
        AddEmailInformationResponse AddEmailInformation(AddEmailInformationRequest request);

        [OperationContract]
        UpdateEmailInformationResponse UpdateEmailInformation(UpdateEmailInformationRequest request);

        [OperationContract]
        DeleteEmailInformationResponse DeleteEmailInformation(DeleteEmailInformationRequest request);
        #endregion

        #region EmailList

        /// <summary>
        /// Email lists follow the same add, update, delete and read pattern, plus cross links
        /// between email lists.
        /// </summary>
        [OperationContract]
        GetEmailListInformationListResponse GetEmailListInformationList(GetEmailListInformationListRequest request);

        [OperationContract]
        GetEmailListInformationResponse GetEmailListInformation(GetEmailListInformationRequest request);

        [OperationContract]
        GetEmailListInformationListByIdsResponse GetEmailListInformationListByIds(GetEmailListInformationListByIdsRequest request);

        [OperationContract]
        UpdateEmailListInformationResponse UpdateEmailListInformation(UpdateEmailListInformationRequest request);

        [OperationContract]
        AddEmailListInformationResponse AddEmailListInformation(AddEmailListInformationRequest request);

        [OperationContract]
        DeleteEmailListInformationResponse DeleteEmailListInformation(DeleteEmailListInformationRequest request);

        [OperationContract]
        AddEmailListsXLinkResponse AddEmailListsXLink(AddEmailListsXLinkRequest request);

        [OperationContract]
        GetEmailListsXLinkResponse GetEmailListsXLink(GetEmailListsXLinkRequest request);
        #endregion

        #region EmailReports
        /// <summary>
        /// Report-to-entity cross links are added and read by two operations with their own types.
        /// </summary>
        [OperationContract]
        AddReportToEntityXLinkResponse AddReportToEntityXLink(AddReportToEntityXLinkRequest request);
        [OperationContract]
        GetReportToEntityXLinkResponse GetReportToEntityXLink(GetReportToEntityXLinkRequest request);
        #endregion

        #region Email

        /// <summary>
        /// A second region with the label Email holds sending and batch report email. Two regions
        /// with one label are legal and change nothing on the wire.
        /// </summary>
        [OperationContract]
        SendEmailResponse SendEmail(SendEmailRequest request);

        /// <summary>
        /// The response type name writes information in lower case, while the method and request
        /// use Information. C# names are case-sensitive, so the response type must be written
        /// exactly as declared.
        /// </summary>
        [OperationContract]
        GetShipmentEmailinformationResponse GetShipmentEmailInformation(GetShipmentEmailInformationRequest request);

        [OperationContract]
        GetBatchReportEmailListResponse GetBatchReportEmailList(GetBatchReportEmailListRequest request);

        [OperationContract]
        GetBatchReportEmailResponse GetBatchReportEmail(GetBatchReportEmailRequest request);

        [OperationContract]
        DeleteBatchReportEmailResponse DeleteBatchReportEmail(DeleteBatchReportEmailRequest request);

        [OperationContract]
        SaveBatchReportEmailResponse SaveBatchReportEmail(SaveBatchReportEmailRequest request);

        [OperationContract]
        GetEmailListInformationByRefIdResponse GetEmailListInformationByRefId(GetEmailListInformationByRefIdRequest request);
        #endregion
        #region EZCash

        /// <summary>
        /// SaveFileToServerTemp is the only operation in its region. Any file content it carries
        /// must fit within the binding's message size quota.
        /// </summary>
        [OperationContract]
        SaveFileToServerTempResponse SaveFileToServerTemp(SaveFileToServerTempRequest request);

        #endregion

        #region Flat File Methods

        #region IFlatFileField Methods
        /// <summary>
        /// Flat file fields, templates and template fields each have add, update, get and remove
        /// operations, and templates also have a single-template get.
        /// </summary>
        [OperationContract]
        AddFlatFileFieldResponse AddFlatFileField(AddFlatFileFieldRequest request);

        [OperationContract]
        UpdateFlatFileFieldResponse UpdateFlatFileField(UpdateFlatFileFieldRequest request);
        
        [OperationContract]
        GetFlatFileFieldCollectionResponse GetFlatFileFieldCollection(GetFlatFileFieldCollectionRequest request);

        [OperationContract]
        RemoveFlatFileFieldResponse RemoveFlatFileField(RemoveFlatFileFieldRequest request);

        #endregion

        #region IFlatFileTemplate Methods
        [OperationContract]
        AddFlatFileTemplateResponse AddFlatFileTemplate(AddFlatFileTemplateRequest request);

        [OperationContract]
        UpdateFlatFileTemplateResponse UpdateFlatFileTemplate(UpdateFlatFileTemplateRequest request);
        
        [OperationContract]
        GetFlatFileTemplateResponse GetFlatFileTemplate(GetFlatFileTemplateRequest request);

        [OperationContract]
        GetFlatFileTemplateCollectionResponse GetFlatFileTemplateCollection(GetFlatFileTemplateCollectionRequest request);

        [OperationContract]
        RemoveFlatFileTemplateResponse RemoveFlatFileTemplate(RemoveFlatFileTemplateRequest request);

        #endregion

        #region IFlatFileTemplateField Methods
        [OperationContract]
        AddFlatFileTemplateFieldResponse AddFlatFileTemplateField(AddFlatFileTemplateFieldRequest request);

        [OperationContract]
        UpdateFlatFileTemplateFieldResponse UpdateFlatFileTemplateField(UpdateFlatFileTemplateFieldRequest request);

        [OperationContract]
        GetFlatFileTemplateFieldCollectionResponse GetFlatFileTemplateFieldCollection(GetFlatFileTemplateFieldCollectionRequest request);

        [OperationContract]
        RemoveFlatFileTemplateFieldResponse RemoveFlatFileTemplateField(RemoveFlatFileTemplateFieldRequest request);

        #endregion

        #endregion

        #region FormControlSettings
        /// <summary>
        /// The category form list and the form settings are two reads with their own types.
        /// </summary>
        [OperationContract]
        GetCategoryFormListResponse GetCategoryFormList(GetCategoryFormListRequest request);

        [OperationContract]
        GetFormSettingsResponse GetFormSettings(GetFormSettingsRequest request);

        /// <summary>
        /// This is the general suggestion entry point. It takes the same request type as the
        /// entity-specific suggestion operations, so the request contents alone do not decide which
        /// of them runs.
        /// </summary>
        [OperationContract]
        AutoCompleteSuggestionsResponse AutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);
        #endregion

        #region GeneralOptions

        #region Comboboxes for general options
        /// <summary>
        /// General option combo lists and option items are separate operations; the item get and
        /// save form a pair.
        /// </summary>
        [OperationContract]
        GetGeneralOptionsComboListsResponse GetGeneralOptionsComboLists(GetGeneralOptionsComboListsRequest request);
        #endregion

        #region General Options

        [OperationContract]
        GetOptionsItemResponse GetOptionsItem(GetOptionsItemRequest request);

        [OperationContract]
        SaveOptionsItemResponse SaveOptionsItem(SaveOptionsItemRequest request);
        #endregion

        #endregion

        #region GeneralOptionsSalesTax
        /// <summary>
        /// The sales tax list read stands alone in its region.
        /// </summary>
        [OperationContract]
        GetSalesTaxListResponse GetSalesTaxList(GetSalesTaxListRequest request);
        #endregion
        #region GeneralOptionsTaxTypes
        /// <summary>
        /// Tax types are saved and read, and taxes are read by type id or as a whole, each through
        /// its own operation.
        /// </summary>
        [OperationContract]
        SaveTaxTypesResponse SaveTaxTypes(SaveTaxTypesRequest request);

        [OperationContract]
        GetTaxTypesResponse GetTaxTypes(GetTaxTypesRequest request);

        [OperationContract]
        GetTaxesByTypeIdResponse GetTaxesByTypeId(GetTaxesByTypeIdRequest request);

        [OperationContract]
        GetTaxesResponse GetTaxes(GetTaxesRequest request);

        #endregion

        #region GeneralLedger
        /// <summary>
        /// The general ledger operations are many independent writes and reads: transfer dates,
        /// logs, generic properties, vendors, purchases, payments and invoices. Each runs as a
        /// separate call, so a multi-step transfer is a sequence of messages that can fail part way
        /// through.
        /// </summary>
        [OperationContract]
        SetGeneralLedgerTransferDateResponse SetGeneralLedgerTransferDate(SetGeneralLedgerTransferDateRequest request);
        [OperationContract]
        SetGeneralLedgerItemTransferDateResponse SetGeneralLedgerItemTransferDate(SetGeneralLedgerItemTransferDateRequest request);
        [OperationContract]
        SaveGeneralLedgerTransferLogResponse SaveGeneralLedgerTransferLog(SaveGeneralLedgerTransferLogRequest request);
        /// <summary>
        /// UpdateGenericProperties here and GetGenericProperties and SaveGenericProperties later in
        /// the region are three operations with separate types; update and save are different
        /// operations.
        /// </summary>
        [OperationContract]
        UpdateGenericPropertiesResponse UpdateGenericProperties(UpdateGenericPropertiesRequest request);
        [OperationContract]
        GetGeneralLedgerLogsResponse GetGeneralLedgerLogs(GetGeneralLedgerLogsRequest request);
        [OperationContract]
        GetLastGeneralLedgerTransferLogResponse GetLastGeneralLedgerTransferLog(GetLastGeneralLedgerTransferLogRequest request);
        [OperationContract]
        GetGlAccountNumbersByYardResponse GetGlAccountNumbersByYard(GetGlAccountNumbersByYardRequest request);
        [OperationContract]
        RemoveGeneralLedgerTransferStatusResponse RemoveGeneralLedgerTransferStatus(RemoveGeneralLedgerTransferStatusRequest request);
        [OperationContract]
        GetVoidedChecksAfterTransferResponse GetVoidedChecksAfterTransfer(GetVoidedChecksAfterTransferRequest request);
        [OperationContract]
        GetGeneralLedgerInvoiceResponse GetGeneralLedgerInvoice(GetGeneralLedgerInvoiceRequest request);

        [OperationContract]
        SetGeneralLedgerInvoiceTransferResponse SetGeneralLedgerInvoiceTransfer(SetGeneralLedgerInvoiceTransferRequest request);

        [OperationContract]
        AddInvoiceTransferLogResponse AddInvoiceTransferLog(AddInvoiceTransferLogRequest request);
        [OperationContract]
        GetYardAccountingSystemResponse GetYardAccountingSystem(GetYardAccountingSystemRequest request);
        [OperationContract]
        UpdateCurrencyFactorsResponse UpdateCurrencyFactors(UpdateCurrencyFactorsRequest request);
        /// <summary>
        /// IsBuyTransferValid answers in a response object. It does not block a later
        /// SetBuyTransferStatusByDateRange call, which is a separate operation.
        /// </summary>
        [OperationContract]
        IsBuyTransferValidResponse IsBuyTransferValid(IsBuyTransferValidRequest request);
        [OperationContract]
        SetBuyTransferStatusByDateRangeResponse SetBuyTransferStatusByDateRange(SetBuyTransferStatusByDateRangeRequest request);

        /// <summary>
        /// Vendors are read and added with unqualified types, while the update between them uses
        /// the Information namespace.
        /// </summary>
        [OperationContract]
        GetGeneralLedgerVendorsResponse GetGeneralLedgerVendors(GetGeneralLedgerVendorsRequest request);
        /// <summary>
        /// Request and response come from the Information namespace rather than a
        /// RequestAndResponse namespace. Moving them changes the data contract namespace that
        /// clients depend on.
        /// </summary>
        [OperationContract]
        Information.UpdateGeneralLedgerVendorResponse UpdateGeneralLedgerVendor(Information.UpdateGeneralLedgerVendorRequest request);
        [OperationContract]
        AddGeneralLedgerVendorResponse AddGeneralLedgerVendor(AddGeneralLedgerVendorRequest request);

        [OperationContract]
        GetGeneralLedgerPurchasesResponse GetGeneralLedgerPurchases(GetGeneralLedgerPurchasesRequest request);

        /// <summary>
        /// This shares its request and response types with GetGeneralLedgerPurchases. Only the
        /// operation name separates purchases from purchase adjustments, so both operations accept
        /// the same request shape.
        /// </summary>
        [OperationContract]
        GetGeneralLedgerPurchasesResponse GetGeneralLedgerPurchaseAdjustments(GetGeneralLedgerPurchasesRequest request);

        /// <summary>
        /// Cash, write-off, credit card and check payments each have their own read operation and
        /// types.
        /// </summary>
        [OperationContract]
        GetCashPaymentsResponse GetCashPayments(GetCashPaymentsRequest request);

        [OperationContract]
        GetWriteOffPaymentsResponse GetWriteOffPayments(GetWriteOffPaymentsRequest request);

        [OperationContract]
        GetCreditCardPaymentsResponse GetCreditCardPayments(GetCreditCardPaymentsRequest request);

        [OperationContract]
        GetCheckPaymentsResponse GetCheckPayments(GetCheckPaymentsRequest request);
        [OperationContract]
        GetGeneralLedgerFileNameResponse GetGeneralLedgerFileName(GetGeneralLedgerFileNameRequest request);

        [OperationContract]
        InsertGenericTableItemResponse InsertGenericTableItem(InsertGenericTableItemRequest request);
        [OperationContract]
        GetGenericPropertiesResponse GetGenericProperties(GetGenericPropertiesRequest request);
        [OperationContract]
        SaveGenericPropertiesResponse SaveGenericProperties(SaveGenericPropertiesRequest request);
        /// <summary>
        /// This check is a separate call from any delete, so its answer describes the state only at
        /// the moment of the call.
        /// </summary>
        [OperationContract]
        IsForeignKeyAbleToBeDeletedResponse IsForeignKeyAbleToBeDeleted(IsForeignKeyAbleToBeDeletedRequest request);
        #endregion

        #region GovernmentReport
        /// <summary>
        /// The government report operations cover templates, transfer date ranges, copying,
        /// generation logs and validation. Each is request-reply with its own types.
        /// </summary>
        [OperationContract]
        GetGovernmentReportTemplatesResponse GetGovernmentReportTemplates(GetGovernmentReportTemplatesRequest request);

        [OperationContract]
        GetGovernmentReportXmlTemplateResponse GetGovernmentReportXmlTemplate(GetGovernmentReportXmlTemplateRequest request);

        [OperationContract]
        SaveGovernmentReportTransferDateRangeResponse SaveGovernmentReportTransferDateRange(SaveGovernmentReportTransferDateRangeRequest request);

        [OperationContract]
        CopyGovernmentReportTemplateResponse CopyGovernmentReportTemplate(CopyGovernmentReportTemplateRequest request);

        [OperationContract]
        GetGovernmentReportGenerationLogListResponse GetGovernmentReportGenerationLogList(GetGovernmentReportGenerationLogListRequest request);

        [OperationContract]
        AddGovernmentReportGenerationLogResponse AddGovernmentReportGenerationLog(AddGovernmentReportGenerationLogRequest request);

        [OperationContract]
        GetGovernmentReportValidationFieldCollectionResponse GetGovernmentReportValidationFieldCollection(GetGovernmentReportValidationFieldCollectionRequest request);
        
        [OperationContract]
        GetGovernmentReportValidationResultsResponse GetGovernmentReportValidationResults(GetGovernmentReportValidationResultsRequest request);

        [OperationContract]
        GetIsGovernmentReportValidationUsedResponse GetIsGovernmentReportValidationUsed(GetIsGovernmentReportValidationUsedRequest request);

        [OperationContract]
        UpdateGovernmentReportValidationValueResponse UpdateGovernmentReportValidationValue(UpdateGovernmentReportValidationValueRequest request);

        /// <summary>
        /// This check-number read sits in the government report region, but its types are its own
        /// and the region has no effect.
        /// </summary>
        [OperationContract]
        GetCheckNumbersForPosiPayResponse GetCheckNumbersForPosiPay(GetCheckNumbersForPosiPayRequest request);
        #endregion

        #region GovernmentReportTemplateFieldItemRequiredField

        /// <summary>
        /// Required fields for template field items have get, add, remove, update,
        /// update-collection and update-and-remove-collection operations. The single and collection
        /// forms take different request types.
        /// </summary>
        [OperationContract]
        GetGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse GetGovernmentReportTemplateFieldItemRequiredFieldCollection(GetGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest request);
        
        [OperationContract]
        AddGovernmentReportTemplateFieldItemRequiredFieldResponse AddGovernmentReportTemplateFieldItemRequiredField(AddGovernmentReportTemplateFieldItemRequiredFieldRequest request);
        
        [OperationContract]
        RemoveGovernmentReportTemplateFieldItemRequiredFieldResponse RemoveGovernmentReportTemplateFieldItemRequiredField(RemoveGovernmentReportTemplateFieldItemRequiredFieldRequest request);
        
        [OperationContract]
        UpdateGovernmentReportTemplateFieldItemRequiredFieldResponse UpdateGovernmentReportTemplateFieldItemRequiredField(UpdateGovernmentReportTemplateFieldItemRequiredFieldRequest request);

        [OperationContract]
        UpdateGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse UpdateGovernmentReportTemplateFieldItemRequiredFieldCollection(UpdateGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest request);


        /// <summary>
        /// UpdateAndRemove is one operation, so both kinds of change go in one request message.
        /// This declaration does not say whether they are applied together.
        /// </summary>
        [OperationContract]
        UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollectionResponse UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollection(UpdateAndRemoveGovernmentReportTemplateFieldItemRequiredFieldCollectionRequest request);
        #endregion
        #region GovernmentReportInvalidRequiredFieldLog

        #region Update Methods
        /// <summary>
        /// The signature spans two lines, which has no effect on the declared operation.
        /// </summary>
        [OperationContract]
        UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsResponse UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogs(
            UpdateTicketHeadGovernmentReportInvalidRequiredFieldLogsRequest request);
        #endregion

        #region Remove Methods
        /// <summary>
        /// Removal comes in single and plural forms, each an operation of its own with its own
        /// types.
        /// </summary>
        [OperationContract]
        RemoveGovernmentReportInvalidRequiredFieldLogResponse RemoveGovernmentReportInvalidRequiredFieldLog(RemoveGovernmentReportInvalidRequiredFieldLogRequest request);

        [OperationContract]
        RemoveGovernmentReportInvalidRequiredFieldLogsResponse RemoveGovernmentReportInvalidRequiredFieldLogs(RemoveGovernmentReportInvalidRequiredFieldLogsRequest request);
        #endregion

        #region Add Methods
        [OperationContract]
        AddGovernmentReportInvalidRequiredFieldLogResponse AddGovernmentReportInvalidRequiredFieldLog(AddGovernmentReportInvalidRequiredFieldLogRequest request);
        #endregion

        #region Get Methods
        [OperationContract]
        GetGovernmentReportInvalidRequiredFieldLogReportResponse GetGovernmentReportInvalidRequiredFieldLogReport(GetGovernmentReportInvalidRequiredFieldLogReportRequest request);
        #endregion

        #endregion
        #region Inventory
        /// <summary>
        /// Inventory operations cover search, lists, items, adjustments, recalculation, child
        /// commodities and month rolling. Only the suggestion operation uses a shared request.
        /// </summary>
        [OperationContract]
        AutoCompleteSuggestionsResponse GetInventoryAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        SearchInventoryResponse SearchInventory(SearchInventoryRequest request);

        [OperationContract]
        GetInventoryComboListsResponse GetInventoryComboLists(GetInventoryComboListsRequest request);

        [OperationContract]
        GetValidYardsForInventoryResponse GetValidYardsForInventory(GetValidYardsForInventoryRequest request);

        [OperationContract]
        GetInventoryListResponse GetInventoryList(GetInventoryListRequest request);

        /// <summary>
        /// The list without adjustments is an operation of its own, not a flag on GetInventoryList.
        /// </summary>
        [OperationContract]
        GetInventoryListWithoutAdjustmentsResponse GetInventoryListWithoutAdjustments(GetInventoryListWithoutAdjustmentsRequest request);

        [OperationContract]
        GetInventoryListItemResponse GetInventoryListItem(GetInventoryListItemRequest request);

        [OperationContract]
        GetSuggestedInventoryForAdjustmentResponse GetSuggestedInventoryForAdjustment(GetSuggestedInventoryForAdjustmentRequest request);

        [OperationContract]
        GetInventoryItemResponse GetInventoryItem(GetInventoryItemRequest request);

        [OperationContract]
        SaveInventoryItemResponse SaveInventoryItem(SaveInventoryItemRequest request);

        /// <summary>
        /// Adjustments are read singly, as a plural set, as a list, as a group and by adjusted
        /// date, each through its own request type.
        /// </summary>
        [OperationContract]
        GetInventoryAdjustmentResponse GetInventoryAdjustment(GetInventoryAdjustmentRequest request);

        [OperationContract]
        GetInventoryAdjustmentsResponse GetInventoryAdjustments(GetInventoryAdjustmentsRequest request);

        [OperationContract]
        GetInventoryAdjustmentListResponse GetInventoryAdjustmentList(GetInventoryAdjustmentListRequest request);

        [OperationContract]
        GetGroupInventoryAdjustmentsResponse GetGroupInventoryAdjustments(GetGroupInventoryAdjustmentsRequest request);

        [OperationContract]
        GetInventoryItemAdjustedDateInfoResponse GetInventoryItemAdjustedDateInfo(GetInventoryItemAdjustedDateInfoRequest request);

        [OperationContract]
        SaveInventoryAdjustmentsResponse SaveInventoryAdjustments(SaveInventoryAdjustmentsRequest request);

        /// <summary>
        /// RecalculateStaticInventory here and RecalculateInventoryById in the pack region are
        /// separate operations whose request types carry different keys.
        /// </summary>
        [OperationContract]
        RecalculateStaticInventoryResponse RecalculateStaticInventory(RecalculateStaticInventoryRequest request);

        /// <summary>
        /// CanDeleteInventoryCommodity and DeleteInventoryCommodity are two calls, and the answer
        /// to the first may be out of date by the time the second runs.
        /// </summary>
        [OperationContract]
        CanDeleteInventoryCommodityResponse CanDeleteInventoryCommodity(CanDeleteInventoryCommodityRequest request);
        
        [OperationContract]
        DeleteInventoryCommodityResponse DeleteInventoryCommodity(DeleteInventoryCommodityRequest request);

        [OperationContract]
        DeleteAllInventoryChildCommoditiesResponse DeleteAllInventoryChildCommodities(DeleteAllInventoryChildCommoditiesRequest request);

        [OperationContract]
        LoadChildCommoditiesResponse LoadChildCommodities(LoadChildCommoditiesRequest request);

        /// <summary>
        /// Adjustments can be saved from a line item, a shipping item or a transfer item, three
        /// operations with separate types. A transfer receivable form follows in the pack region.
        /// </summary>
        [OperationContract]
        SaveInventoryAdjustmentFromLineItemResponse SaveInventoryAdjustmentFromLineItem(SaveInventoryAdjustmentFromLineItemRequest request);

        [OperationContract]
        SaveInventoryAdjustmentFromShippingItemResponse SaveInventoryAdjustmentFromShippingItem(SaveInventoryAdjustmentFromShippingItemRequest request);

        [OperationContract]
        SaveInventoryAdjustmentFromTransferItemResponse SaveInventoryAdjustmentFromTransferItem(SaveInventoryAdjustmentFromTransferItemRequest request);

        [OperationContract]
        GetInventoryNegativesResponse GetInventoryNegatives(GetInventoryNegativesRequest request);

        [OperationContract]
        GetInventoryAdjustmentStatusResponse GetInventoryAdjustmentStatus(GetInventoryAdjustmentStatusRequest request);

        [OperationContract]
        SaveRollInventoryMonthResponse SaveRollInventoryMonth(SaveRollInventoryMonthRequest request);

        [OperationContract]
        GetInventoryStatusResponse GetInventoryStatus(GetInventoryStatusRequest request);


        [OperationContract]
        SaveInventoryDisplayResponse SaveInventoryDisplay(SaveInventoryDisplayRequest request);
        #endregion
        #region InventoryPack

        /// <summary>
        /// Packs are saved singly or in batches and read singly, by tag, by tag number, by search
        /// string, as a list, by inventory id and by month. The mobile tag read is a separate
        /// operation.
        /// </summary>
        [OperationContract]
        SavePackResponse SavePack(SavePackRequest request);

        [OperationContract]
        SavePacksResponse SavePacks(SavePacksRequest request);

        [OperationContract]
        GetPackResponse GetPack(GetPackRequest request);

        /// <summary>
        /// GetMobilePackByTag and GetPackByTagNumber are different operations with different types.
        /// </summary>
        [OperationContract]
        GetMobilePackByTagResponse GetMobilePackByTag(GetMobilePackByTagRequest request);

        [OperationContract]
        GetPackByTagNumberResponse GetPackByTagNumber(GetPackByTagNumberRequest request);

        [OperationContract]
        GetPackBySearchStringResponse GetPackBySearchString(GetPackBySearchStringRequest request);

        [OperationContract]
        GetPackListResponse GetPackList(GetPackListRequest request);

        [OperationContract]
        GetPacksByInventoryIdResponse GetPacksByInventoryId(GetPacksByInventoryIdRequest request);

        [OperationContract]
        GetInventoryQuickFromCommodityResponse GetInventoryQuickFromCommodity(GetInventoryQuickFromCommodityRequest request);

        /// <summary>
        /// UnVoidPack and VoidPack are separate operations, and their declarations impose no order
        /// between them.
        /// </summary>
        [OperationContract]
        UnVoidPackResponse UnVoidPack(UnVoidPackRequest request);

        [OperationContract]
        VoidPackResponse VoidPack(VoidPackRequest request);

        [OperationContract]
        GetInventoryMonthsByYardResponse GetInventoryMonthsByYard(GetInventoryMonthsByYardRequest request);

        [OperationContract]
        GetPacksByInventoryIdAndMonthResponse GetPacksByInventoryIdAndMonth(GetPacksByInventoryIdAndMonthRequest request);

        [OperationContract]
        GetSuggestedInventoryForTransferResponse GetSuggestedInventoryForTransfer(GetSuggestedInventoryForTransferRequest request);

        [OperationContract]
        SaveInventoryAdjustmentFromTransferReceivableResponse SaveInventoryAdjustmentFromTransferReceivable(SaveInventoryAdjustmentFromTransferReceivableRequest request);

        [OperationContract]
        GetCurrentInventoryMonthsResponse GetCurrentInventoryMonths(GetCurrentInventoryMonthsRequest request);

        [OperationContract]
        GetInventoryForPriceOnlyResponse GetInventoryForPriceOnly(GetInventoryForPriceOnlyRequest request);

        [OperationContract]
        GetPackLinesForViewerResponse GetPackLinesForViewer(GetPackLinesForViewerRequest request);

        [OperationContract]
        GetYardTransfersByStatusResponse GetYardTransfersByStatus(GetYardTransfersByStatusRequest request);

        [OperationContract]
        GetInventoryListByIdsResponse GetInventoryListByIds(GetInventoryListByIdsRequest request);

        [OperationContract]
        SaveInventoryPricesResponse SaveInventoryPrices(SaveInventoryPricesRequest request);

        [OperationContract]
        CheckInventoryTolerancesResponse CheckInventoryTolerances(CheckInventoryTolerancesRequest request);  
      
        [OperationContract]
        GetLatestInventoryMonthByYardResponse GetLatestInventoryMonthByYard(GetLatestInventoryMonthByYardRequest request);

        /// <summary>
        /// The beginning-month, first and previous adjustment reads are three operations with their
        /// own types.
        /// </summary>
        [OperationContract]
        GetInventoryBeginningMonthAdjustmentResponse GetInventoryBeginningMonthAdjustment(GetInventoryBeginningMonthAdjustmentRequest request);

        [OperationContract]
        GetFirstInventoryAdjustmentResponse GetFirstInventoryAdjustment(GetFirstInventoryAdjustmentRequest request);
      
        [OperationContract]
        GetPreviousInventoryAdjustmentResponse GetPreviousInventoryAdjustment(GetPreviousInventoryAdjustmentRequest request);

        [OperationContract]
        SaveAdjustmentFromPackResponse SaveAdjustmentFromPack(SaveAdjustmentFromPackRequest request);

        [OperationContract]
        GetBasicInventoryByYardResponse GetBasicInventoryByYard(GetBasicInventoryByYardRequest request);

        [OperationContract]
        RecalculateInventoryByIdResponse RecalculateInventoryById(RecalculateInventoryByIdRequest request);

        [OperationContract]
        UpdatePackBoughtFromCustomerResponse UpdatePackBoughtFromCustomer(UpdatePackBoughtFromCustomerRequest request);

        [OperationContract]
        GetPacksByPackStatusResponse GetPacksByPackStatus(GetPacksByPackStatusRequest request);

        #region Inventory Record Lock Methods

        /// <summary>
        /// Pack locks follow the same lock, check, unlock, unlock-all and get-all set as trips and
        /// work orders, with pack-specific types.
        /// </summary>
        [OperationContract]
        LockPackResponse LockPack(LockPackRequest request);

        [OperationContract]
        CheckPackLockResponse CheckPackLock(CheckPackLockRequest request);

        [OperationContract]
        UnlockPackResponse UnlockPack(UnlockPackRequest request);

        [OperationContract]
        UnlockAllPacksResponse UnlockAllPacks(UnlockAllPacksRequest request);

        [OperationContract]
        GetAllLockedPacksResponse GetAllLockedPacks(GetAllLockedPacksRequest request);

        #endregion
        #endregion

        #region Invoice
        /// <summary>
        /// Invoice recalculation, the shipment read and the tax add and remove are separate calls.
        /// Removing and then adding taxes takes two messages, and either one can fail.
        /// </summary>
        [OperationContract]
        RecalculateInvoiceResponse RecalculateInvoice(RecalculateInvoiceRequest request);

        [OperationContract]
        GetInvoiceShipmentsResponse GetInvoiceShipments(GetInvoiceShipmentsRequest request);

        [OperationContract]
        RemoveInvoiceTaxesResponse RemoveInvoiceTaxes(RemoveInvoiceTaxesRequest request);

        [OperationContract]
        AddInvoiceTaxesResponse AddInvoiceTaxes(AddInvoiceTaxesRequest request);

        #endregion

        #region Freight Rate Matrix

        /// <summary>
        /// Freight rates are saved singly or in batches and read singly, in the plural, by carrier,
        /// by contract and as a list. Yard and customer lists have their own reads and updates.
        /// </summary>
        [OperationContract]
        SaveFreightRateResponse SaveFreightRate(SaveFreightRateRequest request);

        [OperationContract]
        SaveFreightRatesResponse SaveFreightRates(SaveFreightRatesRequest request);

        [OperationContract]
        GetFreightRateResponse GetFreightRate(GetFreightRateRequest request);

        [OperationContract]
        GetFreightRatesResponse GetFreightRates(GetFreightRatesRequest request);

        [OperationContract]
        GetFreightRatesByCarrierResponse GetFreightRatesByCarrier(GetFreightRatesByCarrierRequest request);

        [OperationContract]
        GetFreightRatesByContractResponse GetFreightRatesByContract(GetFreightRatesByContractRequest request);
        
        /// <summary>
        /// The method is GetFreightTicketItems while the types are named
        /// GetFreightTicketItemsExtended; the wire uses the method name.
        /// </summary>
        [OperationContract]
        GetFreightTicketItemsExtendedResponse GetFreightTicketItems(GetFreightTicketItemsExtendedRequest request);
        
        [OperationContract]
        GetFreightRateListResponse GetFreightRateList(GetFreightRateListRequest request);

        [OperationContract]
        GetFreightRateYardListResponse GetFreightRateYardList(GetFreightRateYardListRequest request);

        [OperationContract]
        GetFreightRateCustomerListResponse GetFreightRateCustomerList(GetFreightRateCustomerListRequest request);

        [OperationContract]
        UpdateFreightRateYardListResponse UpdateFreightRateYardList(UpdateFreightRateYardListRequest request);

        [OperationContract]
        UpdateFreightRateCustomerListResponse UpdateFreightRateCustomerList(UpdateFreightRateCustomerListRequest request);

        [OperationContract]
        CopyFreightRateResponse CopyFreightRate(CopyFreightRateRequest request);

        [OperationContract]
        DeleteFreightRateResponse DeleteFreightRate(DeleteFreightRateRequest request);
        #endregion

        #region JpeggerCamera
        /// <summary>
        /// The camera list, capture, mobile upload and reference operations each have their own
        /// types, and the reference image read is separate from the reference read.
        /// </summary>
        [OperationContract]
        GetJpeggerCameraListResponse GetJpeggerCameraList(GetJpeggerCameraListRequest request);

        [OperationContract]
        JpeggerCameraCaptureResponse JpeggerCameraCapture(JpeggerCameraCaptureRequest request);
        
        /// <summary>
        /// Any picture data in the upload travels in one buffered message, bounded by the binding's
        /// receive quota.
        /// </summary>
        [OperationContract]
        MobileJpeggerPictureUploadResponse MobileJpeggerPictureUpload(MobileJpeggerPictureUploadRequest request);

        [OperationContract]
        SaveJpeggerReferenceResponse SaveJpeggerReference(SaveJpeggerReferenceRequest request);

        [OperationContract]
        GetJpeggerReferenceImageResponse GetJpeggerReferenceImage(GetJpeggerReferenceImageRequest request);

        [OperationContract]
        GetJpeggerReferenceResponse GetJpeggerReference(GetJpeggerReferenceRequest request);

        /// <summary>
        /// This is qualified with its settings namespace, so the operation binds to that
        /// namespace's types.
        /// </summary>
        [OperationContract]
        RequestAndResponse.JpeggerSettings.GetIsJpeggerYardIdUsedResponse GetIsJpeggerYardIdUsed(RequestAndResponse.JpeggerSettings.GetIsJpeggerYardIdUsedRequest request);
        #endregion

        #region LeadsOnline
        /// <summary>
        /// The settings save, log save, data read and report read here are four separate operations
        /// with their own types.
        /// </summary>
        [OperationContract]
        SaveLeadsOnlineSettingsResponse SaveLeadsOnlineSettings(SaveLeadsOnlineSettingsRequest request);

        [OperationContract]
        SaveLeadsOnlineLogResponse SaveLeadsOnlineLog(SaveLeadsOnlineLogRequest request);

        [OperationContract]
        GetLeadsOnlineDataResponse GetLeadsOnlineData(GetLeadsOnlineDataRequest request);

        [OperationContract]
        GetLeadsOnlineReportResponse GetLeadsOnlineReport(GetLeadsOnlineReportRequest request);
        #endregion

        #region Location
        /// <summary>
        /// Locations offer suggestions, search, save, get, list, a list with row and a quick-info
        /// batch save.
        /// </summary>
        [OperationContract]
        AutoCompleteSuggestionsResponse GetLocationAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        SearchLocationResponse SearchLocation(SearchLocationRequest request);

        [OperationContract]
        SaveLocationResponse SaveLocation(SaveLocationRequest request);

        [OperationContract]
        GetLocationResponse GetLocation(GetLocationRequest request);

        [OperationContract]
        GetLocationListResponse GetLocationList(GetLocationListRequest request);

        [OperationContract]
        GetLocationListWithRowResponse GetLocationListWithRow(GetLocationListWithRowRequest request);

        [OperationContract]
        SaveLocationsQuickInfoResponse SaveLocationsQuickInfo(SaveLocationsQuickInfoRequest request);
        #endregion
        #region Message

        /// <summary>
        /// Messages offer search, suggestions, list, single read, assignments, combo lists, a
        /// library list, save, delete, assignment add and delete, and a by-customer read.
        /// </summary>
        [OperationContract]
        SearchMessagesResponse SearchMessages(SearchMessagesRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetMessageAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        GetMessageListResponse GetMessageList(GetMessageListRequest request);

        [OperationContract]
        GetMessageResponse GetMessage(GetMessageRequest request);

        [OperationContract]
        GetMessageAssignmentsResponse GetMessageAssignments(GetMessageAssignmentsRequest request);

        [OperationContract]
        GetMessageComboListsResponse GetMessageComboLists(GetMessageComboListsRequest request);

        [OperationContract]
        GetMessageLibraryListResponse GetMessageLibraryList(GetMessageLibraryListRequest request);

        [OperationContract]
        SaveMessageResponse SaveMessage(SaveMessageRequest request);

        [OperationContract]
        DeleteMessageResponse DeleteMessage(DeleteMessageRequest request);

        /// <summary>
        /// Adding and deleting assignments are operations of their own beside SaveMessage.
        /// </summary>
        [OperationContract]
        AddMessageAssignmentsResponse AddMessageAssignments(AddMessageAssignmentsRequest request);

        [OperationContract]
        DeleteMessageAssignmentsResponse DeleteMessageAssignments(DeleteMessageAssignmentsRequest request);

        [OperationContract]
        GetMessagesByCustomerResponse GetMessagesByCustomer(GetMessagesByCustomerRequest request);
        #endregion

        #region Payment
        /// <summary>
        /// Each payment operation is request-reply with its own types, and the contract does not
        /// order the three prepaid operations.
        /// </summary>
        [OperationContract]
        GetPaymentBatchAmountTotalResponse GetPaymentBatchAmountTotal(GetPaymentBatchAmountTotalRequest request);

        [OperationContract]
        GetDefaultPayMethodResponse GetDefaultPayMethod(GetDefaultPayMethodRequest request);

        [OperationContract]
        SavePaymentBatchResponse SavePaymentBatch(SavePaymentBatchRequest request);

        [OperationContract]
        PrepaidPreregistrationResponse PrepaidPreregistration(PrepaidPreregistrationRequest request);

        [OperationContract]
        PrepaidPayResponse PrepaidPay(PrepaidPayRequest request);

        [OperationContract]
        PrepaidPosiCheckResponse PrepaidPosiCheck(PrepaidPosiCheckRequest request);

        #endregion
        #region PaymentTerm

        /// <summary>
        /// Payment terms have list, single, save, delete and due-date operations.
        /// </summary>
        [OperationContract]
        GetPaymentTermListResponse GetPaymentTermList(GetPaymentTermListRequest request);

        [OperationContract]
        GetPaymentTermResponse GetPaymentTerm(GetPaymentTermRequest request);

        [OperationContract]
        SavePaymentTermResponse SavePaymentTerm(SavePaymentTermRequest request);

        [OperationContract]
        DeletePaymentTermResponse DeletePaymentTerm(DeletePaymentTermRequest request);

        [OperationContract]
        GetPaymentTermDueDateResponse GetPaymentTermDueDate(GetPaymentTermDueDateRequest request);
        #endregion

        #region PriceList
        /// <summary>
        /// Price list items are saved singly or per commodity, and price data is read in many
        /// shapes, each its own operation.
        /// </summary>
        [OperationContract]
        SavePriceListItemResponse SavePriceListItem(SavePriceListItemRequest request);

        [OperationContract]
        SavePriceListItemsForCommodityResponse SavePriceListItemsForCommodity(SavePriceListItemsForCommodityRequest request);
        
        [OperationContract]
        GetPriceListItemResponse GetPriceListItem(GetPriceListItemRequest request);

        [OperationContract]
        GetSpecialPriceListResponse GetSpecialPriceList(GetSpecialPriceListRequest request);

        [OperationContract]
        DeletePriceListResponse DeletePriceList(DeletePriceListRequest request);

        [OperationContract]
        GetCommodityPriceResponse GetCommodityPrice(GetCommodityPriceRequest request);

        [OperationContract]
        GetPriceHistoryResponse GetPriceHistory(GetPriceHistoryRequest request);

        [OperationContract]
        GetPricingListResponse GetPricingList(GetPricingListRequest request);

        [OperationContract]
        GetCommoditiesForOnePriceListResponse GetCommoditiesForOnePriceList(GetCommoditiesForOnePriceListRequest request);

        [OperationContract]
        GetAllCommoditiesAndPriceResponse GetAllCommoditiesAndPrice(GetAllCommoditiesAndPriceRequest request);
        
        [OperationContract]
        GetCommoditiesForScalePriceOnlyResponse GetCommoditiesForScalePriceOnly(GetCommoditiesForScalePriceOnlyRequest request);

        [OperationContract]
        GetCommoditiesForTierPriceResponse GetCommoditiesForTierPrice(GetCommoditiesForTierPriceRequest request);

        [OperationContract]
        GetPriceListForOneCommodityResponse GetPriceListForOneCommodity(GetPriceListForOneCommodityRequest request);

        /// <summary>
        /// The import/export error log read and update form a pair with their own types.
        /// </summary>
        [OperationContract]
        GetImportExportErrorLogResponse GetImportExportErrorLog(GetImportExportErrorLogRequest request);

        [OperationContract]
        UpdateErrorLogResponse UpdateErrorLog(UpdateErrorLogRequest request);

        #endregion

        #region PriceListServices
        /// <summary>
        /// Two of the four operations in this region are qualified with the PriceList namespace;
        /// the other two resolve through the using directives.
        /// </summary>
        [OperationContract]
        GetTicketSpecialPricingResponse GetTicketSpecialPricing(GetTicketSpecialPricingRequest request);

        [OperationContract]
        GetCommodityTaxListResponse GetCommodityTaxList(GetCommodityTaxListRequest request);

        [OperationContract]
        RequestAndResponse.PriceList.GetPriceListCollectionResponse GetPriceListCollection(RequestAndResponse.PriceList.GetPriceListCollectionRequest request);

        [OperationContract]
        RequestAndResponse.PriceList.GetPriceListForCommodityResponse GetPriceListForCommodity(RequestAndResponse.PriceList.GetPriceListForCommodityRequest request);
        #endregion

        #region PurchaseOrderTransaction
        /// <summary>
        /// Purchase orders offer get, save, list, search, item update and report operations.
        /// </summary>
        [OperationContract]
        GetPurchaseOrderResponse GetPurchaseOrder(GetPurchaseOrderRequest request);
        
        [OperationContract]
        SavePurchaseOrderResponse SavePurchaseOrder(SavePurchaseOrderRequest request);
        
        [OperationContract]
        GetPurchaseOrderListResponse GetPurchaseOrderList(GetPurchaseOrderListRequest request);
        
        [OperationContract]
        SearchPurchaseOrderResponse SearchPurchaseOrder(SearchPurchaseOrderRequest request);
        
        [OperationContract]
        UpdatePurchaseItemResponse UpdatePurchaseItem(UpdatePurchaseItemRequest request);
        
        [OperationContract]
        GetPurchaseOrderReportResponse GetPurchaseOrderReport(GetPurchaseOrderReportRequest request);
        #endregion
        
        #region Registry
        #region Client Registry
        /// <summary>
        /// The client and server registry operations add, read, update and remove registry entries,
        /// printers and settings links. Each is its own call with its own types.
        /// </summary>
        [OperationContract]
        AddClientRegistryResponse AddClientRegistry(AddClientRegistryRequest request);

        /// <summary>
        /// AddServerRegistry sits in the client registry region; the region nesting has no effect.
        /// </summary>
        [OperationContract]
        AddServerRegistryResponse AddServerRegistry(AddServerRegistryRequest request);



        [OperationContract]
        UpdateClientLastLogoutDateTimeResponse UpdateClientLastLogoutDateTime(UpdateClientLastLogoutDateTimeRequest request);

        [OperationContract]
        GetServerRegistryResponse GetServerRegistry(GetServerRegistryRequest request);

        [OperationContract]
        UpdateServerRegistryResponse UpdateServerRegistry(UpdateServerRegistryRequest request);

        [OperationContract]
        GetServerRegistryListResponse GetServerRegistryList(GetServerRegistryListRequest request);

        [OperationContract]
        GetEarliestServerVersionResponse GetEarliestServerVersion(GetEarliestServerVersionRequest request);

        /// <summary>
        /// CreateRegistryTables is request-reply like the others, so its caller receives a reply
        /// message or a fault.
        /// </summary>
        [OperationContract]
        CreateRegistryTablesResponse CreateRegistryTables(CreateRegistryTablesRequest request);

        [OperationContract]
        GetIsSingleServerResponse GetIsSingleServer(GetIsSingleServerRequest request);

        /// <summary>
        /// Printer updates and removals go through UpdateClientPrinters and RemoveClientPrinters,
        /// separate from GetClientPrinters in the local settings region.
        /// </summary>
        [OperationContract]
        UpdateClientPrintersResponse UpdateClientPrinters(UpdateClientPrintersRequest request);

        [OperationContract]
        GetBasicClientRegistryResponse GetBasicClientRegistry(GetBasicClientRegistryRequest request);

        [OperationContract]
        GetBasicClientRegistryListResponse GetBasicClientRegistryList(GetBasicClientRegistryListRequest request);

        [OperationContract]
        GetClientRegistryResponse GetClientRegistry(GetClientRegistryRequest request);


        [OperationContract]
        UpdateClientRegistryResponse UpdateClientRegistry(UpdateClientRegistryRequest request);


        /// <summary>
        /// Like the other Information-qualified operations, this is bound to types in that
        /// namespace. Keep the qualification, or the name could resolve to a different type.
        /// </summary>
        [OperationContract]
        Information.RemoveClientRegistryResponse RemoveClientRegistry(Information.RemoveClientRegistryRequest request);

        [OperationContract]
        GetClientRegistryListByServerIdResponse GetClientRegistryListByServerId(GetClientRegistryListByServerIdRequest request);

        /// <summary>
        /// Settings ids are written and read through separate operations, and clients are listed by
        /// settings id through a third.
        /// </summary>
        [OperationContract]
        UpdateClientRegistrySettingsIdResponse UpdateClientRegistrySettingsId(UpdateClientRegistrySettingsIdRequest request);

        [OperationContract]
        GetClientRegistrySettingsIdResponse GetClientRegistrySettingsId(GetClientRegistrySettingsIdRequest request);

        [OperationContract]
        GetBasicClientRegistryListBySettingsIdResponse GetBasicClientRegistryListBySettingsId(GetBasicClientRegistryListBySettingsIdRequest request);

        [OperationContract]
        RemoveClientMacAddressResponse RemoveClientMacAddress(RemoveClientMacAddressRequest request);

        [OperationContract]
        RemoveClientPrintersResponse RemoveClientPrinters(RemoveClientPrintersRequest request);
        #endregion

        #region Server Registry
        /// <summary>
        /// Server-to-yard cross links have update, remove and get operations.
        /// </summary>
        [OperationContract]
        UpdateServerRegistryYardXLinkResponse UpdateServerRegistryYardXLink(UpdateServerRegistryYardXLinkRequest request);
        
        [OperationContract]
        RemoveServerRegistryYardXLinkResponse RemoveServerRegistryYardXLink(RemoveServerRegistryYardXLinkRequest request);

        [OperationContract]
        GetServerRegistryYardXLinkResponse GetServerRegistryYardXLink(GetServerRegistryYardXLinkRequest request);

        /// <summary>
        /// The method name orders its words as AccountListNumber, unlike its AccountNumberList
        /// types. Clients must use the method name exactly.
        /// </summary>
        [OperationContract]
        GetServerYardAccountNumberListResponse GetServerYardAccountListNumber(GetServerYardAccountNumberListRequest request);
        #endregion
        #endregion

        #region Report
        /// <summary>
        /// Report templates are read as a list or by ids, and the basic report form collection is
        /// qualified with the Report namespace.
        /// </summary>
        [OperationContract]
        GetReportTemplateListResponse GetReportTemplateList(GetReportTemplateListRequest request);

        [OperationContract]
        GetReportTemplateListByIdsResponse GetReportTemplateListByIds(GetReportTemplateListByIdsRequest request);

        [OperationContract]
        RequestAndResponse.Report.GetBasicReportFormCollectionResponse GetBasicReportFormCollection(RequestAndResponse.Report.GetBasicReportFormCollectionRequest request);

        /// <summary>
        /// LoadReportByCategory, LoadReports and LoadAllReports all take and return the same types.
        /// The operation chosen, not the request, decides which reports come back.
        /// </summary>
        [OperationContract]
        GetReportByCategoryResponse LoadReportByCategory(GetReportByCategoryRequest request);

        /// <summary>
        /// This shares GetReportByCategoryRequest and its response with LoadReportByCategory and
        /// LoadAllReports.
        /// </summary>
        [OperationContract]
        GetReportByCategoryResponse LoadReports(GetReportByCategoryRequest request);

        /// <summary>
        /// This shares GetReportByCategoryRequest and its response with the two operations above.
        /// </summary>
        [OperationContract]
        GetReportByCategoryResponse LoadAllReports(GetReportByCategoryRequest request);

        [OperationContract]
        GetReportByTypeNameResponse GetReportByTypeName(GetReportByTypeNameRequest request);

        [OperationContract]
        GetReportResponse GetReport(GetReportRequest request);
        #endregion
        #region ReportAnalyzer
        /// <summary>
        /// Several report analyzer methods leave out the Report that their types include, as
        /// GetAlphaCustomer does with GetAlphaCustomerReportRequest; the wire uses the method
        /// names.
        /// </summary>
        [OperationContract]
        GetAlphaCustomerReportResponse GetAlphaCustomer(GetAlphaCustomerReportRequest request);

        [OperationContract]
        GetPriceListCustomerReportResponse GetPriceListCustomer(GetPriceListCustomerReportRequest request);
        
        /// <summary>
        /// GetDuplicateCustomers here, and GetDuplicateCustomerList and DuplicateCustomerReport
        /// elsewhere, are three separate operations with different types.
        /// </summary>
        [OperationContract]
        GetDuplicateCustomersReportResponse GetDuplicateCustomers(GetDuplicateCustomersReportRequest request);

        [OperationContract]
        GetCustomerBusinessRelationshipReportResponse GetCustomerBusinessRelationshipReport(GetCustomerBusinessRelationshipReportRequest request);
        
        [OperationContract]
        GetCommodity01ReportResponse GetCommodity01Report(GetCommodity01ReportRequest request);
        
        [OperationContract]
        CommoditySpecialPriceReportResponse CommoditySpecialPriceReport(CommoditySpecialPriceReportRequest request);

        /// <summary>
        /// Saving, renaming and deleting report definitions are separate calls, and
        /// EditReportDefinition in the reports region is another.
        /// </summary>
        [OperationContract]
        SaveReportDefinitionResponse SaveReportDefinition(SaveReportDefinitionRequest request);

        [OperationContract]
        RenameReportResponse RenameReport(RenameReportRequest request);
       
        [OperationContract]
        GetIxnoliaTestReportResponse GetIxnoliaTestReport(GetIxnoliaTestReportRequest request);

        [OperationContract]
        GetReportParameterResponse GetReportParameters(GetReportParameterRequest request);

        /// <summary>
        /// Both GetReportParameters and this operation take GetReportParameterRequest. Which one is
        /// called decides how the request is used.
        /// </summary>
        [OperationContract]
        GetReportParameterResponse GetReportParametersByParameterId(GetReportParameterRequest request);


        [OperationContract]
        GetPurchasingHeldTicketsReportResponse GetPurchasingHeldTicketsReport(GetPurchasingHeldTicketsReportRequest request);

        /// <summary>
        /// SaveReportParameterAndParameterOptions and SaveReportParameterSequence share request and
        /// response types. Changing SaveReportParameterRequest affects both operations.
        /// </summary>
        [OperationContract]
        SaveReportParameterResponse SaveReportParameterAndParameterOptions(SaveReportParameterRequest request);
        [OperationContract]
        SaveReportParameterResponse SaveReportParameterSequence(SaveReportParameterRequest request);

        /// <summary>
        /// Reports and report parameters are deleted by separate operations.
        /// </summary>
        [OperationContract]
        DeleteReportResponse DeleteReport(DeleteReportRequest request);

        [OperationContract]
        DeleteReportParameterResponse DeleteReportParameter(DeleteReportParameterRequest request);

        [OperationContract]
        GetCommodityReportResponse GetCommodityReport(GetCommodityReportRequest request);

        /// <summary>
        /// This reuses the GetCommodityReport types. Changes to GetCommodityReportRequest or its
        /// response reach both commodity report operations.
        /// </summary>
        [OperationContract]
        GetCommodityReportResponse GetCommodityTaxableReportData(GetCommodityReportRequest request);

        [OperationContract]
        SaveReportTagsResponse SaveReportTags(SaveReportTagsRequest request);
        #endregion

        #region ReportForm
        /// <summary>
        /// The method is LoadReportFormByFormType while the types say GetReportFormByFormType; the
        /// wire uses the method name.
        /// </summary>
        [OperationContract]
        GetReportFormByFormTypeResponse LoadReportFormByFormType(GetReportFormByFormTypeRequest request);
        #endregion
        #region Reports  (Some of these are not in the Reports menu but they are reports)

        /// <summary>
        /// Each report in this region is a separate request-reply operation with its own types.
        /// Many method names differ from their type names, as AgedPayables does from
        /// GetAgedPayablesReportRequest, and callers use the method names.
        /// </summary>
        [OperationContract]
        BuyingActivityReportResponse BuyingActivityReport(BuyingActivityReportRequest request);

        /// <summary>
        /// GetCustomersReceipts and GetCustomerReceipt are plural and singular forms with distinct
        /// types.
        /// </summary>
        [OperationContract]
        GetCustomersReceiptsResponse GetCustomersReceipts(GetCustomersReceiptsRequest request);

        [OperationContract]
        GetCustomerReceiptResponse GetCustomerReceipt(GetCustomerReceiptRequest request);

        [OperationContract]
        PrintCheckReportResponse PrintCheckReport(PrintCheckReportRequest request);

        [OperationContract]
        GetReportInfoResponse GetReportInfo(GetReportInfoRequest request);

        /// <summary>
        /// The receipt report, the basic receipt report and the receipt report with customer
        /// details in the customer region are three separate operations.
        /// </summary>
        [OperationContract]
        GetReceiptReportResponse GetReceiptReport(GetReceiptReportRequest request);

        [OperationContract]
        GetBasicReceiptReportResponse GetBasicReceiptReport(GetBasicReceiptReportRequest request);

        [OperationContract]
        GetScaleTicketReportResponse GetScaleTicketReport(GetScaleTicketReportRequest request);

        /// <summary>
        /// The method is GetHeldTicketByDate, while its types carry Extended; the wrapper elements
        /// follow the method name.
        /// </summary>
        [OperationContract]
        GetHeldTicketByDateExtendedResponse GetHeldTicketByDate(GetHeldTicketByDateExtendedRequest request);
        
        /// <summary>
        /// SummaryScalePurchase and SummaryScalePurchaseExtended are separate operations with
        /// separate types.
        /// </summary>
        [OperationContract]
        SummaryScalePurchaseResponse SummaryScalePurchase(SummaryScalePurchaseRequest request);
        
        [OperationContract]
        SummaryScalePurchaseExtendedResponse SummaryScalePurchaseExtended(SummaryScalePurchaseExtendedRequest request);

        [OperationContract]
        GetCommodityPriceListReportResponse CommodityPriceListReport(GetCommodityPriceListReportRequest request);

        /// <summary>
        /// InnerReportClosedDrawer orders its words differently from its GetInnerClosedDrawerReport
        /// types, and the method name is what clients call.
        /// </summary>
        [OperationContract]
        GetInnerClosedDrawerReportResponse InnerReportClosedDrawer(GetInnerClosedDrawerReportRequest request);
        
        [OperationContract]
        GetAgedPayablesReportResponse AgedPayables(GetAgedPayablesReportRequest request);

        /// <summary>
        /// CloseOutDrawerReport is a report operation, separate from CloseOutDrawer in the drawer
        /// region.
        /// </summary>
        [OperationContract]
        GetDrawerCloseOutReportResponse CloseOutDrawerReport(GetDrawerCloseOutReportRequest request);
        
        [OperationContract]
        PurchaseVehicleExtendedResponse PurchaseVehicleReport(PurchaseVehicleExtendedRequest request);

        /// <summary>
        /// TicketsByClosedDate and TicketsByClosedDateExtended are two operations whose type names
        /// differ in more than the suffix; each is called by its method name.
        /// </summary>
        [OperationContract]
        GetTicketsByClosedDateReportResponse TicketsByClosedDate(GetTicketsByClosedDateReportRequest request);

        [OperationContract]
        GetTicketsByClosedDateExtendedResponse TicketsByClosedDateExtended(GetTicketsByClosedDateExtendedRequest request);

        [OperationContract]
        GetVoidedTicketReportResponse VoidedTicket(GetVoidedTicketReportRequest request);
        
        [OperationContract]
        GetPurchasesbyCommodityExtendedResponse PurchasesbyCommodityReport(GetPurchasesbyCommodityExtendedRequest request);
        
        [OperationContract]
        GetCustomerSpecialPricingReportResponse CustomerSpecialPriceReport(GetCustomerSpecialPricingReportRequest request);

        [OperationContract]
        GetCustomerNameAddressListReportResponse CustomerNameAddressList(GetCustomerNameAddressListReportRequest request);

        [OperationContract]
        GetCustomerSettlementReportResponse CustomerSettlementReportbyDate(GetCustomerSettlementReportRequest request);
        
        [OperationContract]
        CashierReport01SelectionResponse CashierReport01Selection(CashierReport01SelectionRequest request);

        [OperationContract]
        CheckRegisterReportResponse CheckRegisterReport(CheckRegisterReportRequest request);

        /// <summary>
        /// The two override reports here and OverridesSalesScaleWeight in its own region all use
        /// method names that differ from their type names.
        /// </summary>
        [OperationContract]
        GetPurchasePriceOverridesReportResponse OverridesPurchasePriceReport(GetPurchasePriceOverridesReportRequest request);

        [OperationContract]
        GetPurchaseScaleWeightOverridesReportResponse OverridesPurchaseScaleWeight(GetPurchaseScaleWeightOverridesReportRequest request);

        [OperationContract]
        GetClearedUnClearedPaymentExtendedResponse ClearedUnClearedPayments(GetClearedUnClearedPaymentExtendedRequest request);

        [OperationContract]
        GetMTDInvTranswithBalanceReportResponse MTDInvTranswBalance(GetMTDInvTranswithBalanceReportRequest request);

        [OperationContract]
        CustomerActivityReportResponse CustomerActivity(CustomerActivityReportRequest request);

        [OperationContract]
        GetCustomerRankingReportResponse CustomerRanking(GetCustomerRankingReportRequest request);

        [OperationContract]
        DispatchServiceHistoryReportResponse DispatchServiceHistory(DispatchServiceHistoryReportRequest request);
        
        /// <summary>
        /// PeriodicTotals is the wire name, while the types are named
        /// GetComparativePeriodicTotalsExtended.
        /// </summary>
        [OperationContract]
        GetComparativePeriodicTotalsExtendedResponse PeriodicTotals(GetComparativePeriodicTotalsExtendedRequest request);

        [OperationContract]
        GetInventoryAdjustmentsReportResponse InventoryAdjustmentsReport(GetInventoryAdjustmentsReportRequest request);

        [OperationContract]
        EditReportDefinitionResponse EditReportDefinition(EditReportDefinitionRequest request);

        [OperationContract]
        ShrunkUnshrunkReportResponse ShrunkUnshrunkReport(ShrunkUnshrunkReportRequest request);

        [OperationContract]
        InventoryStatusReportResponse InventoryStatusReport(InventoryStatusReportRequest request);

        [OperationContract]
        MtdInventoryActivityReportResponse MtdInventoryActivityReport(MtdInventoryActivityReportRequest request);

        [OperationContract]
        InventoryValuationReportResponse InventoryValuationReport(InventoryValuationReportRequest request);

        [OperationContract]
        TicketsByInventoryPackReportResponse TicketsByInventoryPackReport(TicketsByInventoryPackReportRequest request);

        /// <summary>
        /// The sales invoice, delivery ticket, pack list, bill of lading and sales order reports
        /// each have their own operation and types.
        /// </summary>
        [OperationContract]
        GetSalesInvoiceReportResponse GetSalesInvoiceReport(GetSalesInvoiceReportRequest request);

        [OperationContract]
        GetDeliveryTicketReportResponse GetDeliveryTicketReport(GetDeliveryTicketReportRequest request);

        [OperationContract]
        GetPackListReportResponse GetPackListReport(GetPackListReportRequest request);

        [OperationContract]
        GetBillOfLadingReportResponse GetBillOfLadingReport(GetBillOfLadingReportRequest request);

        [OperationContract]
        GetSalesOrderReportResponse GetSalesOrderReport(GetSalesOrderReportRequest request);

        /// <summary>
        /// Inventory tag print and tag slip print are separate operations, as is the container tag
        /// print further down.
        /// </summary>
        [OperationContract]
        GetInventoryTagPrintResponse GetInventoryTagPrint(GetInventoryTagPrintRequest request);

        [OperationContract]
        ShipmentProfitReportResponse ShipmentProfitReport(ShipmentProfitReportRequest request);

        [OperationContract]
        GetGeneralLedgerReportResponse GetGeneralLedgerReport(GetGeneralLedgerReportRequest request);

        [OperationContract]
        ShipmentsMtdByInventoryReportResponse ShipmentsMtdByInventoryReport(ShipmentsMtdByInventoryReportRequest request);

        [OperationContract]
        GetInventoryTagSlipPrintResponse GetInventoryTagSlipPrint(GetInventoryTagSlipPrintRequest request);
        
        [OperationContract]
        PurchaseTaxExtendedResponse PurchaseTaxReport(PurchaseTaxExtendedRequest request);
        
        [OperationContract]
        ContractStatusReportResponse ContractStatusReport(ContractStatusReportRequest request);

        [OperationContract]
        YardTransferReportResponse YardTransferReport(YardTransferReportRequest request);

        [OperationContract]
        YardTransferInProgressReportResponse YardTransferInProgressReport(YardTransferInProgressReportRequest request);

        [OperationContract]
        InvoiceSummaryReportResponse InvoiceSummaryReport(InvoiceSummaryReportRequest request);

        /// <summary>
        /// The parameter name forms the body element name for this operation. Keep it unchanged, or
        /// callers' messages no longer bind.
        /// </summary>
        [OperationContract]
        ShipmentSummaryByMaterialReportResponse ShipmentSummaryByMaterialReport(ShipmentSummaryByMaterialReportRequest reqeust);

        /// <summary>
        /// Shipment summary and shipment summary by material are separate operations with their own
        /// types.
        /// </summary>
        [OperationContract]
        ShipmentSummaryReportResponse ShipmentSummaryReport(ShipmentSummaryReportRequest request);

        [OperationContract]
        InventoryTrendsReportResponse InventoryTrendsReport(InventoryTrendsReportRequest request);

        [OperationContract]
        CustomerRewardsReportResponse CustomerRewardsReport(CustomerRewardsReportRequest request);

        [OperationContract]
        SaveReportTemplateResponse SaveReportTemplate(SaveReportTemplateRequest request);

        [OperationContract]
        GetGenericReportTemplateListResponse GetGenericReportTemplateList(GetGenericReportTemplateListRequest request);

        [OperationContract]
        InventoryPackHistoryReportResponse InventoryPackHistoryReport(InventoryPackHistoryReportRequest request);

        [OperationContract]
        GetContainerTagPrintResponse GetContainerTagPrint(GetContainerTagPrintRequest request);

        /// <summary>
        /// User reports and report-to-role cross links close the region, and both are ordinary
        /// request-reply operations.
        /// </summary>
        [OperationContract]
        GetUserReportsResponse GetUserReports(GetUserReportsRequest request);

        [OperationContract]
        AddReportToRoleXLinkResponse AddReportToRoleXLink(AddReportToRoleXLinkRequest request);
        #endregion

        #region ScaleWeightOverride Methods
        /// <summary>
        /// This is the only operation in its region, and its method name leaves out the Get and
        /// Report parts of its type names.
        /// </summary>
        [OperationContract]
        GetSalesScaleWeightOverridesReportResponse OverridesSalesScaleWeight(GetSalesScaleWeightOverridesReportRequest request);
        #endregion

        #region Third Party Reports
        /// <summary>
        /// Each report here is its own request-reply operation, and several method names, such as
        /// PurchaseAdjustment and UserPosition, differ from their type names.
        /// </summary>
        [OperationContract]
        VoidedItemsReportResponse VoidedItemsReport(VoidedItemsReportRequest request);

        [OperationContract]
        TicketAdjustmentReportResponse TicketAdjustmentReport(TicketAdjustmentReportRequest request);

        [OperationContract]
        PurchasesByInventoryItemResponse PurchasesByInventoryItem(PurchasesByInventoryItemRequest request);

        [OperationContract]
        CustomerEzCashPostcardReportResponse CustomerEzCashPostcardReport(CustomerEzCashPostcardReportRequest request);

        [OperationContract]
        GetWeightOnlyTicketsResponse GetWeightOnlyTickets(GetWeightOnlyTicketsRequest request);

        [OperationContract]
        PurchaseAdjustmentsExtendedResponse PurchaseAdjustment(PurchaseAdjustmentsExtendedRequest request);

        /// <summary>
        /// The method and type names agree letter for letter, so
        /// ReportShimpentBrokerageProfitability is the name clients call.
        /// </summary>
        [OperationContract]
        ReportShimpentBrokerageProfitabilityResponse ReportShimpentBrokerageProfitability(ReportShimpentBrokerageProfitabilityRequest request);

        [OperationContract]
        AddRemoveCashReportResponse AddRemoveCashReport(AddRemoveCashReportRequest request);

        [OperationContract]
        EZCashPaymentReportResponse EZCashPaymentReport(EZCashPaymentReportRequest request);

        [OperationContract]
        UserPositionReportResponse UserPosition(UserPositionReportRequest request);

        [OperationContract]
        CommodityPriceChangeReportResponse CommodityPriceChangeReport(CommodityPriceChangeReportRequest request);

        [OperationContract]
        TicketsAwaitingApprovalExtendedResponse TicketsAwaitingApprovalReport(TicketsAwaitingApprovalExtendedRequest request);
        
        [OperationContract]
        PurchaseOrderStatusExtendedResponse PurchaseOrderStatusReport(PurchaseOrderStatusExtendedRequest request);

        [OperationContract]
        GetEzCashPaymentsResponse GetEzCashPayments(GetEzCashPaymentsRequest request);

        [OperationContract]
        GLSalesReportResponse GLSalesReport(GLSalesReportRequest request);

        [OperationContract]
        WeightVariancesByMillReportResponse WeightVariancesByMillReport(WeightVariancesByMillReportRequest request);

        [OperationContract]
        ContractPositionByMaterialReportResponse ContractPositionByMaterialReport(ContractPositionByMaterialReportRequest request);

        [OperationContract]
        LocalComputerScaleLogReportResponse LocalComputerScaleLogReport(LocalComputerScaleLogReportRequest request);

        /// <summary>
        /// The wire name is TicketStatusReport, while the types are named TicketStatusExtended.
        /// </summary>
        [OperationContract]
        TicketStatusExtendedResponse TicketStatusReport(TicketStatusExtendedRequest request);
        #endregion

        #region Rules

        #region Rule Events
        /// <summary>
        /// Rule events have list, single and save operations with their own types.
        /// </summary>
        [OperationContract]
        GetRuleEventsResponse GetRuleEvents(GetRuleEventsRequest request);

        [OperationContract]
        GetRuleEventResponse GetRuleEvent(GetRuleEventRequest request);

        [OperationContract]
        SaveRuleEventResponse SaveRuleEvent(SaveRuleEventRequest request);

        #endregion

        #region Rules
        /// <summary>
        /// Rules have list, single, save and evaluate operations, and EvaluateRules is a call
        /// separate from SaveRule.
        /// </summary>
        [OperationContract]
        GetRulesResponse GetRules(GetRulesRequest request);

        [OperationContract]
        GetRuleResponse GetRule(GetRuleRequest request);

        [OperationContract]
        SaveRuleResponse SaveRule(SaveRuleRequest request);

        [OperationContract]
        EvaluateRulesResponse EvaluateRules(EvaluateRulesRequest request);

        #endregion

        #region ConfiguredRules
        /// <summary>
        /// Configured rules offer reads by category and singly, default parameters, save, sequence
        /// save, delete and a rules-files read.
        /// </summary>
        [OperationContract]
        GetConfiguredRulesByCategoryResponse GetConfiguredRulesByCategory(GetConfiguredRulesByCategoryRequest request);

        [OperationContract]
        GetConfiguredRuleResponse GetConfiguredRule(GetConfiguredRuleRequest request);

        [OperationContract]
        GetRuleDefaultParametersResponse GetRuleDefaultParameters(GetRuleDefaultParametersRequest request);

        [OperationContract]
        SaveConfiguredRuleResponse SaveConfiguredRule(SaveConfiguredRuleRequest request);

        /// <summary>
        /// The method and type names agree letter for letter, so callers use
        /// SaveCongfiguredRuleSequence as written.
        /// </summary>
        [OperationContract]
        SaveCongfiguredRuleSequenceResponse SaveCongfiguredRuleSequence(SaveCongfiguredRuleSequenceRequest request);

        /// <summary>
        /// DeleteRule sits among the configured rule operations, and its types are named
        /// DeleteRule.
        /// </summary>
        [OperationContract]
        DeleteRuleResponse DeleteRule(DeleteRuleRequest request);

        [OperationContract]
        GetRulesFilesResponse GetRulesFiles(GetRulesFilesRequest request);
        #endregion

        #region RuleResultByTicket
        /// <summary>
        /// The request parameter name is part of the message contract here as well. Renaming it
        /// breaks existing callers.
        /// </summary>
        [OperationContract]
        GetRuleResultByTicketResponse GetRuleResultByTicket(GetRuleResultByTicketRequest reqeust);

        [OperationContract]
        SaveRuleResultByTicketResponse SaveRuleResultByTicket(SaveRuleResultByTicketRequest request);
        #endregion
        #endregion

        #region Run Query

        #region Schema
        /// <summary>
        /// This is qualified with the Schema namespace and is the only operation in the Run Query
        /// region.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Schema.GetSchemaResponse GetSchema(RequestAndResponse.Schema.GetSchemaRequest request);
        #endregion

        #endregion

        #region BelmeVexService
        /// <summary>
        /// Transactions, logs and log items are read, and logs are saved and updated, by five
        /// separate operations.
        /// </summary>
        [OperationContract]
        GetBelmeVexServiceTransactionsResponse GetBelmeVexServiceTransactions(GetBelmeVexServiceTransactionsRequest request);

        [OperationContract]
        GetBelmeVexServiceLogsResponse GetBelmeVexServiceLogs(GetBelmeVexServiceLogsRequest request);

        [OperationContract]
        GetBelmeVexServiceLogItemsResponse GetBelmeVexServiceLogItems(GetBelmeVexServiceLogItemsRequest request);

        [OperationContract]
        SaveBelmeVexServiceLogResponse SaveBelmeVexServiceLog(SaveBelmeVexServiceLogRequest request);

        [OperationContract]
        UpdateBelmeVexServiceLogResponse UpdateBelmeVexServiceLog(UpdateBelmeVexServiceLogRequest request);
        #endregion      

        #region FenlaRaHelp

        /// <summary>
        /// This is the only operation in its region.
        /// </summary>
        [OperationContract]
        GetFenlaRaHelpTopicResponse GetFenlaRaHelpTopic(GetFenlaRaHelpTopicRequest request);
        #endregion

        #region Security

        #region Session
        /// <summary>
        /// The session operations check, create, list, add and remove sessions. No SessionMode is
        /// set and no operation is marked initiating or terminating, so these operations are not
        /// tied to a WCF session and may be called in any order.
        /// </summary>
        [OperationContract]
        GetIsSessionValidResponse GetIsSessionValid(GetIsSessionValidRequest request);

        [OperationContract]
        GetNewSessionResponse GetNewSession(GetNewSessionRequest request);

        [OperationContract]
        GetSessionsByUserIdResponse GetSessionsByUserId(GetSessionsByUserIdRequest request);

        [OperationContract]
        RemoveSessionResponse RemoveSession(RemoveSessionRequest request);

        [OperationContract]
        AddSessionResponse AddSession(AddSessionRequest request);
        #endregion

        #region SessionItem
        /// <summary>
        /// Session items are added and removed by their own operations.
        /// </summary>
        [OperationContract]
        AddSessionItemResponse AddSessionItem(AddSessionItemRequest request);

        [OperationContract]
        RemoveSessionItemResponse RemoveSessionItem(RemoveSessionItemRequest request);

        [OperationContract]
        RemoveSessionsByUserIdResponse RemoveSessionsByUserId(RemoveSessionsByUserIdRequest request);

        /// <summary>
        /// RemoveSessionsByWorkstation reuses the by-user request and response types. Whatever the
        /// request carries, the operation name picks workstation removal over user removal.
        /// </summary>
        [OperationContract]
        RemoveSessionsByUserIdResponse RemoveSessionsByWorkstation(RemoveSessionsByUserIdRequest request);

        /// <summary>
        /// Remove-all and remove-many are separate from the by-user and by-workstation removals,
        /// each with its own types.
        /// </summary>
        [OperationContract]
        RemoveAllSessionsResponse RemoveAllSessions(RemoveAllSessionsRequest request);
        
        [OperationContract]
        RemoveSessionsResponse RemoveSessions(RemoveSessionsRequest request);
        #endregion

        #region Settlement
        /// <summary>
        /// Settlements have save and list operations.
        /// </summary>
        [OperationContract]
        SaveSettlementResponse SaveSettlement(SaveSettlementRequest request);
        [OperationContract]
        GetSettlementListResponse GetSettlementList(GetSettlementListRequest request);
        #endregion
        
        #endregion

        #region Setting

        /// <summary>
        /// Most setting operations are qualified with the Setting namespace and come in get and
        /// update pairs per area: customer search, buy, shipping, inventory, id data capture,
        /// signature, fingerprint, other devices, imaging and check printing.
        /// </summary>
        [OperationContract]
        GetSettingResponse GetSetting(GetSettingRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingResponse UpdateSetting(RequestAndResponse.Setting.UpdateSettingRequest request);

        [OperationContract]
        GetClientsAssignedToSettingResponse GetClientsAssignedToSetting(GetClientsAssignedToSettingRequest request);

        [OperationContract]
        RequestAndResponse.Setting.GetSettingModulesResponse GetSettingModules(RequestAndResponse.Setting.GetSettingModulesRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingModulesResponse UpdateSettingModules(RequestAndResponse.Setting.UpdateSettingModulesRequest request);

        #region Customer Search
        [OperationContract]
        RequestAndResponse.Setting.GetSettingCustomerSearchResponse GetSettingCustomerSearch(RequestAndResponse.Setting.GetSettingCustomerSearchRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingCustomerSearchResponse UpdateSettingCustomerSearch(RequestAndResponse.Setting.UpdateSettingCustomerSearchRequest request);

        #endregion
        #region Buy
        [OperationContract]
        RequestAndResponse.Setting.GetSettingBuyResponse GetSettingBuy(RequestAndResponse.Setting.GetSettingBuyRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingBuyResponse UpdateSettingBuy(RequestAndResponse.Setting.UpdateSettingBuyRequest request);

        #endregion

        #region Shipping
        [OperationContract]
        RequestAndResponse.Setting.GetSettingShippingResponse GetSettingShipping(RequestAndResponse.Setting.GetSettingShippingRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingShippingResponse UpdateSettingShipping(RequestAndResponse.Setting.UpdateSettingShippingRequest request);

        #endregion

        #region Inventory
        [OperationContract]
        RequestAndResponse.Setting.GetSettingInventoryResponse GetSettingInventory(RequestAndResponse.Setting.GetSettingInventoryRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingInventoryResponse UpdateSettingInventory(RequestAndResponse.Setting.UpdateSettingInventoryRequest request);

        #endregion

        #region Id Data Capture
        [OperationContract]
        RequestAndResponse.Setting.GetSettingIdDataCaptureResponse GetSettingIdDataCapture(RequestAndResponse.Setting.GetSettingIdDataCaptureRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingIdDataCaptureResponse UpdateSettingIdDataCapture(RequestAndResponse.Setting.UpdateSettingIdDataCaptureRequest request);
        #endregion

        #region Signature
        [OperationContract]
        RequestAndResponse.Setting.GetSettingSignatureResponse GetSettingSignature(RequestAndResponse.Setting.GetSettingSignatureRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingSignatureResponse UpdateSettingSignature(RequestAndResponse.Setting.UpdateSettingSignatureRequest request);
        #endregion

        #region Finger Print
        [OperationContract]
        RequestAndResponse.Setting.GetSettingFingerprintResponse GetSettingFingerprint(RequestAndResponse.Setting.GetSettingFingerprintRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingFingerprintResponse UpdateSettingFingerprint(RequestAndResponse.Setting.UpdateSettingFingerprintRequest request);
        #endregion

        #region Other Devices
        [OperationContract]
        RequestAndResponse.Setting.GetSettingOtherDevicesResponse GetSettingOtherDevices(RequestAndResponse.Setting.GetSettingOtherDevicesRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingOtherDevicesResponse UpdateSettingOtherDevices(RequestAndResponse.Setting.UpdateSettingOtherDevicesRequest request);
        #endregion

        #region Imaging
        [OperationContract]
        RequestAndResponse.Setting.GetSettingImagingResponse GetSettingImaging(RequestAndResponse.Setting.GetSettingImagingRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingImagingResponse UpdateSettingImaging(RequestAndResponse.Setting.UpdateSettingImagingRequest request);
        #endregion
        #region Check Printing
        [OperationContract]
        RequestAndResponse.Setting.GetSettingCheckPrintingResponse GetSettingCheckPrinting(RequestAndResponse.Setting.GetSettingCheckPrintingRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingCheckPrintingResponse UpdateSettingCheckPrinting(RequestAndResponse.Setting.UpdateSettingCheckPrintingRequest request);
        #endregion
        #region Global Setting Methods

        /// <summary>
        /// The global setting operations add, remove and copy settings, read the form setting,
        /// category form type and form parameter collections, and update the form setting and local
        /// bill of lading collections, which also have reads.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Setting.AddSettingResponse AddSetting(RequestAndResponse.Setting.AddSettingRequest request);

        [OperationContract]
        RequestAndResponse.Setting.RemoveSettingResponse RemoveSetting(RequestAndResponse.Setting.RemoveSettingRequest request);

        [OperationContract]
        RequestAndResponse.Setting.GetSettingFormSettingCollectionResponse GetSettingFormSettingCollection(RequestAndResponse.Setting.GetSettingFormSettingCollectionRequest request);

        [OperationContract]
        RequestAndResponse.Setting.GetCategoryFormTypeCollectionResponse GetCategoryFormTypeCollection(RequestAndResponse.Setting.GetCategoryFormTypeCollectionRequest request);

        [OperationContract]
        RequestAndResponse.Setting.GetSettingFormParameterCollectionResponse GetSettingFormParameterCollection(RequestAndResponse.Setting.GetSettingFormParameterCollectionRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingFormSettingCollectionResponse UpdateSettingFormSettingCollection(RequestAndResponse.Setting.UpdateSettingFormSettingCollectionRequest request);

        [OperationContract]
        RequestAndResponse.Setting.GetSettingLocalBillOfLadingSettingCollectionResponse GetSettingLocalBillOfLadingSettingCollection(RequestAndResponse.Setting.GetSettingLocalBillOfLadingSettingCollectionRequest request);

        [OperationContract]
        RequestAndResponse.Setting.UpdateSettingLocalBillOfLadingSettingCollectionResponse UpdateSettingLocalBillOfLadingSettingCollection(RequestAndResponse.Setting.UpdateSettingLocalBillOfLadingSettingCollectionRequest request);

        [OperationContract]
        RequestAndResponse.Setting.CopySettingResponse CopySetting(RequestAndResponse.Setting.CopySettingRequest request);

        #endregion
        #endregion

        #region Shipment
        /// <summary>
        /// Shipment search and suggestions sit in a region of their own; a later region with the
        /// same label holds the shipment writes.
        /// </summary>
        [OperationContract]
        SearchShipmentResponse SearchShipment(SearchShipmentRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetShipmentAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);
        #endregion

        #region ShippingContract
        /// <summary>
        /// Contracts offer search, suggestions, save, single, plural and by-status operations.
        /// </summary>
        [OperationContract]
        SearchContractResponse SearchContract(SearchContractRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetContractAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        SaveContractResponse SaveContract(SaveContractRequest request);

        [OperationContract]
        GetContractResponse GetContract(GetContractRequest request);

        [OperationContract]
        GetContractsResponse GetContracts(GetContractsRequest request);

        [OperationContract]
        GetContractsByStatusResponse GetContractsByStatus(GetContractsByStatusRequest request);

        #endregion

        #region Shipment
        /// <summary>
        /// Shipments are saved whole or by items and read singly, by customer, by id list, by
        /// status, by status for mobile and by contract.
        /// </summary>
        [OperationContract]
        SaveShipmentResponse SaveShipment(SaveShipmentRequest request);

        [OperationContract]
        SaveShipmentItemsResponse SaveShipmentItems(SaveShipmentItemsRequest request);

        [OperationContract]
        GetShipmentResponse GetShipment(GetShipmentRequest request);

        [OperationContract]
        GetShipmentsByCustomerResponse GetShipmentsByCustomer(GetShipmentsByCustomerRequest request);

        [OperationContract]
        GetShipmentsByIdListResponse GetShipmentsByIdList(GetShipmentsByIdListRequest request);

        [OperationContract]
        GetShipmentsByStatusResponse GetShipmentsByStatus(GetShipmentsByStatusRequest request);

        [OperationContract]
        GetShipmentsByStatusForMobileResponse GetShipmentsByStatusForMobile(GetShipmentsByStatusForMobileRequest request);

        [OperationContract]
        GetShipmentsByContractResponse GetShipmentsByContract(GetShipmentsByContractRequest request);
        #endregion

        #region PackList

        /// <summary>
        /// Pack lists are saved and read, with the singular read named GetPackingList.
        /// GetPackingListsByShipment here is separate from GetPackListsByShipment in the shipping
        /// region.
        /// </summary>
        [OperationContract]
        SavePackListResponse SavePackList(SavePackListRequest request);

        [OperationContract]
        GetPackingListResponse GetPackingList(GetPackingListRequest request);

        [OperationContract]
        GetPackingListsByShipmentResponse GetPackingListsByShipment(GetPackingListsByShipmentRequest request);

        [OperationContract]
        GetPackListsByContractResponse GetPackListsByContract(GetPackListsByContractRequest request);
        #endregion

        #region ShippingMenu
        /// <summary>
        /// The shipping menu reads cover contracts by customer, combo lists, contract items for a
        /// shipment, pack lists for a shipment, and packs by contract item or by transfer sent
        /// items.
        /// </summary>
        [OperationContract]
        GetContractsByCustomerResponse GetContractsByCustomer(GetContractsByCustomerRequest request);

        [OperationContract]
        GetContractComboListsResponse GetContractComboLists(GetContractComboListsRequest request);

        [OperationContract]
        GetContractItemsForShipmentResponse GetContractItemsForShipment(GetContractItemsForShipmentRequest request);

        [OperationContract]
        GetPacksByContractItemResponse GetPacksByContractItem(GetPacksByContractItemRequest request);

        [OperationContract]
        GetPacksByTransferSentItemsResponse GetPacksByTransferSentItems(GetPacksByTransferSentItemsRequest request);

        [OperationContract]
        GetPackListsForShipmentResponse GetPackListsForShipment(GetPackListsForShipmentRequest request);

        /// <summary>
        /// GetPacksByTransferSentItem and GetPacksByTransferSentItems are separate operations, not
        /// overloads.
        /// </summary>
        [OperationContract]
        GetPacksByTransferSentItemResponse GetPacksByTransferSentItem(GetPacksByTransferSentItemRequest request);
        #endregion
        #region Shipping
        /// <summary>
        /// The shipping region holds invoices, contracts, shipments, transfers, pack lists and
        /// ticket links. Every operation is a separate request-reply call, so multi-step work is a
        /// sequence of messages.
        /// </summary>
        [OperationContract]
        SaveInvoiceResponse SaveInvoice(SaveInvoiceRequest request);

        /// <summary>
        /// SaveInvoiceIsPaid is a separate write beside SaveInvoice, with its own types.
        /// </summary>
        [OperationContract]
        SaveInvoiceIsPaidResponse SaveInvoiceIsPaid(SaveInvoiceIsPaidRequest request);

        [OperationContract]
        GetInvoiceResponse GetInvoice(GetInvoiceRequest request);

        [OperationContract]
        GetContractsByDocumentNumberResponse GetContractsByDocumentNumber(GetContractsByDocumentNumberRequest request);

        [OperationContract]
        GetContractByInventoryResponse GetContractByInventory(GetContractByInventoryRequest request);

        [OperationContract]
        GetShipmentExtendedListResponse GetShipmentExtendedList(GetShipmentExtendedListRequest request);

        [OperationContract]
        GetShipmentByShipmentNumberResponse GetShipmentByShipmentNumber(GetShipmentByShipmentNumberRequest request);

        [OperationContract]
        GetShipmentLinesForViewerResponse GetShipmentLinesForViewer(GetShipmentLinesForViewerRequest request);

        [OperationContract]
        GetSearchContractsResponse GetSearchContracts(GetSearchContractsRequest request);

        [OperationContract]
        GetSearchShipmentsResponse GetSearchShipments(GetSearchShipmentsRequest request);

        [OperationContract]
        GetPackListsByShipmentResponse GetPackListsByShipment(GetPackListsByShipmentRequest request);

        [OperationContract]
        CopyContractResponse CopyContract(CopyContractRequest request);

        [OperationContract]
        GetShipmentForEditResponse GetShipmentForEdit(GetShipmentForEditRequest request);

        /// <summary>
        /// Spot contracts are saved and voided by two operations, and nothing in the contract
        /// orders them.
        /// </summary>
        [OperationContract]
        SaveSpotContractResponse SaveSpotContract(SaveSpotContractRequest request);

        [OperationContract]
        VoidSpotContractResponse VoidSpotContract(VoidSpotContractRequest request);

        [OperationContract]
        UpdateContractHeadResponse UpdateContractHead(UpdateContractHeadRequest request);

        /// <summary>
        /// Transfer sent heads, transfer sent items and received transfers are saved by separate
        /// operations, and SaveTransferSentHead further down is another write of its own.
        /// </summary>
        [OperationContract]
        SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request);

        [OperationContract]
        SaveTransferSentItemResponse SaveTransferSentItem(SaveTransferSentItemRequest request);

        [OperationContract]
        SaveTransferReceivedResponse SaveTransferReceived(SaveTransferReceivedRequest request);

        [OperationContract]
        GetSentTransfersForReceivedResponse GetSentTransfersForReceived(GetSentTransfersForReceivedRequest request);

        [OperationContract]
        GetTransferSentResponse GetTransferSent(GetTransferSentRequest request);

        [OperationContract]
        GetTransferPackingListResponse GetTransferPackingList(GetTransferPackingListRequest request);

        [OperationContract]
        GetPacksByInventoryItemResponse GetPacksByInventoryItem(GetPacksByInventoryItemRequest request);

        [OperationContract]
        VoidTransferSentResponse VoidTransferSent(VoidTransferSentRequest request);

        [OperationContract]
        GetExistingTransferReceivablesResponse GetExistingTransferReceivables(GetExistingTransferReceivablesRequest request);

        [OperationContract]
        CheckTransfersResponse CheckTransfers(CheckTransfersRequest request);

        [OperationContract]
        SaveTransferSentHeadResponse SaveTransferSentHead(SaveTransferSentHeadRequest request);

        [OperationContract]
        GetContractFromShipmentResponse GetContractFromShipment(GetContractFromShipmentRequest request);

        [OperationContract]
        GetContractForShipmentInfoResponse GetContractForShipmentInfo(GetContractForShipmentInfoRequest request);

        [OperationContract]
        GetShipmentsByBookingResponse GetShipmentsByBooking(GetShipmentsByBookingRequest request);

        [OperationContract]
        SetPackListStatusResponse SetPackListStatus(SetPackListStatusRequest request);

        [OperationContract]
        GetShipmentsByContainerResponse GetShipmentsByContainer(GetShipmentsByContainerRequest request);

        [OperationContract]
        UpdateShipmentContainerResponse UpdateShipmentContainer(UpdateShipmentContainerRequest request);

        [OperationContract]
        UpdateShipmentPictureReviewResponse UpdateShipmentPictureReview(UpdateShipmentPictureReviewRequest request);

        [OperationContract]
        UpdateShipmentFetchStatusResponse UpdateShipmentFetchStatus(UpdateShipmentFetchStatusRequest request);

        [OperationContract]
        CreateInvoiceFromShipmentsResponse CreateInvoiceFromShipments(CreateInvoiceFromShipmentsRequest request);

        [OperationContract]
        CheckPackListInvoiceStatusResponse CheckPackListInvoiceStatus(CheckPackListInvoiceStatusRequest request);

        [OperationContract]
        SetContractAutoSendEmailResponse SetContractAutoSendEmail(SetContractAutoSendEmailRequest request);

        [OperationContract]
        UpdateTransferPackListByItemResponse UpdateTransferPackListByItem(UpdateTransferPackListByItemRequest request);

        /// <summary>
        /// Information is not imported by a using directive. As a qualifier it is looked up from
        /// the enclosing namespace outward, so these three transfer operations bind to the types
        /// found there.
        /// </summary>
        [OperationContract]
        Information.RemoveTransferPackListItemsByTransferSentItemIdResponse RemoveTransferPackListItemsByTransferSentItemId(Information.RemoveTransferPackListItemsByTransferSentItemIdRequest request);
        
        [OperationContract]
        Information.GetTransferSentItemsResponse GetTransferSentItems(Information.GetTransferSentItemsRequest request);

        [OperationContract]
        Information.RejectTransferSentItemResponse RejectTransferSentItem(Information.RejectTransferSentItemRequest request);

        /// <summary>
        /// Changing a shipment's contract and changing its items' contract items are two
        /// operations, so a caller that needs both sends two messages.
        /// </summary>
        [OperationContract]
        ChangeShipmentContractResponse ChangeShipmentContract(ChangeShipmentContractRequest request);

        [OperationContract]
        ChangeShipmentItemsContractItemsResponse ChangeShipmentItemsContractItems(ChangeShipmentItemsContractItemsRequest request);

        [OperationContract]
        GetCommodityForLooseShipmentResponse GetCommodityForLooseShipment(GetCommodityForLooseShipmentRequest request);

        [OperationContract]
        SaveContractItemResponse SaveContractItem(SaveContractItemRequest request);

        [OperationContract]
        GetContractItemShippedAmountsResponse GetContractItemShippedAmounts(GetContractItemShippedAmountsRequest request);

        /// <summary>
        /// Tickets are found for assignment, linked and unlinked through cross-link operations, and
        /// read back as associated tickets. Each step is its own call.
        /// </summary>
        [OperationContract]
        GetTicketsAssignableToShipmentResponse GetTicketsAssignableToShipment(GetTicketsAssignableToShipmentRequest request);

        [OperationContract]
        AddShipmentHeadTicketHeadXLinkResponse AddShipmentHeadTicketHeadXLink(AddShipmentHeadTicketHeadXLinkRequest request);

        [OperationContract]
        DeleteShipmentHeadTicketHeadXLinkResponse DeleteShipmentHeadTicketHeadXLink(DeleteShipmentHeadTicketHeadXLinkRequest request);

        [OperationContract]
        GetTicketsAssociatedWithShipmentResponse GetTicketsAssociatedWithShipment(GetTicketsAssociatedWithShipmentRequest request);

        [OperationContract]
        UpdateShipmentHeadFreightCostResponse UpdateShipmentHeadFreightCost(UpdateShipmentHeadFreightCostRequest request);

        [OperationContract]
        GetContractItemResponse GetContractItem(GetContractItemRequest request);

        [OperationContract]
        CheckPackListOnShipmentResponse CheckPackListOnShipment(CheckPackListOnShipmentRequest request);

        #region Mobile Shipping Methods

        /// <summary>
        /// The mobile shipping operations read contracts and save pack lists and packs by tag, each
        /// with its own types.
        /// </summary>
        [OperationContract]
        GetMobileContractsResponse GetMobileContracts(GetMobileContractsRequest request);

        [OperationContract]
        SaveMobilePackListResponse SaveMobilePackList(SaveMobilePackListRequest request);

        [OperationContract]
        SaveMobilePacksByTagResponse SaveMobilePacksByTag(SaveMobilePacksByTagRequest request);
        #endregion

        [OperationContract]
        GetHeldShipmentCountResponse GetHeldShipmentCount(GetHeldShipmentCountRequest request);

        [OperationContract]
        GetInventoryForShippingMenuResponse GetInventoryForShippingMenu(GetInventoryForShippingMenuRequest request);

        [OperationContract]
        AddPackToContractItemResponse AddPackToContractItem(AddPackToContractItemRequest request);

        /// <summary>
        /// AddPackToContractItem and AddPackAsAdditionalContractItem share request and response
        /// types. The operation called decides whether the pack goes onto an existing contract item
        /// or becomes an additional one.
        /// </summary>
        [OperationContract]
        AddPackToContractItemResponse AddPackAsAdditionalContractItem(AddPackToContractItemRequest request);

        [OperationContract]
        AddPackToPackingListResponse AddPackToPackingList(AddPackToPackingListRequest request);

        [OperationContract]
        VoidContractItemResponse VoidContractItem(VoidContractItemRequest request);

        /// <summary>
        /// Adding a pack to a packing list and removing one are separate operations with separate
        /// types.
        /// </summary>
        [OperationContract]
        RemovePackFromPackListResponse RemovePackFromPackList(RemovePackFromPackListRequest request);

        /// <summary>
        /// The method name and the request and response type names are spelled differently. Callers
        /// address the operation by the method name, AddEmptyPackListToShipment.
        /// </summary>
        [OperationContract]
        AddEmtpyPackListToShipmentResponse AddEmptyPackListToShipment(AddEmtpyPackListToShipmentRequest request);
        #endregion

        #region ShippingMenu Lock Methods

        #region Shipment Lock Methods
        /// <summary>
        /// Shipment locks follow the lock, check, unlock, unlock-all and get-all set, plus a
        /// by-user unlock that uses shared types.
        /// </summary>
        [OperationContract]
        LockShipmentResponse LockShipment(LockShipmentRequest request);

        [OperationContract]
        CheckShipmentLockResponse CheckShipmentLock(CheckShipmentLockRequest request);

        [OperationContract]
        UnlockShipmentResponse UnlockShipment(UnlockShipmentRequest request);

        [OperationContract]
        UnlockAllShipmentsResponse UnlockAllShipments(UnlockAllShipmentsRequest request);

        [OperationContract]
        GetAllLockedShipmentsResponse GetAllLockedShipments(GetAllLockedShipmentsRequest request);

        /// <summary>
        /// UnlockItemsByUserRequest and UnlockItemsByUserResponse serve the shipment,
        /// transfer-sent, booking, pack-list and ticket "by user" unlocks. Changing them affects
        /// all five operations.
        /// </summary>
        [OperationContract]
        UnlockItemsByUserResponse UnlockShipmentsByUser(UnlockItemsByUserRequest request);
        #endregion

        #region TransferSent Lock Methods
        /// <summary>
        /// Transfer-sent locks use their own types for every call except the by-user unlock.
        /// </summary>
        [OperationContract]
        LockTransferSentResponse LockTransferSent(LockTransferSentRequest request);

        [OperationContract]
        CheckTransferSentLockResponse CheckTransferSentLock(CheckTransferSentLockRequest request);

        [OperationContract]
        UnlockTransferSentResponse UnlockTransferSent(UnlockTransferSentRequest request);

        [OperationContract]
        UnlockAllTransferSentResponse UnlockAllTransferSent(UnlockAllTransferSentRequest request);

        /// <summary>
        /// This uses the shared by-user unlock types. The operation name limits it to transfer-sent
        /// records.
        /// </summary>
        [OperationContract]
        UnlockItemsByUserResponse UnlockTransferSentByUser(UnlockItemsByUserRequest request);

        [OperationContract]
        GetAllLockedTransferSentResponse GetAllLockedTransferSent(GetAllLockedTransferSentRequest request);
        #endregion

        #region Booking Lock Methods
        /// <summary>
        /// Booking locks mirror the shipment lock set.
        /// </summary>
        [OperationContract]
        LockBookingResponse LockBooking(LockBookingRequest request);

        [OperationContract]
        CheckBookingLockResponse CheckBookingLock(CheckBookingLockRequest request);

        [OperationContract]
        UnlockBookingResponse UnlockBooking(UnlockBookingRequest request);

        [OperationContract]
        UnlockAllBookingsResponse UnlockAllBookings(UnlockAllBookingsRequest request);

        [OperationContract]
        GetAllLockedBookingsResponse GetAllLockedBookings(GetAllLockedBookingsRequest request);

        /// <summary>
        /// This uses the shared by-user unlock types. The operation name limits it to bookings.
        /// </summary>
        [OperationContract]
        UnlockItemsByUserResponse UnlockBookingsByUser(UnlockItemsByUserRequest request);
        #endregion

        #region PackList Lock Methods
        /// <summary>
        /// Pack list locks mirror the shipment lock set.
        /// </summary>
        [OperationContract]
        LockPackListResponse LockPackList(LockPackListRequest request);

        [OperationContract]
        CheckPackListLockResponse CheckPackListLock(CheckPackListLockRequest request);

        [OperationContract]
        UnlockPackListResponse UnlockPackList(UnlockPackListRequest request);

        [OperationContract]
        UnlockAllPackListsResponse UnlockAllPackLists(UnlockAllPackListsRequest request);

        [OperationContract]
        GetAllLockedPackListsResponse GetAllLockedPackLists(GetAllLockedPackListsRequest request);

        /// <summary>
        /// This uses the shared by-user unlock types. The operation name limits it to pack lists.
        /// </summary>
        [OperationContract]
        UnlockItemsByUserResponse UnlockPackListsByUser(UnlockItemsByUserRequest request);
        #endregion

        #endregion

        #region Shortcut
        /// <summary>
        /// Shortcuts are read whole, for a user and with positions, and saved with positions.
        /// </summary>
        [OperationContract]
        GetShortcutsResponse GetShortcuts(GetShortcutsRequest request);

        [OperationContract]
        GetShortcutsForUserResponse GetShortcutsForUser(GetShortcutsForUserRequest request);

        [OperationContract]
        GetShortcutAndPositionsResponse GetShortcutAndPositions(GetShortcutAndPositionsRequest request);

        [OperationContract]
        SaveShortcutAndPositionsResponse SaveShortcutAndPositions(SaveShortcutAndPositionsRequest request);

        /// <summary>
        /// The operation is exposed as GetPositions, not after its GetShortcutPositions types.
        /// Clients must call it by that name.
        /// </summary>
        [OperationContract]
        GetShortcutPositionsResponse GetPositions(GetShortcutPositionsRequest request);
        #endregion
        #region SystemVariable
        /// <summary>
        /// System variables are read singly, in the plural and with yards, saved singly or in
        /// batches, and inserted; system numbers are saved by a separate operation.
        /// </summary>
        [OperationContract]
        GetSystemVariableResponse GetSystemVariable(GetSystemVariableRequest request);

        [OperationContract]
        GetSystemVariablesResponse GetSystemVariables(GetSystemVariablesRequest request);

        [OperationContract]
        GetYardsAndVariablesResponse GetYardsAndVariables(GetYardsAndVariablesRequest request);

        [OperationContract]
        SaveSystemVariableResponse SaveSystemVariable(SaveSystemVariableRequest request);

        [OperationContract]
        SaveSystemVariablesResponse SaveSystemVariables(SaveSystemVariablesRequest request);

        /// <summary>
        /// InsertSystemVariable and SaveSystemVariable are separate operations with separate types.
        /// </summary>
        [OperationContract]
        InsertSystemVariableResponse InsertSystemVariable(InsertSystemVariableRequest request);

        [OperationContract]
        SaveSystemNumbersResponse SaveSystemNumbers(SaveSystemNumbersRequest request);

        #endregion
        #region TableLink
        /// <summary>
        /// Every table link operation is qualified with the TableLink namespace.
        /// </summary>
        [OperationContract]
        RequestAndResponse.TableLink.GetTableLinkCollectionResponse GetTableLinkCollection(RequestAndResponse.TableLink.GetTableLinkCollectionRequest request);

        [OperationContract]
        RequestAndResponse.TableLink.AddTableLinkResponse AddTableLink(RequestAndResponse.TableLink.AddTableLinkRequest request);

        [OperationContract]
        RequestAndResponse.TableLink.RemoveTableLinkResponse RemoveTableLink(RequestAndResponse.TableLink.RemoveTableLinkRequest request);

        [OperationContract]
        RequestAndResponse.TableLink.UpdateTableLinkResponse UpdateTableLink(RequestAndResponse.TableLink.UpdateTableLinkRequest request);

        [OperationContract]
        RequestAndResponse.TableLink.UpdateAndRemoveTableLinkCollectionResponse UpdateAndRemoveTableLinkCollection(
            RequestAndResponse.TableLink.UpdateAndRemoveTableLinkCollectionRequest request);

        #endregion
        #region Ticket

        /// <summary>
        /// GetTicketListByCustomer, GetTicketList and GetTicketsByCustomers all return
        /// GetTicketListResponse. A change to that response affects all three operations.
        /// </summary>
        [OperationContract]
        GetTicketListResponse GetTicketListByCustomer(GetTicketListByCustomerRequest request);

        /// <summary>
        /// The pay list by customer has its own response type, unlike the three ticket list
        /// operations that share GetTicketListResponse.
        /// </summary>
        [OperationContract]
        GetTicketPayListByCustomerResponse GetTicketPayListByCustomer(GetTicketPayListByCustomerRequest request);

        [OperationContract]
        GetTicketListResponse GetTicketList(GetTicketListRequest request);

        [OperationContract]
        GetTicketExtendedListResponse GetTicketExtendedList(GetTicketExtendedListRequest request);

        /// <summary>
        /// GetTicket, GetTicketHead, GetTicketById, GetTicketCollection and
        /// GetTicketHeaderByTicketNumber are separate reads with separate types.
        /// </summary>
        [OperationContract]
        GetTicketResponse GetTicket(GetTicketRequest request);

        [OperationContract]
        GetCommodityPricingResponse GetCommodityPricing(GetCommodityPricingRequest request);

        /// <summary>
        /// Whole tickets, heads, items and pay-to data are saved by four separate operations.
        /// Saving a ticket in parts takes several messages, and any of them can fail on its own.
        /// </summary>
        [OperationContract]
        SaveTicketResponse SaveTicket(SaveTicketRequest request);

        [OperationContract]
        SaveTicketHeadResponse SaveTicketHead(SaveTicketHeadRequest request);

        [OperationContract]
        SaveTicketItemResponse SaveTicketItem(SaveTicketItemRequest request);

        [OperationContract]
        SaveTicketPayToResponse SaveTicketPayTo(SaveTicketPayToRequest request);

        [OperationContract]
        GetTicketHeadResponse GetTicketHead(GetTicketHeadRequest request);

        [OperationContract]
        GetReceiptDataResponse GetReceiptData(GetReceiptDataRequest request);

        [OperationContract]
        GetTicketCustomerInfoResponse GetTicketCustomerInfo(GetTicketCustomerInfoRequest request);

        /// <summary>
        /// Hold descriptions are read and saved by a pair of operations.
        /// </summary>
        [OperationContract]
        GetHoldDescriptionsResponse GetHoldDescriptions(GetHoldDescriptionsRequest request);

        [OperationContract]
        SaveHoldDescriptionsResponse SaveHoldDescriptions(SaveHoldDescriptionsRequest request);

        [OperationContract]
        GetHeldTicketsByCustomerResponse GetHeldTicketsByCustomer(GetHeldTicketsByCustomerRequest request);

        [OperationContract]
        CheckCustomerHeldTicketsResponse CheckCustomerHeldTickets(CheckCustomerHeldTicketsRequest request);

        [OperationContract]
        GetTicketLinesForViewerResponse GetTicketLinesForViewer(GetTicketLinesForViewerRequest request);

        [OperationContract]
        GetTicketLinesForRewardResponse GetTicketLinesForReward(GetTicketLinesForRewardRequest request);

        [OperationContract]
        GetTicketItemCommoditiesResponse GetTicketItemCommodities(GetTicketItemCommoditiesRequest request);

        [OperationContract]
        GetReceiptNumberAndCustomerNameResponse GetReceiptNumberAndCustomerName(GetReceiptNumberAndCustomerNameRequest request);

        [OperationContract]
        GetTransportTypesResponse GetTransportTypes(GetTransportTypesRequest request);

        [OperationContract]
        GetTicketsByDeliveryVehicleResponse GetTicketsByDeliveryVehicle(GetTicketsByDeliveryVehicleRequest request);

        [OperationContract]
        GetTicketWithReceiptsResponse GetTicketWithReceipts(GetTicketWithReceiptsRequest request);

        [OperationContract]
        GetTicketHeaderByTicketNumberResponse GetTicketHeaderByTicketNumber(GetTicketHeaderByTicketNumberRequest request);

        [OperationContract]
        GetMostRecentTicketIdResponse GetMostRecentTicketId(GetMostRecentTicketIdRequest request);

        [OperationContract]
        GetTicketTotalAmountDueResponse GetTicketTotalAmountDue(GetTicketTotalAmountDueRequest request);

        [OperationContract]
        GetTicketsByCommodityResponse GetTicketsByCommodity(GetTicketsByCommodityRequest request);

        /// <summary>
        /// The response type name is spelled differently from its request type. Both are used as
        /// they stand, because clients bind to the names in the metadata.
        /// </summary>
        [OperationContract]
        GetAllLockedTicetsResponse GetAllLockedTicets(GetAllLockedTicketsRequest request);

        [OperationContract]
        CheckTicketItemRelatedPackResponse CheckTicketItemRelatedPack(CheckTicketItemRelatedPackRequest request);

        [OperationContract]
        GetTicketItemsRewardLevelResponse GetTicketItemsRewardLevel(GetTicketItemsRewardLevelRequest request);

        [OperationContract]
        GetTicketItemRewardDataResponse GetTicketItemRewardData(GetTicketItemRewardDataRequest request);

        [OperationContract]
        GetReceiptNumberResponse GetReceiptNumber(GetReceiptNumberRequest request);

        [OperationContract]
        GetRelatedTicketsResponse GetRelatedTickets(GetRelatedTicketsRequest request);

        /// <summary>
        /// GetAdvanceTickets takes the same request and returns the same response as
        /// GetRelatedTickets. Only the operation name selects advance tickets.
        /// </summary>
        [OperationContract]
        GetRelatedTicketsResponse GetAdvanceTickets(GetRelatedTicketsRequest request);

        /// <summary>
        /// VoidRelatedTickets is separate from UnvoidTicket at the end of the region, and each
        /// takes its own request type.
        /// </summary>
        [OperationContract]
        VoidRelatedTicketsResponse VoidRelatedTickets(VoidRelatedTicketsRequest request);

        [OperationContract]
        GetTicketItemLogsByDateRangeResponse GetTicketItemLogsByDateRange(GetTicketItemLogsByDateRangeRequest request);

        [OperationContract]
        GetTicketItemsByIdListResponse GetTicketItemsByIdList(GetTicketItemsByIdListRequest request);

        [OperationContract]
        CreateTicketItemLogResponse CreateTicketItemLog(CreateTicketItemLogRequest request);

        [OperationContract]
        GetDefaultTicketItemsResponse GetDefaultTicketItems(GetDefaultTicketItemsRequest request);

        /// <summary>
        /// Several ticket operations here are qualified with the Ticket namespace while their
        /// neighbours are not; each qualification fixes which namespace supplies the type.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Ticket.UpdateTicketHeadCurrencyResponse UpdateTicketHeadCurrency(RequestAndResponse.Ticket.UpdateTicketHeadCurrencyRequest request);

        [OperationContract]
        UpdateTicketHeadPayToResponse UpdateTicketHeadPayTo(UpdateTicketHeadPayToRequest request);

        [OperationContract]
        RequestAndResponse.Ticket.GetBasicTicketHeadWithTicketItemsResponse GetBasicTicketHeadWithTicketItems(RequestAndResponse.Ticket.GetBasicTicketHeadWithTicketItemsRequest request);

        [OperationContract]
        RequestAndResponse.Ticket.GetCustomerTicketsResponse GetCustomerTickets(RequestAndResponse.Ticket.GetCustomerTicketsRequest request);

        [OperationContract]
        AddTicketHeadClosedLogResponse AddTicketHeadClosedLog(AddTicketHeadClosedLogRequest request);

        [OperationContract]
        RequestAndResponse.Ticket.GetTicketCollectionResponse GetTicketCollection(RequestAndResponse.Ticket.GetTicketCollectionRequest request);

        [OperationContract]
        GetCustomersByTicketsResponse GetCustomersByTickets(GetCustomersByTicketsRequest request);

        /// <summary>
        /// This returns the same GetTicketListResponse as the single-customer ticket list
        /// operations, so callers can process the results alike.
        /// </summary>
        [OperationContract]
        GetTicketListResponse GetTicketsByCustomers(GetTicketsByCustomersRequest request);

        [OperationContract]
        UpdateTicketAdvanceIdResponse UpdateTicketAdvanceId(UpdateTicketAdvanceIdRequest request);

        [OperationContract]
        RequestAndResponse.Ticket.GetTicketItemCollectionResponse GetTicketItemCollection(RequestAndResponse.Ticket.GetTicketItemCollectionRequest request);

        /// <summary>
        /// The signature spans two lines, which has no effect on the operation.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Ticket.GetTicketsWithValidationStatusByDateRangeResponse GetTicketsWithValidationStatusByDateRange(
            RequestAndResponse.Ticket.GetTicketsWithValidationStatusByDateRangeRequest request);

        [OperationContract]
        RequestAndResponse.Ticket.GetTicketByIdResponse GetTicketById(RequestAndResponse.Ticket.GetTicketByIdRequest request);

        [OperationContract]
        RequestAndResponse.Ticket.UpdateTicketHeadVehicleResponse UpdateTicketHeadVehicle(RequestAndResponse.Ticket.UpdateTicketHeadVehicleRequest request);

        [OperationContract]
        GetTicketsByVehicleIdentificationNumberSearchResponse GetTicketsByVehicleIdentificationNumberSearch(GetTicketsByVehicleIdentificationNumberSearchRequest request);

        [OperationContract]
        UnvoidTicketResponse UnvoidTicket(UnvoidTicketRequest request);
        #endregion
        #region TicketApproval

        #region TicketApprovalList
        /// <summary>
        /// Approval lists have plural, single and save operations.
        /// </summary>
        [OperationContract]
        GetTicketApprovalListsResponse GetTicketApprovalLists(GetTicketApprovalListsRequest request);

        [OperationContract]
        GetTicketApprovalListResponse GetTicketApprovalList(GetTicketApprovalListRequest request);

        [OperationContract]
        SaveTicketApprovalListResponse SaveTicketApprovalList(SaveTicketApprovalListRequest request);
        #endregion

        #region TicketApproval
        /// <summary>
        /// Approvals are read, saved and searched; approval lists are read for a customer; and
        /// tickets are read by approval user.
        /// </summary>
        [OperationContract]
        GetTicketApprovalsResponse GetTicketApprovals(GetTicketApprovalsRequest request);

        [OperationContract]
        SaveTicketApprovalResponse SaveTicketApproval(SaveTicketApprovalRequest request);

        [OperationContract]
        SearchTicketApprovalResponse SearchTicketApproval(SearchTicketApprovalRequest request);

        [OperationContract]
        GetTicketApprovalListsForCustomerResponse GetTicketApprovalListsForCustomer(GetTicketApprovalListsForCustomerRequest request);

        [OperationContract]
        GetTicketsByApprovalUserResponse GetTicketsByApprovalUser(GetTicketsByApprovalUserRequest request);
        #endregion

        #region TicketApproval Methods
        /// <summary>
        /// Approvals are also saved and read by ticket head id and added to a ticket, and customers
        /// are saved to or deleted from approvals, each by its own operation.
        /// </summary>
        [OperationContract]
        SaveTicketApprovalByTicketHeadIdResponse SaveTicketApprovalByTicketHeadId(SaveTicketApprovalByTicketHeadIdRequest request);

        [OperationContract]
        DeleteCustomerFromApprovalResponse DeleteCustomerFromApproval(DeleteCustomerFromApprovalRequest request);

        [OperationContract]
        SaveCustomerToTicketApprovalsResponse SaveCustomerToTicketApprovals(SaveCustomerToTicketApprovalsRequest request);

        [OperationContract]
        AddApprovalToTicketResponse AddApprovalToTicket(AddApprovalToTicketRequest request);

        [OperationContract]
        GetTicketApprovalByTicketHeadIdResponse GetTicketApprovalByTicketHeadId(GetTicketApprovalByTicketHeadIdRequest request);

        #endregion
        #endregion

        #region TransferReceived

        /// <summary>
        /// Transfer received heads are updated, added and read by three operations.
        /// </summary>
        [OperationContract]
        UpdateTransferReceivedHeadResponse UpdateTransferReceivedHead(UpdateTransferReceivedHeadRequest request);

        [OperationContract]
        AddTransferReceivedHeadResponse AddTransferReceivedHead(AddTransferReceivedHeadRequest request);

        [OperationContract]
        GetTransferReceivedHeadResponse GetTransferReceivedHead(GetTransferReceivedHeadRequest request);

        #endregion

        #region Vehicle

        #region Vehicle Identification Number
        /// <summary>
        /// The operation is singular, while its request and response types are the plural
        /// SaveVehicleIdentificationNumbers types.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Vehicle.SaveVehicleIdentificationNumbersResponse SaveVehicleIdentificationNumber(RequestAndResponse.Vehicle.SaveVehicleIdentificationNumbersRequest request);

        /// <summary>
        /// The operation is singular, GetVehicleIdentificationNumber, yet its request and response
        /// are the list types. Callers should expect a list.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Vehicle.GetVehicleIdentificationNumberListResponse GetVehicleIdentificationNumber(RequestAndResponse.Vehicle.GetVehicleIdentificationNumberListRequest request);

        /// <summary>
        /// This is qualified with the Vehicle namespace, like the two identification number
        /// operations above.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Vehicle.GetVehicleIdentificationDecodeResponse GetVehicleIdentificationDecode(RequestAndResponse.Vehicle.GetVehicleIdentificationDecodeRequest request);
        #endregion

        #endregion

        #region UnitOfMeasure

        /// <summary>
        /// Units of measure are read as an item, as a list and as a list for scales, and saved.
        /// </summary>
        [OperationContract]
        GetUnitsOfMeasureItemResponse GetUnitsOfMeasureItem(GetUnitsOfMeasureItemRequest request);

        [OperationContract]
        GetUnitsOfMeasureListResponse GetUnitsOfMeasureList(GetUnitsOfMeasureListRequest request);

        [OperationContract]
        GetUnitsOfMeasureListForScaleResponse GetUnitsOfMeasureListForScale(GetUnitsOfMeasureListForScaleRequest request);

        [OperationContract]
        SaveUnitsOfMeasureResponse SaveUnitsOfMeasure(SaveUnitsOfMeasureRequest request);
        #endregion

        #region UnitConversion
        /// <summary>
        /// Unit conversion, a single unit of measure and a conversion factor are three reads, and
        /// only GetUnitOfMeasure is qualified with the UnitOfMeasure namespace.
        /// </summary>
        [OperationContract]
        GetUnitConversionResponse GetUnitConversion(GetUnitConversionRequest request);

        [OperationContract]
        RequestAndResponse.UnitOfMeasure.GetUnitOfMeasureResponse GetUnitOfMeasure(RequestAndResponse.UnitOfMeasure.GetUnitOfMeasureRequest request);

        [OperationContract]
        GetConversionFactorResponse GetConversionFactor(GetConversionFactorRequest request);
        #endregion
        #region Update
        /// <summary>
        /// SyncVersions uses the base request and response types directly, so it carries only what
        /// those base types define.
        /// </summary>
        [OperationContract]
        BaseResponse SyncVersions(BaseRequest request);

        /// <summary>
        /// The version checks and database updates are separate calls, and the contract does not
        /// require a compatibility check before UpdateDatabase.
        /// </summary>
        [OperationContract]
        GetServiceVersionResponse GetServiceVersion(GetServiceVersionRequest request);

        [OperationContract]
        GetAllServerVersionsEqualDatabaseVersionResponse GetAllServerVersionsEqualDatabaseVersion(GetAllServerVersionsEqualDatabaseVersionRequest request);

        [OperationContract]
        GetIsServerCompatibleWithDatabaseResponse GetIsServerCompatibleWithDatabase(GetIsServerCompatibleWithDatabaseRequest request);

        [OperationContract]
        UpdateDatabaseResponse UpdateDatabase(UpdateDatabaseRequest request);

        [OperationContract]
        UpdateDatabaseBaseDataResponse UpdateDatabaseBaseData(UpdateDatabaseBaseDataRequest request);

        [OperationContract]
        AddDatabaseUpdateStatusLogResponse AddDatabaseUpdateStatusLog(AddDatabaseUpdateStatusLogRequest request);

        [OperationContract]
        GetHasDatabaseFinalizationBeenRunResponse GetHasDatabaseFinalizationBeenRun(GetHasDatabaseFinalizationBeenRunRequest request);

        /// <summary>
        /// This is qualified with the Update namespace.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Update.UpdateFullTextSearchResponse UpdateFullTextSearch(RequestAndResponse.Update.UpdateFullTextSearchRequest request);

        [OperationContract]
        GetVersionsFromRangeResponse GetVersionsFromRange(GetVersionsFromRangeRequest request);

        #endregion
        #region User
        /// <summary>
        /// All four user operations are qualified with the User namespace.
        /// </summary>
        [OperationContract]
        RequestAndResponse.User.AddApiUserResponse AddApiUser(RequestAndResponse.User.AddApiUserRequest request);

        [OperationContract]
        RequestAndResponse.User.AddApiCustomerUserResponse AddApiCustomerUser(RequestAndResponse.User.AddApiCustomerUserRequest request);

        [OperationContract]
        RequestAndResponse.User.GetApiCustomerUserResponse GetApiCustomerUser(RequestAndResponse.User.GetApiCustomerUserRequest request);

        [OperationContract]
        RequestAndResponse.User.GetUserResponse GetUser(RequestAndResponse.User.GetUserRequest request);
        #endregion
        #region UserDefinedLists

        /// <summary>
        /// User defined lists are read, read as a basic collection, saved and read by ids, and
        /// their values are read quickly, created and added, each through its own operation.
        /// </summary>
        [OperationContract]
        GetUserDefinedListsResponse GetUserDefinedLists(GetUserDefinedListsRequest request);

        [OperationContract]
        RequestAndResponse.UserDefinedList.GetBasicUserDefinedListCollectionResponse GetBasicUserDefinedListCollection(RequestAndResponse.UserDefinedList.GetBasicUserDefinedListCollectionRequest request);

        [OperationContract]
        SaveUserDefinedListsResponse SaveUserDefinedLists(SaveUserDefinedListsRequest request);

        [OperationContract]
        GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request);

        /// <summary>
        /// This shares request and response types with GetUserDefinedListValuesQuickInformation.
        /// Only the operation name separates the report variant.
        /// </summary>
        [OperationContract]
        GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformationByReport(GetUserDefinedListValuesQuickInformationRequest request);

        /// <summary>
        /// CreateUserDefinedListValues and AddUserDefinedListValue are plural and singular writes
        /// with separate types.
        /// </summary>
        [OperationContract]
        CreateUserDefinedListValuesResponse CreateUserDefinedListValues(CreateUserDefinedListValuesRequest request);

        [OperationContract]
        AddUserDefinedListValueResponse AddUserDefinedListValue(AddUserDefinedListValueRequest request);

        [OperationContract]
        GetUserDefinedListByIdsResponse GetUserDefinedListByIds(GetUserDefinedListByIdsRequest request);

        #endregion
        #region UserDefinedListValues

        /// <summary>
        /// The void reason list sits with the list value operations, two of which are qualified
        /// with the UserDefinedListValue namespace.
        /// </summary>
        [OperationContract]
        GetVoidReasonListResponse GetVoidReasonList(GetVoidReasonListRequest request);

        [OperationContract]
        RequestAndResponse.UserDefinedListValue.GetUserDefinedListValueResponse GetUserDefinedListValue(RequestAndResponse.UserDefinedListValue.GetUserDefinedListValueRequest request);

        [OperationContract]
        RequestAndResponse.UserDefinedListValue.GetUserDefinedListValueByCodeResponse GetUserDefinedListValueByCode(RequestAndResponse.UserDefinedListValue.GetUserDefinedListValueByCodeRequest request);

        [OperationContract]
        GetUserDefinedListValueCollectionResponse GetUserDefinedListValueCollection(GetUserDefinedListValueCollectionRequest request);
        #endregion

        #region UserMenu
        /// <summary>
        /// The operation is named GetUserMenuList, while its types say
        /// UserMenuItemsQuickInformation. Callers use the method name.
        /// </summary>
        [OperationContract]
        GetUserMenuItemsQuickInformationResponse GetUserMenuList(GetUserMenuItemsQuickInformationRequest request);

        /// <summary>
        /// Single menu items are read and saved by their own operations.
        /// </summary>
        [OperationContract]
        GetUserMenuItemResponse GetUserMenuItem(GetUserMenuItemRequest request);

        [OperationContract]
        SaveUserMenuItemResponse SaveUserMenuItem(SaveUserMenuItemRequest request);
        #endregion

        #region UserMenu, UserMenuItemAndUserXLink
        /// <summary>
        /// This shares its types with GetUserMenuList, and the operation name selects the
        /// security-assignment variant.
        /// </summary>
        [OperationContract]
        GetUserMenuItemsQuickInformationResponse GetUserMenuListForSecurityAssignments(GetUserMenuItemsQuickInformationRequest request);

        /// <summary>
        /// The cross links between user menu items and users are read and saved as a pair.
        /// </summary>
        [OperationContract]
        GetUserMenuItemAndUserXLinkResponse GetUserMenuItemAndUserXLink(GetUserMenuItemAndUserXLinkRequest request);

        [OperationContract]
        SaveUserMenuItemAndUserXLinkResponse SaveUserMenuItemAndUserXLink(SaveUserMenuItemAndUserXLinkRequest request);
        #endregion

        #region UserMenu, UserMenuItemPositionXLinkList
        /// <summary>
        /// The position cross-link lists are read and saved as a pair.
        /// </summary>
        [OperationContract]
        GetUserMenuItemPositionXLinkListResponse GetUserMenuItemPositionXLinkList(GetUserMenuItemPositionXLinkListRequest request);

        [OperationContract]
        SaveUserMenuItemPositionXLinkListResponse SaveUserMenuItemPositionXLinkList(SaveUserMenuItemPositionXLinkListRequest request);
        
        #endregion
        #region UserMenu, UserMenuItemPositionXLink

        /// <summary>
        /// The response type says RoleXLink while the operation and request say PositionXLink. The
        /// response type is used as it stands.
        /// </summary>
        [OperationContract]
        GetUserMenuItemRoleXLinkResponse GetUserMenuItemPositionXLink(GetUserMenuItemPositionXLinkRequest request);

        /// <summary>
        /// The save uses PositionXLink types throughout.
        /// </summary>
        [OperationContract]
        SaveUserMenuItemPositionXLinkResponse SaveUserMenuItemPositionXLink(SaveUserMenuItemPositionXLinkRequest request);

        #endregion

        #region ViewController

        #region Report Fields
        /// <summary>
        /// Report fields are read by template or in general.
        /// </summary>
        [OperationContract]
        GetReportFieldsByTemplateResponse GetReportFieldsByTemplate(GetReportFieldsByTemplateRequest request);

        [OperationContract]
        GetReportFieldsResponse GetReportFields(GetReportFieldsRequest request);
        #endregion

        #region Report Output Process
        /// <summary>
        /// This is the only operation at this level of the nested report output regions.
        /// </summary>
        [OperationContract]
        GovernmentReportOutputResponse GovernmentReportOutput(GovernmentReportOutputRequest request);
        #region Report Output Process
        #region Template Setting

        /// <summary>
        /// The template settings save comes before the field save, delete and template read, and
        /// the contract orders none of them.
        /// </summary>
        [OperationContract]
        SaveTemplateSettingsResponse SaveTemplateSettings(SaveTemplateSettingsRequest request);

        /// <summary>
        /// Get response from API for save fields to temp table by Template name
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        SaveFieldForTemplateResponse SaveFieldsForTemplate(SaveFieldForTemplateRequest request);

        /// <summary>
        /// Get response from API for delete template by template name
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        DeleteTemplateResponse DeleteTemplate(DeleteTemplateRequest request);

        /// <summary>
        /// Get response from API for get report template
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        GetReportTemplateResponse GetReportTemplate(GetReportTemplateRequest request);
        #endregion
        #endregion
        #endregion
        #endregion

        #region PosiPay

        /// <summary>
        /// This is the only operation in its region.
        /// </summary>
        [OperationContract]
        PosiPayCheckTransferResponse PosiPayCheckTransfer(PosiPayCheckTransferRequest request);

        #endregion
        #region Vehicle
        /// <summary>
        /// Most vehicle operations are qualified with the Vehicle namespace; the make save, the
        /// model list save and the license suggestions are not.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Vehicle.GetVehicleListResponse GetVehicleList(RequestAndResponse.Vehicle.GetVehicleListRequest request);

        /// <summary>
        /// The request type is GetVehicleMakeModeListRequest, which differs from the method and
        /// response names; the operation is called GetVehicleMakeModelList.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Vehicle.GetVehicleMakeModelListResponse GetVehicleMakeModelList(RequestAndResponse.Vehicle.GetVehicleMakeModeListRequest request);

        [OperationContract]
        RequestAndResponse.Vehicle.GetCustomerVehicleListResponse GetCustomerVehicleList(RequestAndResponse.Vehicle.GetCustomerVehicleListRequest request);

        /// <summary>
        /// The method and types agree letter for letter, so the operation is called
        /// GetQuickCustomerVechicleList.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Vehicle.GetQuickCustomerVechicleListResponse GetQuickCustomerVechicleList(RequestAndResponse.Vehicle.GetQuickCustomerVechicleListRequest request);

        [OperationContract]
        RequestAndResponse.Vehicle.GetVehicleComboListsResponse GetVehicleComboLists(RequestAndResponse.Vehicle.GetVehicleComboListsRequest request);

        [OperationContract]
        SaveVehicleMakeResponse SaveVehicleMake(SaveVehicleMakeRequest request);

        [OperationContract]
        SaveVehicleModelListResponse SaveVehicleModelList(SaveVehicleModelListRequest request);

        [OperationContract]
        RequestAndResponse.Vehicle.SaveVehicleComboListsResponse SaveVehicleComboLists(RequestAndResponse.Vehicle.SaveVehicleComboListsRequest request);

        [OperationContract]
        AutoCompleteSuggestionsResponse GetLicenseAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        RequestAndResponse.Vehicle.GetVehicleMakesResponse GetVehicleMakes(RequestAndResponse.Vehicle.GetVehicleMakesRequest request);

        [OperationContract]
        RequestAndResponse.Vehicle.GetVehicleModelsByMakeResponse GetVehicleModelsByMake(RequestAndResponse.Vehicle.GetVehicleModelsByMakeRequest request);

        [OperationContract]
        RequestAndResponse.Vehicle.GetDoesVehicleModelExistResponse GetDoesVehicleModelExist(RequestAndResponse.Vehicle.GetDoesVehicleModelExistRequest request);

        [OperationContract]
        RequestAndResponse.Vehicle.GetDoesVehicleMakeExistResponse GetDoesVehicleMakeExist(RequestAndResponse.Vehicle.GetDoesVehicleMakeExistRequest request);

        [OperationContract]
        RequestAndResponse.Vehicle.CheckVinExistsResponse CheckVinExists(RequestAndResponse.Vehicle.CheckVinExistsRequest request);
        #endregion
        #region WorkOrder
        /// <summary>
        /// All four work order operations here are qualified with the WorkOrder namespace, unlike
        /// those in the earlier WorkOrder region.
        /// </summary>
        [OperationContract]
        RequestAndResponse.WorkOrder.GetUserWorkOrderCollectionResponse GetUserWorkOrderCollection(RequestAndResponse.WorkOrder.GetUserWorkOrderCollectionRequest request);

        [OperationContract]
        RequestAndResponse.WorkOrder.AddWorkOrderTaskImageResponse AddWorkOrderTaskImage(RequestAndResponse.WorkOrder.AddWorkOrderTaskImageRequest request);

        [OperationContract]
        RequestAndResponse.WorkOrder.GetWorkOrderTaskImageIdCollectionResponse GetWorkOrderTaskImageIdCollection(RequestAndResponse.WorkOrder.GetWorkOrderTaskImageIdCollectionRequest request);

        [OperationContract]
        RequestAndResponse.WorkOrder.GetWorkOrderTaskImageResponse GetWorkOrderTaskImage(RequestAndResponse.WorkOrder.GetWorkOrderTaskImageRequest request);
        #endregion

        #region Yard

        /// <summary>
        /// Yards are saved with or without options, searched, suggested, listed and read in several
        /// shapes, and each shape is its own operation.
        /// </summary>
        [OperationContract]
        SaveYardResponse SaveYard(SaveYardRequest request);

        [OperationContract]
        SaveYardWithOptionsResponse SaveYardWithOptions(SaveYardWithOptionsRequest request);

        [OperationContract]
        SearchYardsResponse SearchYards(SearchYardsRequest request);
        [OperationContract]
        AutoCompleteSuggestionsResponse GetYardAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request);

        [OperationContract]
        GetYardListResponse GetYardList(GetYardListRequest request);

        /// <summary>
        /// Worked case: the default Action for this operation is the contract namespace followed by
        /// /IBackOfficeService/GetYard, and the reply action adds Response, giving
        /// /IBackOfficeService/GetYardResponse. Moving the method to another interface would change
        /// both.
        /// </summary>
        [OperationContract]
        GetYardResponse GetYard(GetYardRequest request);

        [OperationContract]
        GetYardWithOptionsResponse GetYardWithOptions(GetYardWithOptionsRequest request);

        [OperationContract]
        GetYardTypesResponse GetYardTypes(GetYardTypesRequest request);

        [OperationContract]
        DeleteYardResponse DeleteYard(DeleteYardRequest request);

        [OperationContract]
        HasHeadQuarterBeenDefinedResponse HasHeadQuarterBeenDefined(HasHeadQuarterBeenDefinedRequest request);

        /// <summary>
        /// This configuration save sits in the yard region and has its own types.
        /// </summary>
        [OperationContract]
        SaveJpeggerConfigurationResponse SaveJpeggerConfiguration(SaveJpeggerConfigurationRequest request);

        [OperationContract]
        GetRewardTierResponse GetRewardTier(GetRewardTierRequest request);

        [OperationContract]
        GetYardsByIdListResponse GetYardsByIdList(GetYardsByIdListRequest request);

        [OperationContract]
        GetYardLocationCodeResponse GetYardLocationCode(GetYardLocationCodeRequest request);

        [OperationContract]
        UpdateInventoryProcessingForYardResponse UpdateInventoryProcessingForYard(UpdateInventoryProcessingForYardRequest request);

        [OperationContract]
        GetDefaultWeightUnitByYardResponse GetDefaultWeightUnitByYard(GetDefaultWeightUnitByYardRequest request);

        [OperationContract]
        UpdateYardLocationResponse UpdateYardLocation(UpdateYardLocationRequest request);

        [OperationContract]
        GetYardWithMappingResponse GetYardWithMapping(GetYardWithMappingRequest request);

        [OperationContract]
        GetBasicYardInfoWithTimeZoneResponse GetBasicYardInfoWithTimeZone(GetBasicYardInfoWithTimeZoneRequest request);

        /// <summary>
        /// This is qualified with the Yard namespace.
        /// </summary>
        [OperationContract]
        RequestAndResponse.Yard.DoesYardHaveAnyUsersResponse DoesYardHaveAnyUsers(RequestAndResponse.Yard.DoesYardHaveAnyUsersRequest request);

        #endregion

        #region Quote
        /// <summary>
        /// Quotes have a by-customer list, a single read and a save.
        /// </summary>
        [OperationContract]
        GetQuoteListByCustomerResponse GetQuoteListByCustomer(GetQuoteListByCustomerRequest request);

        [OperationContract]
        GetQuoteResponse GetQuote(GetQuoteRequest request);

        [OperationContract]
        SaveQuoteResponse SaveQuote(SaveQuoteRequest request);
        #endregion
        
        #region PRITAZAGeneric Methods
        #region Commodity Methods
        #region CloneParentCommodity
        /// <summary>
        /// The parent-child operations come in separate commodity and inventory forms with their
        /// own types: clone, promote, get parents, get one parent, demote, related items and
        /// filtered assigned items.
        /// </summary>
        [OperationContract]
        CloneParentCommodityResponse CloneParentCommodity(CloneParentCommodityRequest request);
        #endregion
        #region CloneParentItem
        [OperationContract]
        CloneParentInventoryResponse CloneParentInventory(CloneParentInventoryRequest request);
        #endregion
        #region PromoteToParent
        /// <summary>
        /// The operation is exposed as PromoteToParent, so that name, not PromoteCommodityToParent,
        /// is the one on the wire.
        /// </summary>
        [OperationContract]
        PromoteCommodityToParentResponse PromoteToParent(PromoteCommodityToParentRequest request);
        #endregion
        #region PromoteInventoryItemToParent
        /// <summary>
        /// The operation is exposed as PromoteInventoryToParent, shorter than its request and
        /// response type names.
        /// </summary>
        [OperationContract]
        PromoteInventoryItemToParentResponse PromoteInventoryToParent(PromoteInventoryItemToParentRequest request);
        #endregion
        #region GetParentCommodities
        [OperationContract]
        GetParentCommoditiesResponse GetParentCommodities(GetParentCommoditiesRequest request);
        #endregion
        #region GetParentInventoryItems
        [OperationContract]
        GetParentInventoryItemsResponse GetParentInventoryItems(GetParentInventoryItemsRequest request);
        #endregion
        #region GetParentCommodity
        [OperationContract]
        GetParentCommodityResponse GetParentCommodity(GetParentCommodityRequest request);
        #endregion
        #region GetParentInventoryItem
        [OperationContract]
        GetParentInventoryItemResponse GetParentInventoryItem(GetParentInventoryItemRequest request);
        #endregion
        #region DemoteToChild
        /// <summary>
        /// Demotion has separate commodity and inventory operations.
        /// </summary>
        [OperationContract]
        DemoteCommodityToChildResponse DemoteCommodityToChild(DemoteCommodityToChildRequest request);

        [OperationContract]
        DemoteInventoryToChildResponse DemoteInventoryToChild(DemoteInventoryToChildRequest request);
        #endregion
        #region GetRelatedCommodities
        [OperationContract]
        GetRelatedCommoditiesResponse GetRelatedCommodities(GetRelatedCommoditiesRequest request);
        #endregion
        #region GetRelatedInventory
        [OperationContract]
        GetRelatedInventoryResponse GetRelatedInventory(GetRelatedInventoryRequest request);
        #endregion
        #region GetFilteredAssignedCommodites
        /// <summary>
        /// The method and types agree letter for letter, so the operation is called
        /// GetFilteredAssignedCommodites.
        /// </summary>
        [OperationContract]
        GetFilteredAssignedCommoditesResponse GetFilteredAssignedCommodites(GetFilteredAssignedCommoditesRequest request);
        #endregion
        #region GetFilteredAssignedInventoryItems
        [OperationContract]
        GetFilteredAssignedInventoryItemsResponse GetFilteredAssignedInventoryItems(GetFilteredAssignedInventoryItemsRequest request);
        #endregion
        #endregion
        #endregion

        #region ParentChildItem
        /// <summary>
        /// Copying parent pricing, copying a commodity to an inventory parent, creating child
        /// inventory and looking up parent inventory are four separate calls.
        /// </summary>
        [OperationContract]
        CopyParentPricingResponse CopyParentPricing(CopyParentPricingRequest request);

        [OperationContract]
        CopyCommodityToInventoryParentResponse CopyCommodityToInventoryParent(CopyCommodityToInventoryParentRequest request);

        [OperationContract]
        CreateChildInventoryFromParentResponse CreateChildInventoryFromParent(CreateChildInventoryFromParentRequest request);

        [OperationContract]
        GetParentInventoryFromCommodityResponse GetParentInventoryFromCommodity(GetParentInventoryFromCommodityRequest request);
        #endregion 
        #region Ticket Methods
        #region Ticket Record Lock Methods
        /// <summary>
        /// Ticket locks add a plural UnlockTickets to the usual lock, check, unlock and unlock-all
        /// set. The get-all read for tickets is GetAllLockedTicets in the ticket region.
        /// </summary>
        [OperationContract]
        LockTicketResponse LockTicket(LockTicketRequest request);

        [OperationContract]
        CheckTicketLockResponse CheckTicketLock(CheckTicketLockRequest request);

        [OperationContract]
        UnlockTicketResponse UnlockTicket(UnlockTicketRequest request);

        /// <summary>
        /// UnlockTickets is separate from UnlockTicket and from UnlockAllTickets, and each has its
        /// own request type.
        /// </summary>
        [OperationContract]
        UnlockTicketsResponse UnlockTickets(UnlockTicketsRequest request);

        [OperationContract]
        UnlockAllTicketsResponse UnlockAllTickets(UnlockAllTicketsRequest request);

        /// <summary>
        /// This is the ticket member of the "by user" unlock family and uses the shared
        /// UnlockItemsByUser types.
        /// </summary>
        [OperationContract]
        UnlockItemsByUserResponse UnlockTicketsByUser(UnlockItemsByUserRequest request);

        #endregion

        #region Get Number Handler Methods

        /// <summary>
        /// GetNextNumber and GetCurrentNumber are two operations. Reading the current number and
        /// then asking for the next are separate messages, and another caller's call can fall
        /// between them.
        /// </summary>
        [OperationContract]
        GetNextNumberResponse GetNextNumber(GetNextNumberRequest request);

        [OperationContract]
        GetCurrentNumberResponse GetCurrentNumber(GetCurrentNumberRequest request);
        #endregion
        #endregion
        #region YardLicense

        /// <summary>
        /// ReleaseAllUserLocks has its own types, separate from every UnlockAll and
        /// UnlockItemsByUser operation.
        /// </summary>
        [OperationContract]
        ReleaseAllUserLocksResponse ReleaseAllUserLocks(ReleaseAllUserLocksRequest request);

        /// <summary>
        /// The request parameter name is part of the message body for this operation. Renaming it
        /// breaks existing callers.
        /// </summary>
        [OperationContract]
        GetYardLicenseResponse GetYardLicense(GetYardLicenseRequest reqeust);

        [OperationContract]
        UpdateYardLicenseDataResponse UpdateYardLicenseData(UpdateYardLicenseDataRequest request);

        /// <summary>
        /// This yard account number read is separate from GetServerYardAccountListNumber in the
        /// server registry region.
        /// </summary>
        [OperationContract]
        GetYardAccountNumberResponse GetYardAccountNumber(GetYardAccountNumberRequest request);

        #endregion

    }


}
