// Stands in for CODE Framework (CODE.Framework.Wpf.Layout), an outside application framework not served by any registry.
using System.Windows.Controls;

namespace CODE.Framework.Wpf.Layout
{
    /// <summary>A stack panel (a plain stand-in for the framework's two-way stacking panel).</summary>
    public class BidirectionalStackPanel : StackPanel
    {
    }
}
