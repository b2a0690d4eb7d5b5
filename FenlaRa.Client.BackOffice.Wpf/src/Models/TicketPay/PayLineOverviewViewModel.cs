/*
 * Backs a yes/no confirmation dialog showing a pay line's amount, rounding, deduction and rounded
 * cash payment. The constructor stores the figures, decides which optional rows are visible, then
 * adds the Yes and No actions. Each action records its choice in DialogResult and closes the view
 * through Controller, so the caller reads DialogResult once the view has closed.
 */
using System.Windows;
using MessageBoxResult = System.Windows.MessageBoxResult;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class PayLineOverviewViewModel : ViewModel
    {
        public PayLineOverviewViewModel(decimal lineAmount, decimal roundAmount, decimal deductionAmount, decimal roundedCashPayment, bool includeDeduction)
        {
            LineAmount = lineAmount;
            RoundAmount = roundAmount;
            DeductionAmount = deductionAmount;
            RoundedCashPayment = roundedCashPayment;
            IncludeDeduction = includeDeduction;

            // Any nonzero rounding, positive or negative, shows the rounding row.
            RoundAmountVisibility = (RoundAmount == 0) ? Visibility.Collapsed : Visibility.Visible;
            // The deduction row is hidden when deductions are excluded or the amount is zero. For
            // example, includeDeduction true with 0 still collapses, and false with 12.50
            // collapses too.
            DeductionAmountVisibility = (!includeDeduction || (DeductionAmount == 0)) ? Visibility.Collapsed : Visibility.Visible;

            LoadActions();
        }

        public Visibility DeductionAmountVisibility { get; private set; }
        public Visibility RoundAmountVisibility { get; private set; }
        public decimal RoundedCashPayment { get; private set; }
        public decimal RoundAmount { get; private set; }
        public decimal LineAmount { get; private set; }
        public decimal DeductionAmount { get; private set; }
        public bool IncludeDeduction { get; private set; }

        /// <summary>
        /// Left at the enum's default until one of the two actions runs.
        /// </summary>
        public MessageBoxResult DialogResult { get; set; }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Yes), false, (a, o) =>
            {
                DialogResult = MessageBoxResult.Yes;
                Controller.CloseViewForModel(this);
            }));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.No), false, (a, o) =>
            {
                DialogResult = MessageBoxResult.No;
                Controller.CloseViewForModel(this);
            }));
        }
    }
}
