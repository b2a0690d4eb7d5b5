/*
 * Reads and changes connection strings in the running executable's own config file. Each change
 * saves the whole file and then refreshes the cached section, so later reads of
 * ConfigurationManager.ConnectionStrings see it.
 */
using System.Configuration;

namespace FenlaRa.Client.Helpers
{
    public static class ConnectionStringHelper
    {
        public static void UpdateConnectionString(string name, string connectionString)
        {
            var configSettings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // A name that isn't in the file makes the indexer return null, so this line throws.
            configSettings.ConnectionStrings.ConnectionStrings[name].ConnectionString = connectionString;
            configSettings.Save(ConfigurationSaveMode.Full);
            // Without this refresh, the process would keep serving the old cached value until it
            // restarts.
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        public static void AddConnectionString(string name, string connectionString, string providerName)
        {
            var configSettings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            configSettings.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings { Name = name, ConnectionString = connectionString, ProviderName = providerName });
            configSettings.Save(ConfigurationSaveMode.Full);
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        public static bool ConnectionStringExists(string name)
        {
            var configSettings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Opens the file again on each call, so this checks the saved config and not an
            // in-memory copy.
            return configSettings.ConnectionStrings.ConnectionStrings[name] != null;
        }
    }
}
