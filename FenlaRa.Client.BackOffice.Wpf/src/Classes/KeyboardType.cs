/*
 * Enumerates three keyboard layouts; Standard is the default value, zero.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public enum KeyboardType
    {
        Standard,
        Numeric,
        LowercaseStandard
    }


}
