/*
 * Handles logins, lock pins, role and permission checks, and the user, position, role and yard
 * records behind them, all through the FenlaRaEntities Entity Framework context. Each public
 * method opens its own context, fills a response object and returns it. On any exception it logs
 * through LoggingMediator and returns a new response with Success false and a fixed message, so
 * callers read failures from the response rather than catching exceptions. Passwords and pins are
 * written in the form SecurityHelper.EncryptString gives with the shared PasswordKey, and checks
 * encrypt the input and compare that with the stored column. Permissions run along two link
 * tables: a user is tied to a position within a yard (UserPositionYardXLinks), and a position is
 * tied to roles (RoleAndPositionXLinks). GetRolePermission reuses IsUserValid when it has to check
 * a login first.
 */
using CODE.Framework.Core.Utilities;
using FenlaRa.Service.Contracts.Security;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.Security.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.Security.Information;
using YardListInformation = FenlaRa.Service.Contracts.Security.YardListInformation;

namespace FenlaRa.Service.Implementation.Security
{
    /// <summary>
    /// Holds no per-call state. PasswordKey is the only shared member, and every encrypt call in
    /// this class passes it, so stored passwords and pins only compare equal when the same key
    /// encrypted both sides.
    /// </summary>
    public class SecurityService : ISecurityService
    {
        // Placeholder: replace with the deployment's 24-byte key.
        public static byte[] PasswordKey =
            new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };

        /// <summary>
        /// Finds the user by name and encrypted password in one query, and treats a disabled
        /// account as a separate failure after the match. UserId and Success are set only when the
        /// user matches and is enabled.
        /// </summary>
        public IsUserValidResponse IsUserValid(IsUserValidRequest request)
        {
            try
            {
                // The input is encrypted before the query because the column holds encrypted
                // values. A login only matches if EncryptString returns the same text for the same
                // password and key as it did when the password was saved.
                string encryptedPassword = SecurityHelper.EncryptString(request.Password, PasswordKey);

                var response = new IsUserValidResponse();

                using (var context = new FenlaRaEntities())
                {
                    // Both names are lowered, so "Alice" and "alice" match the same row. If more
                    // than one row matched, FirstOrDefault would take one, and no order is given.
                    var user = context.Users.Where(u => u.UserName.ToLower() == request.UserName.ToLower() && u.Password == encryptedPassword).FirstOrDefault();
                    if (user == null)
                    {
                        // An unknown name and a wrong password get the same message, so the
                        // response does not tell them apart.
                        response.FailureInformation = "The user name or password does not match.\nPlease contact your administrator.";
                    }
                    else if (user.IsDisabled)
                    {
                        // This branch is reached only after name and password have matched, so
                        // only a caller with correct credentials sees the disabled message.
                        response.FailureInformation = "The user has been disabled.\nPlease contact your administrator.";
                    }
                    else
                    {
                        response.UserId = user.Id;
                        response.Success = true;
                    }
                }
                return response;
            }
            catch (Exception exc)
            {
                // Errors from encryption or from the database both end here. The caller gets
                // Success false and never sees the exception.
                LoggingMediator.Log(exc);
                return new IsUserValidResponse { Success = false, FailureInformation = "Could not call Is User Valid" };
            }
        }

