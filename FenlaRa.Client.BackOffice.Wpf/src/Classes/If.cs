using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class If
    {
        /// <summary>
        /// Runs the action with the value when the value really is a T.
        /// </summary>
        public static void Real<T>(object value, Action<T> action) where T : class
        {
            var typedValue = value as T;
            if (typedValue != null) action(typedValue);
        }
    }
}
