/*
 * Adapts shortcut position information for a menu button that always reports itself in position
 * and shows Name as Text1.
 */
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UserMenu
{
    public class PositionButton : ShortcutPositionInformation
    {
        public bool IsInPosition
        {
            get { return true; }
        }
        public string Text1
        {
            get
            {
                return Name;
            }
        }
    }
}
