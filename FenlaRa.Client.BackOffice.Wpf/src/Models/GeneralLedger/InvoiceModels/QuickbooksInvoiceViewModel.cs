/*
 * Sends invoices to QuickBooks. Transfer fetches the invoice groups on a background worker. If no
 * groups come back, it shows a status message and stops. Otherwise it builds transfer arguments
 * with GetQuickbookArgs, attaches the fetched groups and passes everything to Transfer(args). The
 * currency-change and no-data hooks do nothing here.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Properties;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.Helpers;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.InvoiceModels
{
    public class QuickbooksInvoiceViewModel : InvoiceBaseViewModel<QuickbooksInvoiceParameters>
    {
        public override void Transfer()
        {
            CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute(() =>
            {
                // IsLoading is turned on before the fetch, but the code here turns it off only
                // when no invoices come back.
                IsLoading = true;
                return GetInvoices(true);
            },
            items =>
            {
                if (items == null || !items.Any())
                {
                    IsLoading = false;
                    StatusMessageHelper.Show("No invoices found for this time period.");
                    return;
                }

                var args = GetQuickbookArgs();
                // This replaces the empty list that GetQuickbookArgs creates with the groups
                // fetched for the period.
                args.TransferGroupObjects = items;
                Transfer(args);

        }, this);
        }

        public override void NoDataFoundCompletetion()
        {
        }

        private QuickbookArgs GetQuickbookArgs()
        {
            // Takes the first exchange gain/loss account that has a GlAccountUdlvId set. If there
            // is no such account, the code is sent as an empty string.
            var gl = GlAccountNumberCollection.Where(a => a.GlAccountUdlvId != null).FirstOrDefault(account => account.AccountType == GlAccountType.ExchangeGainLoss);
            var quickbookArgs = new QuickbookArgs
            {
                ExchangeGainLossCode = gl == null ? "" : gl.CodeValue
            };

            quickbookArgs.CommandName = "InvoiceTransferCommand";
            quickbookArgs.GeneralLedgerFileName = GetDllLocation();
            quickbookArgs.TransferGroupObjects = new List<GeneralLedgerGroupObject>();
            quickbookArgs.StartDate = Parameters.StartDate;
            quickbookArgs.EndDate = Parameters.EndDate;
            quickbookArgs.Log = XmlHelper.CreateXml("Log");
            return quickbookArgs;
        }

        public override void HandleCurrencyChange(CurrencyModel currency)
        {
            
        }
    }
}
