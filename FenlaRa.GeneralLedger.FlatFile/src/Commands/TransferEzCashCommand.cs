/*
 * Writes EZCash payments from a buy transfer to a delimited flat file and logs the outcome of each
 * payment. Execute casts the arguments to FlatFileBuyArgs and calls Build. Build takes the first
 * EzCash group, writes each payment through GenerateEzCash, and then logs it with its success
 * flag. Rows go against the EZCash account and, with double entry, also against the
 * accounts-payable account. They share the header and file-clearing flags held on the args object.
 */
using FenlaRa.GeneralLedger.FlatFile.Helpers;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Xml.Linq;
using FenlaRa.GeneralLedger.Objects.Args;

namespace FenlaRa.GeneralLedger.FlatFile.Commands
{
    public class TransferEzCashCommand : ICommandFactory<ArgsBase>, ICommand
    {
        private const string NAME = "TransferEzCashCommand";

        private const string DESCRIPTION = "Transfers EZCash into a flat file.";

        /// <summary>
        /// Name given to the group log element that Build creates.
        /// </summary>
        private const string OBJECTNAME = "EzCash Payments";

        public ArgsBase Args { get; private set; }

        public FlatFileBuyArgs FlatFileBuyArgs { get; set; }

        public string CommandName
        {
            get
            {
                return NAME;
            }
        }

        public string CommandDescription
        {
            get
            {
                return DESCRIPTION;
            }
        }

        /// <summary>
        /// Returns a new command that carries the args, and Execute runs on that returned instance.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferEzCashCommand
            {
                Args = args
            };
        }

        public void Execute()
        {
            // Args of any other type leave this property null, so Execute silently does nothing.
            this.FlatFileBuyArgs = (this.Args as FlatFileBuyArgs);
            if (this.FlatFileBuyArgs != null)
            {
                this.Build();
            }
        }

        private void Build()
        {
            // Only the first EzCash group is processed. When there is none, nothing is logged or
            // written.
            GeneralLedgerGroupObject item = (from items in this.FlatFileBuyArgs.TransferGroupObjects
                                             where items.Type == GeneralledgerObjectType.EzCash
                                             select items).FirstOrDefault<GeneralLedgerGroupObject>();
            if (item == null)
            {
                return;
            }
            XElement logger = LogHelper.CreateGlObjectElement(this.FlatFileBuyArgs.Log, OBJECTNAME);
            // A group with no EzCash payments stays true. One failed payment marks the whole group
            // false, while the rest are still written.
            bool success = true;
            foreach (GeneralLedgerObjectBase current in item.Items)
            {
                if (current is EzCashPayment)
                {
                    EzCashPayment ezCashPayment = (EzCashPayment)current;
                    // The row is written before its log entry exists, so the entry only records
                    // the absolute amount and the result.
                    bool flag = this.GenerateEzCash(ezCashPayment);
                    XElement xElement = LogHelper.CreateItemElement(logger, "EZCash");
                    XmlHelper.AddChildToElement(xElement, "Details", new Dictionary<string, string>
					{
						{
							"Amount", Math.Abs(ezCashPayment.Amount).ToString(CultureInfo.InvariantCulture)
						}
					});
                    LogHelper.LogSuccess(xElement, flag);
                    if (!flag)
                    {
                        success = false;
                    }
                    current.Success = flag;
                }
            }
            LogHelper.LogSuccess(logger, success);
            item.TransferedSuccessfully = success;
        }

        private bool GenerateEzCash(EzCashPayment ezCashPayment)
        {
            bool result;
            try
            {
                Row row = new Row(this.FlatFileBuyArgs, GeneralledgerObjectType.EzCash);
                // Amount < 0 flags the EZCash row and Amount > 0 flags the payable row. So -10
                // gives true then false, 10 gives false then true, and zero gives false for both.
                List<RowInformation> list = new List<RowInformation>
				{
					row.Get<EzCashPayment>(ezCashPayment, ezCashPayment.Amount < 0m, this.FlatFileBuyArgs.EzCashAccountCode, null)
				};
                if (this.FlatFileBuyArgs.IsDoubleEntry)
                {
                    list.Add(row.Get<EzCashPayment>(ezCashPayment, ezCashPayment.Amount > 0m, this.FlatFileBuyArgs.AccountsPayableAccountCode, null));
                }
                string fullFilePath = FileHelper.GetFullFilePath(this.FlatFileBuyArgs);
                // HasFileBeenCleared is false only for the first write through these args, because
                // it is set to true right after that write.
                using (CsvWriter csvWriter = new CsvWriter(fullFilePath, this.FlatFileBuyArgs.HasFileBeenCleared))
                {
                    csvWriter.Generate(list, this.FlatFileBuyArgs.Delimiter, this.FlatFileBuyArgs.IncludeHeaders, this.FlatFileBuyArgs.HasHeaderBeenCreated);
                    if (list.Count > 0)
                    {
                        this.FlatFileBuyArgs.HasHeaderBeenCreated = true;
                    }
                    this.FlatFileBuyArgs.HasFileBeenCleared = true;
                }
                result = true;
            }
            catch
            {
                // Any exception is swallowed and becomes a false result, which Build logs and
                // stores on the payment.
                result = false;
            }
            return result;
        }
    }
}