        /// <summary>
        /// Identifies a user by pin alone. request.Password carries the pin and no user name is
        /// sent. Pins therefore have to differ between users, and the save methods below check this
        /// before writing one.
        /// </summary>
        public UserHasValidPinResponse UserHasValidPin(UserHasValidPinRequest request)
        {
            try
            {
                // The encrypted value is used only when the pin is non-empty, because of the guard
                // on the query below.
                string encryptedPassword = SecurityHelper.EncryptString(request.Password, PasswordKey);

                var response = new UserHasValidPinResponse();

                using (var context = new FenlaRaEntities())
                {
                    // An empty pin skips the query entirely. Without this guard it could match
                    // users whose stored pin is the encryption of an empty string, which
                    // SaveUserAndPositions writes when no pin is given. Disabled users are
                    // filtered in the query, so they get the same message as a wrong pin.
                    var user = string.IsNullOrEmpty(request.Password) ? null : context.Users.Where(u => u.LockPinNumber == encryptedPassword && u.IsDisabled == false).FirstOrDefault();
                    // A row whose Id is Guid.Empty is treated as no match.
                    if (user == null || user.Id == Guid.Empty)
                    {
                        response.FailureInformation = "The user name or pin does not match and/or this account is disabled.\nPlease contact your administrator.";
                    }
                    else
                    {
                        response.UserId = user.Id;
                        response.UserName = user.UserName;
                        response.Success = true;
                    }
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new UserHasValidPinResponse { Success = false, FailureInformation = "Could not call UserHasValidPin" };
            }
        }

        /// <summary>
        /// Answers whether a user holds a role by name, through any position in any yard.
        /// </summary>
        public IsUserInRoleResponse IsUserInRole(IsUserInRoleRequest request)
        {
            try
            {
                var response = new IsUserInRoleResponse();

                using (var context = new FenlaRaEntities())
                {
                    // Checks that the user exists first, so an unknown id gets "User not found"
                    // rather than the unauthorized message.
                    if (context.Users.FirstOrDefault(user => user.Id == request.UserId) == null)
                    {
                        response.Success = false;
                        response.FailureInformation = "User not found";
                        return response;
                    }

                    // Cross-joins user-position-yard links with role-position links, then keeps
                    // pairs for this user and role name where the position ids agree. Example: the
                    // user holds position P in yards Y1 and Y2, and P carries role "Admin". The
                    // count is 2, so the check passes. The yard plays no part in the result.
                    var hasRole = context.UserPositionYardXLinks.SelectMany(userPosYardXLinks => context.RoleAndPositionXLinks, (userPosYardXLinks, roleXPos) => new { userPosYardXLinks, roleXPos })
                        .Where(h => h.userPosYardXLinks.UserId == request.UserId && h.roleXPos.Role.Name == request.Role && h.userPosYardXLinks.PostionId == h.roleXPos.PositionId).Select(h => h.userPosYardXLinks.PostionId)
                        .Count();
                    // A count of zero means no user-position-role chain exists. Success is not
                    // assigned in this branch.
                    if (hasRole == 0)
                    {
                        response.FailureInformation = "This user is not authorized to complete this action.";
                    }
                    else
                    {
                        response.Success = true;
                    }
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new IsUserInRoleResponse { Success = false, FailureInformation = "Could not call Is User In Role" };
            }
        }

        /// <summary>
        /// Looks up a user by exact name without the lowering IsUserValid uses. Disabled users are
        /// still found and reported as existing.
        /// </summary>
        public IsUserResponse IsUser(IsUserRequest request)
        {
            try
            {
                var response = new IsUserResponse();

                using (var context = new FenlaRaEntities())
                {
                    var user = context.Users.FirstOrDefault(u => u.UserName == request.UserName);
                    if (user == null)
                    {
                        response.FailureInformation = "User name does not exist.";
                    }
                    else
                    {
                        response.UserId = user.Id;
                        response.Success = true;
                    }
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new IsUserResponse { Success = false, FailureInformation = "Could not call Is User" };
            }
        }

        /// <summary>
        /// Projects only the Email column, so FirstOrDefault returns null both when no user has the
        /// id and when the user's Email is null.
        /// </summary>
        public GetUserEmailResponse GetUserEmail(GetUserEmailRequest request)
        {
            try
            {
                var response = new GetUserEmailResponse();
                using (var context = new FenlaRaEntities())
                {
                    var user = context.Users.Where(u => u.Id == request.UserId).Select(u => u.Email).FirstOrDefault();
                    // Because of that projection, a user whose email is null also gets "User was
                    // not found". The next branch handles only empty or whitespace emails.
                    if (user == null)
                    {
                        response.Success = false;
                        response.FailureInformation = "User was not found";
                    }
                    else if (string.IsNullOrWhiteSpace(user))
                    {
                        response.Success = false;
                        response.FailureInformation = "User does not have an email address on file";
                    }
                    else
                    {
                        response.Success = true;
                        response.EmailAddress = user;
                    }
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new GetUserEmailResponse { Success = false, FailureInformation = "Could not get user email" };
            }
        }

        /// <summary>
        /// Returns every user, including disabled ones, sorted by user name. Each item's
        /// IsDispatchUser is copied from request.ForDispatch, so the flag is the same on every row.
        /// An empty table gives an empty list with Success true.
        /// </summary>
        public GetUsersResponse GetUsers(GetUsersRequest request)
        {
            try
            {
                var response = new GetUsersResponse();
                using (var context = new FenlaRaEntities())
                {
                    response.Users = context.Users.OrderBy(user => user.UserName).Select(user =>
                        new UserListInformation
                        {
                            Id = user.Id,
                            UserName = user.UserName,
                            FirstName = user.FirstName,
                            LastName = user.LastName,
                            IsDisabled = user.IsDisabled,
                            IsDispatchUser = request.ForDispatch
                        }).ToList();
                }
                response.Success = true;
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new GetUsersResponse { Success = false, FailureInformation = "Could not get users" };
            }
        }

        /// <summary>
        /// Returns only enabled users, with both mobile flags set to true on every item. Password
        /// carries the stored encrypted column value. The request is not read.
        /// </summary>
        public GetUsersResponse GetMobileUsers(GetUsersRequest request)
        {
            try
            {
                var response = new GetUsersResponse();
                using (var context = new FenlaRaEntities())
                {
                    var users = (context.Users.Where(user => user.IsDisabled == false).OrderBy(user => user.UserName).Select(user =>
                        new UserListInformation
                        {
                            Id = user.Id,
                            UserName = user.UserName,
                            FirstName = user.FirstName,
                            LastName = user.LastName,
                            Password = user.Password,
                            IsDisabled = user.IsDisabled,
                            IsMobileBuyUser = true,
                            IsMobileDispatchUser = true
                        }));
                    // The second OrderBy replaces the first, so the final order is by FirstName.
                    // The UserName ordering from the query above does not act as a tiebreaker.
                    response.Users = users.OrderBy(x => x.FirstName).ToList();
                }
                response.Success = true;
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new GetUsersResponse { Success = false, FailureInformation = "Could not get users" };
            }
        }
        /// <summary>
        /// Copies the user into response.User, then lists every enabled position by name.
        /// UserIsInPosition is set on positions the user holds through UserAndPositionXLinks, the
        /// link table without yards. An unknown user id returns Success false with no positions.
        /// </summary>
        public GetUserAndPositionsResponse GetUserAndPositions(GetUserAndPositionsRequest request)
        {
            try
            {
                var response = new GetUserAndPositionsResponse();
                using (var context = new FenlaRaEntities())
                {
                    var user = context.Users.Where(u => u.Id == request.UserId).OrderBy(u => u.UserName).FirstOrDefault();
                    if (user == null)
                    {
                        response.Success = false;
                        response.FailureInformation = "User was not found";
                    }
                    else
                    {
                        Mapper.Map(user, response.User);
                        // The position query is enumerated while the context is still open. Each
                        // position is checked against the user's link collection through the
                        // navigation property.
                        foreach (var position in context.Positions.Where(position => position.IsDisabled == false).OrderBy(position => position.Name).Select(position => new PositionInformation
                        {
                            Id = position.Id,
                            Description = position.Description,
                            Name = position.Name,
                            IsDisabled = position.IsDisabled
                        }))
                        {
                            if (user.UserAndPositionXLinks.FirstOrDefault(xLink => xLink.PositionId == position.Id) != null)
                            {
                                position.UserIsInPosition = true;
                            }
                            response.Positions.Add(position);
                        }
                        response.Success = true;
                    }
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new GetUserAndPositionsResponse { Success = false, FailureInformation = "Could not get user and positions" };
            }
        }

        /// <summary>
        /// Works like GetUserAndPositions but reads UserPositionYardXLinks, and also fills each
        /// position's Yards with the enabled yards the user holds it in.
        /// </summary>
        public GetUserAndPositionsAndYardResponse GetUserAndPositionsAndYard(GetUserAndPositionsAndYardRequest request)
        {
            try
            {
                var response = new GetUserAndPositionsAndYardResponse();
                using (var context = new FenlaRaEntities())
                {
                    var user = context.Users.Where(u => u.Id == request.UserId).OrderBy(u => u.UserName).FirstOrDefault();
                    if (user == null)
                    {
                        response.Success = false;
                        response.FailureInformation = "User was not found";
                    }
                    else
                    {
                        Mapper.Map(user, response.User);
                        var positions = context.Positions.Where(position => position.IsDisabled == false).OrderBy(position => position.Name).Select(position => new PositionInformation
                        {
                            Id = position.Id,
                            Description = position.Description,
                            Name = position.Name,
                            IsDisabled = position.IsDisabled
                        });

                        // The yard id query is not materialized, so it runs again on every pass of
                        // the position loop. Yard ids are added to a position in yard-name order.
                        var yards = context.Yards.Where(yard=> yard.IsDisabled==false).OrderBy(yard=>yard.Name).Select(ya=>ya.Id);
                        foreach (var position in positions )
                        {
                            // A link to any yard marks the position, even a disabled yard.
                            // Example: links (P1, Y1) and (P1, Y3) with Y3 disabled give P1
                            // UserIsInPosition true and Yards containing only Y1.
                            if (user.UserPositionYardXLinks.FirstOrDefault(xLink => xLink.PostionId == position.Id) != null)
                            {
                                position.UserIsInPosition = true;
                            }
                            foreach (var yardid in yards)
                            {
                                var xLinkyard= user.UserPositionYardXLinks.FirstOrDefault(xLink => xLink.YardId == yardid && xLink.PostionId == position.Id);
                                if (xLinkyard != null)
                                {
                                    position.Yards.Add(xLinkyard.YardId);
                                }
                            }
                            
                            response.Positions.Add(position);
                        }
                        response.Success = true;
                    }
                }
                return response;
            }
            catch (Exception exc)
            {
                // The method name is logged before the exception so this entry can be told apart
                // from the others.
                LoggingMediator.Log("GetUserAndPostionsAndYard");
                LoggingMediator.Log(exc);
                return new GetUserAndPositionsAndYardResponse { Success = false, FailureInformation = "Could not get user, positions, and yards" };
            }
        }

        /// <summary>
        /// Inserts or updates the user, then adds or removes UserAndPositionXLinks for each
        /// position in the request. Positions missing from the request keep whatever links they
        /// had. Any early return happens before SaveChanges, so a rejected request writes nothing.
        /// </summary>
        public SaveUserAndPositionsResponse SaveUserAndPositions(SaveUserAndPositionsRequest request)
        {
            try
            {
                using (var context = new FenlaRaEntities())
                {
                    User user = context.Users.FirstOrDefault(u => u.Id == request.UserInfo.Id);
                    // Encrypted once here and used only by the availability checks in both
                    // branches below.
                    string encriptedPin = SecurityHelper.EncryptString(request.UserInfo.SetLockPinNumber, PasswordKey);
                    if (user == null)
                    {
                        if (!string.IsNullOrEmpty(request.UserInfo.SetLockPinNumber))
                        {
                            // Rejects a pin whose encrypted value another user already holds.
                            // Excluding the request's own Id lets a user re-save their current
                            // pin.
                            if (context.Users.Any(x => x.LockPinNumber == encriptedPin && x.Id != request.UserInfo.Id))
                            {
                                return new SaveUserAndPositionsResponse { Success = false, FailureInformation = "Pin number is not available " };
                            }
                        }
                        user = new User();
                        Mapper.Map(request.UserInfo, user);

                        // The request is changed in place, so a missing password is stored as the
                        // encryption of an empty string.
                        if (request.UserInfo.SetPassword == null)
                        {
                            request.UserInfo.SetPassword = string.Empty;
                        }
                        user.Password = SecurityHelper.EncryptString(request.UserInfo.SetPassword, PasswordKey);

                        // A missing pin is likewise stored as the encryption of an empty string.
                        // UserHasValidPin never matches that value because it rejects empty pins
                        // before querying.
                        if (request.UserInfo.SetLockPinNumber == null)
                        {
                            request.UserInfo.SetLockPinNumber = string.Empty;
                        }
                        user.LockPinNumber = SecurityHelper.EncryptString(request.UserInfo.SetLockPinNumber, PasswordKey);
                        context.Users.Add(user);
                    }
                    else
                    {
                        // The update branch runs the same pin check as the insert branch.
                        if (!string.IsNullOrEmpty(request.UserInfo.SetLockPinNumber)) {
                            if (context.Users.Any(x => x.LockPinNumber == encriptedPin && x.Id != request.UserInfo.Id))
                            {
                                return new SaveUserAndPositionsResponse { Success = false, FailureInformation = "Pin number is not available " };
                            }
                        }
                        Mapper.Map(request.UserInfo, user);
                        // On update, a null password or pin leaves the stored value unchanged. An
                        // empty string replaces it with the encryption of an empty string.
                        if (request.UserInfo.SetPassword != null)
                        {
                            user.Password = SecurityHelper.EncryptString(request.UserInfo.SetPassword, PasswordKey);
                        }
                        if (request.UserInfo.SetLockPinNumber != null)
                        {
                            user.LockPinNumber = SecurityHelper.EncryptString(request.UserInfo.SetLockPinNumber, PasswordKey);
                        }
                    }

                    // Links are written with request.UserInfo.Id. For a new user, they point at
                    // the new row only if that is the Id the row is saved with.
                    foreach (var position in request.Positions)
                    {
                        if (position.UserIsInPosition)
                        {
                            // A position the user is already in keeps its one link.
                            if (context.UserAndPositionXLinks.Any(x => x.PositionId == position.Id && x.UserId == request.UserInfo.Id))
                            {
                                continue;
                            }
                            UserAndPositionXLink xlink = new UserAndPositionXLink
                            {
                                Id = Guid.NewGuid(),
                                UserId = request.UserInfo.Id,
                                PositionId = position.Id
                            };

                            context.UserAndPositionXLinks.Add(xlink);
                        }
                        else
                        {
                            // Only the first matching link is removed when the flag is off.
                            var xLink = context.UserAndPositionXLinks.FirstOrDefault(x => x.PositionId == position.Id && x.UserId == request.UserInfo.Id);
                            if (xLink != null)
                            {
                                context.UserAndPositionXLinks.Remove(xLink);
                            }
                        }
                    }
                    // The user change and all link changes are committed together in this single
                    // call.
                    context.SaveChanges();
                }

                return new SaveUserAndPositionsResponse { Success = true };
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new SaveUserAndPositionsResponse { Success = false, FailureInformation = "Could not save user and positions" };
            }
        }

        /// <summary>
        /// Inserts or updates a user, then syncs UserPositionYardXLinks so that each position in
        /// the request has exactly the yards listed for it. A user name is required before anything
        /// else is checked.
        /// </summary>
        public SaveUserAndPositionsAndYardResponse SaveUserAndPositionsAndYard(SaveUserAndPositionsAndYardRequest request)
        {
            try
            {
                using (var context = new FenlaRaEntities())
                {
                    var user = context.Users.FirstOrDefault(u => u.Id == request.UserInfo.Id);
                    if (string.IsNullOrEmpty(request.UserInfo.UserName))
                    {
                        return new SaveUserAndPositionsAndYardResponse { Success = false, FailureInformation = "Enter a user name" };
                    }
                    if (user == null)
                    {
                        var userName = request.UserInfo.UserName;
                        // An empty or missing password is normalized to an empty string, so the
                        // new user's stored password is the encryption of "".
                        if (string.IsNullOrEmpty(request.UserInfo.SetPassword))
                        {
                            userName = request.UserInfo.UserName;
                            request.UserInfo.SetPassword = string.Empty;
                        }
                        // With no pin given, the user name becomes the pin. Example: user name
                        // "jsmith" and no pin means the encryption of "jsmith" is stored, so
                        // UserHasValidPin with "jsmith" finds this user.
                        var encriptedPin = SecurityHelper.EncryptString(string.IsNullOrEmpty(request.UserInfo.SetLockPinNumber)? userName : request.UserInfo.SetLockPinNumber, PasswordKey);
                        // The name check is exact and runs only for new users. The pin check below
                        // also covers the pin that defaulted to the user name.
                        if (context.Users.Any(x => x.UserName == request.UserInfo.UserName))
                        {
                            return new SaveUserAndPositionsAndYardResponse { Success = false, FailureInformation = "User Name is not available " };
                        }
                        if (context.Users.Any(x => x.LockPinNumber == encriptedPin && x.Id != request.UserInfo.Id))
                        {
                            return new SaveUserAndPositionsAndYardResponse { Success = false, FailureInformation = "Pin number is not available " };
                        }
                        user = new User();
                        // The already encrypted pin is put on the request so Mapper.Map carries it
                        // onto the new user. The password, by contrast, is encrypted after
                        // mapping.
                        request.UserInfo.LockPinNumber = encriptedPin;
                        Mapper.Map(request.UserInfo, user);
                        user.Password = SecurityHelper.EncryptString(request.UserInfo.SetPassword, PasswordKey);
                        context.Users.Add(user);
                    }
                    else
                    {
                        // Unlike the insert branch, this path checks neither name nor pin
                        // availability. Password and pin change only when a non-empty value is
                        // sent.
                        Mapper.Map(request.UserInfo, user);
                        if (!string.IsNullOrEmpty(request.UserInfo.SetPassword))
                        {
                            user.Password = SecurityHelper.EncryptString(request.UserInfo.SetPassword, PasswordKey);
                        }
                        if (!string.IsNullOrEmpty(request.UserInfo.SetLockPinNumber))
                        {
                            user.LockPinNumber = SecurityHelper.EncryptString(request.UserInfo.SetLockPinNumber, PasswordKey);
                        }
                    }

                    // Positions missing from the request keep their existing yard links.
                    foreach (var position in request.Positions)
                    {
                       
                        if (position.UserIsInPosition)
                        {
                            //  if selected positions yard are not in request yard get corresponding UserPositionYard and remove it
                            context.UserPositionYardXLinks.Where(xLink => xLink.PostionId == position.Id && xLink.UserId == request.UserInfo.Id).Select(xLink => xLink.YardId).ToList().Where(yard => !position.Yards.Contains(yard))
                                .ToList().ForEach(yard =>
                                   {
                                       // The earlier projection returned only ids, so the tracked
                                       // link entity is fetched again before it can be removed.
                                       var existingLink = context.UserPositionYardXLinks.FirstOrDefault(xLink => xLink.UserId == request.UserInfo.Id && xLink.PostionId == position.Id&&xLink.YardId==yard);
                                       context.UserPositionYardXLinks.Remove(existingLink);
                                   });
                            // add new yards to xlink
                            foreach (var yardid in position.Yards)
                            {
                                // Adds a link only when none is saved for this user, position and
                                // yard. The check reads the database, so a yard id repeated in
                                // position.Yards would be added twice.
                                if (context.UserPositionYardXLinks.FirstOrDefault(xLink => xLink.UserId == request.UserInfo.Id && xLink.PostionId == position.Id && xLink.YardId == yardid) == null)
                                {
                                    var UserPositionYardxLink = new UserPositionYardXLink
                                    {
                                        Id = Guid.NewGuid(),
                                        UserId = request.UserInfo.Id,
                                        PostionId = position.Id,
                                        YardId = yardid
                                    };

                                    context.UserPositionYardXLinks.Add(UserPositionYardxLink);
                                }
                            }

                        }
                        else
                        {
                            //  If user not in postuion remove all the yards in it.
                            var xLink = context.UserPositionYardXLinks.Where(x => x.PostionId == position.Id && x.UserId == request.UserInfo.Id);
                            // ToList materializes the links before removing any, so the set is not
                            // changed while it is being enumerated.
                            if(xLink .Any())
                            {
                                foreach(var x in xLink.ToList() )
                                {
                                    context.UserPositionYardXLinks.Remove(x);
                                }
                            }
                        }
                    }
                    // All link changes and the user change are committed in one SaveChanges, after
                    // every position has been processed.
                    context.SaveChanges();
                }

                return new SaveUserAndPositionsAndYardResponse { Success = true };
            }
            catch (Exception exc)
            {
                LoggingMediator.Log("SaveUserAndPositionsAndYard");
                LoggingMediator.Log(exc);
                return new SaveUserAndPositionsAndYardResponse { Success = false, FailureInformation = "Could not save user, positions, and yards" };
            }
        }

        /// <summary>
        /// Lists every position, including disabled ones, by name. This is the only method here
        /// that fills IsExternalUser.
        /// </summary>
        public GetPositionsResponse GetPositions(GetPositionsRequest request)
        {
            try
            {
                var response = new GetPositionsResponse();
                using (var context = new FenlaRaEntities())
                {
                    foreach (var p in context.Positions .OrderBy(p=>p.Name))
                    {
                        var position =  new PositionInformation
                        {
                            Id = p.Id,
                            Description = p.Description,
                            Name = p.Name,
                            IsDisabled = p.IsDisabled,
                            IsExternalUser = p.IsExternalUser
                        };
                        response.Positions.Add(position);
                    }
                }
                response.Success = true;
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new GetPositionsResponse { Success = false, FailureInformation = "Could not get positions" };
            }
        }

        /// <summary>
        /// Copies one position into the response and lists all enabled roles by name.
        /// RoleIsInPosition is set on roles the position links to. An unknown position id returns
        /// Success false with the same text the catch block uses.
        /// </summary>
        public GetPositionAndRolesResponse GetPositionAndRoles(GetPositionAndRolesRequest request)
        {
            try
            {
                var response = new GetPositionAndRolesResponse();
                using (var context = new FenlaRaEntities())
                {
                    var positions = context.Positions.Where(r => r.Id == request.PositionId);
                    var position = positions.FirstOrDefault();
                    if (position == null)
                    {
                        response.Success = false;
                        response.FailureInformation = "Could not get position and users and roles";
                    }
                    else
                    {
                        Mapper.Map(position, response.Position);
                        // The Where and OrderBy come after the projection but still run in the
                        // query, because ToList is called only after them.
                        context.Roles.Select(
                            role =>
                                new RoleInformation
                                {
                                    Id = role.Id,
                                    Name = role.Name,
                                    Description = role.Description,
                                    IsDisabled = role.IsDisabled,
                                    RoleTypeNumber = role.RoleTypeNumber,
                                    RoleType = role.RoleType
                                }).Where(p => p.IsDisabled == false).OrderBy(p => p.Name).ToList().
                            ForEach(role =>
                                    {
                                        // The position's link collection is searched once for each
                                        // role, through the navigation property.
                                        if (position.RoleAndPositionXLinks.FirstOrDefault(xLink => xLink.RoleId == role.Id) != null)
                                        {
                                            role.RoleIsInPosition = true;
                                        }
                                        response.Roles.Add(role);
                                    });
                        response.Success = true;
                    }
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log("GetPositionAndRoles");
                LoggingMediator.Log(exc);
                return new GetPositionAndRolesResponse { Success = false, FailureInformation = "Could not get position and users and roles" };
            }

        }

        /// <summary>
        /// Inserts or updates a position, then makes its role links match request.Roles exactly.
        /// Membership is decided by whether a role appears in the list, not by a flag. Example:
        /// saved links {R1, R2} and requested {R2, R3} remove R1 and add R3.
        /// </summary>
        public SavePositionAndRolesResponse SavePositionAndRoles(SavePositionAndRolesRequest request)
        {
            try
            {
                var positionInfo = request.Position;
                using (var context = new FenlaRaEntities())
                {
                    var position = context.Positions.FirstOrDefault(x => x.Id == positionInfo.Id);
                    if (position != null)
                    {
                        Mapper.Map(positionInfo, position);
                    }
                    else
                    {
                        position = new Position();
                        Mapper.Map(request.Position, position);
                        context.Positions.Add(position);
                    }

                    // The links are copied before any removal, so both loops below compare against
                    // the links as they were when loaded.
                    var xLinks = position.RoleAndPositionXLinks.ToList();

                    foreach (var xLink in xLinks)
                    {
                        // An empty request.Roles makes All true for every link, so every role link
                        // of the position is removed.
                        if (request.Roles.All(r => r.Id != xLink.RoleId))
                        {
                            context.RoleAndPositionXLinks.Remove(xLink);
                        }
                    }

                    foreach (var role in request.Roles)
                    {
                        if (xLinks.All(x => x.RoleId != role.Id))
                        {
                            // The new link takes positionInfo.Id from the request, not an id read
                            // back from the saved entity.
                            var xLink = new RoleAndPositionXLink
                            {
                                Id = Guid.NewGuid(),
                                RoleId = role.Id,
                                PositionId = positionInfo.Id
                            };
                            context.RoleAndPositionXLinks.Add(xLink);
                        }
                    }
                    context.SaveChanges();
                }
                return new SavePositionAndRolesResponse { Success = true };
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new SavePositionAndRolesResponse
                {
                    Success = false,
                    FailureInformation = "Could not save position with users and roles"
                };
            }
        }

        /// <summary>
        /// Maps every role, including disabled ones, and sorts them by name in memory after the
        /// context is closed. No roles gives an empty list with Success true.
        /// </summary>
        public GetRolesResponse GetRoles(GetRolesRequest request)
        {
            try
            {
                var response = new GetRolesResponse();
                var roles = new List<RoleInformation>();

                using (var context = new FenlaRaEntities())
                {
                    context.Roles.ToList().ForEach(role =>
                        {
                            var roleInformation = new RoleInformation();
                            Mapper.Map(role, roleInformation);
                            roles.Add(roleInformation);
                        });
                }
                response.Roles = roles.OrderBy(x => x.Name).ToList();
                response.Success = true;
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new GetRolesResponse { Success = false, FailureInformation = "Could not get roles" };
            }
        }

      
        /// <summary>
        /// The role-side counterpart of GetPositionAndRoles. It copies the role, lists enabled
        /// positions by name and sets RoleIsInPosition on those the role links to.
        /// </summary>
        public GetRoleAndPositionsResponse GetRoleAndPositions(GetRoleAndPositionsRequest request)
        {
            try
            {
                var response = new GetRoleAndPositionsResponse();
                using (var context = new FenlaRaEntities())
                {
                    var roles = context.Roles.Where(p => p.Id == request.RoleId);
                    var role = roles.FirstOrDefault();
                    if (role == null)
                    {
                        response.Success = false;
                        response.FailureInformation = "Could not find role";
                    }
                    else
                    {
                        Mapper.Map(role, response.Role);

                        foreach (var position in context.Positions.Where(position => position.IsDisabled == false).OrderBy(position => position.Name).Select(position => new PositionInformation
                        {
                            Id = position.Id,
                            Description = position.Description,
                            Name = position.Name,
                            IsDisabled = position.IsDisabled
                        }))
                        {
                            // The role's link collection is searched once for each position,
                            // through the navigation property.
                            if (role.RoleAndPositionXLinks.Where(xLink => xLink.PositionId == position.Id).FirstOrDefault() != null)
                            {
                                position.RoleIsInPosition = true;
                            }
                            response.Positions.Add(position);
                        }
                        response.Success = true;
                    }
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new GetRoleAndPositionsResponse { Success = false, FailureInformation = "Could not get role and positions" };
            }
        }

        /// <summary>
        /// For one user in one yard, collects each position the user holds there and every role
        /// those positions carry. Disabled roles and positions are not filtered out. A role shared
        /// by two of those positions appears twice in Roles. No links gives empty lists with
        /// Success true.
        /// </summary>
        public GetRolesPositionPermissionResponse GetRolesPositionPermission(GetRolesPositionPermissionRequest request)
        {
            try
            {
                var userPositionsAndRoles = new GetRolesPositionPermissionResponse();
                using (var context = new FenlaRaEntities())
                {
                    var positions = (context.UserPositionYardXLinks.Where(p => p.UserId == request.UserId && p.YardId == request.YardId).Select(p => p.PostionId)).ToList();
                    foreach (var id in positions)
                    {
                        var roles =
                            context.RoleAndPositionXLinks.Where(r => r.PositionId == id).Select(r => r.RoleId).ToList();
                        foreach (var roleid in roles)
                        {
                            var roleInformation = new RoleInformation();
                            // Each role id is loaded with its own query and copied into a fresh
                            // RoleInformation.
                            Mapper.Map(context.Roles.Where(r => r.Id == roleid).FirstOrDefault(), roleInformation);
                            userPositionsAndRoles.Roles.Add(roleInformation);
                        }
                        var positionInformation =(context.Positions.Where(pos => pos.Id == id).Select(
                            pos => new PositionInformation
                            {
                                Id = pos.Id,
                                Description = pos.Description,
                                IsDisabled = pos.IsDisabled,
                                Name = pos.Name
                            })).FirstOrDefault();
                        userPositionsAndRoles.Positions.Add(positionInformation);
                    }
                    userPositionsAndRoles.Success = true;
                }
                return userPositionsAndRoles;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log("GetRolesPositionPermission");
                LoggingMediator.Log(exc);
                return new GetRolesPositionPermissionResponse {Success = false, FailureInformation = "Error retrieving role and positions"};
            }
        }

        /// <summary>
        /// Reports whether the user holds, in the given yard, any role whose RoleTypeNumber equals
        /// RoleIdentifier. With UseLogin set, the user is first resolved from name and password.
        /// Example: the user holds P1 in the yard and P1 carries roles numbered 5 and 7; a
        /// RoleIdentifier of 7 gives true and 9 gives false. Disabled roles count.
        /// </summary>
        public GetRolePermissionResponse GetRolePermission(GetRolePermissionRequest request)
        {
            try
            {
                var response = new GetRolePermissionResponse();
                using (var context = new FenlaRaEntities())
                {
                    var userId = request.UserId;
                    if (request.UseLogin)
                    {
                        // Login checking is delegated to IsUserValid, which opens its own context,
                        // so the name match and disabled-account rules are the same as at login.
                        var userValidResponse = IsUserValid(new IsUserValidRequest
                                                  {
                                                      Password = request.Password,
                                                      UserName = request.UserName
                                                  });
                        // IsUserValid's failure text is passed through unchanged, so the caller
                        // sees the same message a login screen would.
                        if (!userValidResponse.Success)
                        {
                            response.Success = false;
                            response.FailureInformation = userValidResponse.FailureInformation;
                            return response;
                        }
                        // The user id from the login replaces request.UserId for the rest of the
                        // method.
                        userId = userValidResponse.UserId;
                    }
                    var positions = (context.UserPositionYardXLinks.Where(p => p.UserId == userId && p.YardId == request.YardId).Select(p => p.PostionId)).ToList();
                    var roles = new List<RoleInformation>();
                    foreach (var id in positions)
                    {
                        var xLinks = context.RoleAndPositionXLinks.Where(r => r.PositionId == id).Select(r => r.RoleId).ToList();
                        foreach (var roleid in xLinks)
                        {
                            var roles1 = context.Roles.Where(r => r.Id == roleid).Select(r => new RoleInformation
                            {
                                Id = r.Id,
                                Description = r.Description,
                                IsDisabled = r.IsDisabled,
                                Name = r.Name,
                                RoleType = r.RoleType,
                                RoleTypeNumber = r.RoleTypeNumber
                            });
                            var fromRole = roles1.FirstOrDefault();
                            roles.Add(fromRole);
                        }
                    }
                    // Only RoleTypeNumber is compared. Role names and ids play no part.
                    response.HasRolePermission = roles.Exists(r => r.RoleTypeNumber == request.RoleIdentifier);
                    response.Success = true;
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log("GetRolePermission");
                LoggingMediator.Log(exc);
                return new GetRolePermissionResponse { Success = false, FailureInformation = "Error retrieving role permission." };
            }
        }

        /// <summary>
        /// Answers several role identifiers in one call for a user in a yard. Each identifier gets
        /// one RolePermissionInformation, created before any query runs. Those matched by a role
        /// the user holds are set to true, and the others keep their initial value.
        /// </summary>
        public GetRolesPermissionResponse GetRolesPermission(GetRolesPermissionRequest request)
        {
            try
            {
                var response = new GetRolesPermissionResponse();
                var rolePermissions =
                    request.RoleIdentifiers.Select(role => new RolePermissionInformation { RoleIdentifier = role })
                        .ToList();

                using (var context = new FenlaRaEntities())
                {
                    var positions = (context.UserPositionYardXLinks.Where(p => p.UserId == request.UserId && p.YardId == request.YardId).Select(p => p.PostionId)).ToList();
                    var roles = new List<RoleInformation>();
                    foreach (var id in positions)
                    {
                        var roleList = context.RoleAndPositionXLinks.Where(r => r.PositionId == id).Select(r => r.RoleId).ToList();
                        // Each role id from the position's links is loaded with its own query. The
                        // roles of all positions are gathered into one list before any matching is
                        // done.
                        roles.AddRange(roleList.Select(roleid => context.Roles.Where(r => r.Id == roleid)
                            .Select(r => new RoleInformation
                                 {
                                     Id = r.Id,
                                     Description = r.Description,
                                     IsDisabled = r.IsDisabled,
                                     Name = r.Name,
                                     RoleType = r.RoleType,
                                     RoleTypeNumber = r.RoleTypeNumber
                                 }).FirstOrDefault()));
                    }
                    foreach (var roleInformation in roles)
                    {
                        // FirstOrDefault marks only the first entry for an identifier. Example:
                        // identifiers [3, 3, 8] and a held role numbered 3 set the first entry to
                        // true, while the second 3 keeps its initial value.
                        var permission = rolePermissions.FirstOrDefault(r => r.RoleIdentifier == roleInformation.RoleTypeNumber);
                        {
                            if (permission != null)
                                permission.RolePermission = true;
                        }
                    }
                    response.RolePermissions = rolePermissions;
                }
                response.Success = true;
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log("GetRolesPermission");
                LoggingMediator.Log(exc);
                return new GetRolesPermissionResponse {Success = false, FailureInformation = "Error retrieving role permission list."};
            }
        }

        /// <summary>
        /// Inserts or updates a role, then adds or removes RoleAndPositionXLinks using each
        /// position's RoleIsInPosition flag. Positions missing from the request keep their links.
        /// Unlike SavePositionAndRoles, this method uses flags, not presence in a list.
        /// </summary>
        public SaveRoleAndPositionsResponse SaveRoleAndPositions(SaveRoleAndPositionsRequest request)
        {
            try
            {
                using (var context = new FenlaRaEntities())
                {
                    var role = context.Roles.Where(r => r.Id == request.Role.Id).FirstOrDefault();
                    if (role == null)
                    {
                        var roleforMapping = new Role();
                        Mapper.Map(request.Role, roleforMapping);
                        context.Roles.Add(roleforMapping);
                    }
                    else
                    {
                        Mapper.Map(request.Role, role);
                    }

                    // The links use request.Role.Id for both existing and new roles, so a new
                    // role's links point at it only if it is saved with that id.
                    request.Positions.ForEach(position =>
                    {
                        if (position.RoleIsInPosition)
                        {
                            // A position the role is already in keeps its one link.
                            if (context.RoleAndPositionXLinks.Any(x => x.PositionId == position.Id && x.RoleId == request.Role.Id))
                            {
                                // Inside the ForEach lambda, return ends only this position's call
                                // and acts like continue.
                                return;
                            }
                            var xLink = new RoleAndPositionXLink
                            {
                                Id = Guid.NewGuid(),
                                RoleId = request.Role.Id,
                                PositionId = position.Id
                            };
                            context.RoleAndPositionXLinks.Add(xLink);
                        }
                        else
                        {
                            // Only the first matching link is removed when the flag is off.
                            var xLink = context.RoleAndPositionXLinks.Where(x => x.PositionId == position.Id && x.RoleId == request.Role.Id).FirstOrDefault();
                            if (xLink != null)
                            {
                                context.RoleAndPositionXLinks.Remove(xLink);
                            }
                        }
                    });

                    context.SaveChanges();
                }
                return new SaveRoleAndPositionsResponse {Success = true};
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new SaveRoleAndPositionsResponse
                           {
                               Success = false,
                               FailureInformation = "Could not save role and positions"
                           };

            }

        }
        /// <summary>
        /// Lists the yards a user may work in. A corporate user gets the first headquarters yard
        /// regardless of their own links. Any other user gets every enabled yard they hold through
        /// any position. An empty YardName falls back to Name, but a null YardName stays null.
        /// </summary>
        public GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            try
            {
                var response = new GetYardsPermissionResponse();
                using (var context = new FenlaRaEntities())
                {
                    if (request.IsCorporateUser)
                    {
                        var headquartersYard = context.Yards.Where(yard=>yard.Headquarters==true).Select(yard => new YardListInformation
                        {
                            Id = yard.Id,
                            Name = yard.YardName==string.Empty?yard.Name:yard.YardName,
                            Address1 = yard.Address1,
                            Address2 = yard.Address2,
                            IsDisabled = yard.IsDisabled,
                            City = yard.City,
                            State = yard.State,
                            Division = yard.Division,
                            DealerIdentifier = yard.DealerIdentifier,
                            CompanyIdentifier = yard.CompanyIdentifier,
                            Headquarters = yard.Headquarters,
                            FederalTaxIdNumber = yard.FederalTaxIdNumber
                        }).FirstOrDefault();
                        // With no headquarters yard, a corporate user gets an empty list and
                        // Success is still true.
                        if (headquartersYard != null) response.Yards.Add(headquartersYard);
                    }
                    else
                    {
                        // Joins the user's position-yard links to yards. Holding two positions in
                        // one yard gives two identical projected rows, and Distinct merges them
                        // into one. Headquarters is forced to false on this path.
                        response.Yards.AddRange(context.UserPositionYardXLinks.Join(
                            context.Yards, xLink => xLink.YardId, yard => yard.Id,
                            (xLink, yard) => new {xLink, yard}).Where(h => h.xLink.UserId == request.UserId && h.yard.IsDisabled==false)
                            .OrderBy(h => h.yard.Name)
                            .Select(h => new YardListInformation
                            {
                                Id = h.yard.Id,
                                Name = h.yard.YardName==string.Empty?h.yard.Name:h.yard.YardName,
                                Address1 = h.yard.Address1,
                                Address2 = h.yard.Address2,
                                IsDisabled = h.yard.IsDisabled,
                                City = h.yard.City,
                                State = h.yard.State,
                                Division = h.yard.Division,
                                DealerIdentifier = h.yard.DealerIdentifier,
                                CompanyIdentifier = h.yard.CompanyIdentifier,
                                Headquarters = false,
                                FederalTaxIdNumber = h.yard.FederalTaxIdNumber
                            }).Distinct());
                    }
                    // The final sort by name is done in memory and applies to both branches.
                    response.Yards = response.Yards.OrderBy(y => y.Name).ToList();
                    response.Success = true;
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log("GetYardsPermission");
                LoggingMediator.Log(exc);
                return new GetYardsPermissionResponse { Success = false, FailureInformation = "Error retrieving yards for user." };
            }
        }

        /// <summary>
        /// Replaces a user's password. The old password must match unless ForceReset is set.
        /// Example: with ForceReset false, an OldPassword whose encryption differs from the stored
        /// value returns a failure and saves nothing.
        /// </summary>
        public ResetUserPasswordResponse ResetUserPassword(ResetUserPasswordRequest request)
        {
            try
            {
                var response = new ResetUserPasswordResponse();
                using (var context = new FenlaRaEntities())
                {
                    var user = context.Users.Where(u => u.Id == request.UserId).FirstOrDefault();
                    if (user != null)
                    {
                        // The old password is encrypted even when ForceReset makes the comparison
                        // unnecessary.
                        var existingPass = SecurityHelper.EncryptString(request.OldPassword, PasswordKey);
                        if (request.ForceReset  || user.Password == existingPass)
                        {
                            user.Password = SecurityHelper.EncryptString(request.NewPassword, PasswordKey);      
                        }
                        else
                        {
                            response.Success = false;
                            response.FailureInformation = "Existing Password is not valid for this user. Try again.";
                            return response;
                        }
                    }
                    else
                    {
                        response.Success = false;
                        response.FailureInformation = "Could not find user record";
                        return response;
                    }

                    // This line is reached only after the password was replaced, because both
                    // failure branches return first.
                    context.SaveChanges();
                    response.Success = true;
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log("ResetUserPassword");
                LoggingMediator.Log(exc);
                return new ResetUserPasswordResponse { Success = false, FailureInformation = "Error resetting user password." };
            }
        }

        /// <summary>
        /// An unknown user id still returns Success true, with UserSeal left unset.
        /// </summary>
        public GetUserSealResponse GetUserSeal(GetUserSealRequest request)
        {
            try
            {
                var response = new GetUserSealResponse();
                using (var context = new FenlaRaEntities())
                {
                    var user = context.Users.Where(u => u.Id == request.UserId).FirstOrDefault();
                    if (user != null)
                    {
                        response.UserSeal = user.UserSeal;
                    }
                    response.Success = true;
                }
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log("GetUserSeal");
                LoggingMediator.Log(exc);
                return new GetUserSealResponse { Success = false, FailureInformation = "Error loading user seal" };
            }
        }

        /// <summary>
        /// Contains becomes a set-membership filter in the query. Ids with no matching user are
        /// left out, no order is applied, and an empty id list gives an empty result.
        /// </summary>
        public GetUserListByIdsResponse GetUserListByIds(GetUserListByIdsRequest request)
        {
            try
            {
                var response = new GetUserListByIdsResponse();
                using (var context = new FenlaRaEntities())
                {
                    var users = context.Users.Where(user => request.UserIds.Contains(user.Id)).Select(user =>
                        new UserListInformation
                        {
                            Id = user.Id,
                            UserName = user.UserName,
                            FirstName = user.FirstName,
                            LastName = user.LastName,
                            IsDisabled = user.IsDisabled
                        });

                    response.UsersInformation = users.ToList();
                }
                response.Success = true;
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new GetUserListByIdsResponse { Success = false, FailureInformation = "Error retrieving users" };
            }
        }

        /// <summary>
        /// Matches users whose user name, first name or last name contains the search string,
        /// disabled users included.
        /// </summary>
        public SearchUsersResponse SearchUsers(SearchUsersRequest request)
        {
            try
            {
                var response = new SearchUsersResponse();
                using (var context = new FenlaRaEntities())
                {
                    var users = context.Users.Where(user => user.UserName.Contains(request.SearchString)
                    || user.FirstName.Contains(request.SearchString)
                    || user.LastName.Contains(request.SearchString)).Select(user =>
                        new UserListInformation
                        {
                            Id = user.Id,
                            UserName = user.UserName,
                            FirstName = user.FirstName,
                            LastName = user.LastName,
                            IsDisabled = user.IsDisabled
                        });

                    // Any and ToList run the query twice. With no match, Users is not assigned and
                    // keeps whatever the response started with.
                    if (users.Any())
                    {
                        response.Users = users.ToList();
                    }
                }
                response.Success = true;
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log("SearchUsers");
                LoggingMediator.Log(exc);
                return new SearchUsersResponse { Success = false, FailureInformation = "Failed to retrieve users." };
            }
        }


        /// <summary>
        /// Produces one entry for each pairing of a user-position-yard link with a role link on the
        /// same position. A role reached through two positions in the same yard appears twice, and
        /// disabled roles are not filtered out.
        /// </summary>
        public GetUserRoleCollectionResponse GetUserRoleCollection(GetUserRoleCollectionRequest request)
        {
            try
            {
                var response = new GetUserRoleCollectionResponse();
                using (var context = new FenlaRaEntities())
                {
                    response.InformationCollection = context.UserPositionYardXLinks.Where(link => link.UserId == request.UserId)
                        .Join(context.RoleAndPositionXLinks, link => link.PostionId, roleXPos => roleXPos.PositionId, (link, roleXPos) =>
                            new UserRoleInformation
                            {
                                UserId = link.UserId,
                                YardId = link.YardId,
                                RoleType = roleXPos.Role.RoleType,
                                RoleTypeNumber = roleXPos.Role.RoleTypeNumber,
                                RoleName = roleXPos.Role.Name
                            }).ToList();
                }
                response.Success = true;
                return response;
            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                return new GetUserRoleCollectionResponse { Success = false, FailureInformation = "Error retrieving user roles." };
            }
        }

        public AutoCompleteSuggestionsResponse GetUserAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            try
            {
                var response = new AutoCompleteSuggestionsResponse();
                // User search is not that useful to filter yards, since a user can have any yard assigned. 
                if (request.SearchText.Length > 1)
                {
                    using (var context = new FenlaRaEntities())
                    {
                        // The database name is read from SystemVariables and passed as @Catalog,
                        // so db_id resolves the catalog whose full-text index is read. A missing
                        // entry becomes an empty string.
                        var catalog = context.SystemVariables.Where(name => name.VariableType == (int)SystemVariableType.Database_Name).Select(name => name.Value).FirstOrDefault();
                        var sql = new StringBuilder();
                        // MaxReturn is formatted into the SQL text, while the search term and
                        // catalog go in as parameters.
                        sql.AppendFormat(" SELECT DISTINCT Top {0}", request.MaxReturn);
                        sql.AppendFormat(" display_term AS TitleText, SUM(document_count) AS HitCount");
                        // Reads keywords from the SQL Server full-text index on the User table,
                        // not from the table rows. Suggestions are whole indexed terms, grouped
                        // and ranked by how many documents contain them.
                        sql.AppendFormat(" FROM sys.dm_fts_index_keywords(db_id(@Catalog), object_id('User'))");
                        sql.AppendFormat(" WHERE display_term LIKE @SearchTerm ");
                        // Drops the end-of-file marker term that the keyword view lists alongside
                        // real terms.
                        sql.AppendFormat(" AND display_term <> 'END OF FILE'");
                        sql.AppendFormat(" GROUP BY display_term");
                        sql.AppendFormat(" ORDER BY SUM(document_count) DESC ");

                        var parameters = new List<SqlParameter>
                                      {
                                          new SqlParameter("@SearchTerm", request.SearchText + "%"),
                                          new SqlParameter("@Catalog", catalog ?? string.Empty),
                                      };
                        // Only TitleText is used for the suggestions. HitCount is read only
                        // because the query returns it.
                        var rawResults = context.Database.SqlQuery<RawFullTextSearchInformation>(sql.ToString(), parameters.ToArray()).ToList();
                        foreach (var raw in rawResults)
                        {
                            var autoCompleteSuggestionsInformation = new AutoCompleteSuggestionsInformation { Suggestion = raw.TitleText };
                            response.AutoCompleteSuggestionsList.Add(autoCompleteSuggestionsInformation);
                        }
                    }
                }
                response.Success = true;
                return response;

            }
            catch (Exception exc)
            {
                LoggingMediator.Log(exc);
                // Errors return an empty FailureInformation, unlike the other methods in this
                // class.
                return new AutoCompleteSuggestionsResponse { Success = false, FailureInformation = "" };
            }
        }

        /// <summary>
        /// SqlQuery fills this type by matching column names to property names, so TitleText and
        /// HitCount have to stay equal to the aliases in the SQL text above.
        /// </summary>
        class RawFullTextSearchInformation
        {
            public string TitleText { get; set; }
            public long HitCount { get; set; }
        }
    }
}
