/*
 * Carries the figures for a closed cash drawer report: beginning and ending balances, cash added,
 * removed and over or short, payment totals by kind, write-offs, and three numbered sets of
 * denomination members (EndingCount, DenominationDescription and EndingDollar), each running from
 * 1 to 14. The drawer name, operator and closing date sit alongside them. The constructor gives
 * every member a zero, empty or current starting value.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ClosedDrawerReportInformation
    {
        /// <summary>
        /// Every nullable total is set to 0 rather than left null, so a report built in code shows
        /// zeros; DateClosed is the only nullable member that starts with something other than
        /// zero.
        /// </summary>
        public ClosedDrawerReportInformation()
        {
            BeginingBalance = 0.0M;
            CashAdded = 0.0M;
            CashOverorShort = 0.0M;
            CashPayments = 0.0M;
            CashRemoved = 0.0M;
            CheckPayments = 0.0M;
            EndingBalance = 0.0M;
            // The fourteen counts are decimal, not int, and start at zero; adding a fifteenth slot
            // takes a line here, one in each of the two sets below, and three new properties.
            EndingCount1 = 0.0M;
            EndingCount2 = 0.0M;
            EndingCount3 = 0.0M;
            EndingCount4 = 0.0M;
            EndingCount5 = 0.0M;
            EndingCount6 = 0.0M;
            EndingCount7 = 0.0M;
            EndingCount8 = 0.0M;
            EndingCount9 = 0.0M;
            EndingCount10 = 0.0M;
            EndingCount11 = 0.0M;
            EndingCount12 = 0.0M;
            EndingCount13 = 0.0M;
            EndingCount14 = 0.0M;
            // Descriptions start empty, so an unused slot serializes as an empty string rather
            // than null.
            DenominationDescription1 = string.Empty;
            DenominationDescription2 = string.Empty;
            DenominationDescription3 = string.Empty;
            DenominationDescription4 = string.Empty;
            DenominationDescription5 = string.Empty;
            DenominationDescription6 = string.Empty;
            DenominationDescription7 = string.Empty;
            DenominationDescription8 = string.Empty;
            DenominationDescription9 = string.Empty;
            DenominationDescription10 = string.Empty;
            DenominationDescription11 = string.Empty;
            DenominationDescription12 = string.Empty;
            DenominationDescription13 = string.Empty;
            DenominationDescription14 = string.Empty;
            // EndingDollar values are stored apart from the counts, and nothing in this class
            // multiplies a count by a denomination, so whoever fills the report must keep each
            // EndingDollar consistent with its count.
            EndingDollar1 = 0.0M;
            EndingDollar2 = 0.0M;
            EndingDollar3 = 0.0M;
            EndingDollar4 = 0.0M;
            EndingDollar5 = 0.0M;
            EndingDollar6 = 0.0M;
            EndingDollar7 = 0.0M;
            EndingDollar8 = 0.0M;
            EndingDollar9 = 0.0M;
            EndingDollar10 = 0.0M;
            EndingDollar11 = 0.0M;
            EndingDollar12 = 0.0M;
            EndingDollar13 = 0.0M;
            EndingDollar14 = 0.0M;
            EZCashPayments = 0.0M;
            InvoicePayments = 0.0M;
            WriteOffs = 0.0M;
            DrawerName = string.Empty;
            WriteOffPayments = 0.0M;
            CashinDrawer = 0.0M;
            Operator = string.Empty;
            // DateClosed is nullable but starts at DateHelper.Now(), so a new report carries its
            // construction time as the closing date until it is overwritten.
            DateClosed = DateHelper.Now();
            CashRemainderPaid = 0.0M;
        }

        /// <summary>
        /// Members are declared in no numeric order. DataContractSerializer writes members that
        /// have no Order setting in alphabetical order by name, so moving these declarations does
        /// not change the wire layout; for example, EndingCount10 is written before EndingCount2.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? WriteOffPayments { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount14 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription1 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription2 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription3 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription4 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription5 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription6 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription7 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription8 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription9 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription10 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription11 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription12 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription13 { get; set; }

        [DataMember(IsRequired = true)]
        public string DenominationDescription14 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar1 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar2 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar3 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar4 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar5 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar6 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar7 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar8 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar9 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar10 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar11 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar12 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar13 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingDollar14 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount3 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount4 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount6 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount7 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount8 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount9 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount11 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount12 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount13 { get; set; }

        /// <summary>
        /// BeginingBalance through EndingBalance are decimal?, so a deserialized report can hold
        /// null there even though the constructor sets 0. Lifted arithmetic then yields null:
        /// BeginingBalance + CashAdded is null if CashAdded is null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? BeginingBalance { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? CashAdded { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? CashOverorShort { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? CashPayments { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? CashRemoved { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? CheckPayments { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? EndingBalance { get; set; }

        /// <summary>
        /// EndingCount1, 2, 5 and 10 are declared apart from the other counts, but they behave the
        /// same way.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal EndingCount1 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount2 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount5 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingCount10 { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? EZCashPayments { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? InvoicePayments { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? WriteOffs { get; set; }

        [DataMember(IsRequired = true)]
        public string DrawerName { get; set; }

        /// <summary>
        /// CashinDrawer, unlike the totals around it, is a plain decimal and cannot be null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CashinDrawer { get; set; }

        [DataMember(IsRequired = true)]
        public string Operator { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? CashRemainderPaid { get; set; }
    }
}
