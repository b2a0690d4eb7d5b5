/*
 * Flattens one purchased-vehicle ticket line into a single serializable report row. The row holds
 * ticket and item identifiers, vehicle details (make, model, year, VIN, title), customer and yard
 * names, payment data, weights and amounts, and separate customer, yard and overall quantity,
 * weight and extended subtotals. Nothing here computes those values: the constructor only seeds
 * defaults, and every value is set from outside through the public setters. Each member is marked
 * IsRequired, so under DataContractSerializer a payload missing any member fails to deserialize
 * rather than falling back to these defaults, which that serializer does not run.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PurchaseVehicleReportInformation
    {
        /// <summary>
        /// Seeds every string with String.Empty and every number with 0, except where noted below,
        /// so formatting a fresh row meets no null strings.
        /// </summary>
        public PurchaseVehicleReportInformation()
        {
            TicketHeadId = Guid.Empty;
            TicketNumber = 0;
            Color = String.Empty;
            Body = String.Empty;
            VehicleMake = String.Empty;
            // VehicleMakeId and VehicleModelId are Guid? but start as Guid.Empty rather than null,
            // so a fresh row reports HasValue true. Code testing for a missing make or model must
            // check for Guid.Empty as well as null.
            VehicleMakeId = Guid.Empty;
            VehicleModel = String.Empty;
            VehicleModelId = Guid.Empty;
            // DateCreated, DateClosed, PaidDate and DateShown each get their own call to
            // DateHelper.Now(). The three nullable ones therefore start with a value rather than
            // null, and become null only if set so.
            DateCreated = DateHelper.Now();
            DateClosed = DateHelper.Now();
            PayToCompany = String.Empty;
            CarrierName = String.Empty;
            PaymentMethod = 0;
            PaymentMethodDisplay = String.Empty;
            PaidDate = DateHelper.Now();
            CustomerId = Guid.Empty;
            CustomerName = String.Empty;
            CustomerNumber = String.Empty;
            Price = 0;
            UnitOfMeasure = String.Empty;
            ScaleUnit = string.Empty;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            ExtendedAmount = 0;
            PrintDescription = String.Empty;
            YardId = Guid.Empty;
            YardName = String.Empty;
            CustomerTotalWeight = 0;
            CustomerTotalPrice = 0;
            Operator = String.Empty;
            AccountManager = String.Empty;
            AccountType = String.Empty;
            // Year is the only nullable member left null, while VinDisposition, also nullable, is
            // given 0.
            Year = null;
            TitleNumber = String.Empty;
            SerialNumber = String.Empty;
            Vin = String.Empty;
            VinDisposition = 0;
            YardNameTitle = String.Empty;
            Title = String.Empty;
            DateShown = DateHelper.Now();
            DateDisplay = String.Empty;
            Source = String.Empty;
            Quantity = 0;
            PaidAmount = 0;
            CustomerQuantity = 0;
            CustomerWeight = 0;
            CustomerExtended = 0;
            YardQuantity = 0;
            YardWeight = 0;
            YardExtended = 0;

        }
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public int PaymentMethod { get; set; }
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Color { get; set; }
        [DataMember(IsRequired = true)]
        public string Body { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleMake { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? VehicleMakeId { get; set; }
        [DataMember(IsRequired = true)]
        public string VehicleModel { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? VehicleModelId { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CustomerTotalWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CustomerTotalPrice { get; set; }
        [DataMember(IsRequired = true)]
        public string Operator { get; set; }
        [DataMember(IsRequired = true)]
        public string AccountManager { get; set; }
        [DataMember(IsRequired = true)]
        public string AccountType { get; set; }
        [DataMember(IsRequired = true)]
        public int? Year { get; set; }
        [DataMember(IsRequired = true)]
        public string TitleNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string SerialNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }
        [DataMember(IsRequired = true)]
        public string YardNameTitle { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateShown { get; set; }
        [DataMember(IsRequired = true)]
        public string DateDisplay { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        /// <summary>
        /// NetWeight is stored, not derived: nothing in this class ties it to GrossWeight and
        /// TareWeight, so changing either of those leaves NetWeight as it was.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string CarrierName { get; set; }
        [DataMember(IsRequired = true)]
        public string PaymentMethodDisplay { get; set; }
        [DataMember(IsRequired = true)]
        public string Vin { get; set; }
        [DataMember(IsRequired = true)]
        public int? VinDisposition { get; set; }
        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }
        [DataMember(IsRequired = true)]
        public string Title { get; set; }
        [DataMember(IsRequired = true)]
        public string Source { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }
        /// <summary>
        /// TicketItemId is the only Guid the constructor leaves untouched; it stays Guid.Empty by
        /// CLR default until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }
        /// <summary>
        /// CustomerQuantity and YardQuantity are ints while their weight and extended partners are
        /// decimal, so these subtotals cannot carry the fractional quantities that the decimal
        /// Quantity can hold.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CustomerQuantity { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CustomerWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CustomerExtended { get; set; }
        [DataMember(IsRequired = true)]
        public int YardQuantity { get; set; }
        [DataMember(IsRequired = true)]
        public decimal YardWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal YardExtended { get; set; }
        /// <summary>
        /// TotalQuantity, TotalWeight and TotalExtended are not assigned in the constructor and
        /// start at 0. Nothing here sums the customer and yard subtotals into them, so they hold
        /// only what is set from outside.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TotalQuantity { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TotalWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TotalExtended { get; set; }
    }
}
