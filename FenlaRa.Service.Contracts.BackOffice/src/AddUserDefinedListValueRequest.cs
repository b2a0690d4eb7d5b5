/*
 * Carries one user-defined list value to add, together with the list type it goes into.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class AddUserDefinedListValueRequest : BaseRequest
	{
		public AddUserDefinedListValueRequest()
			: base()
		{
			ListValue = new UserDefinedListValueInformation();
			// AccountManager is only the starting type; callers set the real list type.
			UserListDefinedType = UserDefinedType.AccountManager;
		}

		[DataMember(IsRequired = true)]
		public UserDefinedListValueInformation ListValue { get; set; }

		[DataMember(IsRequired = true)]
		public UserDefinedType UserListDefinedType { get; set; }
	}
}
