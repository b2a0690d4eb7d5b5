/*
 * Handles back-office users: creating API users, optionally with a yard or with links to existing
 * customers, and reading a user back by id. Both create methods validate their input and call
 * UserNewApiUser to add the user row to their own context. They then stage any extra rows and
 * persist everything with one SaveChanges, so a refusal before that call leaves nothing saved. The
 * create methods and GetApiCustomerUser open their own context and turn any exception into a
 * logged, generic failure response. GetUser goes through Run with the context it hands in.
 * Refusals are reported in FailureInformation rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.BackOffice.Information.User.Api;
using FenlaRa.Service.Implementation.Security;
using UserInformation = FenlaRa.Service.Contracts.BackOffice.Information.User.UserInformation;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region User
        /// <summary>
        /// A new user row with its password stored as SecurityService stores it; null (with the reason) when the
        /// name is taken or a field is missing.
        /// </summary>
        private static User UserNewApiUser(FenlaRaEntities context, string userName, string password, string firstName, string lastName, string email, out string failure)
        {
            failure = null;
            // The user name must hold a non-blank character, but the password only needs to be
            // non-empty, so a password made of spaces is accepted.
            if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrEmpty(password))
            {
                failure = "User name and password are required";
                return null;
            }
            // Uniqueness is checked against the rows already in the Users table.
            if (context.Users.Any(u => u.UserName == userName))
            {
                failure = "The user name " + userName + " is already taken";
                return null;
            }
            // The password is stored encrypted with SecurityService.PasswordKey. The id is
            // generated here so callers can link other rows to it before saving.
            var user = new User
            {
                Id = Guid.NewGuid(),
                UserName = userName,
                Password = SecurityHelper.EncryptString(password, SecurityService.PasswordKey),
                FirstName = firstName,
                LastName = lastName,
                Email = email
            };
            // The row is only added to the context; nothing is written until the caller calls
            // SaveChanges.
            context.Users.Add(user);
            return user;
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User.AddApiUserResponse AddApiUser(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User.AddApiUserRequest request)
        {
            try
            {
                using (var context = new FenlaRaEntities())
                {
                    var information = request.User;
                    // A request without user information fails before any query is made.
                    if (information == null) return new AddApiUserResponse { FailureInformation = "No user was given" };
                    string failure;
                    var user = UserNewApiUser(context, information.Username, information.Password, information.FirstName, information.LastName, information.Email, out failure);
                    // When the user is refused, no yard is staged and nothing is saved.
                    if (user == null) return new AddApiUserResponse { FailureInformation = failure };
                    // The user's yard: the one of that name, else a new one from the given address.
                    if (!string.IsNullOrWhiteSpace(information.YardName) && !context.Yards.Any(y => y.Name == information.YardName))
                        context.Yards.Add(new Yard
                        {
                            Id = Guid.NewGuid(),
                            Name = information.YardName,
                            YardName = information.YardName,
                            Phone = information.YardPhone,
                            Address1 = information.YardAddress1,
                            Address2 = information.YardAddress2,
                            City = information.YardCity,
                            State = information.YardState,
                            Zip = information.YardZip,
                            CreationDate = DateTime.Now
                        });
                    // One SaveChanges stores the user and, when one was staged, the new yard
                    // together.
                    context.SaveChanges();
                    // The new id is written back onto the request's user information only after
                    // the save went through.
                    information.Id = user.Id;
                    return new AddApiUserResponse { Success = true };
                }
            }
            catch (Exception exc)
            {
                // The exception is only logged; the caller gets a fixed message with no detail
                // from it.
                LoggingMediator.Log(exc);
                return new AddApiUserResponse { Success = false, FailureInformation = "Could not call AddApiUser" };
            }
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User.AddApiCustomerUserResponse AddApiCustomerUser(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User.AddApiCustomerUserRequest request)
        {
            try
            {
                using (var context = new FenlaRaEntities())
                {
                    var information = request.User;
                    if (information == null) return new AddApiCustomerUserResponse { FailureInformation = "No user was given" };
                    // A missing customer list counts as no customers, so the user is then created
                    // without links.
                    var customerIds = information.CustomerIdCollection ?? new List<Guid>();
                    // Every id is checked, one query each, before the user is added, so an unknown
                    // customer ends the call with nothing staged.
                    if (customerIds.Any(id => !context.Customers.Any(c => c.Id == id)))
                        return new AddApiCustomerUserResponse { FailureInformation = "A customer of the user was not found" };
                    string failure;
                    var user = UserNewApiUser(context, information.Username, information.Password, information.FirstName, information.LastName, information.Email, out failure);
                    if (user == null) return new AddApiCustomerUserResponse { FailureInformation = failure };
                    // Distinct keeps one link per customer: ids [A, A, B] give two link rows.
                    foreach (var customerId in customerIds.Distinct())
                        context.UserCustomerXLinks.Add(new UserCustomerXLink { Id = Guid.NewGuid(), UserId = user.Id, CustomerId = customerId });
                    context.SaveChanges();
                    information.Id = user.Id;
                    return new AddApiCustomerUserResponse { Success = true };
                }
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new AddApiCustomerUserResponse { Success = false, FailureInformation = "Could not call AddApiCustomerUser" };
            }
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User.GetApiCustomerUserResponse GetApiCustomerUser(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User.GetApiCustomerUserRequest request)
        {
            try
            {
                using (var context = new FenlaRaEntities())
                {
                    // An unknown id returns a failure response rather than throwing.
                    var user = context.Users.FirstOrDefault(u => u.Id == request.UserId);
                    if (user == null) return new GetApiCustomerUserResponse { FailureInformation = "User not found" };
                    // YardId is the first yard link found for the user, in no set order, or the
                    // default value when there is none. CustomerIdCollection is empty when the
                    // user has no customer links.
                    return new GetApiCustomerUserResponse
                    {
                        Success = true,
                        Information = new ApiCustomerUserInformation
                        {
                            Id = user.Id,
                            Username = user.UserName,
                            FirstName = user.FirstName,
                            LastName = user.LastName,
                            Email = user.Email,
                            YardId = context.UserPositionYardXLinks.Where(l => l.UserId == user.Id).Select(l => l.YardId).FirstOrDefault(),
                            CustomerIdCollection = context.UserCustomerXLinks.Where(l => l.UserId == user.Id).Select(l => l.CustomerId).ToList()
                        }
                    };
                }
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new GetApiCustomerUserResponse { Success = false, FailureInformation = "Could not call GetApiCustomerUser" };
            }
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User.GetUserResponse GetUser(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User.GetUserRequest request)
        {
            // Only the profile fields are copied into the answer, never the stored password.
            return Run(request, context =>
            {
                var user = context.Users.FirstOrDefault(u => u.Id == request.UserId);
                if (user == null) return new GetUserResponse { FailureInformation = "User not found" };
                return new GetUserResponse
                {
                    Success = true,
                    User = new UserInformation { Id = user.Id, Username = user.UserName, FirstName = user.FirstName, LastName = user.LastName, Email = user.Email }
                };
            });
        }
        #endregion
    }
}
