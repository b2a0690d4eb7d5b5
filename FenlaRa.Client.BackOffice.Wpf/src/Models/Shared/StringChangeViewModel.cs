/*
 * Edits a single string shown under a caller-supplied label. Ok closes the view with Value as
 * edited; Cancel sets IsCancel before closing, so the caller can tell the two apart.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class StringChangeViewModel : ViewModel, IViewModelExtended
	{
		private string _value;
		public bool IsCancel { get; set; }
		public string Value
		{
			get { return _value; }
			set
			{
				_value = value;
				NotifyChanged(()=>Value);
			}
		}
		private string _valueLabel;
		public string ValueLabel
        {
			get { return _valueLabel; }
			set
			{
				_valueLabel = value;
				NotifyChanged(() => ValueLabel);
			}
		}


        public StringChangeViewModel(string value, string label)
		{
			// Assigning through the properties raises change notifications for the initial text
			// and label.
			Value = value;
			ValueLabel = label;
			LoadActions();
		}

		private void LoadActions()
		{
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), false, (a, o) => Controller.CloseViewForModel(this)));
			// The cancel action also carries a framework icon resource key for its button.
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) =>
			{
				IsCancel = true;
				Controller.CloseViewForModel(this);
			}, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
		}
	}
}
