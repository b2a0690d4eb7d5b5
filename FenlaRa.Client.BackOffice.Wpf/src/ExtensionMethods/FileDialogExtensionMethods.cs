using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Windows;
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.ExtensionMethods
{
    /// <summary>
    /// Extension methods for file dialogs.
    /// </summary>
    public static class FileDialogExtensionMethods
    {
        /// <summary>
        /// Selects the filter entry whose pattern matches the dialog's default extension.
        /// </summary>
        /// <param name="dialog">The dialog.</param>
        public static void UseDefaultExtAsFilterIndex(this Microsoft.Win32.FileDialog dialog)
        {
            // The whole pattern is compared, so a filter entry that lists several patterns such as
            // "*.txt;*.csv" never matches.
            string ext = "*." + dialog.DefaultExt;
            // Empty entries are dropped, so a doubled or trailing '|' would shift the pattern
            // positions this loop relies on.
            string[] parts = dialog.Filter.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i < parts.Length; i += 2) 
                if (string.Equals(parts[i], ext, StringComparison.OrdinalIgnoreCase))
                {
                    // Filter alternates description and pattern, so patterns sit at odd indexes 1,
                    // 3, 5; FilterIndex is one-based, so index 3 maps to entry 2. With no match
                    // FilterIndex is left unchanged.
                    dialog.FilterIndex = 1 + (i - 1) / 2;
                    return;
                }
        }
    }
}
