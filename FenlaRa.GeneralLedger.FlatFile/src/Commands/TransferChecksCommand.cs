/*
 * Writes check payments from a buy transfer to a delimited flat file and records each one in an
 * XML log. Execute casts the arguments to FlatFileBuyArgs and hands off to Build. Build takes the
 * first check-payment group, creates a log entry for each check, and asks GenerateChecks to write
 * that check's rows. GenerateChecks builds one row against the check's own GL account, adds an
 * accounts-payable row when double entry is on, and writes them through a CsvWriter. The header
 * and file-clearing flags live on the args object, so every write through the same args after the
 * first one sees them set.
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
    public class TransferChecksCommand : ICommandFactory<ArgsBase>, ICommand
    {
        private const string NAME = "TransferChecksCommand";

        private const string DESCRIPTION = "Transfers checks into a flat file.";

        /// <summary>
        /// Name given to the group log element that Build creates.
        /// </summary>
        private const string OBJECTNAME = "Check Payments";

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
        /// Returns a new command that carries the args and leaves the factory instance without
        /// arguments, so Execute must be called on the returned command.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            return new TransferChecksCommand
            {
                Args = args
            };
        }

        public void Execute()
        {
            // Args of any other type leave this property null, and Execute then does nothing
            // without raising an error.
            this.FlatFileBuyArgs = (this.Args as FlatFileBuyArgs);
            if (this.FlatFileBuyArgs != null)
            {
                this.Build();
            }
        }

        private void Build()
        {
            // Only the first group whose Type is CheckPayment is transferred, and any further
            // groups of that type are ignored. When there is no such group, nothing is logged or
            // written.
            GeneralLedgerGroupObject item = (from items in this.FlatFileBuyArgs.TransferGroupObjects
                                             where items.Type == GeneralledgerObjectType.CheckPayment
                                             select items).FirstOrDefault<GeneralLedgerGroupObject>();
            if (item == null)
            {
                return;
            }
            XElement logger = LogHelper.CreateGlObjectElement(this.FlatFileBuyArgs.Log, OBJECTNAME);
            // Starts true, so a group with no check payments is still logged and flagged as
            // transferred. One failed check turns the whole group false, while the checks after it
            // are still written.
            bool success = true;
            foreach (GeneralLedgerObjectBase current in item.Items)
            {
                if (current is CheckPayment)
                {
                    CheckPayment cp = (CheckPayment)current;
                    XElement xElement = this.Log(logger, cp);
                    bool flag = this.GenerateChecks(cp, xElement);
                    if (!flag)
                    {
                        success = false;
                    }
                    // Items that are not CheckPayment keep whatever Success value they already
                    // had.
                    current.Success = flag;
                }
            }
            LogHelper.LogSuccess(logger, success);
            item.TransferedSuccessfully = success;
        }

        private bool GenerateChecks(CheckPayment checkPayment, XElement log)
        {
            bool result;
            try
            {
                // Details go into the log before any rows are built, so they stay there even when
                // the write then fails. The amount is logged as an absolute value, while its sign
                // drives the row flags below.
                XmlHelper.AddChildToElement(log, "Details", new Dictionary<string, string>
                {
                    {
                        "RefNumber", checkPayment.CheckNumber.ToString(CultureInfo.InvariantCulture)
                    },
                    {
                        "TxnDate", checkPayment.CheckDate.ToString()
                    },
                    {
                        "Memo", checkPayment.PaidToTheOrderOf
                    },
                    {
                        "Amount", Math.Abs(checkPayment.Amount).ToString(CultureInfo.InvariantCulture)
                    }
                });
                Row row = new Row(this.FlatFileBuyArgs, GeneralledgerObjectType.CheckPayment);
                // The flag passed to Get is Amount < 0 for the GL account row and Amount > 0 for
                // the payable row, so the two rows of one check get opposite flags. An amount of
                // -25 gives true then false, 25 gives false then true, and zero gives false for
                // both.
                List<RowInformation> list = new List<RowInformation>
				{
					row.Get<CheckPayment>(checkPayment, checkPayment.Amount < 0m, checkPayment.GlAccountCode, null)
				};

                if (FlatFileBuyArgs.IsDoubleEntry)
                {
                    list.Add(row.Get<CheckPayment>(checkPayment, checkPayment.Amount > 0m, this.FlatFileBuyArgs.AccountsPayableAccountCode, null));
                }
                string fullFilePath = FileHelper.GetFullFilePath(this.FlatFileBuyArgs);
                // HasFileBeenCleared is read before this write and set to true after it, so only
                // the first write through this args object passes false.
                using (CsvWriter csvWriter = new CsvWriter(fullFilePath, this.FlatFileBuyArgs.HasFileBeenCleared))
                {
                    csvWriter.Generate(list, this.FlatFileBuyArgs.Delimiter, this.FlatFileBuyArgs.IncludeHeaders, this.FlatFileBuyArgs.HasHeaderBeenCreated);
                    if (list.Count > 0)
                    {
                        // Marks the header as written for every later write that shares these
                        // args.
                        this.FlatFileBuyArgs.HasHeaderBeenCreated = true;
                    }
                    this.FlatFileBuyArgs.HasFileBeenCleared = true;
                }
                result = true;
            }
            catch
            {
                // Any exception from logging, row building or writing is swallowed and reported
                // only as a false result.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Adds a GLItem element that carries the check number, currency code and conversion
        /// factor. It then looks the element up by those same three values and returns it, and the
        /// invariant culture keeps the stored and searched strings identical.
        /// </summary>
        private XElement Log(XElement element, CheckPayment checkItem)
        {
            XmlHelper.AddChildToElement(element, "GLItem", new Dictionary<string, string>
			{
				{
					"Name", checkItem.CheckNumber.ToString(CultureInfo.InvariantCulture)
				},
				{
					"PaidInCurrencyCode", checkItem.CurrencyCode
				},
				{
					"ConversionFactorAtPay", checkItem.ConversionFactorAtPayment.ToString(CultureInfo.InvariantCulture)
				}
			});
            return XmlHelper.GetElementByAttributes(element, new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("Name", checkItem.CheckNumber.ToString(CultureInfo.InvariantCulture)),
				new KeyValuePair<string, string>("PaidInCurrencyCode", checkItem.CurrencyCode),
				new KeyValuePair<string, string>("ConversionFactorAtPay", checkItem.ConversionFactorAtPayment.ToString(CultureInfo.InvariantCulture))
			});
        }
    }
}
