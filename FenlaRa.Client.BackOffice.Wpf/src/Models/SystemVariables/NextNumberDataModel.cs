/*
 * Backs the editing of one yard's next number for a single number type. Running the validate
 * command reads the stored number from the back-office service on the calling thread and keeps it
 * as OldNumber unless the read returns 0. It then checks the edited CurrentNumber against
 * OldNumber: a higher value is saved through an asynchronous service call, an equal value is left
 * alone, and a lower one is rejected and reset. NumberTypeDisplay builds the label from a static
 * abbreviation table and falls back to the enum name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


namespace FenlaRa.Client.BackOffice.Wpf.Models.SystemVariables
{
    public class NextNumberDataModel : ViewModel 
    {

        private long _currentNumber;

        private readonly ViewAction _action;

        /// <summary>
        /// Each number type appears at most once here, so the First lookup in NumberTypeDisplay
        /// finds its only entry; types not listed show their enum name.
        /// </summary>
        private static readonly List<AbbreviateNextNumberModel> Abbrev = new List<AbbreviateNextNumberModel>
        {
            new AbbreviateNextNumberModel{NumberType = NextNumberType.InventoryAdjustment, Abbreviation = "Inv Adj"},
            new AbbreviateNextNumberModel{NumberType = NextNumberType.PackingList, Abbreviation = "PackList"},
            new AbbreviateNextNumberModel{NumberType = NextNumberType.BillOfLading, Abbreviation = "BOL"},
            new AbbreviateNextNumberModel{NumberType = NextNumberType.DispatchContainer, Abbreviation = "Disp Cont"},
            new AbbreviateNextNumberModel{NumberType = NextNumberType.YardLocation, Abbreviation = "Yard Loc"},
            new AbbreviateNextNumberModel{NumberType = NextNumberType.PurchaseOrder, Abbreviation = "PO"},


        };

        public NextNumberDataModel(Guid yId, string yardName)
        {
            YardId = yId;
            YardName = yardName;

            // The execute delegate ignores both of its arguments and always runs
            // NextNumberValidate.
            _action = new ViewAction("Next Number Validate", false,
              (a, o) => NextNumberValidate());

            NextNoValidateCommand = _action;
        }

        public string YardName { get; set; }

        public Guid YardId { get; set; }

        public ViewAction NextNoValidateCommand { get; set; }

        public NextNumberType NumberType { get; set; }

        /// <summary>
        /// Lower bound for CurrentNumber; it keeps its earlier value whenever the service read
        /// returns 0.
        /// </summary>
        public long OldNumber { get; set; }

        public long CurrentNumber
        {
            get { return _currentNumber; }
            set
            {
                _currentNumber = value;
                NotifyChanged("CurrentNumber");
            }
        }

        public string NumberTypeDisplay
        {
            get
            {
               // Example: PurchaseOrder gives "PO # ", while a type with no table entry gives its
               // enum name followed by " # ".
               return (Abbrev.Select(itm => itm.NumberType).Contains(NumberType) ? Abbrev.First(itm =>itm.NumberType ==NumberType).Abbreviation :NumberType.ToString()) + " # ";
            }
        }


        private static GetCurrentNumberResponse GetCurrentNumber(GetCurrentNumberRequest request)
        {
            var helper = new ServiceHelper();

            const bool requiresValidCustomer = false;

            var response = helper.Call<IBackOfficeService>(service => service.GetCurrentNumber(request),
                                                            requiresValidCustomer) as GetCurrentNumberResponse;
            // A null result, whether from the call or from the as-cast failing, is replaced by the
            // response PopulateNullResponse builds.
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetCurrentNumberResponse>();

            return response;
        }

        private long GetCurrentNumber()
        {
            var response = GetCurrentNumber(new GetCurrentNumberRequest() { YardId = YardId, NumberType = NumberType });
            if (response.Success)
            {
                 return response.CurrentNumber;
            }
            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failure);
            // Failure is reported here and turned into 0, which NextNumberValidate treats as "no
            // value"; a genuinely stored 0 looks the same.
            return 0;
        }




        private void SaveUniqueNumbers()
        {

            // The delegate reads YardId, CurrentNumber and NumberType when the worker runs it, not
            // when this method is called.
            AsyncWorker.Execute(() =>
                   SaveSystemNumbers(new SaveSystemNumbersRequest {YardId = YardId, NextNumber = CurrentNumber , NumberType = NumberType}),
                response =>
                {
                    // Only failures are shown, and OldNumber is not updated after a successful
                    // save.
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
               this,
               ModelStatus.Saving);
        }



        private static SaveSystemNumbersResponse SaveSystemNumbers(SaveSystemNumbersRequest request)
        {
            var helper = new ServiceHelper();

            const bool requiresValidCustomer = false;

            var response = helper.Call<IBackOfficeService>(service => service.SaveSystemNumbers(request),
                                                            requiresValidCustomer) as SaveSystemNumbersResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SaveSystemNumbersResponse>();

            return response;
        }

        public void NextNumberValidate()
        {
            var num = GetCurrentNumber();
            if (!num.Equals(0))
            {
                OldNumber = num;
            }
           
            // Example with OldNumber 100: CurrentNumber 120 is saved, 100 does nothing, and 90
            // raises the notification and is set back to 100.
            if (CurrentNumber >= OldNumber)
            {
                if (CurrentNumber != OldNumber)
                {
                    SaveUniqueNumbers();
                }         
            }
            else
            {
                Controller.Notification(NumberType + " # for " + YardName + " must be greater than original.");
                // Going through the setter raises the change notification, so the restored value
                // reaches the bound view.
                CurrentNumber = OldNumber;
            }
         }

    }
}
