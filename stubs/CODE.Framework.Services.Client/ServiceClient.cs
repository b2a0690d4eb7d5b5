// Stands in for CODE Framework (an outside application framework not served by any registry): ServiceClient, in-process mode only.
using System;
using System.Configuration;

namespace CODE.Framework.Services.Client
{
    /// <summary>
    /// Calls the implementation of TService in process: appSettings key "ServiceClient:" + interface name
    /// holds the assembly-qualified name of the implementing class.
    /// </summary>
    public static class ServiceClient
    {
        public static void Call<TService>(Action<TService> action) where TService : class
        {
            var key = "ServiceClient:" + typeof(TService).Name;
            var typeName = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrEmpty(typeName))
                throw new InvalidOperationException($"No service implementation is configured for {typeof(TService).Name} (appSettings key \"{key}\").");
            var type = Type.GetType(typeName, true);
            var service = (TService)Activator.CreateInstance(type);
            try
            {
                action(service);
            }
            finally
            {
                (service as IDisposable)?.Dispose();
            }
        }
    }
}
