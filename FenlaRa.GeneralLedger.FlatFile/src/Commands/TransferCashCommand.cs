/*
 * Writes the cash payments from buy args into the flat file and records per-item and overall
 * success in the XML log. MakeCommand binds the args to a new instance, Execute casts them to
 * FlatFileBuyArgs, and Build takes the first cash-payments group. For each CashPayment in that
 * group, GenerateCash builds one row (two in double entry) through Row and appends the rows with
 * CsvWriter. HasFileBeenCleared and HasHeaderBeenCreated live on the shared args, so the first
 * write of a run overwrites the file and writes the header, and later writes append without it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FenlaRa.GeneralLedger.FlatFile.Helpers;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Objects.Helpers;

namespace FenlaRa.GeneralLedger.FlatFile.Commands
{
    public class TransferCashCommand : ICommandFactory<ArgsBase>, ICommand
    {
        private const string NAME = "TransferCashCommand";
        private const string DESCRIPTION = "Transfers cash into a flat file.";

        private const string OBJECTNAME = "Cash Payments";


        public ArgsBase Args { get; private set; }

        public FlatFileBuyArgs FlatFileBuyArgs { get; set; }

        public string CommandName
        {
            get { return NAME; }
        }

        public string CommandDescription
        {
            get { return DESCRIPTION; }
        }

        /// <summary>
        /// Factory step: the instance listed in GetCommands has no Args, and only the instance
        /// returned here carries them into Execute.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferCashCommand { Args = args };
        }

        public void Execute()
        {
            // Args of any other type leave the property null, and the command then does nothing.
            FlatFileBuyArgs = Args as FlatFileBuyArgs;

            if (FlatFileBuyArgs != null)
            {
                Build();
            }
        }

        void Build()
        {
            // Only the first group with type CashPayments is transferred, and any further groups
            // of that type are ignored.
            var data = FlatFileBuyArgs.TransferGroupObjects
                .Where(items => items.Type == GeneralledgerObjectType.CashPayments).FirstOrDefault();

            // Without a cash group, no log element is created and no file is touched.
            if (data == null) return;

            var element = LogHelper.CreateGlObjectElement(FlatFileBuyArgs.Log, OBJECTNAME);

            bool success = true;

            foreach (var item in data.Items)
            {
                var cashPayment = item as CashPayment;
                // Non-CashPayment items are skipped: their Success is left unchanged and they do
                // not affect the group result.
                if (cashPayment == null) continue;
                var result = GenerateCash(cashPayment);
               
                var xmlItem = LogHelper.CreateItemElement(element, "Cash");
                // The amount is logged as an absolute value, because the sign is expressed by
                // which side of the entry it lands on.
                XmlHelper.AddChildToElement(xmlItem, "Details",
                             new System.Collections.Generic.Dictionary<string, string>
                             {
                                 { "Amount", Math.Abs(cashPayment.Amount).ToString(CultureInfo.InvariantCulture) }
                             });
                LogHelper.LogSuccess(xmlItem, result);

                // A failed item marks the whole group failed, but the loop continues with the
                // remaining items.
                if(!result) success = false;
                item.Success = result;
            }

            LogHelper.LogSuccess(element, success);
            data.TransferedSuccessfully = success;
        }

        bool GenerateCash(CashPayment cashPayment)
        {
            try
            {
                var rowHelper = new Helpers.Row(FlatFileBuyArgs, GeneralledgerObjectType.CashPayments);
                // The cash row is a debit when Amount < 0, and the payable row when Amount > 0.
                // For -50, the cash row is debit 50 and the payable row is credit 50. For 50, the
                // sides swap. For 0, both flags are false, so both rows are credits.
                var rows = new List<RowInformation> { rowHelper.Get<CashPayment>(cashPayment, cashPayment.Amount < 0 , FlatFileBuyArgs.CashAccountCode)};

                if (FlatFileBuyArgs.IsDoubleEntry)
                {
                    rows.Add(rowHelper.Get<CashPayment>(cashPayment, cashPayment.Amount > 0,
                                                        FlatFileBuyArgs.AccountsPayableAccountCode));
                }
                var filename = FileHelper.GetFullFilePath(FlatFileBuyArgs);
                // The second argument is append. While HasFileBeenCleared is false, the file is
                // overwritten; after this write, every later write appends.
                using (var writer = new CsvWriter(filename, FlatFileBuyArgs.HasFileBeenCleared))
                {
                    writer.Generate(rows, FlatFileBuyArgs.Delimiter, FlatFileBuyArgs.IncludeHeaders,
                                    FlatFileBuyArgs.HasHeaderBeenCreated);
                    // Marking the header as written keeps later writes from repeating it in the
                    // same file.
                    if (rows.Count > 0)
                    {
                        FlatFileBuyArgs.HasHeaderBeenCreated = true;
                    }
                    FlatFileBuyArgs.HasFileBeenCleared = true;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
