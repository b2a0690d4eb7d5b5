using System;
using CODE.Framework.Services.Client;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Tests
{
    /// <summary>
    /// Calls IBackOfficeService as the client's ServiceHelper does (in process, the implementation named in App.config),
    /// and adds a test's own rows through FenlaRaEntities.
    /// </summary>
    internal static class BackOffice
    {
        public static T Call<T>(Func<IBackOfficeService, T> call)
        {
            var response = default(T);
            ServiceClient.Call<IBackOfficeService>(service => response = call(service));
            return response;
        }

        public static void Add(params object[] rows)
        {
            using (var context = new FenlaRaEntities())
            {
                foreach (var row in rows) context.Set(row.GetType()).Add(row);
                context.SaveChanges();
            }
        }
    }
}
