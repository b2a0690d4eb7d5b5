/*
 * Checks a buy before it goes on. If any line item with unit "EA" or "LD" has a non-zero quantity
 * but zero net weight, the user is warned and asked to confirm; otherwise the chain continues at
 * once. Confirming passes the handler on, while any other answer, or an exception, fails it.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Procedure
{
    using System;
    using System.Linq;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
    using FenlaRa.Service.Contracts.BackOffice;

    public class BuyQuantityNoWeightProcedure : HandlerBase<BuyViewModel>
    {
        public BuyQuantityNoWeightProcedure(Action<object, ProcedurePassedEventArgs> onPassed = null, Action<object, ProcedureFailedEventArgs> onFailed = null)
            : base(onPassed, onFailed)
        {
        }

        protected override ProcedureType ProcedureType
        {
            get
            {
                return ProcedureType.Buy;
            }
        }

        public override void HandleRequest(ProcedureType type, BuyViewModel model)
        {
            base.HandleRequest(type, model);
            try
            {
                // Example: an "EA" item with Quantity 3 and NetWeight 0 triggers the prompt, but
                // Quantity 3 with NetWeight 2.5 does not. Items with any other unit never do, and
                // unit matching is case-sensitive.
                if (!model.LineItems.Any(item => (item.UnitOfMeasure == "EA" || item.UnitOfMeasure == "LD") && (item.Quantity != decimal.Zero && item.NetWeight == decimal.Zero)))
                {
                    Passed(type);
                    return;
                }
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.BuyNoWeightQuantityMessage), Helper.GetTextOptionsText(TextBindingName.BuyNoWeightQuantityCaption), MessageBoxButtons.YesNoCancel, MessageBoxImages.Warning, r =>
                {
                    // Only Yes passes; No and Cancel both fail.
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        Passed(type);
                        return;
                    }
                    Failed(type);
                });
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Exception);
                Failed(type);
            }
        }
    }
}
