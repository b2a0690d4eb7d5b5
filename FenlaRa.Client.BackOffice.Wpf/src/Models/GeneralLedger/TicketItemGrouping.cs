/*
 * Holds the fields of one grouped ticket item and gives it value equality instead of reference
 * equality. Equals compares the fields one by one and GetHashCode XORs their hashes. Two separate
 * instances with the same values therefore act as one key in hash-based collections and in LINQ
 * Distinct or GroupBy.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class TicketItemGrouping
    {
        public string Item { get; set; }

        public string ClassCodeId { get; set; }

        public decimal Factor { get; set; }

        public decimal Cost { get; set; }

        public string UnitOfMeasure { get; set; }

        public string Description { get; set; }

        public string Vendor { get; set; }

        public decimal TicketItemPercentage { get; set; }

        public decimal TicketItemCostPercentage { get; set; }

        public long SettlementNumber { get; set; }

        public long TicketNumber { get; set; }

        public System.DateTime TransactionDate { get; set; }

        /// <summary>
        /// Two groupings are equal only when every field except TicketItemCostPercentage matches.
        /// Strings compare by value with ==, so two nulls match. Decimals compare numerically, so a
        /// Cost of 1.0 equals 1.00, and decimal hashing agrees with that.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The as cast yields null for any object that is not a TicketItemGrouping or a type
            // derived from it, so such objects are unequal.
            TicketItemGrouping p = obj as TicketItemGrouping;
            if (p == null)
            {
                return false;
            }

            return Item == p.Item
                   && ClassCodeId == p.ClassCodeId
                   && Factor == p.Factor
                   && Cost == p.Cost
                   && UnitOfMeasure == p.UnitOfMeasure
                   && Description == p.Description
                   && Vendor == p.Vendor
                   && TicketItemPercentage == p.TicketItemPercentage
                   && SettlementNumber == p.SettlementNumber
                   && TicketNumber == p.TicketNumber
                   && TransactionDate == p.TransactionDate;
        }

        public override int GetHashCode()
        {
            // A null Item, ClassCodeId, UnitOfMeasure or Vendor hashes as 0, matching the
            // null-safe comparison in Equals. Description is left out of the
            // hash; that is allowed, since equal objects still hash alike.
            return (Item == null ? 0 : Item.GetHashCode()) ^
                   (ClassCodeId == null ? 0 : ClassCodeId.GetHashCode()) ^
                   Factor.GetHashCode() ^
                   Cost.GetHashCode() ^
                   (UnitOfMeasure == null ? 0 : UnitOfMeasure.GetHashCode()) ^
                   (Vendor == null ? 0 : Vendor.GetHashCode()) ^
                   TicketItemPercentage.GetHashCode() ^
                   SettlementNumber.GetHashCode() ^
                   TicketNumber.GetHashCode() ^
                   TransactionDate.GetHashCode();
        }
    }
}
