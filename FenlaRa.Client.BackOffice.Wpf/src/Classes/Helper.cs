/*
 * Shared static helpers of the client. Service reads go through Call or CallSecurity, which
 * replace a null or mistyped reply with PopulateNullResponse's response, and many single-item
 * reads then pass through ItemOrError, which shows the failure and returns null, so callers check
 * for null rather than Success. Report methods load a report's definition by id and then print,
 * preview or export it, while the image, file and collection helpers work on local data only.
 * Several reads send YardOptions.YardId, so the current yard must be set before they are called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using FenlaRa.Service.Contracts.Security;
using YardListInformation = FenlaRa.Service.Contracts.BackOffice.YardListInformation;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Shared client look-ups and conversions: display texts, single-item service reads, role
    /// checks, report printing and previewing, images and files.
    /// </summary>
    public static class Helper
    {
        #region Text options

        /// <summary>
        /// The loaded text for the key, or the key's name when the language has no text for it.
        /// </summary>
        public static string GetTextOptionsText(TextBindingName bindingName)
        {
            // Falling back to the enum name keeps labels non-empty: a missing ReportNotConfigured
            // entry shows "ReportNotConfigured". When two entries share a key, the first wins.
            var option = TextOptions.TextList.FirstOrDefault(t => t.BindingCodeEnum == bindingName);
            return option == null ? bindingName.ToString() : option.Text;
        }

        public static string GetTextOptionsText(int bindingName)
        {
            // The int is cast without a range check; a number outside the enum finds no text and
            // comes back as its digits.
            return GetTextOptionsText((TextBindingName)bindingName);
        }

        #endregion

        #region Service look-ups

        /// <summary>
        /// ServiceHelper makes the call from the expression; the result is cast to T, and a null or
        /// differently typed reply is replaced by PopulateNullResponse&lt;T&gt;, so callers can
        /// read Success without a null check.
        /// </summary>
        internal static T Call<T>(System.Linq.Expressions.Expression<Func<IBackOfficeService, BaseResponse>> expression) where T : BaseResponse
        {
            return new ServiceHelper().Call(expression) as T ?? ServiceHelper.PopulateNullResponse<T>();
        }

        /// <summary>
        /// Same as Call, but against the security service.
        /// </summary>
        private static T CallSecurity<T>(System.Linq.Expressions.Expression<Func<ISecurityService, BaseResponse>> expression) where T : BaseResponse
        {
            return new ServiceHelper().Call(expression) as T ?? ServiceHelper.PopulateNullResponse<T>();
        }

        /// <summary>
        /// Returns the response's item, or null after showing the failure.
        /// </summary>
        private static TItem ItemOrError<TResponse, TItem>(TResponse response, Func<TResponse, TItem> item) where TResponse : BaseResponse where TItem : class
        {
            // Success is checked first; a successful reply whose item is null also returns null,
            // but shows no message.
            if (response.Success) return item(response);
            MessageBoxHelper.ShowError(response.FailureInformation);
            return null;
        }

        public static CustomerListInformation GetCustomerListInfo(Guid customerId)
        {
            var request = new GetCustomerListInformationRequest { Id = customerId };
            // Shows the failure and gives null, so a caller such as a scan can go on with empty
            // customer data.
            return ItemOrError(Call<GetCustomerListInformationResponse>(service => service.GetCustomerListInformation(request)), r => r.Customer);
        }

        public static CustomerUpdateListInformation GetCustomerUpdateListInfo(Guid customerId)
        {
            var request = new GetCustomerUpdateListInformationRequest { Id = customerId };
            return ItemOrError(Call<GetCustomerUpdateListInformationResponse>(service => service.GetCustomerUpdateListInformation(request)), r => r.Customer);
        }

        public static IdentificationImageInformation GetCustomerIdImage(Guid customerId)
        {
            var request = new GetIdentificationFullImageRequest { CustomerId = customerId };
            return ItemOrError(Call<GetIdentificationFullImageResponse>(service => service.GetIdentificationFullImage(request)), r => r.ImageInformation);
        }

        public static CommodityInformation GetCommodityInfo(Guid commodityId)
        {
            var request = new GetCommodityRequest { Id = commodityId };
            return ItemOrError(Call<GetCommodityResponse>(service => service.GetCommodity(request)), r => r.Commodity);
        }

        public static ContractItemListInformation GetContractItemInfo(Guid contractItemId)
        {
            var request = new GetContractItemRequest { ContractItemId = contractItemId };
            return ItemOrError(Call<GetContractItemResponse>(service => service.GetContractItem(request)), r => r.ContractItem);
        }

        public static ShipmentContractInformation GetContractShipmentInfo(Guid contractId)
        {
            var request = new GetContractForShipmentInfoRequest { ContractId = contractId, YardId = YardOptions.YardId };
            // The current yard goes along, so the shipment data is read for that yard.
            return ItemOrError(Call<GetContractForShipmentInfoResponse>(service => service.GetContractForShipmentInfo(request)), r => r.ShipmentContractData);
        }

        public static FreightRateDataModel GetFreightRate(Guid freightRateId)
        {
            var request = new GetFreightRateRequest { Id = freightRateId };
            var rate = ItemOrError(Call<GetFreightRateResponse>(service => service.GetFreightRate(request)), r => r.Rate);
            if (rate == null) return null;
            var model = new FreightRateDataModel();
            // Mapper.Map copies like-named properties from the contract onto the client model; a
            // failed read returns before any model is made.
            Mapper.Map(rate, model);
            return model;
        }

        public static InventoryListInformation GetInventoryListInfo(Guid inventoryId)
        {
            // Read for the current yard, like the contract shipment data.
            var request = new GetInventoryListItemRequest { Id = inventoryId, YardId = YardOptions.YardId };
            return ItemOrError(Call<GetInventoryListItemResponse>(service => service.GetInventoryListItem(request)), r => r.InventoryItem);
        }

        public static UnitsofMeasureInformation GetUnitOfMeasure(Guid unitOfMeasureId)
        {
            var request = new GetUnitsOfMeasureItemRequest { Id = unitOfMeasureId };
            return ItemOrError(Call<GetUnitsOfMeasureItemResponse>(service => service.GetUnitsOfMeasureItem(request)), r => r.UnitsofMeasure);
        }

        public static TicketInformation GetTicketInformation(Guid ticketId)
        {
            var request = new GetTicketRequest { Id = ticketId };
            return ItemOrError(Call<GetTicketResponse>(service => service.GetTicket(request)), r => r.Ticket);
        }

        public static BasicTicketHeadInformation GetBasicTicketHead(Guid ticketHeadId)
        {
            var request = new GetBasicTicketHeadWithTicketItemsRequest { TicketHeadId = ticketHeadId };
            return ItemOrError(Call<GetBasicTicketHeadWithTicketItemsResponse>(service => service.GetBasicTicketHeadWithTicketItems(request)), r => r.TicketHead);
        }

        /// <summary>
        /// The id of the yard's ticket with this number, or Guid.Empty when there is none.
        /// </summary>
        public static Guid GetTicketIdFromNumber(string ticketNumber, Guid yardId)
        {
            var request = new GetTicketHeaderByTicketNumberRequest { TicketNumber = ticketNumber, YardId = yardId };
            var ticketHead = ItemOrError(Call<GetTicketHeaderByTicketNumberResponse>(service => service.GetTicketHeaderByTicketNumber(request)), r => r.TicketHead);
            // A failed call, after its message, and a missing head both give Guid.Empty.
            return ticketHead == null ? Guid.Empty : ticketHead.Id;
        }

        public static YardInformation GetBasicYard(Guid yardId)
        {
            var request = new GetYardRequest { Id = yardId, SkipSessionValidation = true };
            return ItemOrError(Call<GetYardResponse>(service => service.GetYard(request)), r => r.Yard);
        }

        public static YardListInformation GetYardListInfo(Guid yardId)
        {
            var request = new GetYardListRequest();
            // The whole yard list is read and filtered here; an unknown id gives null with no
            // message, while a failed call gives null after its message.
            var yards = ItemOrError(Call<GetYardListResponse>(service => service.GetYardList(request)), r => r.Yards);
            return yards == null ? null : yards.FirstOrDefault(y => y.Id == yardId);
        }

        public static long GetNextNumber(NextNumberType numberType = NextNumberType.PackingList)
        {
            // One number is reserved per call for the current yard; the default type is
            // PackingList.
            var request = new GetNextNumberRequest { NumberType = numberType, IncrementNumberBy = 1, YardId = YardOptions.YardId };
            var response = Call<GetNextNumberResponse>(service => service.GetNextNumber(request));
            if (!response.Success) MessageBoxHelper.ShowError(response.FailureInformation);
            // On failure the message is shown and NextNumber is still returned; AdvanceTicket
            // treats 0 as no number issued.
            return response.NextNumber;
        }

        public static GetAccountPayableResponse GetPayable(GetAccountPayableRequest request)
        {
            return Call<GetAccountPayableResponse>(service => service.GetAccountPayable(request));
        }

        public static ReportQuickInformation GetReportQuickInformation(Guid reportId)
        {
            var request = new GetReportInfoRequest { ReportId = reportId };
            return ItemOrError(Call<GetReportInfoResponse>(service => service.GetReportInfo(request)), r => r.ReportInfo);
        }

        public static List<ReportToEntityXLinkInformation> GetReportToEntityXLinkInformationList(Guid? refId)
        {
            // A null refId is sent as Guid.Empty.
            var request = new GetReportToEntityXLinkRequest { RefId = refId.GetValueOrDefault() };
            // The result is never null: a failed call or a missing list becomes an empty list.
            return ItemOrError(Call<GetReportToEntityXLinkResponse>(service => service.GetReportToEntityXLink(request)), r => r.ReportToEntityXLinkInformationList)
                   ?? new List<ReportToEntityXLinkInformation>();
        }

        /// <summary>
        /// The report whose type name is the given internal name, or null when none is found.
        /// </summary>
        public static ReportQuickInformation LoadInternalReport(string typeName)
        {
            var request = new GetReportByTypeNameRequest { TypeName = typeName };
            var response = Call<GetReportByTypeNameResponse>(service => service.GetReportByTypeName(request));
            // No message is shown on failure, unlike the ItemOrError reads.
            return response.Success ? response.Report : null;
        }

        public static SaveFileToServerTempResponse SaveFileToServerTemp(string fileName)
        {
            // Only the name part of fileName is used: the bytes are read from the form PDF
            // directory under that name, whatever folder fileName names, and File.ReadAllBytes
            // throws when the file isn't there.
            var request = new SaveFileToServerTempRequest
            {
                FileName = Path.GetFileName(fileName),
                File = File.ReadAllBytes(Path.Combine(ComputerSettings.FormPdfDirectory, Path.GetFileName(fileName)))
            };
            var response = Call<SaveFileToServerTempResponse>(service => service.SaveFileToServerTemp(request));
            if (!response.Success) MessageBoxHelper.ShowError(response.FailureInformation);
            return response;
        }

        #endregion

        #region Inventory

        /// <summary>
        /// Checks that the current yard's inventory month is no more than two months behind today.
        /// </summary>
        public static InventoryRollResponse CheckInventoryRoll()
        {
            return CheckInventoryRoll(YardOptions.YardId);
        }

        public static List<InventoryRollResponse> CheckInventoryRollMultiYard(List<Guid> yardIds)
        {
            // Yards are checked in the order given, each with two service calls: its inventory
            // month and the full yard list for its name.
            return yardIds.Select(CheckInventoryRoll).ToList();
        }

        private static InventoryRollResponse CheckInventoryRoll(Guid yardId)
        {
            var result = new InventoryRollResponse();
            var request = new GetLatestInventoryMonthByYardRequest { YardId = yardId };
            var response = Call<GetLatestInventoryMonthByYardResponse>(service => service.GetLatestInventoryMonthByYard(request));
            // The name is filled before the month is checked, so a result that can't be completed
            // still says which yard it is for.
            var yard = GetYardListInfo(yardId);
            result.YardName = yard == null ? string.Empty : yard.Name;
            int month, year;
            // A failed call, a missing month, or a month or year that isn't an integer returns the
            // result before the date and Success are assigned.
            if (!response.Success || response.Month == null
                || !int.TryParse(response.Month.CurrentInventoryMonth, out month) || !int.TryParse(response.Month.CurrentInventoryYear, out year))
                return result;
            result.CurrentInventoryDateTime = new DateTime(year, month, 1);
            // The cutoff is the first of the month two months back: on 15 May it is 1 March, so a
            // March inventory month passes and a February one fails.
            result.Success = result.CurrentInventoryDateTime.Value >= new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-2);
            return result;
        }

        /// <summary>
        /// Asks the service whether the items' weights meet the contract tolerances for the net
        /// weight; a failed call is shown here.
        /// </summary>
        public static CheckInventoryTolerancesResponse CheckTolerances(InventoryToleranceDataModel data)
        {
            var request = new CheckInventoryTolerancesRequest { ShipmentNetWeight = data.ShipmentNetWeight, Inventory = new List<InventoryToleranceData>() };
            // Shipment items are used when present, else transfer items, else none; the cast to
            // IEnumerable<object> lets both item types share one loop and one null-coalescing
            // chain.
            foreach (var item in (IEnumerable<object>)data.ShipmentItems ?? data.TransferItems ?? new List<Models.TransferWizard.TransferSentItemDataModel>())
            {
                var toleranceData = new InventoryToleranceData();
                // Each item is copied by like-named properties into the service's tolerance shape.
                Mapper.Map(item, toleranceData);
                request.Inventory.Add(toleranceData);
            }
            var response = Call<CheckInventoryTolerancesResponse>(service => service.CheckInventoryTolerances(request));
            if (!response.Success) MessageBoxHelper.ShowError(response.FailureInformation);
            return response;
        }

        #endregion

        #region Security

        public static List<RolePermissionInformation> LoadRolesPermissions(List<int> roleIdentifiers, Guid? yardId = null)
        {
            // A null yard means the current yard.
            var request = new GetRolesPermissionRequest { RoleIdentifiers = roleIdentifiers, YardId = yardId ?? YardOptions.YardId };
            var response = CallSecurity<GetRolesPermissionResponse>(service => service.GetRolesPermission(request));
            // A failure shows its message and yields an empty list, so the caller sees no
            // permissions rather than null.
            if (response.Success) return response.RolePermissions;
            MessageBoxHelper.ShowError(response.FailureInformation);
            return new List<RolePermissionInformation>();
        }

        public static bool LoadRolePermission(int roleIdentifier, Guid? yardId = null)
        {
            var request = new GetRolePermissionRequest { RoleIdentifier = roleIdentifier, YardId = yardId ?? YardOptions.YardId };
            var response = CallSecurity<GetRolePermissionResponse>(service => service.GetRolePermission(request));
            // A failed call counts as no permission and shows no message.
            return response.Success && response.HasRolePermission;
        }

        /// <summary>
        /// The yards the user may work in, or null when they can't be read.
        /// </summary>
        public static List<Service.Contracts.Security.YardListInformation> GetYardsPermission(Guid userId)
        {
            // The user id is sent both as the user asked about and as the current user.
            var request = new GetYardsPermissionRequest { UserId = userId, CurrentUserId = userId };
            var response = CallSecurity<GetYardsPermissionResponse>(service => service.GetYardsPermission(request));
            return response.Success ? response.Yards : null;
        }

        public static byte[] LoadUserSeal()
        {
            var request = new GetUserSealRequest();
            var response = CallSecurity<GetUserSealResponse>(service => service.GetUserSeal(request));
            // A failed read gives null with no message.
            return response.Success ? response.UserSeal : null;
        }

        #endregion

        #region Payments and names

        /// <summary>
        /// Rounds a cash or EZ Cash payout to the yard's rounding unit in the yard's direction;
        /// other methods, or roundToUnit false, round to cents.
        /// </summary>
        public static decimal RoundPayment(PaymentMethod paymentMethod, decimal amount, bool roundToUnit = true)
        {
            // Other payment methods keep unit 0, which sends them to the cent rounding below.
            decimal unit = 0;
            var direction = 0;
            if (paymentMethod == PaymentMethod.Cash)
            {
                unit = YardOptions.CashRoundValue;
                direction = YardOptions.CashRoundDirection;
            }
            else if (paymentMethod == PaymentMethod.EZCash)
            {
                unit = YardOptions.EzCashRoundValue;
                direction = YardOptions.EzCashRoundDirection;
            }
            // A zero or negative unit also falls back to cents: 12.345 becomes 12.35, since
            // midpoints round away from zero.
            if (!roundToUnit || unit <= 0)
                return Math.Round(amount, 2, MidpointRounding.AwayFromZero);
            // The amount is counted in rounding units, the count is rounded and scaled back. With
            // unit 0.25, 10.10 is 40.4 units: Up gives 41, so 10.25; Down gives 40, so 10.00; the
            // default also gives 40, so 10.00. For a negative amount Up moves toward zero.
            var units = amount / unit;
            // The stored direction is an int read as RoundTicket; any value other than Up or Down
            // rounds to nearest, with halves away from zero.
            switch ((RoundTicket)direction)
            {
                case RoundTicket.Up:
                    units = Math.Ceiling(units);
                    break;
                case RoundTicket.Down:
                    units = Math.Floor(units);
                    break;
                default:
                    units = Math.Round(units, MidpointRounding.AwayFromZero);
                    break;
            }
            return units * unit;
        }

        /// <summary>
        /// The company when there is one, else the person's name as "First [Middle] Last" or, with
        /// lastNameFirst, "Last, First [Middle]".
        /// </summary>
        public static string GetCustomerName(BasicCustomerInformation customer, bool includeMiddleName = false, bool lastNameFirst = false)
        {
            // A null customer gives an empty string rather than an exception.
            if (customer == null) return string.Empty;
            // A non-blank company wins over the person's name and is returned trimmed.
            if (!string.IsNullOrWhiteSpace(customer.Company)) return customer.Company.Trim();
            // Blank first or middle names are dropped, so no double spaces appear; the middle name
            // is only used with includeMiddleName.
            var firstNames = string.Join(" ", new[] { customer.FirstName, includeMiddleName ? customer.MiddleName : null }.Where(n => !string.IsNullOrWhiteSpace(n)).Select(n => n.Trim()));
            var lastName = (customer.LastName ?? string.Empty).Trim();
            // With lastNameFirst the result reads "Last, First Middle"; when there are no first
            // names it is just the last name, with no trailing comma.
            if (lastNameFirst)
                return string.IsNullOrEmpty(firstNames) ? lastName : lastName + ", " + firstNames;
            // Trim removes the space left when either part is empty, so a customer with no last
            // name gives just the first name.
            return (firstNames + " " + lastName).Trim();
        }

        public static decimal GetDecimalFromString(string value)
        {
            decimal result;
            // Parses with the current culture; text that doesn't parse, null included, gives 0
            // rather than an error.
            return decimal.TryParse(value, out result) ? result : 0M;
        }

        #endregion

        #region Reports and printers

        /// <summary>
        /// Prints the report; by default through the print queue, else at once on this thread.
        /// </summary>
        public static void PrintReportById(Guid reportId, List<ReportParameterViewModel> parameters, bool useQueue = true)
        {
            // The queued path hands only the report id to ReportHelper; the direct path loads the
            // definition first and does nothing when it can't be read.
            if (useQueue)
            {
                new ReportHelper().PrintById(reportId, parameters);
                return;
            }
            var report = GetReportQuickInformation(reportId);
            if (report != null)
                new PrintJob(report.Definition, report.TypeName, parameters).PrintReport();
        }

        public static void PreviewReportById(Guid reportId, List<ReportParameterViewModel> parameters, List<ViewAction> actions = null)
        {
            var report = GetReportQuickInformation(reportId);
            if (report == null) return;
            // actions is among the route values only when given, so a null list never reaches the
            // Preview action.
            if (actions == null)
                Controller.Action("Report", "Preview", new { reportDefinition = report.Definition, reportTypeName = report.TypeName, parameters, reportName = report.Name });
            else
                Controller.Action("Report", "Preview", new { reportDefinition = report.Definition, reportTypeName = report.TypeName, parameters, reportName = report.Name, actions });
        }

        public static void PreviewReportByIdPopUp(Guid reportId, ReportParameterViewModel parameter)
        {
            PreviewReportByIdPopUp(reportId, new List<ReportParameterViewModel> { parameter });
        }

        /// <summary>
        /// Works like PreviewReportById but opens the PreviewModal action.
        /// </summary>
        public static void PreviewReportByIdPopUp(Guid reportId, List<ReportParameterViewModel> parameters, List<ViewAction> actions = null)
        {
            var report = GetReportQuickInformation(reportId);
            if (report == null) return;
            if (actions == null)
                Controller.Action("Report", "PreviewModal", new { reportDefinition = report.Definition, reportTypeName = report.TypeName, parameters, reportName = report.Name });
            else
                Controller.Action("Report", "PreviewModal", new { reportDefinition = report.Definition, reportTypeName = report.TypeName, parameters, reportName = report.Name, actions });
        }

        /// <summary>
        /// Renders the report as a PDF into the form directory under its FILENAME parameter.
        /// </summary>
        public static bool SaveReport(ReportQuickInformation report, List<ReportParameterViewModel> parameters)
        {
            // A null report gives false without exporting; otherwise the export's own result is
            // returned.
            return report != null && new SaveToFileViewModel(report.Definition, report.TypeName, parameters, false).ExportToPdf(ComputerSettings.FormPdfDirectory);
        }

        public static bool SaveReportById(Guid reportId, List<ReportParameterViewModel> parameters, string directory)
        {
            var report = GetReportQuickInformation(reportId);
            // A null or empty directory falls back to the form PDF directory.
            return report != null && new SaveToFileViewModel(report.Definition, report.TypeName, parameters, false)
                       .ExportToPdf(string.IsNullOrEmpty(directory) ? ComputerSettings.FormPdfDirectory : directory);
        }

        /// <summary>
        /// The printers installed on this computer.
        /// </summary>
        public static List<PrinterInformation> GetPrinterInformation()
        {
            var printers = new List<PrinterInformation>();
            // InstalledPrinters yields strings, hence the explicit string loop variable; every
            // entry is stamped with this machine's name and the current time.
            foreach (string name in PrinterSettings.InstalledPrinters)
                printers.Add(new PrinterInformation { Name = name, Server = Environment.MachineName, DateCreated = DateTime.Now });
            return printers;
        }

        /// <summary>
        /// The printers registered for the workstation; this computer's own printers when it is
        /// this computer.
        /// </summary>
        public static ObservableCollection<PrinterInformation> LoadPrinters(string machineName)
        {
            // The names are compared case-insensitively, so "pc01" matches "PC01" and the local
            // printers are read directly.
            if (string.Equals(machineName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return new ObservableCollection<PrinterInformation>(GetPrinterInformation());
            // For another machine its client registry entry is found by name first, and that
            // entry's id then selects the stored printers.
            var registryRequest = new GetBasicClientRegistryRequest { Name = machineName };
            var registry = Call<GetBasicClientRegistryResponse>(service => service.GetBasicClientRegistry(registryRequest));
            // An unknown workstation or a failed call yields an empty collection without a
            // message; so does a failed printer read below.
            if (!registry.Success || registry.BasicClientRegistryInformation == null)
                return new ObservableCollection<PrinterInformation>();
            var request = new GetClientPrintersRequest { Id = registry.BasicClientRegistryInformation.Id };
            var response = Call<GetClientPrintersResponse>(service => service.GetClientPrinters(request));
            return new ObservableCollection<PrinterInformation>(response.Success ? response.PrinterInformationList : new List<PrinterInformation>());
        }

        #endregion

        #region Images and files

        public static BitmapImage GetBitmapImageFromByteArray(byte[] bytes)
        {
            // Null or empty bytes give null rather than an exception from the decoder.
            if (bytes == null || bytes.Length == 0) return null;
            var image = new BitmapImage();
            using (var stream = new MemoryStream(bytes))
            {
                image.BeginInit();
                // OnLoad decodes the whole image during EndInit, so the stream can be disposed
                // right after; without it the image would later read from a closed stream.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            // Freezing makes the image read-only and usable from threads other than the one that
            // built it.
            image.Freeze();
            return image;
        }

        public static BitmapImage ByteToImageSource(byte[] bytes)
        {
            return GetBitmapImageFromByteArray(bytes);
        }

        public static void SaveBitmapImage<TEncoder>(BitmapSource image, string path) where TEncoder : BitmapEncoder, new()
        {
            // TEncoder picks the format, for example PngBitmapEncoder or JpegBitmapEncoder;
            // FileMode.Create overwrites an existing file.
            var encoder = new TEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            using (var stream = new FileStream(path, FileMode.Create))
                encoder.Save(stream);
        }

        public static byte[] GetByteArrayFromFile(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// Loads the image into memory so the file is not kept locked.
        /// </summary>
        public static System.Drawing.Image GetImageFromFile(string path)
        {
            // The memory stream is left open, since an image made by Image.FromStream reads from
            // its stream for as long as it lives.
            return System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
        }

        public static void WriteTextToNewFile(string path, string text)
        {
            // Replaces any existing content, creating the file when it is missing.
            File.WriteAllText(path, text);
        }

        public static void WriteTextToExistingFile(string path, string line)
        {
            // Creates the file when missing and appends the line with a newline.
            File.AppendAllText(path, line + Environment.NewLine);
        }

        #endregion

        #region Collections and views

        /// <summary>
        /// Adds a copy of each item, mapped by like-named properties, to the collection.
        /// </summary>
        public static void ConvertEnumerableToObservable<TFrom, TTo>(this IEnumerable<TFrom> source, ObservableCollection<TTo> destination) where TTo : new()
        {
            // The converted items are appended, so entries already in destination stay in place.
            destination.AddRange(source.ConvertListType<TFrom, TTo>());
        }

        /// <summary>
        /// Brings the shell's tab showing a model of type T to the front.
        /// </summary>
        public static void SelectAssociatedView<T>(Shell shell)
        {
            if (shell == null) return;
            // Only NormalViews are searched; the first view whose model is a T is chosen, and when
            // none is found the selection is left as it is.
            var index = shell.NormalViews.ToList().FindIndex(v => v.Model is T);
            if (index >= 0) shell.SelectedNormalView = index;
        }

        #endregion
    }
}
