/*
 * Carries a name, ODBC type and value for one command parameter given to OdbcHelper.
 */
using System.Data.Odbc;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class OdbcCustomParameter
    {
        public string Name { get; set; }
        public OdbcType OdbcType { get; set; }
        public object Value { get; set; }
    }
}
