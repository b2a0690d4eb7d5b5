/*
 * Checks a buy for line items with unit "EA" or "LD" that carry a net weight but zero quantity,
 * and warns before letting the chain continue. With no such item it passes at once; otherwise the
 * user's answer decides. An exception is logged and treated as a failure.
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

    public class BuyWeightNoQuantityProcedure : HandlerBase<BuyViewModel>
    {
        public BuyWeightNoQuantityProcedure(Action<object, ProcedurePassedEventArgs> onPassed = null, Action<object, ProcedureFailedEventArgs> onFailed = null)
            : base(onPassed, onFailed)
        {
        }

        protected override ProcedureType ProcedureType
        {
            get { return ProcedureType.Buy; }
        }

        public override void HandleRequest(ProcedureType type, BuyViewModel model)
        {
            base.HandleRequest(type, model);
            try
            {
                // Example: an "LD" item with Quantity 0 and NetWeight 12.5 triggers the prompt. An
                // item with both values zero does not, because NetWeight must be non-zero.
                if (!model.LineItems.Any(item => (item.UnitOfMeasure == "EA" || item.UnitOfMeasure == "LD") && (item.Quantity == decimal.Zero && item.NetWeight != decimal.Zero)))
                {
                    Passed(type);
                    return;
                }
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.BuyNoQuanityWeightMessage), Helper.GetTextOptionsText(TextBindingName.BuyNoQuantityWeightCaption), MessageBoxButtons.YesNoCancel, MessageBoxImages.Warning, r =>
                {
                    // Yes passes the handler on; No or Cancel fails it.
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
