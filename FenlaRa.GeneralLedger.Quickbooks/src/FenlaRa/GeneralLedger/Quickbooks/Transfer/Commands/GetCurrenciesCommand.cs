/*
 * Reads the currency list from QuickBooks and stores it on the CurrencyArgs given to MakeCommand.
 * A single CurrencyQuery is appended to a batch and limited to six return elements. A closure
 * registered with SetClosures turns each returned currency into a CurrencyInformation when the
 * batch runs. After the run, Success is set to true and the list is stored if it is not empty; any
 * exception instead sets Success to false and records a failure message and the exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.QBFC13;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.GeneralLedger.Quickbooks;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
    class GetCurrenciesCommand : ICommand, ICommandFactory<ArgsBase>
    {
        private const string NAME = "GetCurrenciesCommand";
        private const string DESCRIPTION = "Returns a list of the current currency rates in Quickbooks.";
        public ArgsBase Args { get; set; }
        public CurrencyArgs CurrencyArgs { get; set; }

        public string CommandName
        {
            get { return NAME; }
        }

        public string CommandDescription
        {
            get { return DESCRIPTION; }
        }

        /// <summary>
        /// Args keeps the raw argument, and CurrencyArgs is the cast view that results are written
        /// to; CurrencyArgs is null for any other args type.
        /// </summary>
        public ICommand MakeCommand(ArgsBase args)
        {
            var obj = new GetCurrenciesCommand {Args = args, CurrencyArgs = args as CurrencyArgs};
            return obj;
        }

        public void Execute()
        {
            GetCurrencyRates();
        }

        private void GetCurrencyRates()
        {
            try
            {
                using (var conn = ConnectionManager.GetConnection())
                {
                    var batch = conn.NewBatch();
                    var currencyList = new List<CurrencyInformation>();
                    var currencyQuery = batch.MsgSet.AppendCurrencyQueryRq();

                    // Only these elements come back, so the closure reads only these fields of
                    // each ICurrencyRet.
                    currencyQuery.IncludeRetElementList.Add("AsOfDate");
                    currencyQuery.IncludeRetElementList.Add("CurrencyCode");
                    currencyQuery.IncludeRetElementList.Add("ExchangeRate");
                    currencyQuery.IncludeRetElementList.Add("IsActive");
                    currencyQuery.IncludeRetElementList.Add("ListID");
                    currencyQuery.IncludeRetElementList.Add("Name");

                    // The closure only fills currencyList, and it runs during batch.Run below, so
                    // the list stays empty until then.
                    batch.SetClosures(currencyQuery, response =>
                    {
                        var iterator = new QBIterator<ICurrencyRetList, ICurrencyRet>(response);
                        foreach (var curr in iterator)
                        {
                            // Missing fields fall back to defaults: DateTime.MinValue, empty
                            // strings, inactive, and an exchange rate of 1, so a currency with no
                            // rate reads as one-to-one.
                            currencyList.Add(new CurrencyInformation()
                            {
                                AsOfDate = curr.AsOfDate != null ? curr.AsOfDate.GetValue() : DateTime.MinValue,
                                CurrencyCode = curr.CurrencyCode != null ? curr.CurrencyCode.GetValue() : string.Empty,
                                ExchangeRate = curr.ExchangeRate != null ? curr.ExchangeRate.GetValue() : 1,
                                IsActive = curr.IsActive != null && curr.IsActive.GetValue(),
                                ListId = curr.ListID != null ? curr.ListID.GetValue() : string.Empty,
                                Name = curr.Name != null ? curr.Name.GetValue() : string.Empty
                            });
                        }
                    });

                    var x = batch.MsgSet.ToXMLString();
                    System.Console.WriteLine(x);
                    batch.Run(new List<Type> { typeof (ICurrencyQuery) });
                    // When no currencies come back, CurrencyInformationList keeps its previous
                    // value instead of being set to an empty list, yet Success is still set to
                    // true.
                    if (currencyList.Any())
                    {
                        CurrencyArgs.CurrencyInformationList = currencyList;
                    }

                    CurrencyArgs.Success = true;
                }
            }
            catch (Exception ex)
            {
                // CurrencyInformationList is not touched on this path, because it is only assigned
                // after Run returns.
                CurrencyArgs.Success = false;
                CurrencyArgs.FailureInformation = "Failed to retrieve currency information";
                CurrencyArgs.Exception = ex;

            }
        }
    }
}
