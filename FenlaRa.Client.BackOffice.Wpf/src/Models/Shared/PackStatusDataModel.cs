/*
 * Wraps a display string and an integer value as a list item, with a flag for marking it for
 * deletion.
 */
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared {
	public class PackStatusDataModel : StandardViewModel {
		private bool _isPackStatusSelectedForDeletion;

		public PackStatusDataModel() {
			Display = string.Empty;
			Value = 0;
		}

		public string Display { get; set; }

		public bool IsPackStatusSelectedForDeletion {
			get { return _isPackStatusSelectedForDeletion; }
			set {
				_isPackStatusSelectedForDeletion = value;
				NotifyChanged("IsPackStatusSelectedForDeletion");
			}
		}

		/// <summary>
		/// Uses Display as the item's text, which defaults to an empty string.
		/// </summary>
		public override string Text1 {
			get {
				return Display;
			}
		}

		public int Value { get; set; }
	}
}
