/*
 * Wraps one selectable list row: Display is the shown text and also what Text1 returns, Value
 * holds an integer, and a flag marks the row for removal.
 */
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class WorkOrderStatusDataModel : StandardViewModel
    {
        #region Fields and Properties

        private bool _isWorkOrderStatuseselectedForDeletion;

        public bool IsWorkOrderStatuseselectedForDeletion
        {
            get { return _isWorkOrderStatuseselectedForDeletion; }
            set
            {
                _isWorkOrderStatuseselectedForDeletion = value;
                // The raised name must match the property name exactly as spelled, or bindings on
                // the flag miss the change.
                NotifyChanged("IsWorkOrderStatuseselectedForDeletion");
            }
        }
        /// <summary>
        /// Gets the text
        /// </summary>
        public override string Text1
        {
            get { return Display; }
        }

        public string Display { get; set; }
        public int Value { get; set; }

        #endregion

        #region Constructors

        public WorkOrderStatusDataModel()
        {
            Display = string.Empty;
            Value = 0;
        }

        #endregion
    }
}
