/*
 * Username and password pair; both are null until set.
 */
namespace FenlaRa.Service.Contracts.BackOffice.Information.User.Api
{
    public class ApiUserLoginInformation
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
