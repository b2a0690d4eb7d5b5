using System;

namespace FenlaRa.GeneralLedger.Objects
{
    /// <summary>
    /// A currency of the accounting system with its rate as of a date.
    /// </summary>
    public class CurrencyInformation
    {
        public string ListId { get; set; }

        public string Name { get; set; }

        public string CurrencyCode { get; set; }

        public double ExchangeRate { get; set; }

        public DateTime AsOfDate { get; set; }

        public bool IsActive { get; set; }
    }
}
