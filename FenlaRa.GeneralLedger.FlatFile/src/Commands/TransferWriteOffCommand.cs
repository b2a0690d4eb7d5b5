/*
 * Exports the payments of the first write-off group in the transfer args to the flat file, one or
 * two rows per payment, and records each outcome in the log and on the item. Execute casts Args to
 * FlatFileBuyArgs. Build walks the group's items, calls GenerateWriteOffs for each
 * WriteOffPayment, logs its amount and result, and copies the result into the item's Success. As
 * in the tax export, each write reads and sets the HasFileBeenCleared and HasHeaderBeenCreated
 * flags on the shared FlatFileBuyArgs, so the flags a write sees depend on the writes that ran
 * before it on the same args.
 */
namespace FenlaRa.GeneralLedger.FlatFile.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using FenlaRa.GeneralLedger.FlatFile.Helpers;
    using FenlaRa.GeneralLedger.Objects;
    using FenlaRa.GeneralLedger.Objects.Args;
    using FenlaRa.GeneralLedger.Objects.BaseClasses;
    using FenlaRa.GeneralLedger.Objects.Enumerations;
    using FenlaRa.GeneralLedger.Objects.Helpers;
    using FenlaRa.GeneralLedger.Objects.Interfaces;

    public class TransferWriteOffCommand : ICommandFactory<ArgsBase>, ICommand
    {
        const string NAME = "TransferWriteOffsCommand";
        const string DESCRIPTION = "Transfers write offs into a flat file.";
        const string OBJECTNAME = "WriteOff Payments";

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

        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferWriteOffCommand
            {
                Args = args
            };
        }

        public void Execute()
        {
            // Any other args type makes this null, and Execute then does nothing.
            this.FlatFileBuyArgs = this.Args as FlatFileBuyArgs;

            if (this.FlatFileBuyArgs != null)
            {
                this.Build();
            }
        }

        private void Build()
        {
            // Only the first write-off group is exported; any later write-off groups are ignored.
            var items = this.FlatFileBuyArgs.TransferGroupObjects.FirstOrDefault(
                group => group.Type == GeneralledgerObjectType.WriteOff);

            // Without a write-off group this returns before any log element is created, and no
            // group is flagged.
            if (items == null)
            {
                return;
            }

            var logger = LogHelper.CreateGlObjectElement(this.FlatFileBuyArgs.Log, OBJECTNAME);

            var success = true;

            foreach (var item in items.Items)
            {
                // Items that are not WriteOffPayment are skipped without a log entry, and their
                // Success is left unchanged.
                if (!(item is WriteOffPayment))
                {
                    continue;
                }
                var writeOffPayment = (WriteOffPayment)item;

                var rSuccess = this.GenerateWriteOffs(writeOffPayment);

                var logItem = LogHelper.CreateItemElement(
                    logger, 
                    "WriteOff");

                logItem.AddChildToElement(
                "Details",
                new Dictionary<string, string>
                {
                    { 
                        "Amount", 
                        Math.Abs(writeOffPayment.Amount)
                            .ToString(CultureInfo.InvariantCulture)
                    },
                });

                LogHelper.LogSuccess(
                logItem, 
                rSuccess);

                // One failed payment marks the group element failed, but the remaining payments
                // are still written.
                if (!rSuccess)
                {
                    success = false;
                }

                item.Success = rSuccess;
            }

            LogHelper.LogSuccess(
                logger,
                success);

            // The group is flagged as transferred after the loop whatever the per-payment results;
            // each payment's outcome stays on its own Success.
            items.TransferedSuccessfully = true;
        }

        private bool GenerateWriteOffs(WriteOffPayment writeOffPayment)
        {
            try
            {
                var row = new Helpers.Row(
                    this.FlatFileBuyArgs,
                    GeneralledgerObjectType.WriteOff);

                // The sign rule is the reverse of the tax export: a negative amount debits the
                // write-off account and a positive one credits it. Example: Amount -25 gives a
                // debit row on WriteOffAccountCode and, in double entry, a credit row on the
                // payables account.
                var rows = new List<RowInformation>
                {
                    row.Get<WriteOffPayment>(
                        writeOffPayment,
                        writeOffPayment.Amount < decimal.Zero,
                        this.FlatFileBuyArgs.WriteOffAccountCode)
                };

                // The balancing row tests Amount > 0 rather than negating the first flag, so an
                // amount of exactly zero yields credit rows on both accounts.
                if (this.FlatFileBuyArgs.IsDoubleEntry)
                {
                    rows.Add(row.Get<WriteOffPayment>(
                        writeOffPayment,
                        writeOffPayment.Amount > decimal.Zero,
                        this.FlatFileBuyArgs.AccountsPayableAccountCode));

                }

                var fileName = FileHelper.GetFullFilePath(this.FlatFileBuyArgs);

                using (var csvWriter = new CsvWriter(fileName, this.FlatFileBuyArgs.HasFileBeenCleared))
                {
                    csvWriter.Generate(
                        rows, 
                        this.FlatFileBuyArgs.Delimiter, 
                        this.FlatFileBuyArgs.IncludeHeaders,
                        this.FlatFileBuyArgs.HasHeaderBeenCreated);

                    // rows always holds at least one row, so the header flag is set after every
                    // write that reaches this point.
                    if (rows.Count > 0)
                    {
                        this.FlatFileBuyArgs.HasHeaderBeenCreated = true;
                    }

                    this.FlatFileBuyArgs.HasFileBeenCleared = true;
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
