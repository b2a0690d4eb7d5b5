using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Message
{
	/// <summary>
	/// Class MessageLibraryDataViewModel.
	/// </summary>
	public class MessageLibraryDataViewModel : StandardViewModel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MessageLibraryDataViewModel"/> class.
		/// </summary>
		public MessageLibraryDataViewModel()
		{
			// Content starts empty, not null, because Text2 reads its length.
			Title = string.Empty;
			Content = string.Empty;
		}

		/// <summary>
		/// Gets or sets the content.
		/// </summary>
		/// <value>The content.</value>
		public string Content { get; set; }

		/// <summary>
		/// Gets the text1.
		/// </summary>
		/// <value>The text1.</value>
		public override string Text1 { get { return Title; } }

		/// <summary>
		/// Gets the text2.
		/// </summary>
		/// <value>The text2.</value>
		public override string Text2 { get { return Content.Length >= 40 ? Content.Substring(0, 40) + "..." : Content; } }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title { get; set; }
	}
}
