/*
 * Event data that reports which kind of invalid void operation occurred.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class InvalidVoidOperationEventArgs : EventArgs
	{
		public InvalidVoidOperationType InvalidVoidOperationType { get; set; }
	}
}
