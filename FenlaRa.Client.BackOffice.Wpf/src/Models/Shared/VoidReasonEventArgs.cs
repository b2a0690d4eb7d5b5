/*
 * Event data that carries the void reason chosen in the lookup dialog.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class VoidReasonEventArgs : EventArgs
	{
		public VoidReasonViewModel VoidReasonViewModel { get; set; }
	}
}
