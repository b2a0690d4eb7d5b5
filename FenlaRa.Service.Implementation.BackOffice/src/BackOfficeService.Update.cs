/*
 * Tracks the recorded database version and moves it forward, comparing it with the service's own
 * version. The database version lives in the DataBaseVersion system variable. Version strings are
 * compared as System.Version values through UpdateParseVersion, with unparseable text counting as
 * 0.0. Updates register the target version through RegistryVersionRow, set the system variable for
 * schema-type updates and log each step. UpdateDatabaseBaseData imports rows from an XML document
 * into the context's entity sets, and every writer here saves without checking BypassSave.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Xml.Linq;

// The service's version is that of the client it ships with (the client's ApplicationVersion); the update
// screens compare it with the database version.
[assembly: System.Reflection.AssemblyVersion("1.0.0.0")]

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Update
        /// <summary>
        /// The database version as the DataBaseVersion system variable holds it ("" when not yet set).
        /// </summary>
        private static string UpdateDatabaseVersionText(FenlaRaEntities context)
        {
            var type = (int)SystemVariableType.DataBaseVersion;
            // The first matching variable's value is taken; no variable, or a null value, gives
            // "".
            return context.SystemVariables.Where(v => v.VariableType == type).Select(v => v.Value).FirstOrDefault() ?? string.Empty;
        }

        private static System.Version UpdateParseVersion(string text)
        {
            System.Version version;
            // Unparseable text, including "" and null, becomes 0.0. "2.3" parses without a build
            // part, so it differs from "2.3.0" in both equality and ordering.
            return System.Version.TryParse(text, out version) ? version : new System.Version(0, 0);
        }

        public BaseResponse SyncVersions(BaseRequest request)
        {
            return Run(request, context =>
            {
                // The versions this installation knows: the service's own and the database's.
                RegistryVersionRow(context, RegistryServiceVersion());
                var databaseVersion = UpdateDatabaseVersionText(context);
                // The database version is registered only when it has been set.
                if (databaseVersion != string.Empty) RegistryVersionRow(context, databaseVersion);
                context.SaveChanges();
                return new BaseResponse { Success = true };
            });
        }

        public GetServiceVersionResponse GetServiceVersion(GetServiceVersionRequest request)
        {
            // This is answered without a database context.
            return new GetServiceVersionResponse { Success = true, Version = RegistryServiceVersion() };
        }

        public GetAllServerVersionsEqualDatabaseVersionResponse GetAllServerVersionsEqualDatabaseVersion(GetAllServerVersionsEqualDatabaseVersionRequest request)
        {
            return Run(null, context =>
            {
                var databaseVersion = UpdateDatabaseVersionText(context);
                // Only active servers count, and with none, All returns true. Since unparseable
                // versions all become 0.0, an unset database version equals any unparseable server
                // version.
                var serverVersions = context.ServerRegistries.Where(s => s.IsActive).Select(s => s.Version.Name).ToList();
                return new GetAllServerVersionsEqualDatabaseVersionResponse
                {
                    Success = true,
                    AllServerVersionsEqualDatabaseVersion = serverVersions.All(v => UpdateParseVersion(v) == UpdateParseVersion(databaseVersion))
                };
            });
        }

        public GetIsServerCompatibleWithDatabaseResponse GetIsServerCompatibleWithDatabase(GetIsServerCompatibleWithDatabaseRequest request)
        {
            return Run(request, context =>
            {
                var databaseVersion = UpdateDatabaseVersionText(context);
                var serverVersion = RegistryServiceVersion();
                // The versions are compatible when both parse to the same version, or when the
                // exact pair of strings is listed in the compatibility table. The table lookup
                // compares raw text, so "2.3" and "2.3.0" are different entries there.
                var compatible = UpdateParseVersion(databaseVersion) == UpdateParseVersion(serverVersion)
                                 || context.DatabaseServerCompatibilities.Any(c => c.DatabaseVersion == databaseVersion && c.ServerVersion == serverVersion);
                return new GetIsServerCompatibleWithDatabaseResponse { Success = true, IsServerCompatibleWithDatabase = compatible };
            });
        }

        /// <summary>
        /// The schema of this database is the shipped DDL, complete when the database is made; an update brings the
        /// recorded database version to the target and logs each step.
        /// </summary>
        public UpdateDatabaseResponse UpdateDatabase(UpdateDatabaseRequest request)
        {
            return Run(request, context =>
            {
                if (request.UpdateToVersion == null) return new UpdateDatabaseResponse { FailureInformation = "No version to update to" };
                // The target is kept as System.Version text, the same form
                // GetHasDatabaseFinalizationBeenRun compares against.
                var target = request.UpdateToVersion.ToString();
                var version = RegistryVersionRow(context, target);
                // Only schema and single-server structure updates move the recorded database
                // version; other update types are only logged.
                if (request.UpdateType == UpdateType.Schema || request.UpdateType == UpdateType.SingleServerStructure)
                {
                    // The modifying user is recorded only when the request's user exists;
                    // otherwise it is null.
                    var modifiedBy = request.UserId != Guid.Empty && context.Users.Any(u => u.Id == request.UserId) ? request.UserId : (Guid?)null;
                    SystemVariableStore(context, new SystemVariablesInformation { VariableType = (int)SystemVariableType.DataBaseVersion, Value = target, ModifiedByUserId = modifiedBy });
                }
                // Every update type is logged as successful and complete, with index 100.
                context.DatabaseUpdateLogs.Add(new DatabaseUpdateLog { Id = Guid.NewGuid(), Date = DateTime.Now, Version = target, VersionId = version.Id, Successful = true, Type = (int)request.UpdateType, CompleteIndex = 100 });
                context.SaveChanges();
                return new UpdateDatabaseResponse { Success = true };
            });
        }

        /// <summary>
        /// Imports base data: a document whose root holds one element a row, named by its entity (table), with the
        /// column values as attributes or child elements; a row is matched on its Id and added or updated. The
        /// shipped base data comes with the database's DDL, so without a custom document there is nothing to import.
        /// </summary>
        public UpdateDatabaseBaseDataResponse UpdateDatabaseBaseData(UpdateDatabaseBaseDataRequest request)
        {
            return Run(request, context =>
            {
                var response = new UpdateDatabaseBaseDataResponse { Success = true, GenericTableItemFailuresInformation = new List<string>() };
                // Without a custom document, the reply is a success with no failures and nothing
                // is saved.
                if (!request.IsCustomFile || string.IsNullOrWhiteSpace(request.CustomXDocument)) return response;
                var document = XDocument.Parse(request.CustomXDocument);
                // Entity sets are found by reflection over the context's DbSet properties. They
                // are keyed by entity type name, ignoring case.
                var sets = typeof(FenlaRaEntities).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(System.Data.Entity.DbSet<>))
                    .ToDictionary(p => p.PropertyType.GetGenericArguments()[0].Name, p => p.PropertyType.GetGenericArguments()[0], StringComparer.OrdinalIgnoreCase);
                // Descendants searches every depth, so any element named like an entity is
                // imported as a row wherever it sits. Other elements are passed over.
                foreach (var element in document.Root.Descendants().Where(e => sets.ContainsKey(e.Name.LocalName)))
                {
                    var type = sets[element.Name.LocalName];
                    try
                    {
                        UpdateImportBaseDataRow(context, type, element);
                    }
                    catch (Exception exc)
                    {
                        // A failing row is recorded, and the remaining rows are still tried.
                        response.GenericTableItemFailuresInformation.Add(type.Name + ": " + exc.Message);
                    }
                }
                // Any failure fails the whole import and nothing is saved. The messages are joined
                // one per line.
                if (response.GenericTableItemFailuresInformation.Any())
                {
                    response.Success = false;
                    response.FailureInformation = string.Join("\n", response.GenericTableItemFailuresInformation);
                    return response;
                }
                context.SaveChanges();
                return response;
            });
        }

        private static void UpdateImportBaseDataRow(FenlaRaEntities context, Type type, XElement element)
        {
            // Attributes are read first and then leaf child elements, so a child overrides an
            // attribute of the same name, ignoring case. A child with children of its own is not
            // read as a value.
            var values = element.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value, StringComparer.OrdinalIgnoreCase);
            foreach (var child in element.Elements().Where(c => !c.HasElements)) values[child.Name.LocalName] = child.Value;
            string idText;
            Guid id;
            // Every row needs a Guid Id. The row is looked up with Find, and a missing row is
            // created empty; the property loop then sets its Id along with the rest.
            if (!values.TryGetValue("Id", out idText) || !Guid.TryParse(idText, out id)) throw new InvalidOperationException("a row without an Id");
            var set = context.Set(type);
            var row = set.Find(id);
            if (row == null)
            {
                row = Activator.CreateInstance(type);
                set.Add(row);
            }
            // Property names match the values ignoring case. A property whose type is not handled
            // below, such as a navigation property, is skipped.
            foreach (var property in type.GetProperties().Where(p => p.CanWrite && values.ContainsKey(p.Name)))
            {
                var target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                var text = values[property.Name];
                object value;
                // Empty text on a nullable non-string property becomes null. On a non-nullable
                // number it reaches ChangeType and throws, which fails the row. Numbers and dates
                // use the invariant culture, so "1.5" reads as one and a half on any server. Enums
                // accept a member name or its number, and byte arrays are read as Base64.
                if (text == "" && (target != typeof(string) && (Nullable.GetUnderlyingType(property.PropertyType) != null))) value = null;
                else if (target == typeof(string)) value = text;
                else if (target == typeof(Guid)) value = Guid.Parse(text);
                else if (target == typeof(byte[])) value = Convert.FromBase64String(text);
                else if (target.IsEnum) value = Enum.Parse(target, text);
                else if (target == typeof(DateTime)) value = DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                else if (target.IsPrimitive || target == typeof(decimal)) value = Convert.ChangeType(text, target, System.Globalization.CultureInfo.InvariantCulture);
                else continue;
                property.SetValue(row, value, null);
            }
        }

        public AddDatabaseUpdateStatusLogResponse AddDatabaseUpdateStatusLog(AddDatabaseUpdateStatusLogRequest request)
        {
            return Run(request, context =>
            {
                // The status log belongs to this server's registry row, so an unregistered server
                // is refused.
                var server = RegistryThisServer(context);
                if (server == null) return new AddDatabaseUpdateStatusLogResponse { FailureInformation = "This server is not registered" };
                var version = RegistryVersionRow(context, request.Version);
                // The version name comes from the registry row, not from the raw request text.
                context.DatabaseUpdateStatusLogs.Add(new DatabaseUpdateStatusLog { Id = Guid.NewGuid(), ServerRegistryId = server.Id, Version = version.Name, VersionId = version.Id, Type = (int)request.UpdateType, Successful = request.Success, DateCreated = DateTime.Now });
                context.SaveChanges();
                return new AddDatabaseUpdateStatusLogResponse { Success = true };
            });
        }

        public GetHasDatabaseFinalizationBeenRunResponse GetHasDatabaseFinalizationBeenRun(GetHasDatabaseFinalizationBeenRunRequest request)
        {
            return Run(request, context =>
            {
                var type = (int)UpdateType.Finalization;
                // A null version matches only logs whose Version is null; otherwise the text is
                // compared exactly.
                var version = request.Version == null ? null : request.Version.ToString();
                return new GetHasDatabaseFinalizationBeenRunResponse
                {
                    Success = true,
                    HasDatabaseFinalizationBeenRun = context.DatabaseUpdateLogs.Any(l => l.Type == type && l.Successful && l.Version == version)
                };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update.UpdateFullTextSearchResponse UpdateFullTextSearch(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update.UpdateFullTextSearchRequest request)
        {
            // Full-text catalogs are a SQL Server feature; this database (SQLite) has none to update.
            return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update.UpdateFullTextSearchResponse { Success = false, FailureInformation = "This database has no full-text search to update" };
        }

        public GetVersionsFromRangeResponse GetVersionsFromRange(GetVersionsFromRangeRequest request)
        {
            return Run(request, context =>
            {
                // The versions after the old one, up to and including the new one.
                var oldVersion = UpdateParseVersion(request.OldVersion);
                var newVersion = UpdateParseVersion(request.NewVersion);
                // Versions are loaded and parsed in memory because the parsing cannot run in the
                // database query. Example: old "1.2" and new "1.4" with names 1.2, 1.3, 1.3.1, 1.4
                // and 1.5 give 1.3, 1.3.1 and 1.4. A name that does not parse counts as 0.0 and is
                // never above the old version.
                var versions = context.Versions.ToList().Where(v => UpdateParseVersion(v.Name) > oldVersion && UpdateParseVersion(v.Name) <= newVersion)
                    .OrderBy(v => UpdateParseVersion(v.Name)).Select(v => v.Name).ToList();
                return new GetVersionsFromRangeResponse { Success = true, Versions = versions };
            });
        }
        #endregion
    }
}
