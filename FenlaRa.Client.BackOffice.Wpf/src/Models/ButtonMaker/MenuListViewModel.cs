namespace FenlaRa.Client.BackOffice.Wpf.Models.ButtonMaker
{
    #region

    using System;
    using System.Collections.Generic;
    using CODE.Framework.Wpf.Mvvm;

    #endregion

    /// <summary>
    ///     Model for the property editor ViewModel
    /// </summary>
    public class MenuListViewModel : StandardViewModel
    {
        private int _menuType;

        private string _name;

        private string _type;

        public MenuListViewModel()
        {
            // Each new menu gets a fresh Id, so two menus built here never share one until Id is
            // set.
            Id = Guid.NewGuid();
            Name = String.Empty;
            Type = String.Empty;
            MenuType = 0;
            Rows = 0;
            Columns = 0;
            // The id lists start empty, not null, so callers can add to them or loop over them
            // without checking first.
            CommodityIds = new List<Guid>();
            InventoryIds = new List<Guid>();
            GoToMenuIds = new List<Guid>();
        }

        /// <summary>
        ///     The Name of the menu
        /// </summary>
        /// <value>The Name.</value>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        /// <summary>
        ///     Type 0 = Menu is a main menu, 1 = Quick menu
        /// </summary>
        /// <value>The menu type.</value>
        public int MenuType
        {
            get { return _menuType; }
            set
            {
                _menuType = value;
                NotifyChanged("MenuType");
            }
        }

        /// <summary>
        ///     The type of the button Screen, Quick or Standard Menu etc.
        /// </summary>
        /// <value>The Type.</value>
        public string Type
        {
            get { return _type; }
            set
            {
                _type = value;
                NotifyChanged("Type");
            }
        }

        /// <summary>
        ///     The Columns
        /// </summary>
        /// <value>The Columns.</value>
        public int Columns { get; set; }

        /// <summary>
        ///     The Rows.
        /// </summary>
        /// <value>The Rows.</value>
        public int Rows { get; set; }

        /// <summary>
        ///     A list of CommodityIds
        /// </summary>
        /// <value>The commodity ids.</value>
        public List<Guid> CommodityIds { get; set; }

        /// <summary>
        ///     Menu Id's that update the Menu Name.
        /// </summary>
        /// <value>Go to menu ids.</value>
        public List<Guid> GoToMenuIds { get; set; }

        /// <summary>
        ///     A list of InventoryIds
        /// </summary>
        /// <value>The inventory ids.</value>
        public List<Guid> InventoryIds { get; set; }

        public Guid Id { get; set; }

        /// <summary>
        ///     MenuName that will add ★ around it if it is the Default Screen
        /// </summary>
        /// <value>The MenuName</value>
        public string MenuName
        {
            get
            {
                // Only the exact string "Home screen" marks the home screen; the match is
                // case-sensitive, so any other spelling or casing gets no stars.
                if(Type == "Home screen")
                {
                    // Two spaces sit on each side of the name, so a menu named "Scrap" shows as "★
                    // Scrap  ★".
                    return String.Format("★  {0}  ★", Name);
                }
                // MenuName never raises its own change notice, so a bound list shows the new text
                // only after it re-reads the property, even when Name or Type changes.
                return String.Format("{0}", Name);
            }
        }

        /// <summary>
        /// Text1 is the plain Name, without the home-screen stars that MenuName adds.
        /// </summary>
        public override string Text1
        {
            get { return Name; }
        }
    }
}
