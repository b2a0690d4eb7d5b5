/*
 * Plain user record of id, username, names and email, with no serialization attributes or
 * defaults.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice.Information.User
{
	public class UserInformation
	{
		public Guid Id { get; set; }

		public string Username { get; set; }

		public string FirstName { get; set; }

		public string Email { get; set; }

		public string LastName { get; set; }
	}
}
