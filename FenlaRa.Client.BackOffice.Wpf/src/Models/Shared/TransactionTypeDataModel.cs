/*
 * Represents one transaction type as a list item: Display is the text shown through Text1, Value
 * is its number, and a notifying flag marks it for deletion.
 */
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class TransactionTypeDataModel : StandardViewModel
	{
		public string Display { get; set; }
		public int Value { get; set; }
		public override string Text1
		{
			get
			{
				return Display;
			}
		}

		private bool _isTransactionTypeSelectedForDeletion;
    	public bool IsTransactionTypeSelectedForDeletion
    	{
			get { return _isTransactionTypeSelectedForDeletion; }
			set
			{
				_isTransactionTypeSelectedForDeletion = value;
				NotifyChanged(() => IsTransactionTypeSelectedForDeletion);
			}
		}


        public TransactionTypeDataModel()
		{
		    // Starts Display empty rather than null, so Text1 never returns null for a new item.
		    Display = string.Empty;
			Value = 0;
		}
	}
}
