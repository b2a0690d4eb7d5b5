/*
 * Holds the editable payment settings of one yard: which payment kinds are allowed, their auto-pay
 * switches, rounding rules for tickets, cash and EZ cash, coin dispenser, cash drawer, EZ cash SQL
 * login and TUD address. The constructor copies the parent's YardId and sets every option to a
 * starting value. Turning off cash, check or EZ cash payment also turns off that kind's auto-pay,
 * so an auto-pay flag is never left on for a disallowed kind. The check flag is also pushed to the
 * parent's AllowCheck. Most setters notify only on a real change. A few list properties feed
 * pickers from enums and from a fixed set of rounding increments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
    public class PaymentOptionsDataViewModelWithParent : ViewModelWithErrors
    {
        /// <summary>
        /// Owning yard view model; used for YardId at construction and for AllowCheck whenever
        /// AllowCheckPay changes.
        /// </summary>
        private readonly YardAddViewModel _parent;
        private bool _allowCardPrePay;
        private bool _allowCashPay;
        private bool _allowCheckPay;
        private bool _allowEzCashPay;
        private bool _allowInvoicePay;
        private bool _allowWriteOff;
        private RoundTicket _cashRoundDirection;
        private decimal _cashRoundValue;
        private CoinDispenserType _coinDispenserType;
        private PaymentMethod _defaultPayMethodType;
        private bool _displayApBalance;
        private bool _displayDailyCashPayment;
        private bool _enableCashAutoPay;
        private bool _enableCashDrawer;
        private bool _enableCheckAutoPay;
        private bool _enableCoinDispenser;
        private bool _enableEzCashAutoPay;
        private decimal _ezCashMaxPayment;
        private RoundTicket _ezCashRoundDirection;
        private decimal _ezCashRoundValue;
        private string _ezCashSqlPass;
        private string _ezCashSqlUser;
        private Guid _id;
        private DateTime _lastUpdate;
        private PayBalanceType _payBalanceType;
        private RoundTicket _ticketRoundDirection;
        private decimal _ticketRoundValue;
        private Guid _yardId;
        private string _tudIpAddress;
        private int _tudIpPort;
        private bool _enableCreditCardPayment;

        /// <summary>
        /// Rounding increments offered in the pickers, from one cent up to one whole unit; the same
        /// instance is returned on every read of RoundList1.
        /// </summary>
        private ObservableCollection<decimal> _roundlist1 = new ObservableCollection<decimal>
            {
                0.01M,
                0.05M,
                0.10M,
                0.25M,
                0.5M,
                1.0M
            };

        public PaymentOptionsDataViewModelWithParent(YardAddViewModel parent)
        {
            _parent = parent;
            Id = Guid.NewGuid();
            // Copies the parent's YardId rather than its Id.
            YardId = _parent.YardId;
            CoinDispenserType = CoinDispenserType.Not_Attached;
            DefaultPayMethodType = PaymentMethod.None;
            PayBalanceType = PayBalanceType.None;
            DisplayApBalance = false;
            DisplayDailyCashPayment = false;
            AllowWriteOff = false;
            // 0.01 differs from the field's default of 0, so this assignment stores the value and
            // raises a notification.
            TicketRoundValue = .01M;
            TicketRoundDirection = RoundTicket.ToNearest;
            // Fields already default to false, so false assignments like this one hit the setter's
            // equality check and return early; AllowCheckPay = false below therefore does not
            // touch _parent.AllowCheck.
            AllowCashPay = false;
            EnableCashAutoPay = false;
            EnableCashDrawer = false;
            CashRoundValue = .01M;
            CashRoundDirection = RoundTicket.ToNearest;
            AllowCheckPay = false;
            EnableCheckAutoPay = false;
            AllowCardPrepay = false;
            AllowEzCashPay = false;
            AllowInvoicePay = false;
            EnableEzCashAutoPay = false;
            EzCashMaxPayment = 0.00M;
            EnableCoinDispenser = false;
            EzCashSqlUser = string.Empty;
            EzCashSqlPass = string.Empty;
            EzCashRoundValue = .01M;
            EzCashRoundDirection = RoundTicket.ToNearest;
            TudIpAddress = string.Empty;
            TudIpPort = default(int);
            // Local time of construction, not UTC.
            LastUpdate = DateTime.Now;
            // Deduction properties have no backing field or notification; they start at zero here.
            CashPaymentDeduction = 0;
            EZCashPaymentDeduction = 0;
        }

        public bool AllowCardPrepay
        {
            get { return _allowCardPrePay; }
            set
            {
                if (_allowCardPrePay == value)
                {
                    return;
                }

                _allowCardPrePay = value;
                NotifyChanged("AllowCardPrepay");
            }
        }

        public bool AllowCashPay
        {
            get { return _allowCashPay; }
            set
            {
                if (_allowCashPay == value)
                {
                    return;
                }

                // The field is updated before the cascade below, so anything reacting to the
                // EnableCashAutoPay notification already sees cash payment as not allowed.
                _allowCashPay = value;

                // Only the false case cascades: with cash and cash auto-pay both on, setting
                // AllowCashPay to false clears EnableCashAutoPay first, and AllowCashPay's own
                // notification follows. Turning cash back on leaves auto-pay off.
                if (!value)
                    EnableCashAutoPay = false;

                NotifyChanged("AllowCashPay");
            }
        }

        public bool AllowCheckPay
        {
            get { return _allowCheckPay; }
            set
            {
                if (_allowCheckPay == value)
                {
                    return;
                }

                _allowCheckPay = value;

                // Mirrors every change to the parent in both directions, so the parent's
                // AllowCheck follows this flag after construction.
                _parent.AllowCheck = value;
                // As with cash, disallowing check payment also clears check auto-pay, and
                // re-allowing it does not turn auto-pay back on.
                if (!value)
                    EnableCheckAutoPay = false;

                NotifyChanged("AllowCheckPay");
            }
        }

        public bool AllowEzCashPay
        {
            get { return _allowEzCashPay; }
            set
            {
                if (_allowEzCashPay == value)
                {
                    return;
                }

                _allowEzCashPay = value;

                // Disallowing EZ cash payment clears EZ cash auto-pay; EzCashMaxPayment and the EZ
                // cash rounding values are left unchanged.
                if (!value)
                    EnableEzCashAutoPay = false;

                NotifyChanged("AllowEzCashPay");
            }
        }

        public bool AllowInvoicePay
        {
            get { return _allowInvoicePay; }
            set
            {
                if (_allowInvoicePay == value)
                {
                    return;
                }

                _allowInvoicePay = value;
                NotifyChanged("AllowInvoicePay");
            }
        }

        public bool AllowWriteOff
        {
            get { return _allowWriteOff; }
            set
            {
                if (_allowWriteOff == value)
                {
                    return;
                }

                _allowWriteOff = value;
                NotifyChanged("AllowWriteOff");
            }
        }

        public RoundTicket CashRoundDirection
        {
            get { return _cashRoundDirection; }
            set
            {
                if (_cashRoundDirection == value)
                {
                    return;
                }

                _cashRoundDirection = value;
                NotifyChanged("CashRoundDirection");
                // CashRoundDirectionDisplay is derived from this value, so it must be notified as
                // well or its binding would show the old direction.
                NotifyChanged("CashRoundDirectionDisplay");
            }
        }
        /// <summary>
        /// Read-only text form of the cash rounding direction: the enum member's name from
        /// ToString.
        /// </summary>
        public string CashRoundDirectionDisplay
        {
            get { return CashRoundDirection.ToString(); }
        }

        public decimal CashRoundValue
        {
            get { return _cashRoundValue; }
            set
            {
                if (_cashRoundValue == value)
                {
                    return;
                }

                _cashRoundValue = value;
                NotifyChanged("CashRoundValue");
            }
        }

        public CoinDispenserType CoinDispenserType
        {
            get { return _coinDispenserType; }
            set
            {
                if (_coinDispenserType == value)
                {
                    return;
                }

                _coinDispenserType = value;
                NotifyChanged("CoinDispenserType");
            }
        }

        /// <summary>
        /// Builds a new binding list from the enum on every read.
        /// </summary>
        public List<EnumsForBinding<CoinDispenserType>> CoinDispenserTypeList
        {
            get { return EnumSupport.GetEnumForBinding<CoinDispenserType>(); }
        }

        public PaymentMethod DefaultPayMethodType
        {
            get { return _defaultPayMethodType; }
            set
            {
                if (_defaultPayMethodType == value)
                {
                    return;
                }

                _defaultPayMethodType = value;
                NotifyChanged("DefaultPayMethodType");
            }
        }

        public bool DisplayApBalance
        {
            get { return _displayApBalance; }
            set
            {
                if (_displayApBalance == value)
                {
                    return;
                }

                _displayApBalance = value;
                NotifyChanged("DisplayApBalance");
            }
        }

        public bool DisplayDailyCashPayment
        {
            get { return _displayDailyCashPayment; }
            set
            {
                if (_displayDailyCashPayment == value)
                {
                    return;
                }

                _displayDailyCashPayment = value;
                NotifyChanged("DisplayDailyCashPayment");
            }
        }

        public bool EnableCashAutoPay
        {
            get { return _enableCashAutoPay; }
            set
            {
                if (_enableCashAutoPay == value)
                {
                    return;
                }

                _enableCashAutoPay = value;
                NotifyChanged("EnableCashAutoPay");
            }
        }

        public bool EnableCashDrawer
        {
            get { return _enableCashDrawer; }
            set
            {
                if (_enableCashDrawer == value)
                {
                    return;
                }

                _enableCashDrawer = value;
                NotifyChanged("EnableCashDrawer");
            }
        }

        public bool EnableCheckAutoPay
        {
            get { return _enableCheckAutoPay; }
            set
            {
                if (_enableCheckAutoPay == value)
                {
                    return;
                }

                _enableCheckAutoPay = value;
                NotifyChanged("EnableCheckAutoPay");
            }
        }

        public bool EnableCoinDispenser
        {
            get { return _enableCoinDispenser; }
            set
            {
                if (_enableCoinDispenser == value)
                {
                    return;
                }

                _enableCoinDispenser = value;
                NotifyChanged("EnableCoinDispenser");
            }
        }

        public bool EnableEzCashAutoPay
        {
            get { return _enableEzCashAutoPay; }
            set
            {
                if (_enableEzCashAutoPay == value)
                {
                    return;
                }

                _enableEzCashAutoPay = value;
                NotifyChanged("EnableEzCashAutoPay");
            }
        }

        public decimal EzCashMaxPayment
        {
            get { return _ezCashMaxPayment; }
            set
            {
                if (_ezCashMaxPayment == value)
                {
                    return;
                }

                _ezCashMaxPayment = value;
                NotifyChanged("EzCashMaxPayment");
            }
        }

        public RoundTicket EzCashRoundDirection
        {
            get { return _ezCashRoundDirection; }
            set
            {
                if (_ezCashRoundDirection == value)
                {
                    return;
                }

                _ezCashRoundDirection = value;
                NotifyChanged("EzCashRoundDirection");
            }
        }

        public decimal EzCashRoundValue
        {
            get { return _ezCashRoundValue; }
            set
            {
                if (_ezCashRoundValue == value)
                {
                    return;
                }

                _ezCashRoundValue = value;
                NotifyChanged("EzCashRoundValue");
            }
        }

        public string EzCashSqlPass
        {
            get { return _ezCashSqlPass; }
            set
            {
                if (_ezCashSqlPass == value)
                {
                    return;
                }

                _ezCashSqlPass = value;
                NotifyChanged("EzCashSqlPass");
            }
        }

        public string EzCashSqlUser
        {
            get { return _ezCashSqlUser; }
            set
            {
                if (_ezCashSqlUser == value)
                {
                    return;
                }

                _ezCashSqlUser = value;
                NotifyChanged("EzCashSqlUser");
            }
        }

        public Guid Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                {
                    return;
                }

                _id = value;
                NotifyChanged("Id");
            }
        }

        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set
            {
                if (_lastUpdate == value)
                {
                    return;
                }

                _lastUpdate = value;
                NotifyChanged("LastUpdate");
            }
        }

        public PayBalanceType PayBalanceType
        {
            get { return _payBalanceType; }
            set
            {
                if (_payBalanceType == value)
                {
                    return;
                }

                _payBalanceType = value;
                NotifyChanged("PayBalanceType");
            }
        }

        public List<EnumsForBinding<PayBalanceType>> PaymentBalanceTypeList
        {
            get { return EnumSupport.GetEnumForBinding<PayBalanceType>(); }
        }

        public List<EnumsForBinding<PaymentMethod>> PaymentMethodTypeList
        {
            get
            {
                // Drops the entries whose Display text is exactly "None" or "WriteOff" from the
                // default payment choices. The match is on display text, so the filter only works
                // while those entries keep those exact strings. The starting DefaultPayMethodType
                // of None is thus not one of the listed options.
                return EnumSupport.GetEnumForBinding<PaymentMethod>().Where(x => x.Display != "None" && x.Display != "WriteOff").ToList();
            }
        }

        public ObservableCollection<decimal> RoundList1
        {
            get
            {
                return _roundlist1;
            }
        }

        /// <summary>
        /// Rounding direction choices, rebuilt from the RoundTicket enum on every read.
        /// </summary>
        public List<EnumsForBinding<RoundTicket>> RoundList2
        {
            get
            {
                return EnumSupport.GetEnumForBinding<RoundTicket>();
            }
        }

        public RoundTicket TicketRoundDirection
        {
            get { return _ticketRoundDirection; }
            set
            {
                if (_ticketRoundDirection == value)
                {
                    return;
                }

                _ticketRoundDirection = value;
                NotifyChanged("TicketRoundDirection");
            }
        }

        public decimal TicketRoundValue
        {
            get { return _ticketRoundValue; }
            set
            {
                if (_ticketRoundValue == value)
                {
                    return;
                }

                _ticketRoundValue = value;
                NotifyChanged("TicketRoundValue");
            }
        }

        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                if (_yardId == value)
                {
                    return;
                }

                _yardId = value;
                NotifyChanged("YardId");
            }
        }
        /// <summary>
        /// Unlike most setters here, this one has no equality check and raises a notification on
        /// every assignment, even of the same value.
        /// </summary>
        public string TudIpAddress
        {
            get { return _tudIpAddress; }
            set
            {
                _tudIpAddress = value;
                NotifyChanged("TudIpAddress");
            }
        }

        /// <summary>
        /// Also notifies on every assignment; the constructor sets 0 here.
        /// </summary>
        public int TudIpPort
        {
            get { return _tudIpPort; }
            set
            {
                _tudIpPort = value;
                NotifyChanged("TudIpPort");
            }
        }

        /// <summary>
        /// Auto-properties with no change notification, so a bound view is not told when code
        /// changes them.
        /// </summary>
        public decimal CashPaymentDeduction { get; set; }
        public decimal EZCashPaymentDeduction { get; set; }

        /// <summary>
        /// Notifies on every assignment. The constructor never sets it, so it starts at false.
        /// </summary>
        public bool EnableCreditCardPayment
        {
            get { return _enableCreditCardPayment; }
            set
            {
                _enableCreditCardPayment = value;
                NotifyChanged("EnableCreditCardPayment");
            }
        }

    }
}
