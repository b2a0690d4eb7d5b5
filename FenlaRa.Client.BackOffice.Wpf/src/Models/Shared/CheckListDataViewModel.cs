/*
 * Holds one check's data for display in a list: its number, date, amount, payee, receipt number
 * and checking account, plus a cleared flag and a selection flag. Only Cleared and IsSelected
 * raise change notifications when set, so a bound view sees later changes to those two and no
 * others.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class CheckListDataViewModel : StandardViewModel
    {
        #region Constructor

        /// <summary>
        /// Starts every field at an empty or zero value. CheckDate starts at the value
        /// DateHelper.Now() returns.
        /// </summary>
        public CheckListDataViewModel()
        {
            Id = Guid.Empty;
            CheckDate = DateHelper.Now();
            CheckNumber = 0;
            Amount = 0;
            ReceiptNumber = string.Empty;
            PayToTheOrderOf = string.Empty;
            CheckingAccountId = Guid.Empty;
            CheckingAccountName = string.Empty;
            Cleared = false;
            IsSelected = false;
        }

        #endregion

        #region Properties

        public decimal Amount { get; set; }

        public DateTime CheckDate { get; set; }

        /// <summary>
        /// Computed from CheckDate on each read in the current culture's short date format; it
        /// raises no notification of its own when CheckDate changes.
        /// </summary>
        public string CheckDateDisplay
        {
            get
            {
                return CheckDate.ToShortDateString();
            }
        }

        public int CheckNumber { get; set; }

        private bool _cleared;
        public bool Cleared
        {
            get { return _cleared; }
            set { _cleared = value; NotifyChanged("Cleared"); }
        }

        public Guid Id { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; NotifyChanged("IsSelected"); }
        }

        public string PayToTheOrderOf { get; set; }

        public string ReceiptNumber { get; set; }

        public Guid CheckingAccountId { get; set; }

        public string CheckingAccountName { get; set; }

        #endregion
    }
}
