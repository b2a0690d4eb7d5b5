/*
 * Builds the general ledger purchases and payments report. Raw ledger data comes from
 * GeneralLedgerBuyGenerator using the command's Args. BuyGroupGenerator, configured from the buy
 * parameters, splits that data into cash, EZ cash, payment method deduction, credit card,
 * write-off, check, purchase and purchase adjustment groups. Each non-empty group is converted to
 * its concrete object type and stored on a GeneralLedgerReportInformation. That object is then
 * written to a SQLite database named by CommandName.
 */
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.BuyModels;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;


namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class GeneralLedgerPurchasesAndPaymentsCommand : BaseReportCommand, IReportCommand<GetGeneralLedgerReportResponse>
    {
        private const string NAME = "GLPurchasesAndPayments";
        public new string CommandName
        {
            get { return NAME; }
        }

        public Type CommandType
        {
            get { return null; }
        }

        public ReportArgs Args { get; set; }
        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            // Nothing is generated when the service data is null or unsuccessful; the response
            // then comes back without Success or DatabasePath set.
            var data = GetReportInformation();
            if ((data != null) && data.Success)
            {
                var responseData = data;
                var outsideData = new GeneralLedgerReportInformation();
                // The generator receives the post-to and post-as settings read by GetParameters,
                // so every group below is built with the same settings.
                var buyGroupGenerator = new BuyGroupGenerator<BuyParametersBase>(GetParameters());

                var cashData = buyGroupGenerator.GetCash(responseData.ReportData);
                // A group that is null or has no Items list leaves its property on outsideData
                // null rather than empty; the same holds for each group below.
                if (cashData != null && cashData.Items != null)
                {
                    // ConvertListType turns the base ledger objects into the concrete payment type
                    // the report property holds.
                    outsideData.CashItems = cashData.Items.ConvertListType<GeneralLedger.Objects.BaseClasses.GeneralLedgerObjectBase, GeneralLedger.Objects.CashPayment>();
                }
                var ezCashData = buyGroupGenerator.GetEzCash(responseData.ReportData);
                if (ezCashData != null && ezCashData.Items != null)
                {
                    outsideData.EzCashItems = ezCashData.Items.ConvertListType<GeneralLedger.Objects.BaseClasses.GeneralLedgerObjectBase, GeneralLedger.Objects.EzCashPayment>();
                }
                var paymentDeductions = buyGroupGenerator.GetPaymentMethodDeductions(responseData.ReportData);
                if (paymentDeductions != null && paymentDeductions.Items != null)
                {
                    outsideData.PaymentMethodDeductions = paymentDeductions.Items.ConvertListType<GeneralLedger.Objects.BaseClasses.GeneralLedgerObjectBase, GeneralLedger.Objects.PaymentMethodDeduction>();
                }
                var creditCard = buyGroupGenerator.GetCreditCard(responseData.ReportData);
                if (creditCard != null && creditCard.Items != null)
                {
                    outsideData.CreditCardItems = creditCard.Items.ConvertListType<GeneralLedger.Objects.BaseClasses.GeneralLedgerObjectBase, GeneralLedger.Objects.CreditCardPayment>();
                }
                var writeOffs = buyGroupGenerator.GetWriteOffs(responseData.ReportData);
                if (writeOffs != null && writeOffs.Items != null)
                {
                    outsideData.WriteOffItems = writeOffs.Items.ConvertListType<GeneralLedger.Objects.BaseClasses.GeneralLedgerObjectBase, GeneralLedger.Objects.WriteOffPayment>();
                }
                var checks = buyGroupGenerator.GetChecks(responseData.ReportData);
                if (checks != null && checks.Items != null)
                {
                    outsideData.CheckItems = checks.Items.ConvertListType<GeneralLedger.Objects.BaseClasses.GeneralLedgerObjectBase, GeneralLedger.Objects.CheckPayment>();
                }
                // The post-as setting is read a second time here because GetPurchases takes it as
                // an explicit argument.
                var postPurchasesBy = ParameterValue.GetEnum<GlPostPurchasesBy>(Args.ReportParameterInformationList,
                    ReportParameterControlTypes.BuyParameterPostAsRadioButton);
                // The flag selects plain purchases here and purchase adjustments in the next call;
                // both use the same post-as setting.
                var purchases = buyGroupGenerator.GetPurchases(responseData.ReportData, false, postPurchasesBy);
                if (purchases != null && purchases.Items != null)
                {
                    outsideData.PurchaseItems = purchases.Items.ConvertListType<GeneralLedger.Objects.BaseClasses.GeneralLedgerObjectBase, GeneralLedger.Objects.PurchaseObject>();
                }
                var purchaseAdjustments = buyGroupGenerator.GetPurchases(responseData.ReportData, true, postPurchasesBy);
                if (purchaseAdjustments != null && purchaseAdjustments.Items != null)
                {
                    outsideData.PurchaseAdjustmentItems = purchaseAdjustments.Items.ConvertListType<GeneralLedger.Objects.BaseClasses.GeneralLedgerObjectBase, GeneralLedger.Objects.PurchaseObject>();
                }
                outsideData.ReportRanges = responseData.DateRange;
                //Sets up the report parameters
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, responseData.ReportData);
                var responses = SqLiteHelper.GenerateDatabase(CommandName, outsideData);
                if (responses.Success)
                {
                    response.Success = true;
                    response.DatabasePath = responses.DatabasePath;
                }
            }

            return response;
        }

        /// <summary>
        /// Folds the radio-button parameters into one BuyParametersBase. Other parameter types are
        /// ignored. If a type appears more than once, the last one wins, and a missing type keeps
        /// the default of BuyParametersBase.
        /// </summary>
        private BuyParametersBase GetParameters()
        {
            var buyParameters = new BuyParametersBase();
            foreach (var parameter in Args.ReportParameterInformationList)
            {
                switch (parameter.ParameterType)
                {
                    case ReportParameterControlTypes.BuyParameterPostToRadioButton:
                        // EnumValue is cast directly to the enum, so its numeric value must match
                        // a member of GlPostPurchasesTo.
                        buyParameters.PostPurchasesTo = (GlPostPurchasesTo)parameter.EnumValue;
                        break;
                    case ReportParameterControlTypes.BuyParameterPostAsRadioButton:
                        buyParameters.PostPurchasesBy = (GlPostPurchasesBy)parameter.EnumValue;
                        break;

                }
            }
            return buyParameters;
        }
        /// <summary>
        /// Delegates fetching to GeneralLedgerBuyGenerator built from the current Args, so Args
        /// must be set before Execute runs.
        /// </summary>
        public GetGeneralLedgerReportResponse GetReportInformation()
        {
            var serviceCreditGenerator = new GeneralLedgerBuyGenerator(Args);
            return serviceCreditGenerator.GetReportInformation();
        }
        /// <summary>
        /// Factory returning a new command that carries the given args.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new GeneralLedgerPurchasesAndPaymentsCommand()
            {
                Args = args
            };
        }
    }
}
