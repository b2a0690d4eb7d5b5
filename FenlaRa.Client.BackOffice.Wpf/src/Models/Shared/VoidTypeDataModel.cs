using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>
    /// Void Type DataModel Class
    /// </summary>
    public class VoidTypeDataModel : StandardViewModel
    {
        #region Fields and Properties

        private bool _isVoidTypeSelectedForDeletion;

        /// <summary>
        /// Gets or sets whether this Void Type is selected for deletion
        /// </summary>
        public bool IsVoidTypeSelectedForDeletion
        {
            get { return _isVoidTypeSelectedForDeletion; }
            set
            {
                _isVoidTypeSelectedForDeletion = value;
                // Raised so a checkbox bound to this flag updates; RemoveSelectedType removes
                // every selected entry flagged this way.
                NotifyChanged("IsVoidTypeSelectedForDeletion");
            }
        }

        /// <summary>
        /// Gets the text
        /// </summary>
        public override string Text1
        {
            // Search filtering matches on Text1, so it must return the display text.
            get { return Display; }
        }
        /// <summary>
        /// Gets or sets the Display
        /// </summary>
        public string Display { get; set; }

        /// <summary>
        /// Gets or sets the Value
        /// </summary>
        public int Value { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VoidTypeDataModel" /> class.
        /// </summary>
        public VoidTypeDataModel()
        {
            Display = string.Empty;
            Value = 0;
        }

        #endregion
    }
}
