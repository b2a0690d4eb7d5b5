using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A data contract that holds check and payment report and its information from difference entities
    /// </summary>
    [DataContract]
    public class CheckPaymentReceiptStandardInfomation
    {
        /// <summary>
        /// Constructors this instance.
        /// </summary>
        public CheckPaymentReceiptStandardInfomation()
        {
            // Flattened receipt row that joins the line item, ticket line and summary fields into
            // one contract; its defaults match those three classes.
            ApLineItemId = System.Guid.Empty;
            CheckNumber = 0;
            CustomerNumber = string.Empty;
            OperatorFirstName = string.Empty;
            OperatorLastName = string.Empty;
            PaidAmount = decimal.Zero;
            PayToAddr1 = string.Empty;
            // The second address line is named PayToAdd2, not PayToAddr1's pattern; the member
            // name is the serialized name, so renaming breaks the contract.
            PayToAdd2 = string.Empty;
            PayToCity = string.Empty;
            PayToCompany = string.Empty;
            PayToName = string.Empty;
            PayToState = string.Empty;
            PayToZip = string.Empty;
            ReceiptNumber = 0;
            TicketNumber = 0;
            CommodityCode = string.Empty;
            PrintDescription = string.Empty;
            ExtendedAmount = decimal.Zero;
            GrossWeight = decimal.Zero;
            // Price, AmountPaid and TicketTotal are ints while the other amounts are decimals, so
            // any fraction is lost when values are copied into them.
            Price = 0;
            Sequence = 0;
            TareWeight = decimal.Zero;
            TicketHeadId = System.Guid.Empty;
            UnitOfMeasure = string.Empty;
            // AmountPaid is separate from PaidAmount; the two have different types and are set
            // separately.
            AmountPaid = 0;
            TicketTotal = 0;
            PayMethodInfo = string.Empty;
        }
        #region public properties

        ///<summary>Gets or sets a ApLineItemId value</summary>
        [DataMember(IsRequired = true)]
        public Guid ApLineItemId { get; set; }
        ///<summary>Gets or sets a CheckNumber value</summary>
        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }
        ///<summary>Gets or sets a CustomerNumber value</summary>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        ///<summary>Gets or sets a PayToCity value</summary>
        [DataMember(IsRequired = true)]
        public string PayToCity { get; set; }
        ///<summary>Gets or sets a OperatorFirstName value</summary>
        [DataMember(IsRequired = true)]
        public string OperatorFirstName { get; set; }
        ///<summary>Gets or sets a OperatorLastName value</summary>
        [DataMember(IsRequired = true)]
        public string OperatorLastName { get; set; }
        ///<summary>Gets or sets a PaidAmount value</summary>
        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }
        ///<summary>Gets or sets a PayToAddr1 value</summary>
        [DataMember(IsRequired = true)]
        public string PayToAddr1 { get; set; }
        ///<summary>Gets or sets a PayToAdd2 value</summary>
        [DataMember(IsRequired = true)]
        public string PayToAdd2 { get; set; }
        ///<summary>Gets or sets a PayToCompany value</summary>
        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }
        ///<summary>Gets or sets a PayToName value</summary>
        [DataMember(IsRequired = true)]
        public string PayToName { get; set; }
        ///<summary>Gets or sets a PayToState value</summary>
        [DataMember(IsRequired = true)]
        public string PayToState { get; set; }
        ///<summary>Gets or sets a PayToZip value</summary>
        [DataMember(IsRequired = true)]
        public string PayToZip { get; set; }
        ///<summary>Gets or sets a ReceiptNumber value</summary>
        [DataMember(IsRequired = true)]
        public int ReceiptNumber { get; set; }
        ///<summary>Gets or sets a TicketNumber value</summary>
        [DataMember(IsRequired = true)]
        public int TicketNumber { get; set; }
        ///<summary>Gets or sets a CommodityCode value</summary>
        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }
        ///<summary>Gets or sets a PrintDescription value</summary>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        ///<summary>Gets or sets a ExtendedAmount value</summary>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        ///<summary>Gets or sets a GrossWeight value</summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        ///<summary>Gets or sets a Price value</summary>
        [DataMember(IsRequired = true)]
        public int Price { get; set; }
        ///<summary>Gets or sets a Sequence value</summary>
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        ///<summary>Gets or sets a TareWeight value</summary>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        ///<summary>Gets or sets a TicketHeadId value</summary>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        ///<summary>Gets or sets a UnitOfMeasure value</summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        ///<summary>Gets or sets a AmountPaid value</summary>
        [DataMember(IsRequired = true)]
        public int AmountPaid { get; set; }
        ///<summary>Gets or sets a TicketTotal value</summary>
        [DataMember(IsRequired = true)]
        public int TicketTotal { get; set; }
        ///<summary>Gets or sets a PayMethodInfo value</summary>
        [DataMember(IsRequired = true)]
        public string PayMethodInfo { get; set; }

        #endregion
    }

    /// <summary>
    ///A data contract that holds check and payment report and its information from difference entities
    /// </summary>
    [DataContract]
    public class CheckPaymentReceiptCompleteInfomation
    {
        /// <summary>
        /// Every nested contract is created up front so no member is null when the receipt is
        /// serialized or read.
        /// </summary>
        public CheckPaymentReceiptCompleteInfomation()
        {
            AccountPayableCheck = new AccountPayableCheckInformation();
            AccountPayableLineItem = new AccountPayableLineItemInformation();
            AccountPayableUser = new UserMenuQuickInformation();
            TicketHead = new TicketHeadInformation();
            Customer = new CustomerInformation();
            Commodity = new CommodityInformation();
            // TicketItem holds one ticket line, so this contract describes one check line item and
            // one ticket line together.
            TicketItem = new LineItemInformation();
        }

        #region public properties

        ///<summary>Gets or sets a AccountPayableCheckInformation value</summary>
        [DataMember(IsRequired = true)]
        public AccountPayableCheckInformation AccountPayableCheck { get; set; }
        ///<summary>Gets or sets a AccountPayableLineItemInformation value</summary>
        [DataMember(IsRequired = true)]
        public AccountPayableLineItemInformation AccountPayableLineItem { get; set; }
        ///<summary>Gets or sets a UserMenuQuickInformation value</summary>
        [DataMember(IsRequired = true)]
        public UserMenuQuickInformation AccountPayableUser { get; set; }
        ///<summary>Gets or sets a TicketHeadInformation value</summary>
        [DataMember(IsRequired = true)]
        public TicketHeadInformation TicketHead { get; set; }
        ///<summary>Gets or sets a CustomerInformation value</summary>
        [DataMember(IsRequired = true)]
        public CustomerInformation Customer { get; set; }
        ///<summary>Gets or sets a CommodityInformation value</summary>
        [DataMember(IsRequired = true)]
        public CommodityInformation Commodity { get; set; }
        ///<summary>Gets or sets a LineItemInformation value</summary>
        [DataMember(IsRequired = true)]
        public LineItemInformation TicketItem { get; set; }

        #endregion
    }
    /// <summary>
    ///A data contract that holds check and payment receipt lineitem and its information from difference entities
    /// </summary>
    [DataContract]
    public class CheckPaymentReceiptApLineItemInfomation
    {
        public CheckPaymentReceiptApLineItemInfomation()
        {
            // Holds the check, payee and operator part of a receipt; the ticket lines and totals
            // travel in their own contracts.
            ApLineItemId = System.Guid.Empty;
            CheckNumber = 0;
            CustomerNumber = string.Empty;
            OperatorFirstName = string.Empty;
            OperatorLastName = string.Empty;
            PaidAmount = decimal.Zero;
            PayToAddr1 = string.Empty;
            PayToAdd2 = string.Empty;
            PayToCity = string.Empty;
            PayToCompany = string.Empty;
            PayToName = string.Empty;
            PayToState = string.Empty;
            PayToZip = string.Empty;
            ReceiptNumber = 0;
            // Check, receipt and ticket numbers start at zero until the row is loaded.
            TicketNumber = 0;
        }
        #region public properties

        ///<summary>Gets or sets a ApLineItemId value</summary>
        [DataMember(IsRequired = true)]
        public Guid ApLineItemId { get; set; }
        ///<summary>Gets or sets a CheckNumber value</summary>
        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }
        ///<summary>Gets or sets a CustomerNumber value</summary>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        ///<summary>Gets or sets a PayToCity value</summary>
        [DataMember(IsRequired = true)]
        public string PayToCity { get; set; }
        ///<summary>Gets or sets a OperatorFirstName value</summary>
        [DataMember(IsRequired = true)]
        public string OperatorFirstName { get; set; }
        ///<summary>Gets or sets a OperatorLastName value</summary>
        [DataMember(IsRequired = true)]
        public string OperatorLastName { get; set; }
        ///<summary>Gets or sets a PaidAmount value</summary>
        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }
        ///<summary>Gets or sets a PayToAddr1 value</summary>
        [DataMember(IsRequired = true)]
        public string PayToAddr1 { get; set; }
        ///<summary>Gets or sets a PayToAdd2 value</summary>
        [DataMember(IsRequired = true)]
        public string PayToAdd2 { get; set; }
        ///<summary>Gets or sets a PayToCompany value</summary>
        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }
        ///<summary>Gets or sets a PayToName value</summary>
        [DataMember(IsRequired = true)]
        public string PayToName { get; set; }
        ///<summary>Gets or sets a PayToState value</summary>
        [DataMember(IsRequired = true)]
        public string PayToState { get; set; }
        ///<summary>Gets or sets a PayToZip value</summary>
        [DataMember(IsRequired = true)]
        public string PayToZip { get; set; }
        ///<summary>Gets or sets a ReceiptNumber value</summary>
        [DataMember(IsRequired = true)]
        public int ReceiptNumber { get; set; }
        ///<summary>Gets or sets a TicketNumber value</summary>
        [DataMember(IsRequired = true)]
        public int TicketNumber { get; set; }


        #endregion
    }

    /// <summary>
    ///A data contract that holds check and payment receipt tickelt lineitem and its information from difference entities
    /// </summary>
    [DataContract]
    public class CheckPaymentReceiptTicketLineInfomation
    {
        public CheckPaymentReceiptTicketLineInfomation()
        {
            // One ticket line on the receipt, tied back to its ticket by TicketHeadId.
            CommodityCode = string.Empty;
            PrintDescription = string.Empty;
            ExtendedAmount = decimal.Zero;
            GrossWeight = decimal.Zero;
            // Price is an int while the weights and ExtendedAmount are decimals; a fractional
            // price does not fit here.
            Price = 0;
            Sequence = 0;
            TareWeight = decimal.Zero;
            // TicketHeadId starts empty, so an unfilled line matches no ticket.
            TicketHeadId = System.Guid.Empty;
            UnitOfMeasure = string.Empty;
        }
        #region public properties

        ///<summary>Gets or sets a CommodityCode value</summary>
        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }
        ///<summary>Gets or sets a PrintDescription value</summary>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        ///<summary>Gets or sets a ExtendedAmount value</summary>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        ///<summary>Gets or sets a GrossWeight value</summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        ///<summary>Gets or sets a Price value</summary>
        [DataMember(IsRequired = true)]
        public int Price { get; set; }
        ///<summary>Gets or sets a Sequence value</summary>
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        ///<summary>Gets or sets a TareWeight value</summary>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        ///<summary>Gets or sets a TicketHeadId value</summary>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        ///<summary>Gets or sets a UnitOfMeasure value</summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        #endregion
    }

    /// <summary>
    ///A data contract that holds check and payment receipt summary and its information from difference entities
    /// </summary>
    [DataContract]
    public class CheckPaymentReceiptSummaryInformation
    {
        public CheckPaymentReceiptSummaryInformation()
        {
            // Both totals are ints, so cents are lost when a decimal amount is stored here; zero
            // means not yet filled.
            AmountPaid = 0;
            TicketTotal = 0;
        }
        #region public properties

        ///<summary>Gets or sets a AmountPaid value</summary>
        [DataMember(IsRequired = true)]
        public int AmountPaid { get; set; }
        ///<summary>Gets or sets a TicketTotal value</summary>
        [DataMember(IsRequired = true)]
        public int TicketTotal { get; set; }

        #endregion
    }
}
