// Stands in for CODE Framework (CODE.Framework.Wpf.Controls), an outside application framework not served by any registry.
namespace CODE.Framework.Wpf.Controls
{
    /// <summary>What an event-bound command receives: the element that raised the event (no event binding here makes one).</summary>
    public class EventCommandParameters
    {
        public object Sender { get; private set; }
    }
}
