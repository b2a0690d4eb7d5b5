/*
 * Describes one price list entry in an auto-complete list: each setter stores its value and raises
 * a change notice under the property's own name, and the inherited list texts are overridden to
 * show name, description and yard name on the first, second and third lines.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.ExportImportData
{
    #region using...

    using System;
    using CODE.Framework.Wpf.Mvvm;

    #endregion

    public class PriceListViewModel : StandardViewModel
    {
        #region Auto complete listing for ticket selection

        #region Description

        private string _description;

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        #endregion

        #region Id

        private Guid _id;

        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }


        #endregion

        #region IsPopUpPrice

        private bool _isPopUpPrice;

        /// <summary>
        /// A flag carried along with the entry; this class only stores it, and it plays no part in
        /// the list texts.
        /// </summary>
        public bool IsPopUpPrice
        {
            get { return _isPopUpPrice; }
            set
            {
                _isPopUpPrice = value;
                NotifyChanged("IsPopUpPrice");
            }
        }

        #endregion

        #region Name

        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        #endregion

        public override string Text1
        {
            get { return Name; }
        }

        public override string Text2
        {
            get { return Description; }
        }

        /// <summary>
        /// Reads YardName, declared below; like Text1 and Text2 it is computed on each read and has
        /// no setter.
        /// </summary>
        public override string Text3
        {
            get { return YardName; }
        }

        #region YardName

        private string _yardName;

        public string YardName
        {
            get { return _yardName; }
            set
            {
                _yardName = value;
                NotifyChanged("YardName");
            }
        }

        #endregion

        #endregion
    }
}
