/*
 * xUnit tests that drive the security service in process and check its responses against rows
 * seeded straight into the database. Each test runs inside a using block of a new TestDatabase,
 * seeds entities through Add, then calls service operations through Call and asserts on response
 * fields and exact failure messages. Encrypt stores passwords and pins with the service's own key,
 * so plain-text requests can match them. Seeding has to happen before the calls that read it, and
 * later steps in a test depend on what earlier saves wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Service.Contracts.Security.RequestAndResponse;
using FenlaRa.Service.Implementation.Security;
using Xunit;

namespace FenlaRa.Tests
{
    public class SecurityServiceTests
    {
        // As the client's ServiceHelper calls it: in process, the implementation named in App.config.
        private static T Call<T>(Func<ISecurityService, T> call)
        {
            // The result travels out through this captured local, not through ServiceClient.Call;
            // if the delegate never ran, the caller would get default(T).
            var response = default(T);
            ServiceClient.Call<ISecurityService>(service => response = call(service));
            return response;
        }

        /// <summary>
        /// Uses SecurityService.PasswordKey so that seeded Password and LockPinNumber values are in
        /// the stored form, which the service matches against plain text such as "secret" or
        /// "1234".
        /// </summary>
        private static string Encrypt(string text) => SecurityHelper.EncryptString(text, SecurityService.PasswordKey);

        private static void Add(params object[] rows)
        {
            using (var context = new FenlaRaEntities())
            {
                // Set(Type) picks the entity set from each row's runtime type, so one call can
                // seed users, positions, roles, yards and links together before a single
                // SaveChanges.
                foreach (var row in rows) context.Set(row.GetType()).Add(row);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Gives every yard a fresh Id, so two calls with the same name still make two rows;
        /// Headquarters matters only to the corporate yard list checked at the end of the
        /// permission test.
        /// </summary>
        private static Yard Yard(string name, bool headquarters = false) => new Yard { Id = Guid.NewGuid(), Name = name, YardName = string.Empty, Headquarters = headquarters };

        [Fact]
        public void SignsInWithUserNameAndPassword()
        {
            using (new TestDatabase())
            {
                var id = Guid.NewGuid();
                // The disabled user shares the same password, so its failure can only come from
                // IsDisabled and not from a mismatch.
                Add(new User { Id = id, UserName = "jdoe", Password = Encrypt("secret") },
                    new User { Id = Guid.NewGuid(), UserName = "gone", Password = Encrypt("secret"), IsDisabled = true });

                // "JDoe" against the stored "jdoe" shows the user-name lookup ignores case.
                var signedIn = Call(s => s.IsUserValid(new IsUserValidRequest { UserName = "JDoe", Password = "secret" }));
                Assert.True(signedIn.Success);
                Assert.Equal(id, signedIn.UserId);
                // Messages are compared exactly, including the embedded newline.
                Assert.Equal("The user name or password does not match.\nPlease contact your administrator.",
                    Call(s => s.IsUserValid(new IsUserValidRequest { UserName = "jdoe", Password = "wrong" })).FailureInformation);
                Assert.Equal("The user has been disabled.\nPlease contact your administrator.",
                    Call(s => s.IsUserValid(new IsUserValidRequest { UserName = "gone", Password = "secret" })).FailureInformation);
            }
        }

        [Fact]
        public void UnlocksWithPin()
        {
            using (new TestDatabase())
            {
                var id = Guid.NewGuid();
                Add(new User { Id = id, UserName = "jdoe", LockPinNumber = Encrypt("1234") },
                    new User { Id = Guid.NewGuid(), UserName = "gone", LockPinNumber = Encrypt("9999"), IsDisabled = true });

                // The request carries only a pin and no user name, so the user is found by pin
                // alone and the response also returns that user's name.
                var unlocked = Call(s => s.UserHasValidPin(new UserHasValidPinRequest { Password = "1234" }));
                Assert.True(unlocked.Success);
                Assert.Equal(id, unlocked.UserId);
                Assert.Equal("jdoe", unlocked.UserName);
                Assert.False(Call(s => s.UserHasValidPin(new UserHasValidPinRequest { Password = "1111" })).Success);
                // "9999" is the disabled user's correct pin, so this fails on IsDisabled alone.
                Assert.False(Call(s => s.UserHasValidPin(new UserHasValidPinRequest { Password = "9999" })).Success);

                // A user saved without a pin is not unlocked by an empty pin.
                Assert.True(Call(s => s.SaveUserAndPositions(new SaveUserAndPositionsRequest { UserInfo = new UserInformation { UserName = "nopin" } })).Success);
                // "nopin" was saved with no SetLockPinNumber, and an empty pin must still match
                // nobody.
                Assert.False(Call(s => s.UserHasValidPin(new UserHasValidPinRequest { Password = string.Empty })).Success);
            }
        }

        [Fact]
        public void ListsSearchesAndLooksUpUsers()
        {
            using (new TestDatabase())
            {
                var bob = new User { Id = Guid.NewGuid(), UserName = "bsmith", FirstName = "Bob", LastName = "Smith", Email = "bob@example.com" };
                var ann = new User { Id = Guid.NewGuid(), UserName = "ajones", FirstName = "Ann", LastName = "Jones", Email = string.Empty };
                var cal = new User { Id = Guid.NewGuid(), UserName = "cdoe", FirstName = "Cal", LastName = "Doe" };
                Add(bob, ann, cal);

                // Drops the "admin" user so only the three seeded users are compared; they come
                // back ordered by user name, and ForDispatch marks each one as a dispatch user.
                var users = Call(s => s.GetUsers(new GetUsersRequest { ForDispatch = true })).Users.Where(u => u.UserName != "admin").ToList();
                Assert.Equal(new[] { "ajones", "bsmith", "cdoe" }, users.Select(u => u.UserName));
                Assert.All(users, u => Assert.True(u.IsDispatchUser));
                // "Smith" matches Bob's last name only, so exactly one Id is returned.
                Assert.Equal(new[] { bob.Id }, Call(s => s.SearchUsers(new SearchUsersRequest { SearchString = "Smith" })).Users.Select(u => u.Id));
                var byIds = Call(s => s.GetUserListByIds(new GetUserListByIdsRequest { UserIds = new List<Guid> { ann.Id, cal.Id } }));
                // Sorted here because the order of GetUserListByIds results is not part of what is
                // checked.
                Assert.Equal(new[] { "ajones", "cdoe" }, byIds.UsersInformation.Select(u => u.UserName).OrderBy(n => n));
                Assert.Equal("bob@example.com", Call(s => s.GetUserEmail(new GetUserEmailRequest { UserId = bob.Id })).EmailAddress);
                // Ann's email is an empty string, which yields this failure text instead of an
                // address.
                Assert.Equal("User does not have an email address on file", Call(s => s.GetUserEmail(new GetUserEmailRequest { UserId = ann.Id })).FailureInformation);
                Assert.Equal(cal.Id, Call(s => s.IsUser(new IsUserRequest { UserName = "cdoe" })).UserId);
                Assert.Equal("User name does not exist.", Call(s => s.IsUser(new IsUserRequest { UserName = "nobody" })).FailureInformation);
            }
        }

        [Fact]
        public void SavesUserWithPositionsAndYardsAndResetsPassword()
        {
            using (new TestDatabase())
            {
                var scale = new Position { Id = Guid.NewGuid(), Name = "Scale" };
                var cashier = new Position { Id = Guid.NewGuid(), Name = "Cashier" };
                var north = Yard("North");
                var south = Yard("South");
                Add(scale, cashier, north, south);

                // As EditUserViewModel.Save sends it: every position, with the yards chosen for it.
                var user = new UserInformation { UserName = "jdoe", FirstName = "Jane", LastName = "Doe", SetPassword = "first", SetLockPinNumber = "4321" };
                // Cashier is sent with UserIsInPosition left false, so the save has to leave the
                // user out of it.
                var save = new SaveUserAndPositionsAndYardRequest
                {
                    UserInfo = user,
                    Positions = new List<PositionInformation>
                    {
                        new PositionInformation { Id = scale.Id, UserIsInPosition = true, Yards = new List<Guid> { north.Id, south.Id } },
                        new PositionInformation { Id = cashier.Id }
                    }
                };
                Assert.True(Call(s => s.SaveUserAndPositionsAndYard(save)).Success);

                // user.Id is read back from the request object after the save.
                var read = Call(s => s.GetUserAndPositionsAndYard(new GetUserAndPositionsAndYardRequest { UserId = user.Id }));
                // With Administrator removed, the remaining positions sort by name, so index 0 is
                // Cashier and index 1 is Scale.
                read.Positions.RemoveAll(p => p.Name == "Administrator");
                Assert.Equal("Jane", read.User.FirstName);
                Assert.Equal(new[] { "Cashier", "Scale" }, read.Positions.Select(p => p.Name));
                Assert.False(read.Positions[0].UserIsInPosition);
                Assert.True(read.Positions[1].UserIsInPosition);
                Assert.Equal(new[] { north.Id, south.Id }.OrderBy(g => g), read.Positions[1].Yards.OrderBy(g => g));
                // SetLockPinNumber from the save is stored as the pin, so "4321" now finds this
                // user.
                Assert.Equal(user.Id, Call(s => s.UserHasValidPin(new UserHasValidPinRequest { Password = "4321" })).UserId);

                // The name is taken whatever its case, as sign-in reads it.
                var other = new SaveUserAndPositionsAndYardRequest { UserInfo = new UserInformation { UserName = "JDoe", SetLockPinNumber = "8765" }, Positions = new List<PositionInformation>() };
                // "JDoe" collides with the saved "jdoe"; the expected text ends with a space and
                // must match exactly.
                Assert.Equal("User Name is not available ", Call(s => s.SaveUserAndPositionsAndYard(other)).FailureInformation);

                // Saved again from the screen with one yard taken off.
                var edited = new UserInformation { Id = user.Id, UserName = "jdoe", FirstName = "Jane", LastName = "Doe", LockPinNumber = read.User.LockPinNumber };
                // Scale is sent with only South, and the reread shows the user's yards for that
                // position are replaced, not merged.
                var resave = new SaveUserAndPositionsAndYardRequest { UserInfo = edited, Positions = new List<PositionInformation> { new PositionInformation { Id = scale.Id, UserIsInPosition = true, Yards = new List<Guid> { south.Id } } } };
                Assert.True(Call(s => s.SaveUserAndPositionsAndYard(resave)).Success);
                var reread = Call(s => s.GetUserAndPositionsAndYard(new GetUserAndPositionsAndYardRequest { UserId = user.Id }));
                Assert.Equal(new[] { south.Id }, reread.Positions.Single(p => p.Id == scale.Id).Yards);

                // Saved twice with its positions alone, the user keeps one link to each.
                var positions = new SaveUserAndPositionsRequest { UserInfo = edited, Positions = new List<PositionInformation> { new PositionInformation { Id = scale.Id, UserIsInPosition = true } } };
                Assert.True(Call(s => s.SaveUserAndPositions(positions)).Success);
                Assert.True(Call(s => s.SaveUserAndPositions(positions)).Success);
                // Counted straight from the link table, because the service responses would not
                // reveal a duplicate link.
                using (var context = new FenlaRaEntities()) Assert.Equal(1, context.UserAndPositionXLinks.Count(x => x.UserId == user.Id));
                Assert.Equal("Existing Password is not valid for this user. Try again.",
                    Call(s => s.ResetUserPassword(new ResetUserPasswordRequest { UserId = user.Id, OldPassword = "wrong", NewPassword = "second" })).FailureInformation);
                // The reset succeeds only when OldPassword matches the current password, "first".
                Assert.True(Call(s => s.ResetUserPassword(new ResetUserPasswordRequest { UserId = user.Id, OldPassword = "first", NewPassword = "second" })).Success);
                Assert.Equal(user.Id, Call(s => s.IsUserValid(new IsUserValidRequest { UserName = "jdoe", Password = "second" })).UserId);
            }
        }

        [Fact]
        public void SavesRolesAndPositionsAndGrantsPermissions()
        {
            using (new TestDatabase())
            {
                var manager = new Position { Id = Guid.NewGuid(), Name = "Manager" };
                var clerk = new Position { Id = Guid.NewGuid(), Name = "Clerk" };
                // RoleTypeNumber is the number the permission calls below take as RoleIdentifier:
                // Pay is 5 and Void is 7.
                var pay = new Role { Id = Guid.NewGuid(), Name = "Pay", RoleTypeNumber = 5 };
                var main = Yard("Main", true);
                var east = Yard("East");
                var userId = Guid.NewGuid();
                Add(manager, clerk, pay, main, east, new User { Id = userId, UserName = "jdoe", Password = Encrypt("secret") });

                // A new role with the positions ticked for it, as EditRoleViewModel.Save sends it.
                var voidRole = new RoleInformation { Name = "Void", Description = "Void tickets", RoleType = "Void", RoleTypeNumber = 7 };
                var saveRole = new SaveRoleAndPositionsRequest { Role = voidRole, Positions = new List<PositionInformation> { new PositionInformation { Id = manager.Id, RoleIsInPosition = true } } };
                Assert.True(Call(s => s.SaveRoleAndPositions(saveRole)).Success);
                // voidRole.Id is read back from the request object after the save.
                var role = Call(s => s.GetRoleAndPositions(new GetRoleAndPositionsRequest { RoleId = voidRole.Id }));
                Assert.Equal("Void tickets", role.Role.Description);
                // Every non-Administrator position is listed, flagged by whether it holds the
                // role, in name order.
                Assert.Equal(new[] { "Clerk:False", "Manager:True" }, role.Positions.Where(p => p.Name != "Administrator").Select(p => p.Name + ":" + p.RoleIsInPosition));
                Assert.True(Call(s => s.SaveRoleAndPositions(saveRole)).Success);
                // Saving the same role twice must leave one link per ticked position, not two.
                using (var context = new FenlaRaEntities()) Assert.Equal(1, context.RoleAndPositionXLinks.Count(x => x.RoleId == voidRole.Id));

                // A position with exactly its current roles, as EditPositionViewModel.Save sends it.
                var savePosition = new SavePositionAndRolesRequest { Position = new PositionInformation { Id = clerk.Id, Name = "Clerk" }, Roles = new List<RoleInformation> { new RoleInformation { Id = pay.Id } } };
                Assert.True(Call(s => s.SavePositionAndRoles(savePosition)).Success);
                var position = Call(s => s.GetPositionAndRoles(new GetPositionAndRolesRequest { PositionId = clerk.Id }));
                // Filtered to Pay and Void because other roles may be listed; Clerk now holds only
                // Pay.
                Assert.Equal(new[] { "Pay:True", "Void:False" }, position.Roles.Where(r => r.Id == pay.Id || r.Id == voidRole.Id).Select(r => r.Name + ":" + r.RoleIsInPosition));

                // The user is Manager at Main and Clerk at both Main and East; PostionId is the
                // link's own property name.
                Add(new UserPositionYardXLink { Id = Guid.NewGuid(), UserId = userId, PostionId = manager.Id, YardId = main.Id },
                    new UserPositionYardXLink { Id = Guid.NewGuid(), UserId = userId, PostionId = clerk.Id, YardId = main.Id },
                    new UserPositionYardXLink { Id = Guid.NewGuid(), UserId = userId, PostionId = clerk.Id, YardId = east.Id });

                // Void reaches the user through Manager, which was linked to the Void role above.
                Assert.True(Call(s => s.IsUserInRole(new IsUserInRoleRequest { UserId = userId, Role = "Void" })).Success);
                Assert.Equal("This user is not authorized to complete this action.", Call(s => s.IsUserInRole(new IsUserInRoleRequest { UserId = userId, Role = "Admin" })).FailureInformation);

                // The override screen signs in with user name and password for one role in one yard.
                Func<Guid, bool> canVoid = yardId => Call(s => s.GetRolePermission(new GetRolePermissionRequest { UseLogin = true, UserName = "jdoe", Password = "secret", YardId = yardId, RoleIdentifier = 7 })).HasRolePermission;
                // Main holds the Manager link, and Manager carries Void.
                Assert.True(canVoid(main.Id));
                // At East the user is only Clerk, which has Pay but not Void.
                Assert.False(canVoid(east.Id));
                var permissions = Call(s => s.GetRolesPermission(new GetRolesPermissionRequest { UserId = userId, YardId = east.Id, RoleIdentifiers = new List<int> { 5, 7 } }));
                // Results come back in the order of RoleIdentifiers, each paired with its answer
                // for East.
                Assert.Equal(new[] { "5:True", "7:False" }, permissions.RolePermissions.Select(p => p.RoleIdentifier + ":" + p.RolePermission));

                // Yards come from the user's yard links, each once, in name order.
                Assert.Equal(new[] { "East", "Main" }, Call(s => s.GetYardsPermission(new GetYardsPermissionRequest { UserId = userId })).Yards.Select(y => y.Name));
                // With IsCorporateUser set the list narrows to Main, the one yard seeded with
                // Headquarters true.
                Assert.Equal(new[] { "Main" }, Call(s => s.GetYardsPermission(new GetYardsPermissionRequest { UserId = userId, IsCorporateUser = true })).Yards.Select(y => y.Name));
            }
        }

        [Fact]
        public void ReadsUserSeal()
        {
            using (new TestDatabase())
            {
                var id = Guid.NewGuid();
                Add(new User { Id = id, UserName = "jdoe", UserSeal = new byte[] { 7, 8, 9 } });
                // The seal's byte array comes back from GetUserSeal unchanged.
                Assert.Equal(new byte[] { 7, 8, 9 }, Call(s => s.GetUserSeal(new GetUserSealRequest { UserId = id })).UserSeal);
            }
        }
    }
}
