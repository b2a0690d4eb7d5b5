/*
 * Checks the Entity Framework context against a database with three tests. The first writes a user
 * linked to a position and reads it back through a second context. The second queries every DbSet
 * the context exposes. The third runs a query in a separate AppDomain whose configuration holds a
 * plain connection string. The first two run inside a TestDatabase scope, and the third builds and
 * removes its own configuration file and domain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using FenlaRa.MiddleTier;
using Xunit;

namespace FenlaRa.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void SavesAndReadsBackUserWithPosition()
        {
            using (new TestDatabase())
            {
                // The id is created outside both contexts so the second context can look the user
                // up by it.
                var userId = Guid.NewGuid();
                using (var context = new FenlaRaEntities())
                {
                    var position = new Position { Id = Guid.NewGuid(), Name = "Scale operator" };
                    context.Users.Add(new User { Id = userId, UserName = "jdoe", FirstName = "Jane", UserSeal = new byte[] { 1, 2 } });
                    context.Positions.Add(position);
                    context.UserAndPositionXLinks.Add(new UserAndPositionXLink { Id = Guid.NewGuid(), UserId = userId, PositionId = position.Id });
                    context.SaveChanges();
                }

                // A fresh context is used so the reads come from the database and not from
                // entities the first context still tracks.
                using (var context = new FenlaRaEntities())
                {
                    var user = context.Users.Single(x => x.Id == userId);
                    Assert.Equal("Jane", user.FirstName);
                    Assert.Equal(new byte[] { 1, 2 }, user.UserSeal);
                    // Reaching the position through the user's link collection checks that the
                    // link row joins both keys correctly.
                    Assert.Equal("Scale operator", user.UserAndPositionXLinks.Single().Position.Name);
                }
            }
        }

        [Fact]
        public void EverySetQueries()
        {
            using (new TestDatabase())
            using (var context = new FenlaRaEntities())
            {
                var failures = new List<string>();
                // Reflection picks every public property whose type is a closed DbSet<T>, so a
                // newly added set is covered without editing the test.
                foreach (var set in typeof(FenlaRaEntities).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
                {
                    // Any forces a real query for each set. Catching per set lets one run report
                    // every broken mapping instead of stopping at the first.
                    try
                    {
                        ((IEnumerable)set.GetValue(context)).Cast<object>().Any();
                    }
                    catch (Exception e)
                    {
                        // GetBaseException gives the innermost message, which usually names the
                        // failing table or column rather than a wrapper error.
                        failures.Add(set.Name + ": " + e.GetBaseException().Message);
                    }
                }
                Assert.Empty(failures);
            }
        }

        // With a plain connection string Entity Framework builds the model from the classes, which the context refuses.
        [Fact]
        public void ConnectionStringWithoutMetadataFails()
        {
            var config = Path.Combine(Path.GetTempPath(), "FenlaRaNoMetadata_" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, "<configuration><connectionStrings><add name=\"FenlaRaEntities\" connectionString=\"Data Source=" + config + ".db\" providerName=\"System.Data.SQLite.EF6\" /></connectionStrings></configuration>");
            // A configuration file is fixed for the life of an AppDomain, so a new domain is the
            // way to run with a different connection string.
            var domain = AppDomain.CreateDomain("NoMetadata", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // DoCallBack needs a method with no instance state, which is why QueryUsers is
                // static.
                domain.DoCallBack(QueryUsers);
                // If the query did not throw, GetData returns null and this assertion fails.
                Assert.Equal(typeof(UnintentionalCodeFirstException).FullName, domain.GetData("error"));
            }
            finally
            {
                // Unloading and deleting sit in finally so the domain and the temporary file go
                // away even when the assertion fails.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void QueryUsers()
        {
            try
            {
                using (var context = new FenlaRaEntities())
                {
                    context.Users.Any();
                }
            }
            catch (Exception e)
            {
                // Only the exception's type name is passed back, as a string stored in the
                // domain's data, because a string crosses domains as a plain value.
                AppDomain.CurrentDomain.SetData("error", e.GetType().FullName);
            }
        }
    }
}
