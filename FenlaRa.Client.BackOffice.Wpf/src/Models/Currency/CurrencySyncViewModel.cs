/*
 * Pulls currency information from the accounting system and sends the resulting factors to the
 * back-office service for the current yard. RunCurrencySync first reads the general ledger file
 * name system variable. It then runs a currency update command through a command parser and reads
 * the currency list back from the same arguments object. Finally it sends that list in an update
 * request. Each failure in this chain is thrown as an InvalidOperationException and turned into an
 * unsuccessful BaseResponse carrying the message, so callers check Success rather than catching.
 */
using System;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.GeneralLedger.Commands;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Currency
{
    public class CurrencySyncViewModel : ViewModelLite
    {
        /// <summary>
        /// Written into CommandName of the arguments handed to the command parser.
        /// </summary>
        private const string CURRENCYUPDATECOMMAND = "CurrencyUpdateCommand";
      
        /// <summary>
        /// Runs the currency sync.
        /// </summary>
        public BaseResponse RunCurrencySync()
        {
            var returnValue = new BaseResponse();

            try
            {
                var systemVariableResponse = GetSystemVariable(new GetSystemVariableRequest{ VariableType = (int)SystemVariableType.General_Ledger_FileName});

                // All three checks are needed: a successful call can still carry no variable or a
                // blank value, and each of these cases falls through to the else branch failure.
                if (systemVariableResponse.Success && systemVariableResponse.SystemVariable != null && !string.IsNullOrEmpty(systemVariableResponse.SystemVariable.Value))
                {
                    var argument = new CurrencyArgs
                                        {
                                            CommandName = CURRENCYUPDATECOMMAND,
                                            GeneralLedgerFileName = systemVariableResponse.SystemVariable.Value
                                        };

                    // GetCurrencyInformation returns the same instance it receives, so result is
                    // argument, and its currency list is whatever the executed command left on it.
                    var result = GetCurrencyInformation(argument);


                    // An empty list fails just like a null one, so factors are never sent for zero
                    // currencies.
                    if (!result.Success || result.CurrencyInformationList == null || !result.CurrencyInformationList.Any())
                        throw new InvalidOperationException("Unable to obtain currency list. Please check configuration and make sure QuickBooks is running.");

                    var updateCurrenyFactorsResponse = UpdateCurrencyFactors(new UpdateCurrencyFactorsRequest { YardId = YardOptions.YardId, CurrencyInformationList = result.CurrencyInformationList });

                    if (!updateCurrenyFactorsResponse.Success)
                    {
                        throw new InvalidOperationException(updateCurrenyFactorsResponse.FailureInformation);
                    }
                }
                else
                {
                    throw new InvalidOperationException("Failed to retrieve the accounting system file name.");
                }
                // Success is set only after both calls succeed; any throw above skips this line.
                returnValue.Success = true;
                return returnValue;
            
            }
            catch (Exception ex)
            {
                // Also catches exceptions raised inside the service helpers and the command, so
                // this method reports failure instead of throwing.
                return new BaseResponse { Success = false, FailureInformation = ex.Message };
            }
        }
       
        private CurrencyArgs GetCurrencyInformation(CurrencyArgs currencyArgs)
        {
            var parser = new CommandParser(GetCommands.AllAvailable());

            ICommand command = parser.ParseCommand(currencyArgs);

            // If no command matches, nothing runs and the arguments come back unchanged for the
            // caller's list check.
            if (command != null)
            {
                command.Execute();
            }

            return currencyArgs;
        }

        private static UpdateCurrencyFactorsResponse UpdateCurrencyFactors(UpdateCurrencyFactorsRequest request)
        {
            var helper = new ServiceHelper();
            // The as cast yields null both for a null reply and for a reply of another type;
            // either case is replaced by PopulateNullResponse, so callers never receive null.
            var response = helper.Call<IBackOfficeService>(service => service.UpdateCurrencyFactors(request), false, null) as UpdateCurrencyFactorsResponse;
            
            if (response == null) response = ServiceHelper.PopulateNullResponse<UpdateCurrencyFactorsResponse>();
            return response;
        }

        private static GetSystemVariableResponse GetSystemVariable(GetSystemVariableRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetSystemVariable(request), false, null) as GetSystemVariableResponse;
            
            // Same null replacement as in UpdateCurrencyFactors, which lets the caller read
            // Success directly.
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetSystemVariableResponse>();
            return response;
        }
    }
}
