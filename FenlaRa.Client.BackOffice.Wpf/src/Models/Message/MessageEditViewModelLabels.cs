using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Message
{
	/// <summary>
	/// Class MessageEditViewModelLabels.
	/// </summary>
	public class MessageEditViewModelLabels
	{
		/// <summary>
		/// Gets the active label.
		/// </summary>
		/// <value>The active label.</value>
		public string ActiveLabel { get { return Helper.GetTextOptionsText(TextBindingName.Active); } }

		/// <summary>
		/// Gets the background color label.
		/// </summary>
		/// <value>The background color label.</value>
		public string BackgroundColorLabel { get { return Helper.GetTextOptionsText(TextBindingName.BackgroundColor); } }

		/// <summary>
		/// Gets the begin date label.
		/// </summary>
		/// <value>The begin date label.</value>
		public string BeginDateLabel { get { return Helper.GetTextOptionsText(TextBindingName.BeginDate); } }

		/// <summary>
		/// Gets the cashier label.
		/// </summary>
		/// <value>The cashier label.</value>
		public string CashierLabel { get { return Helper.GetTextOptionsText(TextBindingName.Cashier); } }

		/// <summary>
		/// Gets the category label.
		/// </summary>
		/// <value>The category label.</value>
		public string CategoryLabel { get { return Helper.GetTextOptionsText(TextBindingName.Category); } }

		/// <summary>
		/// Gets the clear label.
		/// </summary>
		/// <value>The clear label.</value>
		public string ClearLabel { get { return Helper.GetTextOptionsText(TextBindingName.Clear); } }

		/// <summary>
		/// Gets the customer assignment label.
		/// </summary>
		/// <value>The customer assignment label.</value>
		public string CustomerAssignmentLabel { get { return Helper.GetTextOptionsText(TextBindingName.CustomerAssignment); } }

		/// <summary>
		/// Gets the date label.
		/// </summary>
		/// <value>The date label.</value>
		public string DateLabel { get { return Helper.GetTextOptionsText(TextBindingName.Date); } }

		/// <summary>
		/// Gets the display on label.
		/// </summary>
		/// <value>The display on label.</value>
		public string DisplayOnLabel { get { return Helper.GetTextOptionsText(TextBindingName.DisplayOn); } }

		/// <summary>
		/// Gets the end date label.
		/// </summary>
		/// <value>The end date label.</value>
		public string EndDateLabel { get { return Helper.GetTextOptionsText(TextBindingName.EndDate); } }

		/// <summary>
		/// Gets the every time label.
		/// </summary>
		/// <value>The every time label.</value>
		public string EveryTimeLabel { get { return Helper.GetTextOptionsText(TextBindingName.EveryTime); } }

		/// <summary>
		/// Gets the frequency label.
		/// </summary>
		/// <value>The frequency label.</value>
		public string FrequencyLabel { get { return Helper.GetTextOptionsText(TextBindingName.Frequency); } }

		/// <summary>
		/// Gets the general label.
		/// </summary>
		/// <value>The general label.</value>
		public string GeneralLabel { get { return Helper.GetTextOptionsText(TextBindingName.General); } }

		/// <summary>
		/// Gets the in active label.
		/// </summary>
		/// <value>The in active label.</value>
		public string InActiveLabel { get { return Helper.GetTextOptionsText(TextBindingName.Inactive); } }

		/// <summary>
		/// Gets the message text label.
		/// </summary>
		/// <value>The message text label.</value>
		public string MessageTextLabel { get { return Helper.GetTextOptionsText(TextBindingName.MessageText); } }

		/// <summary>
		/// Gets the name label.
		/// </summary>
		/// <value>The name label.</value>
		public string NameLabel { get { return Helper.GetTextOptionsText(TextBindingName.Name); } }

		/// <summary>
		/// Gets the one time label.
		/// </summary>
		/// <value>The one time label.</value>
		public string OneTimeLabel { get { return Helper.GetTextOptionsText(TextBindingName.OneTime); } }

		/// <summary>
		/// Gets the permanent label.
		/// </summary>
		/// <value>The permanent label.</value>
		public string PermanentLabel { get { return Helper.GetTextOptionsText(TextBindingName.Permanent); } }

		/// <summary>
		/// Gets the priority label.
		/// </summary>
		/// <value>The priority label.</value>
		public string PriorityLabel { get { return Helper.GetTextOptionsText(TextBindingName.Priority); } }

		/// <summary>
		/// Gets the scale label.
		/// </summary>
		/// <value>The scale label.</value>
		public string ScaleLabel { get { return Helper.GetTextOptionsText(TextBindingName.Scale); } }

		/// <summary>
		/// Gets the color of the text.
		/// </summary>
		/// <value>The color of the text.</value>
		public string TextColorLabel { get { return Helper.GetTextOptionsText(TextBindingName.TextColor); } }

		/// <summary>
		/// Gets the title label.
		/// </summary>
		/// <value>The title label.</value>
		public string TitleLabel { get { return Helper.GetTextOptionsText(TextBindingName.Title); } }
	}
}
