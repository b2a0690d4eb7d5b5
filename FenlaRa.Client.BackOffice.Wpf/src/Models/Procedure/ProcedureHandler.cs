/*
 * Runs the buy checks as a chain: the weight-without-quantity check first, then the
 * quantity-without-weight check if it passes. Both report to the model's callbacks, and a failure
 * in the first check ends the chain.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Procedure
{
    using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
    using FenlaRa.Service.Contracts.BackOffice;

    public class ProcedureHandler
    {
        public void BuyProcess(ProcedureType type, BuyViewModel model)
        {
            var preProcess = new BuyWeightNoQuantityProcedure(model.OnProcedurePassed, model.OnProcedureFailed);
            var postProcess = new BuyQuantityNoWeightProcedure(model.OnProcedurePassed, model.OnProcedureFailed);
            preProcess.SetHandlers(postProcess, null);

            preProcess.HandleRequest(type, model);
        }
    }
}
