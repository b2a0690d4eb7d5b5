/*
 * Supplies localized captions and tooltips for a yard's settings fields (address, payment,
 * accounting, imaging and service options). Each read-only property maps one fixed TextBindingName
 * key to whatever Helper.GetTextOptionsText returns for it. The class holds no fields and caches
 * nothing, so every property read calls the helper again. Nothing here raises change
 * notifications, so a caller that has already read a caption sees new text only when it reads the
 * property again. Properties are independent of one another and may be read in any order.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
    /// <summary>
    /// Has no base type and no per-instance state, so separate instances differ in nothing and any
    /// instance can be used.
    /// </summary>
    public class YardAddLabels
    {
        /// <summary>
        /// Each property has only a getter, so callers cannot assign captions; a text changes only
        /// through what the helper returns for its key.
        /// </summary>
        public string AccountingLabel
        {
            // TextBindingName members follow no single naming style (Accounting beside
            // accounting_system), so a new property must name its enum member exactly as declared
            // rather than guess it from its neighbours.
            get { return Helper.GetTextOptionsText(TextBindingName.Accounting); }
        }

        public string AccountingSystemLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.accounting_system); }
        }

        public string AccountLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Account); }
        }

        public string AccountsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.accounts); }
        }

        public string AccountsPayableLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.accounts_payable); }
        }

        public string AccountsReceivableLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.accounts_receivable); }
        }

        public string ActiveLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Active); }
        }

        public string Address1Label
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Address1); }
        }

        public string Address2Label
        {
            // Reads address_2, not an Address2 member, although Address1Label reads Address1;
            // renaming either enum member means updating only its own property.
            get { return Helper.GetTextOptionsText(TextBindingName.address_2); }
        }

        public string AllowCashPayLabel
        {
            // The Allow…PayLabel group here covers cash, check, EZCash and invoice; the
            // credit-card one sits near the end of the class, outside this run.
            get { return Helper.GetTextOptionsText(TextBindingName.allow_cash_pay); }
        }

        public string AllowCheckPayLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.allow_check_pay); }
        }

        public string AllowDecimalLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.allow_decimal); }
        }

        public string AllowEzCashPayLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.allow_ezcash_pay); }
        }

        public string AllowInvoicePayLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.allow_invoice_pay); }
        }

        public string AllowWriteOffsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.allow_write_offs); }
        }

        public string AssemblyLocationLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.assembly_location); }
        }

        public string BuyBackgroundBitmapLabel
        {
            // BuyBackgroundBitmapLabel, LogoBitmapLabel and SignaturePadBitmapLabel each have
            // their own key, so the three image captions can be translated separately.
            get { return Helper.GetTextOptionsText(TextBindingName.buy_background_bitmap); }
        }

        public string CashLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.cash); }
        }

        public string CashPaymentsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.cash_payments); }
        }

        public string CityLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.City); }
        }

        public string CoinDispenserLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.coin_dispenser); }
        }

        public string ComputeLoyaltyRewardsLabel
        {
            // ComputeLoyaltyRewardsLabel sits before CompanyHeadquartersLabel, one place where the
            // mostly alphabetical order slips; order has no effect on behaviour, only on finding a
            // property.
            get { return Helper.GetTextOptionsText(TextBindingName.compute_loyalty_rewards); }
        }

        public string CompanyHeadquartersLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.company_headquarters); }
        }

        public string CountryLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Country); }
        }

        public string CurrencyLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Currency); }
        }

        public string CurrentInventoryMonthLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.current_inventory_month); }
        }

        public string CurrentInventoryYearLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.current_inventory_year); }
        }

        public string CustomerDefaultsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.customer_defaults); }
        }

        public string DatabaseNameLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.database_name); }
        }

        public string DealerIdentifierLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.dealer_identifier); }
        }

        public string DefaultCurrencyLabel
        {
            // CurrencyLabel and DefaultCurrencyLabel read different keys (Currency and
            // default_currency), so their texts are maintained separately.
            get { return Helper.GetTextOptionsText(TextBindingName.default_currency); }
        }

        public string DefaultPayMethodLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.default_pay_method); }
        }

        public string DefaultWeightUnitLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.default_weight_unit); }
        }

        public string DetailsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Details); }
        }

        public string DisplayApBalanceLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.display_ap_balance); }
        }

        public string DisplayDailyCashPaymentsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.display_daily_cash_payments); }
        }

        public string DivisionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.division); }
        }

        public string EnableCashAutoPayLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.enable_cash_auto_pay); }
        }

        public string EnableCashDrawerLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.enable_cash_drawer); }
        }

        public string EnableCheckAutoPayLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.enable_check_auto_pay); }
        }

        public string EnableEzCashAutoPayLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.enable_ezcash_auto_pay); }
        }

        public string EnforceVoidReasonsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.enforce_void_reasons); }
        }

        public string ExchangeGainLossLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.exchange_gain_loss); }
        }

        public string EzCashAccountLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ezcash_account); }
        }

        public string EZCashPaymentsLabel
        {
            // The property name spells EZCash while EzCashAccountLabel above spells EzCash;
            // callers must use each name exactly, since C# member names are case-sensitive.
            get { return Helper.GetTextOptionsText(TextBindingName.ezcash_payments); }
        }

        public string FacilityRegNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.facility_reg_number); }
        }

        public string FaxLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.fax); }
        }

        public string FederalTaxIdNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.federal_tax_id_number); }
        }

        public string FetchLocationsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.fetch_locations); }
        }

        public string GeneralLabel
        {
            // GeneralLabel and GeneralInformationLabel read different keys (General and
            // GeneralInformation), so their texts can differ.
            get { return Helper.GetTextOptionsText(TextBindingName.General); }
        }

        public string GeneralInformationLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GeneralInformation); }
        }

        public string GeneralLedgerPathLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.general_ledger_path); }
        }

        public string GeneralLedgerPathToolTipLabel
        {
            // Despite the Label suffix this returns tooltip text, keyed
            // general_ledger_path_tooltip; it pairs with GeneralLedgerPathLabel above, and each
            // has its own key.
            get { return Helper.GetTextOptionsText(TextBindingName.general_ledger_path_tooltip); }
        }

        public string ImagesLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Images); }
        }

        public string InactiveLabel
        {
            // ActiveLabel and InactiveLabel have separate keys; neither text is derived from the
            // other, so translating one does not supply the other.
            get { return Helper.GetTextOptionsText(TextBindingName.Inactive); }
        }

        public string InventoryLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Inventory); }
        }

        public string InventoryUpdateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.inventory_update); }
        }

        public string JpeggerTimeoutIntervalLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.jpegger_timeout_interval); }
        }

        public string JpeggerTimeoutIntervalToolTipLabel
        {
            // Same caption-and-tooltip pairing as the general ledger path: the tooltip reads
            // jpegger_timeout_interval_tooltip, a key separate from the caption's.
            get { return Helper.GetTextOptionsText(TextBindingName.jpegger_timeout_interval_tooltip); }
        }

        public string LanguageLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.language); }
        }

        public string LocationCodeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.location_code); }
        }

        public string LogFolderPathLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.log_folder_path); }
        }

        public string LogoBitmapLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.logo_bitmap); }
        }

        public string LoyaltyRewardsLabel
        {
            // Three loyalty captions (this one, ComputeLoyaltyRewardsLabel and
            // RoundLoyaltyRewardsLabel) each read a separate key.
            get { return Helper.GetTextOptionsText(TextBindingName.loyalty_rewards); }
        }

        public string MaximumEZCashPaymentLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.maximum_ezcash_payment); }
        }

        public string MemoLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Memo); }
        }

        public string NameLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Name); }
        }

        public string NumberPrefixLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.number_prefix); }
        }

        public string OtherPaymentsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.other_payments); }
        }

        public string PasswordLabel
        {
            // Returns only the caption for a password field; no password value passes through this
            // class.
            get { return Helper.GetTextOptionsText(TextBindingName.Password); }
        }

        public string PayBalanceByLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.pay_balance_by); }
        }

        public string PercentLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Percent); }
        }

        public string PhoneLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Phone); }
        }

        public string PortExternalLabel
        {
            // PortExternalLabel and PortInternalLabel, like the ServerAddress pair further down,
            // read separate keys, so external and internal captions can be worded apart.
            get { return Helper.GetTextOptionsText(TextBindingName.port_external); }
        }

        public string PortInternalLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.port_internal); }
        }

        public string RenumberTransferPacksOffLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.renumber_transfer_packs_off); }
        }

        public string RoundCashPaymentsLabel
        {
            // RoundCashPayments, RoundEachTicketLine, RoundEZCashPayments and RoundLoyaltyRewards
            // each read their own key; only the captions come from here, none of the rounding
            // itself.
            get { return Helper.GetTextOptionsText(TextBindingName.round_cash_payments); }
        }

        public string RoundEachTicketLineLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.round_each_ticket_line); }
        }

        public string RoundEZCashPaymentsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.round_ezcash_payments); }
        }

        public string RoundLoyaltyRewardsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.round_loyalty_rewards); }
        }

        public string SalesTaxLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SalesTax); }
        }

        public string SaveIdImageOnTicketCloseLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.save_id_image_on_ticket_close); }
        }

        public string BelmeVexServiceLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.BelmeVexService); }
        }
        /// <summary>
        /// No blank line separates this from the property above. It is an ordinary caption with its
        /// own key and no link to the belmevex service captions.
        /// </summary>
        public string DoNotBuySearchEnabledLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.do_not_buy_search_enabled); }
        }

        public string BelmeVexServiceTypeLabel
        {
            // To give this caption its own wording, it must be pointed at a distinct
            // TextBindingName member; as written it always returns the same text as TypeLabel.
            get { return Helper.GetTextOptionsText(TextBindingName.Type); }
        }

        public string ServerAddressExternalLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.server_address_external); }
        }

        public string ServerAddressInternalLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.server_address_internal); }
        }

        public string StandardImageForPayTicketLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.standard_image_for_pay_ticket); }
        }

        public string StateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.State); }
        }

        public string ThumbnailImagesLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.thumbnail_images); }
        }

        public string TierLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Tier); }
        }

        public string TimeZoneLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.time_zone); }
        }

        public string TudIpAddressLabel
        {
            // TudIpAddressLabel and TudIpPortLabel read tud_ip_address and tud_ip_port, keys
            // separate from the ServerAddress and Port pairs above.
            get { return Helper.GetTextOptionsText(TextBindingName.tud_ip_address); }
        }

        public string TudIpPortLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.tud_ip_port); }
        }

        /// <summary>
        /// Shares the "type" key with BelmeVexServiceTypeLabel. Any translation change here
        /// shows up in both places.
        /// </summary>
        public string TypeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Type); }
        }

        public string UrlLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Url); }
        }

        public string UseBuyBackgroundLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.use_buy_background); }
        }

        public string UseDefaultYardsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.use_default_yards); }
        }

        public string UseExternalJpeggerViewerLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.use_external_jpegger_viewer); }
        }

        public string UseJpeggerFetchLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.use_jpegger_fetch); }
        }

        public string UseLocationCodeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.use_location_code); }
        }

        public string UseLogoOnReportsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.use_logo_on_reports); }
        }

        public string UserNameLabel
        {
            // Reads the Username member, whose casing differs from the property name
            // UserNameLabel; match the enum member as declared when editing.
            get { return Helper.GetTextOptionsText(TextBindingName.Username); }
        }

        public string UseStandardImageForPayTicketPictureLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.use_standard_image_for_pay_ticket_picture); }
        }

        public string VendorLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Vendor); }
        }

        public string WriteOffLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.write_off); }
        }

        public string YardAssociationLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.yard_association); }
        }

        public string YardNameLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.yard_name); }
        }

        public string YardTypeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.yard_type); }
        }

        public string ZipLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Zip); }
        }

        /// <summary>
        /// From here to the end the properties no longer follow alphabetical order, so search by
        /// name rather than by position before adding a caption that may already exist.
        /// </summary>
        public string EzCashPaymentDeductionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ezcash_payment_deduction); }
        }
        /// <summary>
        /// CashPaymentDeductionLabel and EzCashPaymentDeductionLabel read keys distinct from the
        /// cash_payments and ezcash_payments keys used earlier, so deduction captions and payment
        /// captions are translated separately.
        /// </summary>
        public string CashPaymentDeductionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.cash_payment_deduction); }
        }

        public string PaymentMethodDeductionLabel
        {
            // A third deduction caption beside the cash and EZCash ones, again with its own key.
            get { return Helper.GetTextOptionsText(TextBindingName.payment_method_deduction); }
        }

        public string AllowCreditCardPayLabel
        {
            // Belongs with the Allow…PayLabel group near the top of the class but is declared
            // here.
            get { return Helper.GetTextOptionsText(TextBindingName.allow_credit_card_pay); }
        }

        public string CreditCardLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.credit_card); }
        }

        public string SignaturePadBitmapLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.signature_pad_bitmap); }
        }

        public string UseSignaturePadBackgroundLabel
        {
            // A new caption is added as another getter-only property in this form; its
            // TextBindingName member must exist, or the code will not compile.
            get { return Helper.GetTextOptionsText(TextBindingName.use_signature_pad_background); }
        }
    }
}
