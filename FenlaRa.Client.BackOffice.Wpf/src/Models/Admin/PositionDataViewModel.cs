namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    #region Class: PositionDataViewModel
    /// <summary>
    /// Position data for the View Model
    /// </summary>
    public class PositionDataViewModel
    {
        #region Constructor: PositionDataViewModel()
        /// <summary>
        /// Default constructor
        /// </summary>
        public PositionDataViewModel()
        {
            // Strings start empty rather than null, so bindings and mapping see "" when the
            // service sends nothing.
            Id = System.Guid.Empty;
            Name = System.String.Empty;
            Description = System.String.Empty;
        }
        #endregion

        #region Property: Id
        /// <summary>
        /// Unique Id of item
        /// </summary>
        public System.Guid Id { get; set; }
        #endregion

        #region Property: Name
        /// <summary>
        /// Name of item - Display preferred
        /// </summary>
        public string Name { get; set; }
        #endregion

        #region Property: Description
        /// <summary>
        /// Description of item - Display preferred
        /// </summary>
        public string Description { get; set; }
        #endregion

        #region Property: ShortcutIsInPosition
        /// <summary>
        /// Indicates if the Shortcut in on this position
        /// </summary>
        public bool ShortcutIsInPosition { get; set; }
        #endregion

        #region Property: OriginalShortcutIsInPosition
        /// <summary>
        /// Indicates the initial value of whether the shortcut was in this position
        /// </summary>
        public bool OriginalShortcutIsInPosition { get; set; }
        #endregion
    }
    #endregion
}
