/*
 * Carries the data for one check payment receipt line as a WCF data contract: check, receipt and
 * ticket numbers, the payee's name and address, the operator's name, and one commodity line's
 * weights, price and amounts. The class has no logic. The constructor only fills every member with
 * zero, an empty string or an empty Guid, so an instance built in code has no null strings. Every
 * member is marked IsRequired, so a DataContractSerializer read throws a SerializationException
 * when any element is missing from the message.
 */
using System;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CheckPaymentReceiptInfomation
    {
        /// <summary>
        /// DataContractSerializer creates instances without running this constructor, so these
        /// defaults apply only to objects built in code. Deserialized instances hold exactly what
        /// the message carried.
        /// </summary>
        public CheckPaymentReceiptInfomation()
        {
            // new Guid() is the all-zero Guid, equal to Guid.Empty, and is used the same way for
            // TicketHeadId below.
            ApLineItemId = new Guid();
            CheckNumber = 0;
            CustomerNumber = string.Empty;
            OperatorFirstName = string.Empty;
            OperatorLastName = string.Empty;
            PaidAmount = 0;
            PayToAddr1 = string.Empty;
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
            ExtendedAmount = 0;
            GrossWeight = 0;
            Price = 0;
            Sequence = 0;
            TareWeight = 0;
            TicketHeadId = new Guid();
            UnitOfMeasure = string.Empty;
            AmountPaid = 0;
            TicketTotal = 0;
        }

        /// <summary>
        /// Members are serialized in alphabetical order of their names unless an Order is given, so
        /// the declaration order here does not set the wire order.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ApLineItemId { get; set; }
        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToCity { get; set; }
        [DataMember(IsRequired = true)]
        public string OperatorFirstName { get; set; }
        [DataMember(IsRequired = true)]
        public string OperatorLastName { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToAddr1 { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToAdd2 { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToName { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToState { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToZip { get; set; }
        [DataMember(IsRequired = true)]
        public int ReceiptNumber { get; set; }
        [DataMember(IsRequired = true)]
        public int TicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        /// <summary>
        /// Price, Sequence, AmountPaid and TicketTotal are declared int, while PaidAmount,
        /// ExtendedAmount and the weights are decimal; callers assign each with its own type.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Price { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public int AmountPaid { get; set; }
        [DataMember(IsRequired = true)]
        public int TicketTotal { get; set; }

    }
}
