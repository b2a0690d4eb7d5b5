/*
 * Treats two line items as equal when both their Id and their Commodity match. Two nulls count as
 * equal, and a single null is unequal to anything.
 */
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice
{
    public class LineItemDataComparer : IEqualityComparer<LineItemDataViewModel>
    {
        public bool Equals(LineItemDataViewModel x, LineItemDataViewModel y)
        {
            if (x == null && y == null)
                return true;
            else if (x == null || y == null)
                return false;
            else if (x.Id == y.Id &&
                    x.Commodity == y.Commodity)
                return true;
            else
                return false;
        }

        /// <summary>
        /// XORs the hashes of the same two fields that Equals compares, so items that Equals
        /// accepts always hash alike. A null item hashes to 0.
        /// </summary>
        public int GetHashCode(LineItemDataViewModel obj)
        {
            if (obj == null)
                return 0;
            else
                return obj.Id.GetHashCode() ^
                    obj.Commodity.GetHashCode();
        }
    }
}
