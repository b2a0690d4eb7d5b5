/*
 * Plain Button and TextBox models that hold bounds and text; a button's Click handlers run only
 * through PerformClick.
 */
using System;
using System.Drawing;

namespace FenlaRa.Devices
{
    public class Button
    {
        public Rectangle Bounds;
        public Rectangle ClientBounds;
        public string Text;
        public EventHandler Click;

        public void PerformClick()
        {
            Click?.Invoke(this, null);
        }
    }
    public class TextBox
    {
        public Rectangle Bounds;
        public string Text;
    }
}
