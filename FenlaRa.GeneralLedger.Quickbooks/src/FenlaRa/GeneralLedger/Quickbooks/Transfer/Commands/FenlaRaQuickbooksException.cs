/*
 * An exception type that can carry an optional string code alongside its message.
 */
namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Commands
{
	public class FenlaRaQuickbooksException : System.Exception
	{
		public FenlaRaQuickbooksException()
		{
		}

		public FenlaRaQuickbooksException(string message):
			base(message)
		{

		}

		public FenlaRaQuickbooksException(string message, string code):
			base(message)
		{
			Code = code;

		}

		public FenlaRaQuickbooksException(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Only the message-and-code constructor sets Code; the other constructors leave it null
		/// unless a caller assigns it.
		/// </summary>
		public string Code { get; set; }
	}
}
