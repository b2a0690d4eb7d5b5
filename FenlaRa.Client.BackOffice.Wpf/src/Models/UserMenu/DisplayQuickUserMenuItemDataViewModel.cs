using System;
using System.Globalization;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UserMenu
{
    /// <summary>
    /// View model used to display a user menu item
    /// </summary>
    public class DisplayQuickUserMenuItemDataViewModel : StandardViewModel
    {
        /// <summary>
        /// Constructor instantiating various data items
        /// </summary>
        public DisplayQuickUserMenuItemDataViewModel()
        {
            // new Guid() gives Guid.Empty, not a fresh id; the real ids come from whoever fills
            // the item.
            UserMenuItemId = new Guid();
            Name = string.Empty;
            Caption = string.Empty;
            ControllerName = string.Empty;
            ViewName = string.Empty;
            // Goes through the setter, which loads the default icon brush because the value is
            // empty.
            IconBrushResource = string.Empty;
            IsDisabled = false;


            UserMenuItemAndUserXLinkId = new Guid();
            UserId = new Guid();
            LastAccess = DateTime.Now;
            AccessCount = 0;
            // 999 is the "no chosen position" value, matching Bottom in the edit screen.
            PositionInList = 999;
        }

        /// <summary>
        /// User menu item unique id
        /// </summary>
        public Guid UserMenuItemId { get; set; }

        /// <summary>
        /// User menu item name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// User menu item caption
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// User menu item controller associated with the view (MVVM use)
        /// </summary>
        public string ControllerName { get; set; }

        /// <summary>
        /// User menu item view used (MVVM use)
        /// </summary>
        public string ViewName { get; set; }

        /// <summary>
        /// Disabled?
        /// </summary>
        public bool IsDisabled { get; set; }

        private Brush _logo1;
        private string _iconBrushResource = string.Empty;

        /// <summary>
        /// The brush resource for the graphics to be displayed in conjunction with the menu listing
        /// </summary>
        public string IconBrushResource
        {
            get { return _iconBrushResource; }

            set
            {
                // Any path that does not load the requested brush falls back to the default icon,
                // so Logo1 always has a brush after a set.
                var revertToDefault = true;

                // Only change this if it has been set and it is different than the current brush
                if (!string.IsNullOrEmpty(value) && _iconBrushResource != value)
                {
                    try
                    {
                        // A missing resource throws here; the exception is dropped and the default
                        // icon is used.
                        _logo1 = GetBrushFromResource(value);
                        revertToDefault = false;
                    }
                    catch
                    {
                        //Okay to eat
                    }
                }

                // Since we are required to have an icon when we do "design by convention", revert to default if there is none
                if (revertToDefault)
                {
                    _logo1 = GetBrushFromResource("CODE.Framework-Icon-Page2");
                }

                // Stored even when the brush load failed, so the getter returns the requested
                // name, not the default.
                _iconBrushResource = value;
            }
        }

        /// <summary>
        /// The unique Id for the user menu item to the user link
        /// </summary>
        public Guid UserMenuItemAndUserXLinkId { get; set; }

        /// <summary>
        /// The unique Id of the user associated with this using the menu item
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// Last access date
        /// </summary>
        public DateTime LastAccess { get; set; }

        /// <summary>
        /// # of times accessed - might not be all used just good to persist
        /// </summary>
        public int AccessCount { get; set; }

        private int _positionInList;
        /// <summary>
        /// The user menu item position in the list
        /// </summary>
        public int PositionInList
        {
            get { return _positionInList; }
            set
            {
                _positionInList = value;

                // Pushes the change to Number1 so its change notification fires; the text shown is
                // built from PositionInList in the getter.
                Number1 = _positionInList.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The user menu item name
        /// </summary>
        public override string Text1
        {
            get { return Caption; }
        }

        /// <summary>
        /// Last access date
        /// </summary>
        public override string Text2
        {
            // A year before 1900 is treated as never used, which covers DateTime.MinValue from an
            // unset date.
            get { return "Latest Access: " + (LastAccess.Year < 1900 ? "Never" : LastAccess.ToShortDateString() + " - " + LastAccess.ToLongTimeString()); }
        }

        /// <summary>
        /// Total access count
        /// </summary>
        public override string Text4
        {
            get { return "Accessed # of Times: " + AccessCount.ToString(CultureInfo.InvariantCulture); }
        }

        private string _number1 = "999";
        /// <summary>
        /// Fields available for use in derived classes for user controls...
        /// </summary>
        public override string Number1
        {
            // The text is always built from PositionInList, e.g. 3 shows "Default location: 3";
            // what was passed to the setter is not returned.
            get { return "Default location: " + PositionInList; }
            set
            {
                _number1 = value;
                NotifyChanged("Number1");
            }
        }

        /// <summary>
        /// Fields available for use in derived classes for user controls...
        /// </summary>
        public override Brush Logo1
        {
            get { return _logo1; }
            // Left empty so the brush can only change through IconBrushResource.
            set { }
        }
    }
}
