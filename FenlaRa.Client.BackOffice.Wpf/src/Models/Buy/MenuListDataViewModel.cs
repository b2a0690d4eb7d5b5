namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    #region

    using System;

    using CODE.Framework.Wpf.Mvvm;

    #endregion

    /// <summary>
    ///     This class is responsible for ViewModel data of MenuListDataViewModel.
    /// </summary>
    public class MenuListDataViewModel : StandardViewModel
    {
        #region Fields

        /// <summary>
        ///     The _isMenuSelectedForDeletion.
        /// </summary>
        private bool _isMenuSelectedForDeletion;

        #endregion

        #region Constructors and Destructors

        #region MenuListDataViewModel

        /// <summary>
        ///     Initializes a new instance of the MenuListDataViewModel class.
        /// </summary>
        public MenuListDataViewModel()
        {
            // Defaults stand for "no menu". An empty name also keeps Text1 from returning null.
            this.Id = Guid.Empty;
            this.MenuName = string.Empty;
        }

        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets the Id.
        /// </summary>
        /// <value>
        ///     The Id.
        /// </value>
        public Guid Id { get; set; }

        /// <summary>
        ///     Gets or sets the MenuName.
        /// </summary>
        /// <value>
        ///     The MenuName.
        /// </value>
        public string MenuName { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether IsMenuSelectedForDeletion.
        /// </summary>
        /// <value>
        ///     <c>true</c> if IsMenuSelectedForDeletion; otherwise, <c>false</c> .
        /// </value>
        public bool IsMenuSelectedForDeletion
        {
            get
            {
                return this._isMenuSelectedForDeletion;
            }

            set
            {
                this._isMenuSelectedForDeletion = value;
                this.NotifyChanged("IsMenuSelectedForDeletion");
            }
        }

        /// <summary>
        ///     Gets the text 1.
        /// </summary>
        public override string Text1
        {
            get
            {
                return this.MenuName;
            }
        }

        #endregion
    }
}
