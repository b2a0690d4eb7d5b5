/*
 * Fetches version and compatibility facts from the back-office service, and reads the client's own
 * version from its resources. Each query has a private wrapper that sends a request through a new
 * ServiceHelper call to IBackOfficeService and casts the reply to the expected response type. When
 * that cast gives null, the wrapper substitutes the response from
 * ServiceHelper.PopulateNullResponse, so the internal methods read fields without a null check of
 * their own. Those internal methods reduce each response to a string, bool or list. Only the two
 * string methods check Success, and they turn a failed call into an empty string.
 */
using System.Collections.Generic;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class VersionHelper
    {
        #region Database Version

        private static GetSystemVariableResponse GetSystemVariable(GetSystemVariableRequest request)
        {
            // The `as` cast gives null both when the call returns nothing and when it returns
            // another type, and either case falls through to the fallback response below.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSystemVariable(request)) as GetSystemVariableResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetSystemVariableResponse>();
            return response;
        }

        internal static string GetDatabaseVersion()
        {
            // Asks for the system variable whose type is the database version; the enum value is
            // cast to int for the request's numeric field.
            var response = GetSystemVariable(new GetSystemVariableRequest { VariableType = (int)SystemVariableType.DataBaseVersion });
            // A failed call or a missing variable both give an empty string rather than null, so
            // callers have a single "unknown" value to test.
            if (response.Success && response.SystemVariable != null)
                return response.SystemVariable.Value;
            return string.Empty;
        }
        #endregion

        #region Server Version

        private static GetServiceVersionResponse GetServiceVersion(GetServiceVersionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetServiceVersion(request)) as GetServiceVersionResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetServiceVersionResponse>();
            return response;
        }

        internal static string GetServerVersion()
        {
            var response = GetServiceVersion(new GetServiceVersionRequest());
            // Only Success is checked here; on failure the caller gets an empty string instead of
            // the response's Version.
            return response.Success ? response.Version : string.Empty;
        }
        #endregion

        #region Client Version

        internal static string GetClientVersion()
        {
            // Read from the client's own resource strings without any service call, so this value
            // is available even when the server cannot be reached.
            return Wpf.Properties.Resources.ApplicationVersion;
        }
        #endregion

        #region All Server versions equal DataBase Version

        private static GetAllServerVersionsEqualDatabaseVersionResponse GetAllServerVersionsEqualDatabaseVersion(GetAllServerVersionsEqualDatabaseVersionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetAllServerVersionsEqualDatabaseVersion(request)) as GetAllServerVersionsEqualDatabaseVersionResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetAllServerVersionsEqualDatabaseVersionResponse>();
            return response;
        }

        internal static bool AllServersEqualDatabaseVersion()
        {
            var response = GetAllServerVersionsEqualDatabaseVersion(new GetAllServerVersionsEqualDatabaseVersionRequest());
            // Success is not consulted: the flag is read as-is, including from a response built by
            // PopulateNullResponse.
            return response.AllServerVersionsEqualDatabaseVersion;
        }
        #endregion

        #region Is Server Compatible With Database

        private static GetIsServerCompatibleWithDatabaseResponse GetIsServerCompatibleWithDatabase(GetIsServerCompatibleWithDatabaseRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetIsServerCompatibleWithDatabase(request)) as GetIsServerCompatibleWithDatabaseResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetIsServerCompatibleWithDatabaseResponse>();
            return response;
        }

        internal static bool IsServerCompatibleWithDatabase()
        {
            var response = GetIsServerCompatibleWithDatabase(new GetIsServerCompatibleWithDatabaseRequest());
            // As with the other flag above, the value comes straight from the response without
            // checking Success.
            return response.IsServerCompatibleWithDatabase;
        }
        #endregion

        #region Version List

        private static GetVersionsFromRangeResponse GetVersionsFromRange(GetVersionsFromRangeRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetVersionsFromRange(request)) as GetVersionsFromRangeResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetVersionsFromRangeResponse>();
            return response;
        }

        internal static List<string> GetVersionsFromRange(string newVersion, string oldVersion)
        {
            // This public overload differs from the private wrapper only by its parameters; it
            // packs both bounds into one request and returns the response's Versions list as-is.
            return GetVersionsFromRange(new GetVersionsFromRangeRequest { NewVersion = newVersion, OldVersion = oldVersion }).Versions;
        }
        #endregion
    }
}
