using Microsoft.Win32;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class DriversHelper
    {
        /// <summary>
        /// Whether an ODBC driver of that name is installed on this computer.
        /// </summary>
        public static bool DoesDriverExist(string driverName)
        {
            using (var drivers = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers"))
                return drivers != null && drivers.GetValue(driverName) != null;
        }
    }
}
