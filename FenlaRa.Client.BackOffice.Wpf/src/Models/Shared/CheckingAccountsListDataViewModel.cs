/*
 * Holds one checking account's data as a flat record and maps five of its fields onto the Text1 to
 * Text5 members it overrides from StandardViewModel. The constructor gives every property a
 * non-null default, so the text getters return empty strings rather than null until values are
 * assigned.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class CheckingAccountsListDataViewModel : StandardViewModel
    {
        public CheckingAccountsListDataViewModel()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            CompanyId = Guid.Empty;
            CoName = string.Empty;
            PriorityNumber = 0;
            IsDisabled = false;
            // NextNo starts at 1 rather than the int default of 0.
            NextNo = 1;
            PosiPay = false;
            // CurrencyId is nullable, yet it starts as Guid.Empty rather than null, so HasValue is
            // true on a fresh instance.
            CurrencyId = Guid.Empty;
            CurrencyDescription = string.Empty;
            CurrencyConversionFactor = 0;
            RouteNo = string.Empty;
            AcctNo = string.Empty;
            AllowAchTransfer = false;
            BankName = string.Empty;
        }

        public Guid CompanyId { get; set; }
        public string CoName { get; set; }
        public decimal CurrencyConversionFactor { get; set; }
        public string CurrencyDescription { get; set; }
        public Guid? CurrencyId { get; set; }
        public string Description { get; set; }
        public Guid Id { get; set; }
        public Guid YardId { get; set; }
        public bool IsDisabled { get; set; }
        public string Name { get; set; }
        public int NextNo { get; set; }
        public bool PosiPay { get; set; }
        public int PriorityNumber { get; set; }
        public string RouteNo { get; set; }
        public string AcctNo { get; set; }
        public bool AllowAchTransfer { get; set; }
        public string BankName { get; set; }
        
        public override string Text1
        {
            get
            {
                return Name;
            }
        }

        public override string Text2
        {
            get
            {
                return Description;
            }
        }

        public override string Text3
        {
            get
            {
                return CoName;
            }
        }

        public override string Text4
        {
            get
            {
                // PriorityNumber is an int, so this always yields digits; the default of 0 gives
                // "0", never an empty string.
                return PriorityNumber.ToString();
            }
        }

        public override string Text5
        {
            get
            {
                return CurrencyDescription;
            }
        }
    }
}
