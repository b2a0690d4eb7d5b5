/*
 * Lets the user count cash by denomination and keeps a running total. The constructor copies the
 * given denominations into new view models, hooks each copy's PropertyChanged to CalculateCount,
 * and gives each copy an action that opens a bill-count keypad. The keypad result is written into
 * the chosen denomination's DollarValue. Ok closes the view, Clear Count zeroes every DollarValue,
 * and Cancel runs the model's cancel handling.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using Classes;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
    using FenlaRa.Service.Contracts.BackOffice;

    #endregion

    public class MoneyCounterViewModel : ViewModel, IViewModelExtended
    {
        #region Constructor

        /// <summary>
        /// A nonzero total replaces the sum computed from the copies, while zero keeps the computed
        /// sum. Any later property change on a copy recomputes the total and discards the passed
        /// value.
        /// </summary>
        public MoneyCounterViewModel(IEnumerable<DenominationDataViewModel> denominationList, decimal total)
        {

            Actions.Add(new ViewAction(@"Ok",
                customActivationMethod: (a, o) => Controller.CloseViewForModel(this)));


            Actions.Add(new ViewAction(@"Clear Count",
                customActivationMethod: (a, o) => ClearCount()));
           

            Actions.Add(new ViewAction(@"Cancel",
               customActivationMethod: (a, o) => this.Cancel()));

            CopyListOfLineItems(denominationList);
            if (total != 0)
            {
                TotalCount = total;
            }
        }



        #endregion

        #region Fields

        private decimal _totalCount;
        private DenominationDataViewModel _selectedDenomination = new DenominationDataViewModel();
        private List<DenominationDataViewModel> _denominationList = new List<DenominationDataViewModel>();

        #endregion

        #region Properties

        public bool IsCancel { get; set; }


        public decimal TotalCount
        {
            // Reads are rounded to two places with .NET's default banker's rounding, e.g. 12.345
            // reads as 12.34 and 12.355 as 12.36.
            get { return Math.Round(_totalCount, 2); }
            set { _totalCount = value; }
        }

        public DenominationDataViewModel SelectedDenomination
        {
            get { return _selectedDenomination; }
            set
            {
                _selectedDenomination = value;
            }
        }

        public List<DenominationDataViewModel> DenominationList
        {
            get { return _denominationList; }
            set { _denominationList = value; }
        }

        #endregion

        #region Methods

        public void ClearCount()
        {
            DenominationList.ForEach(x => x.DollarValue = (decimal)Math.Round(0d, 2));
        }


        public void CalculateCount(object sender, EventArgs eventArgs)
        {
            TotalCount = 0;
            // The sum goes through the rounding getter on each step, so each partial total is
            // rounded before the next value is added.
            DenominationList.ForEach(x => TotalCount += x.DollarValue);
            NotifyChanged(@"TotalCount");
        }

        private void CopyListOfLineItems(IEnumerable<DenominationDataViewModel> items)
        {

            foreach (var item in items)
            {
                var denomination = new DenominationDataViewModel();
                Mapper.Map(item, denomination);

                denomination.IsEdit = true;

                // Any property change on a copy, not only DollarValue, triggers a full recount.
                denomination.PropertyChanged += CalculateCount;

                denomination.OpenKeypadCmd = new ViewAction(@"Open keypad",
                    customActivationMethod: (a, o) => { SelectedDenomination = denomination; OpendKeypad(); });

                DenominationList.Add(denomination);
            }
            // Computes the starting total from the copied values.
            CalculateCount(null, null);
        }

        private void OpendKeypad()
        {
            var lastScaleSelected = new ScaleOptionDataViewModel();
           
            var ticketData = new Buy.JpeggerCaptureDataModel();

            // The denomination's current Count seeds the keypad in Bill_Count style; the ticket
            // data and scale option are fresh, empty objects.
            var grossOrQuantityValue = (decimal)SelectedDenomination.Count;

            var scaleStyle = ScaleStyle.Bill_Count;

                lastScaleSelected.Value = SelectedDenomination.Count;

                ScaleHelperViewModel.CallScale(new ScaleParameters { ScaleStyle = scaleStyle, LastScaleSelected = lastScaleSelected, TicketData = ticketData, GrossOrQuantityValue = grossOrQuantityValue }, ScaleCallback);

            
        }

        private void ScaleCallback(IViewModelExtended viewModel)
        {
            // Results that are not a ScaleViewModel are ignored, and the denomination is left
            // unchanged.
            var scaleViewModel = viewModel as ScaleViewModel;
            if (scaleViewModel == null)
            {
                return;
            }
            SetScaleInput(scaleViewModel);

        }
        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            // IsKeypad is true only during the DollarValue assignment, so change handlers run by
            // that assignment see it set.
            SelectedDenomination.IsKeypad = true;
            SelectedDenomination.DollarValue = scaleViewModel.TotalWeight;
            SelectedDenomination.IsKeypad = false;
            NotifyChanged(@"");
        }

        #endregion
    }
}
