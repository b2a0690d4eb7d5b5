/*
 * Keeps one yard's settings in static properties that the whole back-office client reads.
 * LoadOptions asks the back-office service for the options item of a yard. On success it copies
 * the general, payment, Jpegger, BelmeVex, image and license values into these properties, then
 * makes further calls for checking accounts and sales taxes. Two setters have side effects: a
 * non-empty YardId loads home roles, and ForceVoidReasons decodes a flag string into eleven
 * booleans. YardId is assigned inside LoadOptions before the account, tax and image steps, because
 * each of those filters or queries by the current YardId.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;
using LicenseModuleInformation = FenlaRa.Service.Contracts.BackOffice.LicenseModuleInformation;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
	public static class YardOptions
	{
		/// <summary>
		/// Gives every string an empty value and every collection an empty instance before any
		/// load, so callers and the Load methods can use them without null checks.
		/// InventoryFirstInFirstOut, DefaultScaleWeight, DefaultUomId, AllowInvoicePay,
		/// AccountingSystemType and the eleven Force…VoidReasons flags are not set here, so they
		/// keep their CLR defaults until LoadOptions runs.
		/// </summary>
		static YardOptions()
		{
			Id = Guid.Empty;
            // This goes through the YardId setter, but Guid.Empty skips the home role load.
            YardId = Guid.Empty;
            DefaultCustomerId = Guid.Empty;
			IsJpeggerConnected = false;
            YardName = String.Empty;
            YardMemo = String.Empty;
            CustomerNumberPrefix = String.Empty;
			YardAddress1 = string.Empty;
			YardAddress2 = string.Empty;
			YardCity = string.Empty;
			YardState = string.Empty;
			YardZip = string.Empty;
			YardDealerId = string.Empty;
			LoyaltyTier = null;
            UseLogoOnReports = false;
            NtepEnforce = false;
            InventoryUpdate = false;
            AllowDecimal = false;
            ComputeLoyaltyRewards = false;
		    LogoImage = null;
			// Only a starting value; LoadOptions replaces it with the server's last modified date.
			GeneralOptionsLastModifiedDate = DateTime.Now;
			UseBuyBackgroundImage = false;
			BuyBackgroundImage = null;
			UseStandardImageForPayTicket = false;
			StandardImageForPayTicketImage = null;
			UseLogoOnSignaturePad = false;
			LogoImageForSignaturePad = null;
            JpeggerDatabaseName = String.Empty;
            JpeggerInternalIpAddress = String.Empty;
            JpeggerInternalIpPort = 0;
            JpeggerExternalIpAddress = String.Empty;
			JpeggerExternalIpPort = 0;
			UseExternalJpeggerViewer= false;
		    JpeggerUseLocationCode = false;
            JpeggerLocationCode = String.Empty;
			JpeggerSaveIdImageOnTicketClose = false;
			JpeggerThumbnailImagesPath = String.Empty;
			JpeggerLicenseImagesPath = string.Empty;
			// Copies the internal address and port, both still empty or zero at this point. Only a
			// successful TestJpeggerConnection gives these two properties real values.
			JpeggerIpAddress = JpeggerInternalIpAddress;
			JpeggerIpPort = JpeggerInternalIpPort;
			JpeggerTimeOutCounter = 0;
			JpeggerUseFetch = false;
			JpeggerFetchLocation = String.Empty;
		    // LicenseList, AccountDataList, TaxDataList and Yards are created only here and are
		    // filled later by Add calls. The two camera lists are replaced with new instances when
		    // they load.
		    LiveFeedCameraExemptList = new ObservableCollection<LiveFeedCameraExemptInformation>();
            CurrencyId = Guid.Empty;
            CurrentInventoryMonth = String.Empty;
            CurrentInventoryYear = String.Empty;
            LanguageId = Guid.Empty;
            RoundLoyaltyRewards = false;
            DefaultYards = new List<Guid>();
        	UseDefaultYards = false;
            GeneralLedgerPath = string.Empty;
        	CoinDispenserType = 0;
			DefaultPayMethodType = 0;
			PayBalanceType = 0;
			DisplayApBalance = false;
			DisplayDailyCashPayment = false;
			AllowWriteOff = false;
			TicketRoundValue = 0.00m;
			TicketRoundDirection = 0;
			AllowCashPay = false;
			EnableCashAutoPay = false;
			EnableCashDrawer = false;
			CashRoundValue = 0.00m;
			CashRoundDirection = 0;
			AllowCheckPay = false;
			EnableCheckAutoPay = false;
			AllowCardPrepay = false;
			AllowEzCashPay = false;
			EnableEzCashAutoPay = false;
			EzCashMaxPayment = 0.00m;
			EnableCoinDispenser = false;
			EzCashSqlUser = String.Empty;
			EzCashSqlPass = String.Empty;
			EzCashRoundValue = 0.00m;
			EzCashRoundDirection = 0;
			TudIpAddress = String.Empty;
			TudIpPort = 0;
			PaymentOptionsLastUpdate = DateTime.Now;
        	CashPaymentDeduction = 0.00m;
        	EZCashPaymentDeduction = 0.00m;
			EnableCreditCardPayment = false;
			BelmeVexServiceId = Guid.Empty;
		    BelmeVexServiceDoNotBuySearchEnabled = false;
			BelmeVexServiceType = BelmeVexServiceType.None;
			BelmeVexServiceUserName=string.Empty;
			BelmeVexServicePassword = string.Empty;
			BelmeVexServiceFacilityRegNumber = string.Empty;
			BelmeVexServiceUrl = string.Empty;
		    BelmeVexServiceLogFolderPath = string.Empty;
			BelmeVexServiceCameraList =new ObservableCollection<BelmeVexServiceCameraInformation>();
			LicenseList = new ObservableCollection<LicenseModuleInformation>();
			AccountDataList = new ObservableCollection<CheckingAccountInformation>();
			TaxDataList = new ObservableCollection<SalesTaxInformation>();
			Yards = new ObservableCollection<YardListDataViewModel>();
		    YardDisplayName = string.Empty;
			AccountNumber = string.Empty;
		    TimeZoneId = string.Empty;
            RulesEngineFileName = string.Empty;
			YardState = string.Empty;
		}

        #region General Ledger
        /// <summary>
        /// LoadOptions assigns the list object from the response directly, replacing this empty
        /// list.
        /// </summary>
        public static List<Guid> DefaultYards { get; set; }
        public static bool UseDefaultYards { get; set; }
    	public static string GeneralLedgerPath { get; set; }
    	#endregion

        #region VoidReasons
        /// <summary>
        /// Holds the raw flag string exactly as assigned, including null.
        /// </summary>
        private static string _forceVoidReasons;

        /// <summary>
        /// Each character position matches the integer value of one VoidType, and '1' at that
        /// position turns on the matching Force…VoidReasons flag. For example, if
        /// (int)VoidType.Pack were 7, a string of "00000001" would set only ForcePackVoidReasons.
        /// Assigning null stores null and returns early, so all eleven flags keep their previous
        /// values.
        /// </summary>
        public static string ForceVoidReasons
        {
			get { return _forceVoidReasons; }
		    set
		    {
		        _forceVoidReasons = value;
		        var chars = _forceVoidReasons?.ToCharArray();
                if (chars == null)
                    return;
		        ForceBookingVoidReasons = GetVoidReason(chars, VoidType.Booking);
		        ForceContainerVoidReasons = GetVoidReason(chars, VoidType.Container);
		        ForceTicketVoidReasons = GetVoidReason(chars, VoidType.TicketHead);
		        ForceTransferVoidReasons = GetVoidReason(chars, VoidType.TransferSentHead);
		        ForceShipmentVoidReasons = GetVoidReason(chars, VoidType.ShipmentHead);
		        ForceContractVoidReasons = GetVoidReason(chars, VoidType.ContractHead);
		        ForceInvoiceVoidReasons = GetVoidReason(chars, VoidType.InvoiceHead);
		        ForcePackVoidReasons = GetVoidReason(chars, VoidType.Pack);
		        ForceTripVoidReasons = GetVoidReason(chars, VoidType.Trip);
		        ForceWorkOrderVoidReasons = GetVoidReason(chars, VoidType.WorkOrder);
		        ForcePurchaseOrderVoidReasons = GetVoidReason(chars, VoidType.PurchaseOrder);
                
            }
		}

		/// <summary>
		/// Casts the enum to an int index. If the index is at or past the end of the array, the
		/// result is false, so a short string such as "1" leaves every higher position off. Any
		/// character other than '1' also gives false, and any exception from the indexer is caught
		/// and turned into false.
		/// </summary>
		private static bool GetVoidReason(IList<char> charArray, VoidType voidType)
        {
	        try
	        {
		        var index = (int)voidType;
		        var result = false;
				if (charArray.Count > index)
					result = charArray[index] == '1';

		        return result;
	        }
	        catch
	        {
		        return false;
	        }
        }

        /// <summary>
        /// These flags change only when ForceVoidReasons is assigned a non-null string.
        /// </summary>
        public static bool ForceTicketVoidReasons { get; set; }
        public static bool ForceShipmentVoidReasons { get; set; }
        public static bool ForceContractVoidReasons { get; set; }
        public static bool ForceTransferVoidReasons { get; set; }
        public static bool ForceContainerVoidReasons { get; set; }
        public static bool ForceBookingVoidReasons { get; set; }
        public static bool ForceInvoiceVoidReasons { get; set; }
        public static bool ForcePackVoidReasons { get; set; }
        public static bool ForceWorkOrderVoidReasons { get; set; }
        public static bool ForceTripVoidReasons { get; set; }
        public static bool ForcePurchaseOrderVoidReasons { get; set; }
        #endregion

        public static Guid Id { get; set; }
        private static Guid _yardId;
		/// <summary>
		/// Every assignment of a non-empty id calls HomeRolePermissions.LoadHomeRoles, even when
		/// the id is unchanged. LoadOptions sets it on each successful load, so home roles reload
		/// there.
		/// </summary>
		public static Guid YardId
		{
			get { return _yardId; }
			set
			{
				_yardId = value;
				if (_yardId != Guid.Empty)
				{
					HomeRolePermissions.LoadHomeRoles();
				}
			}
		}

        public static Guid DefaultCustomerId { get; set; }
		/// <summary>
		/// Only a successful TestJpeggerConnection sets this to true. Nothing here sets it back to
		/// false, and a failed test leaves it unchanged.
		/// </summary>
		public static bool IsJpeggerConnected { get; set; }
		public static string YardName { get; set; }
        public static string YardMemo { get; set; }
        public static string CustomerNumberPrefix { get; set; }
		/// <summary>
		/// Stays null until LoadOptions copies a tier from the general options.
		/// </summary>
		public static int? LoyaltyTier { get; set; }
		public static bool UseLogoOnReports { get; set; }
        /// <summary>
        /// Raw image bytes. A null value means no image has been loaded.
        /// </summary>
        public static byte[] LogoImage { get; set; }
        /// <summary>
        /// These three image/flag pairs are set only when the response carries an image of the
        /// matching type for the current yard. Otherwise they keep their earlier values.
        /// </summary>
        public static bool UseBuyBackgroundImage { get; set; }
        public static byte[] BuyBackgroundImage { get; set; }
		public static bool UseStandardImageForPayTicket { get; set; }
        public static byte[] StandardImageForPayTicketImage { get; set; }
		public static bool UseLogoOnSignaturePad { get; set; }
        public static byte[] LogoImageForSignaturePad { get; set; }
        public static bool NtepEnforce { get; set; }
        public static bool InventoryUpdate { get; set; }
        public static bool AllowDecimal { get; set; }
        public static bool ComputeLoyaltyRewards { get; set; }
        public static DateTime GeneralOptionsLastModifiedDate { get; set; }

        //Jpegger Fields
        public static string JpeggerDatabaseName { get; set; }
        /// <summary>
        /// LoadOptions trims both addresses, so an address of only spaces becomes empty and counts
        /// as unset in TestJpeggerConnection.
        /// </summary>
        public static string JpeggerInternalIpAddress { get; set; }
        public static int JpeggerInternalIpPort { get; set; }
        public static string JpeggerExternalIpAddress { get; set; }
		public static int JpeggerExternalIpPort { get; set; }
		public static bool UseExternalJpeggerViewer { get; set; }
		public static bool JpeggerUseLocationCode { get; set; }//To indicate use of Jpegger Location Code
		public static string JpeggerLocationCode { get; set; }
		public static bool JpeggerSaveIdImageOnTicketClose { get; set; }//Should save Id images on ticket close
		public static string JpeggerThumbnailImagesPath { get; set; }
		public static string JpeggerLicenseImagesPath { get; set; }
		/// <summary>
		/// The endpoint the connection test reported back, as opposed to the two configured pairs
		/// above.
		/// </summary>
		public static string JpeggerIpAddress { get; set; }
		public static int JpeggerIpPort { get; set; }
		public static int JpeggerTimeOutCounter { get; set; }
		public static bool JpeggerUseFetch { get; set; }
		public static string JpeggerFetchLocation { get; set; }

    	public static Guid CurrencyId { get; set; }
        public static string CurrentInventoryMonth { get; set; }
        public static string CurrentInventoryYear { get; set; }
        public static Guid LanguageId { get; set; }
        public static bool RoundLoyaltyRewards { get; set; }
		public static bool InventoryFirstInFirstOut { get; set; }
		/// <summary>
		/// Cast from the integer that the general options carry.
		/// </summary>
		public static DefaultScaleWeight DefaultScaleWeight { get; set; }
		public static Guid DefaultUomId { get; set; }

		#region Payment Options
		/// <summary>
		/// Integer-coded settings, copied from the payment options without conversion.
		/// </summary>
		public static int CoinDispenserType { get; set; }
		public static int DefaultPayMethodType { get; set; }
		public static int PayBalanceType { get; set; }
		public static bool DisplayApBalance { get; set; }
		public static bool DisplayDailyCashPayment { get; set; }
		public static bool AllowWriteOff { get; set; }
		/// <summary>
		/// Each rounding value is paired with an integer direction, for tickets, cash and EzCash.
		/// The values are copied from the server and not interpreted here.
		/// </summary>
		public static decimal TicketRoundValue { get; set; }
		public static int TicketRoundDirection { get; set; }
		public static bool AllowCashPay { get; set; }
		public static bool EnableCashAutoPay { get; set; }
		public static bool EnableCashDrawer { get; set; }
		public static decimal CashRoundValue { get; set; }
		public static int CashRoundDirection { get; set; }
		public static bool AllowCheckPay { get; set; }
        public static bool EnableCheckAutoPay { get; set; }
		public static bool AllowCardPrepay { get; set; }
		public static bool AllowEzCashPay { get; set; }
		public static bool AllowInvoicePay { get; set; }
        public static bool EnableEzCashAutoPay { get; set; }
		public static decimal EzCashMaxPayment { get; set; }
		public static bool EnableCoinDispenser { get; set; }
		public static string EzCashSqlUser { get; set; }
        public static string EzCashSqlPass { get; set; }
		public static decimal EzCashRoundValue { get; set; }
		public static decimal CashPaymentDeduction { get; set; }
		public static decimal EZCashPaymentDeduction { get; set; }
		public static bool EnableCreditCardPayment { get; set; }
		public static int EzCashRoundDirection { get; set; }
		public static string TudIpAddress { get; set; }
		public static int TudIpPort { get; set; }
		public static DateTime PaymentOptionsLastUpdate { get; set; }
        #endregion

        public static string AccountNumber { get; set; }
		public static Guid BelmeVexServiceId { get; set; }
		public static bool BelmeVexServiceDoNotBuySearchEnabled { get; set; }
		/// <summary>
		/// Cast from the integer in the BelmeVexService part of the options response.
		/// </summary>
		public static FenlaRa.Service.Contracts.BackOffice.BelmeVexServiceType BelmeVexServiceType { get; set; }
		public static string BelmeVexServiceUrl { get; set; }
        public static string BelmeVexServiceUserName { get; set; }
        public static string BelmeVexServicePassword { get; set; }
		public static string BelmeVexServiceFacilityRegNumber { get; set; }
		public static string BelmeVexServiceLogFolderPath { get; set; }
		/// <summary>
		/// Replaced with a new collection on every load. Code that kept the previous instance still
		/// sees the old cameras.
		/// </summary>
		public static ObservableCollection<BelmeVexServiceCameraInformation> BelmeVexServiceCameraList { get; set; }
        /// <summary>
        /// Replaced only when the response list is non-null. A null list keeps the current
        /// collection.
        /// </summary>
        public static ObservableCollection<LiveFeedCameraExemptInformation> LiveFeedCameraExemptList { get; set; } 
        /// <summary>
        /// Each successful LoadOptions appends mapped licenses. This collection is never cleared or
        /// replaced here.
        /// </summary>
        public static ObservableCollection<LicenseModuleInformation> LicenseList { get; set; }
		public static ObservableCollection<CheckingAccountInformation> AccountDataList { get; set; }
        public static ObservableCollection<SalesTaxInformation> TaxDataList { get; set; }
		/// <summary>
		/// LoadYards clears and refills this collection with the enabled yards only.
		/// </summary>
		public static ObservableCollection<YardListDataViewModel> Yards { get; set; }
	    public static string YardDisplayName { get; set; }
	    /// <summary>
	    /// Falls back to the local machine's time zone id when the server sends none.
	    /// </summary>
	    public static string TimeZoneId { get; set; }
		public static string YardState { get; set; }
		public static AccountingSystemType AccountingSystemType { get; set; }
		public static string YardAddress1 { get; set; }
		public static string YardAddress2 { get; set; }
		public static string YardZip { get; set; }
		public static string YardCity { get; set; }
		public static string YardDealerId { get; set; }
        #region Load options

        /// <summary>
        /// Calls GetYardList through ServiceHelper. A null result, or one that is not a
        /// GetYardListResponse, is replaced by PopulateNullResponse, so LoadYards can read Success
        /// directly.
        /// </summary>
        private static GetYardListResponse GetYardList(GetYardListRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetYardList(request)) as GetYardListResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetYardListResponse>();
            return response;
        }

		/// <summary>
		/// Clears Yards first, so a failed call leaves the collection empty and shows the failure
		/// in a message box.
		/// </summary>
		public static void LoadYards()
		{
			Yards.Clear();
			var response = GetYardList(new GetYardListRequest());
            if (response.Success)
            {
                // Disabled yards are skipped. For example, three returned yards with one disabled
                // add two view models.
                var yards = response.Yards.Where(y => !y.IsDisabled);
                foreach (var yard in yards)
                {
                    var item = new YardListDataViewModel();
                    Mapper.Map(yard, item);
                    Yards.Add(item);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
		}

        /// <summary>
        /// Uses the same ServiceHelper pattern for the options item of the yard given in the
        /// request.
        /// </summary>
        private static GetOptionsItemResponse GetOptionsItem(GetOptionsItemRequest request)
		{
		    var helper = new ServiceHelper();
		    var response = helper.Call<IBackOfficeService>(service => service.GetOptionsItem(request)) as GetOptionsItemResponse;
		    response = response ?? ServiceHelper.PopulateNullResponse<GetOptionsItemResponse>();
		    return response;
        }

		/// <summary>
		/// With isFromUi false, the text options, the Jpegger test and the start view refresh are
		/// skipped, and only the static values and lists are loaded. A failed response shows a
		/// status message and leaves every property unchanged.
		/// </summary>
		public static void LoadOptions(Guid yardid, bool isFromUi = true)
		{
			var optionsResponse = GetOptionsItem(new GetOptionsItemRequest { YardId = yardid });
			if (optionsResponse != null)
			{
				if (optionsResponse.Success)
				{
					// Licenses are appended before YardId changes, so they are added to whatever
					// LicenseList already holds.
					foreach (var license in optionsResponse.LicenseResponse.LicenseList)
					{
						var l = new LicenseModuleInformation();
						Mapper.Map(license, l);
						LicenseList.Add(l);
					}
                    // Has to run before LoadCheckAccounts, LoadSalesTax and the image lookups,
                    // which all read YardId. A non-empty id also triggers the home role load here.
                    YardId = yardid;
					// Only the prefix is guarded against null. The other yard strings are copied
					// exactly as returned.
					CustomerNumberPrefix = optionsResponse.CustomerNumberPrefix ?? string.Empty;
					YardName = optionsResponse.YardName; 
					YardDisplayName = optionsResponse.YardDisplayName;
					YardMemo = optionsResponse.YardMemo;
					YardState = optionsResponse.YardState;
					YardCity = optionsResponse.YardCity;
					YardZip = optionsResponse.YardZip;
					YardAddress1 = optionsResponse.YardAddress1;
					YardAddress2 = optionsResponse.YardAddress2;
					YardDealerId = optionsResponse.YardDealerId;
					
					DefaultCustomerId = optionsResponse.GeneralOptions.DefaultCustomerIdId;
					LoyaltyTier = optionsResponse.GeneralOptions.LoyaltyTier;
                    UseLogoOnReports = optionsResponse.GeneralOptions.UseLogoOnReports;
					NtepEnforce = optionsResponse.GeneralOptions.NtepEnforce;
                    InventoryUpdate = optionsResponse.GeneralOptions.InventoryUpdate;
                    AllowDecimal = optionsResponse.GeneralOptions.AllowDecimal;
                    ComputeLoyaltyRewards = optionsResponse.GeneralOptions.ComputeLoyaltyRewards;
					LogoImage = optionsResponse.GeneralOptions.LogoImage;
				    GeneralOptionsLastModifiedDate = optionsResponse.GeneralOptions.LastModifiedDate;
                    
                    //Jpegger values from general options
					JpeggerDatabaseName = optionsResponse.GeneralOptions.JpeggerDatabaseName;
				    // Trim is called on the returned address values. This is the normalised form
				    // that TestJpeggerConnection checks.
				    JpeggerInternalIpAddress = optionsResponse.GeneralOptions.JpeggerInternalIpAddress.Trim();
					JpeggerInternalIpPort = optionsResponse.GeneralOptions.JpeggerInternalIpPort;
					JpeggerExternalIpAddress = optionsResponse.GeneralOptions.JpeggerExternalIpAddress.Trim();
					JpeggerExternalIpPort = optionsResponse.GeneralOptions.JpeggerExternalIpPort;
                    UseExternalJpeggerViewer = optionsResponse.GeneralOptions.UseExternalJpeggerViewer;
                    JpeggerUseLocationCode = optionsResponse.GeneralOptions.JpeggerUseLocationCode;
                    JpeggerLocationCode = optionsResponse.GeneralOptions.JpeggerLocationCode;
                    JpeggerSaveIdImageOnTicketClose = optionsResponse.GeneralOptions.JpeggerSaveIdImageOnTicketClose;
					JpeggerThumbnailImagesPath = optionsResponse.GeneralOptions.JpeggerThumbnailImagesPath;
                    JpeggerLicenseImagesPath = optionsResponse.GeneralOptions.JpeggerLicenseImagesPath;
                    JpeggerTimeOutCounter = optionsResponse.GeneralOptions.JpeggerTimeOutCounter;
                    JpeggerUseFetch = optionsResponse.GeneralOptions.JpeggerUseFetch;
                    JpeggerFetchLocation = optionsResponse.GeneralOptions.JpeggerFetchLocation;

					CurrencyId = optionsResponse.GeneralOptions.CurrencyId;
                    CurrentInventoryMonth = optionsResponse.GeneralOptions.CurrentInventoryMonth;
                    CurrentInventoryYear = optionsResponse.GeneralOptions.CurrentInventoryYear;
                    LanguageId = optionsResponse.GeneralOptions.LanguageId;
                    RoundLoyaltyRewards = optionsResponse.GeneralOptions.RoundLoyaltyRewards;
					UseDefaultYards = optionsResponse.GeneralOptions.UseDefaultYards; 
					DefaultYards = optionsResponse.GeneralOptions.DefaultYards; 
					GeneralLedgerPath = optionsResponse.GeneralOptions.GeneralLedgerPath;
                    InventoryFirstInFirstOut = optionsResponse.GeneralOptions.InventoryFirstInFirstOut;
					// Cast straight from the server's integer. A value the enum does not define is
					// kept as an undefined enum value.
					DefaultScaleWeight = (DefaultScaleWeight)optionsResponse.GeneralOptions.DefaultScaleWeight;
					DefaultUomId = optionsResponse.GeneralOptions.DefaultUomId;

					// Assigned through the setter, so the eleven Force…VoidReasons flags are
					// decoded here.
					ForceVoidReasons = optionsResponse.GeneralOptions.ForceVoidReasons;
					
					CoinDispenserType = optionsResponse.PaymentOptions.CoinDispenserType;
					DefaultPayMethodType = optionsResponse.PaymentOptions.DefaultPayMethodType;
					PayBalanceType = optionsResponse.PaymentOptions.PayBalanceType;
					DisplayApBalance = optionsResponse.PaymentOptions.DisplayApBalance;
					DisplayDailyCashPayment = optionsResponse.PaymentOptions.DisplayDailyCashPayment;
					AllowWriteOff = optionsResponse.PaymentOptions.AllowWriteOff;
					TicketRoundValue = optionsResponse.PaymentOptions.TicketRoundValue;
					TicketRoundDirection = optionsResponse.PaymentOptions.TicketRoundDirection;
					AllowCashPay = optionsResponse.PaymentOptions.AllowCashPay;
					EnableCashAutoPay = optionsResponse.PaymentOptions.EnableCashAutoPay;
					EnableCashDrawer = optionsResponse.PaymentOptions.EnableCashDrawer;
					CashRoundValue = optionsResponse.PaymentOptions.CashRoundValue;
					CashRoundDirection = optionsResponse.PaymentOptions.CashRoundDirection;
					AllowCheckPay = optionsResponse.PaymentOptions.AllowCheckPay;
					AllowInvoicePay=optionsResponse.PaymentOptions.AllowInvoicePay;
					EnableCheckAutoPay = optionsResponse.PaymentOptions.EnableCheckAutoPay;
					AllowCardPrepay = optionsResponse.PaymentOptions.AllowCardPrepay;
					AllowEzCashPay = optionsResponse.PaymentOptions.AllowEzCashPay;
					EnableEzCashAutoPay = optionsResponse.PaymentOptions.EnableEzCashAutoPay;
					EzCashMaxPayment = optionsResponse.PaymentOptions.EzCashMaxPayment;
					EnableCoinDispenser = optionsResponse.PaymentOptions.EnableCoinDispenser;
					EzCashSqlUser = optionsResponse.PaymentOptions.EzCashSqlUser;
					EzCashSqlPass = optionsResponse.PaymentOptions.EzCashSqlPass;
					EzCashRoundValue = optionsResponse.PaymentOptions.EzCashRoundValue;
					EZCashPaymentDeduction = optionsResponse.PaymentOptions.EZCashPaymentDeduction;
					CashPaymentDeduction = optionsResponse.PaymentOptions.CashPaymentDeduction;
					EzCashRoundDirection = optionsResponse.PaymentOptions.EzCashRoundDirection;
					EnableCreditCardPayment = optionsResponse.PaymentOptions.EnableCreditCardPayment;
					TudIpAddress = optionsResponse.PaymentOptions.TudIpAddress;
					TudIpPort = optionsResponse.PaymentOptions.TudIpPort;
					PaymentOptionsLastUpdate = optionsResponse.PaymentOptions.LastUpdate;
                    
                    BelmeVexServiceId = optionsResponse.BelmeVexService.Id;
                    BelmeVexServiceDoNotBuySearchEnabled = optionsResponse.BelmeVexService.DoNotBuySearchEnabled;
					BelmeVexServiceType=(BelmeVexServiceType)optionsResponse.BelmeVexService.BelmeVexServiceType;
					BelmeVexServiceUrl = optionsResponse.BelmeVexService.Url;
					BelmeVexServiceUserName = optionsResponse.BelmeVexService.UserName;
					BelmeVexServicePassword = optionsResponse.BelmeVexService.Password;
					BelmeVexServiceFacilityRegNumber = optionsResponse.BelmeVexService.FacilityRegNumber;
					
					AccountNumber = optionsResponse.AccountNumber;
			        // An empty or null server value becomes TimeZoneInfo.Local.Id. For example, ""
			        // takes the id of the zone this machine runs in.
			        TimeZoneId = string.IsNullOrEmpty(optionsResponse.GeneralOptions.TimeZoneId) ? TimeZoneInfo.Local.Id : optionsResponse.GeneralOptions.TimeZoneId;
					YardState = optionsResponse.YardState;
				    AccountingSystemType = (AccountingSystemType)optionsResponse.GeneralOptions.AccountingSystemType;
                    RulesEngineFileName = optionsResponse.GeneralOptions.RulesEngineFileName;
                    // The BelmeVex camera list is always rebuilt. The exempt list is rebuilt only
                    // when the response holds one.
                    LoadBelmeVexServiceCameraList(optionsResponse.BelmeVexService.CameraList);
                    LoadLiveFeedCameraExemptList(optionsResponse.LiveFeedCameraExemptList);
					// Each of these two calls makes its own service request for the yard just set.
					// A failure shows a message box but does not stop the rest of LoadOptions.
					LoadCheckAccounts();
					LoadSalesTax();
                    
              
                    // Images are applied only when the response has some. Each of the three image
                    // types takes the first image that matches both the current YardId and that
                    // type.
                    if (optionsResponse.ApplicationImages != null && optionsResponse.ApplicationImages.Any())
					{
					    var backgroundImage = optionsResponse.ApplicationImages.Where(image=>image.YardId==YardId&& image.ImageType==ApplicationImageType.BuyBackground)
					        .FirstOrDefault();
                        if (backgroundImage != null)
                        {
                            BuyBackgroundImage = backgroundImage.Image;
                            UseBuyBackgroundImage=backgroundImage.Enabled;
                        }
                        
                        var payTicketImage = optionsResponse.ApplicationImages
                            .Where(image => image.YardId == YardId && image.ImageType == ApplicationImageType.StandardImageForPayTicket)
                            .FirstOrDefault();
                        if (payTicketImage != null)
                        {
                            StandardImageForPayTicketImage = payTicketImage.Image;
                            UseStandardImageForPayTicket = payTicketImage.Enabled;
                        }
                        
                        var logoLarge = optionsResponse.ApplicationImages
                            .Where(image => image.YardId == YardId && image.ImageType == ApplicationImageType.SignaturePadImage)
                            .FirstOrDefault();
                        if (logoLarge != null)
                        {
                            LogoImageForSignaturePad = logoLarge.Image;
                            UseLogoOnSignaturePad = logoLarge.Enabled;
                        }

					}
                   
					// These steps run only for loads started from the UI.
					if (isFromUi)
					{
					    TextOptions.LoadTextOptions();
					    TestJpeggerConnection();
						// Calls LoadActions(true) on the current start view model after the
						// options are in place.
						Models.Home.StartViewModel.Current.LoadActions(true);
					}
				}
				else
				{
				    // Failure here goes to the status message helper rather than the message box
				    // that the other Load methods use.
				    StatusMessageHelper.Show(optionsResponse.FailureInformation);
                }
			}
			else
			{
                // Reached only when the options response is null. The exception is thrown instead
                // of being reported.
                throw new Exception("An error occured while processing initial load. Please restart the program.");
			}
		}

        /// <summary>
        /// this function is to test if Jpegger is configured for client.
        /// </summary>
        public static void TestJpeggerConnection()
        {
            // Returns without testing when neither address is configured, and IsJpeggerConnected
            // stays as it is.
            if (string.IsNullOrEmpty(JpeggerInternalIpAddress) && string.IsNullOrEmpty(JpeggerExternalIpAddress))
            {
                return;
            }
            // Runs the test through AsyncWorker with Busy status. The first delegate calls
            // Jpegger.TestJpeggerConnection with the configured internal and external pairs, and
            // the second delegate handles the response.
            CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(
                () => Jpegger.TestJpeggerConnection(new TestJpeggerConnectionRequest()
                {
                    InternalIpAddress = JpeggerInternalIpAddress,
                    InternalIpPort = JpeggerInternalIpPort,
                    ExternalIpAddress = JpeggerExternalIpAddress,
                    ExternalIpPort = JpeggerExternalIpPort
                }), (response =>
                {
                    if (response.Success)
                    {
                        // Stores whichever address and port the test reports. Later Jpegger use
                        // reads these instead of the configured pairs.
                        JpeggerIpAddress = response.IpAddress;
                        JpeggerIpPort = response.IpPort;
                        IsJpeggerConnected = true;
                    }
                    else
                    {
                        // On failure only a message is shown, and JpeggerIpAddress and
                        // JpeggerIpPort keep their previous values.
                        MessageBoxHelper.Show("Unable to connect Jpegger. Please check your configuration", icon: CODE.Framework.Wpf.Mvvm.MessageBoxImages.Error);
                    }
                }), status: CODE.Framework.Wpf.Mvvm.ModelStatus.Busy);
        }

        /// <summary>
        /// Uses the same ServiceHelper pattern, so a null or mistyped result becomes a populated
        /// failure response.
        /// </summary>
        private static GetCheckingAccountsResponse GetCheckingAccounts(GetCheckingAccountsRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetCheckingAccounts(request)) as GetCheckingAccountsResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetCheckingAccountsResponse>();
            return response;
        }

        /// <summary>
        /// Queries the accounts for the current YardId and appends each mapped account to
        /// AccountDataList, which is not cleared first. Failure shows the service's failure
        /// information in a message box.
        /// </summary>
        public static void LoadCheckAccounts()
        {
            var currentYardId = YardId;
            var accountsResponse = GetCheckingAccounts(new GetCheckingAccountsRequest { YardId = currentYardId });
            if (accountsResponse.Success)
            {
                foreach (var account in accountsResponse.CheckingAccounts)
                {
                    var a = new CheckingAccountInformation();
                    Mapper.Map(account, a);
                    AccountDataList.Add(a);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(accountsResponse.FailureInformation);
            }
        }

        /// <summary>
        /// Uses the same ServiceHelper pattern for the sales tax list of the yard in the request.
        /// </summary>
        private static GetSalesTaxListResponse GetSalesTaxList(GetSalesTaxListRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetSalesTaxList(request)) as GetSalesTaxListResponse;
            response = response ?? ServiceHelper.PopulateNullResponse<GetSalesTaxListResponse>();
            return response;
        }

        /// <summary>
        /// Creates a new collection and adds each camera object from the response as is, without
        /// mapping.
        /// </summary>
        public static void LoadBelmeVexServiceCameraList(List<BelmeVexServiceCameraInformation> cameraList)
        {
            BelmeVexServiceCameraList = new ObservableCollection<BelmeVexServiceCameraInformation>();
	        foreach (var camera in cameraList)
	        {
		        BelmeVexServiceCameraList.Add(camera);
	        }
        }
        /// <summary>
        /// A null list leaves the current collection untouched. A non-null list, even an empty one,
        /// replaces it.
        /// </summary>
        public static void LoadLiveFeedCameraExemptList(List<LiveFeedCameraExemptInformation> cameraList)
        {
            if (cameraList != null)
            {
                LiveFeedCameraExemptList = new ObservableCollection<LiveFeedCameraExemptInformation>();
                foreach (var camera in cameraList)
                {
                    LiveFeedCameraExemptList.Add(camera);
                }
            }
        }
        /// <summary>
        /// Mirrors LoadCheckAccounts: it queries taxes for the current YardId and appends each
        /// mapped tax to TaxDataList without clearing it, or shows a message box on failure.
        /// </summary>
        public static void LoadSalesTax()
		{
            var currentYardId = YardId;
            var taxResponse = GetSalesTaxList(new GetSalesTaxListRequest { YardId = currentYardId });
			if (taxResponse.Success)
			{
                foreach (var tax in taxResponse.SalesTaxes)
                {
                    var t = new SalesTaxInformation();
                    Mapper.Map(tax, t);
                    TaxDataList.Add(t);
                }
			}
			else
			{
                MessageBoxHelper.ShowError(taxResponse.FailureInformation);
            }
		}

        /// <summary>
        /// Starts empty and is set from the general options in LoadOptions.
        /// </summary>
        public static string RulesEngineFileName { get; set; }
        #endregion
    }
}
