using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
	/// <summary>
	/// Class HoldDescriptionDataViewModel.
	/// </summary>
	public class HoldDescriptionDataViewModel : ViewModel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HoldDescriptionDataViewModel"/> class.
		/// </summary>
		public HoldDescriptionDataViewModel()
		{
			// Description starts empty, not null, so bindings and string checks need no null
			// handling; an id of Guid.Empty means no hold has been chosen yet.
			Description = string.Empty;
			Id = Guid.Empty;
		}

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		public Guid Id { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }
	}
}
