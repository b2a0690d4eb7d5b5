/*
 * Holds a date and its caption for a small edit dialog whose OK and Cancel actions both close the
 * view; afterwards the caller reads Value and checks IsCancel to tell the two outcomes apart.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    using System;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;

    public class DateChangeViewModel : ViewModel, IViewModelExtended
    {
        private DateTime _value;
        private string _valueLabel;

        /// <summary>
        /// Stays false unless the Cancel action ran; OK closes without touching it.
        /// </summary>
        public bool IsCancel { get; set; }

        public DateTime Value
        {
            get { return _value; }
            set
            {
                _value = value;
                NotifyChanged("Value");
            }
        }

        public string ValueLabel
        {
            get { return _valueLabel; }
            set
            {
                _valueLabel = value;
                NotifyChanged("ValueLabel");
            }
        }

        /// <summary>
        /// Assigns through the properties so change notifications fire, then builds the actions, so
        /// the dialog has its buttons as soon as it exists.
        /// </summary>
        public DateChangeViewModel(DateTime value, string label)
        {
            Value = value;
            ValueLabel = label;
            LoadActions();
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.ButtonOk), false, (a, o) =>
            {
                Controller.CloseViewForModel(this);
            }));
            // Cancel takes its caption from the Cancel text option rather than ButtonCancel, and
            // shows the close-pane icon.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.Cancel), false, (a, o) =>
            {
                IsCancel = true;
                Controller.CloseViewForModel(this);
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
        }
    }
}
