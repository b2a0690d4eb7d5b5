using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    public static class EventHandlerExtensions
    {
        /// <summary>
        /// Raises the event when it has handlers.
        /// </summary>
        public static void Fire<T>(this EventHandler<T> handler, object sender, T e)
        {
            if (handler != null) handler(sender, e);
        }
    }
}
