// Stands in for CODE Framework (CODE.Framework.Wpf.Controls), an outside application framework not served by any registry.
using System;

namespace CODE.Framework.Wpf.Controls
{
    /// <summary>What an event-bound command receives: the element that raised the event and the event's arguments.</summary>
    public class EventCommandParameters
    {
        public EventCommandParameters(object sender, EventArgs eventArgs)
        {
            Sender = sender;
            EventArgs = eventArgs;
        }

        public object Sender { get; private set; }
        public EventArgs EventArgs { get; private set; }
    }
}
