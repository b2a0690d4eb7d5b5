/*
 * Describes one commodity entry in an auto-complete list: setting Code, Id or PrintDescription
 * stores the value and raises a change notice for that property, and the inherited list texts are
 * overridden so the first line shows the code and the second the print description.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.ExportImportData
{
    #region using...

    using System;
    using CODE.Framework.Wpf.Mvvm;
    using Classes;
    using FenlaRa.Service.Contracts.BackOffice.Information;

    #endregion

    public class CommodityListViewModel : StandardViewModel
    {
        #region Auto complete listing for ticket selection

        #region Code

        private string _code;

        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                NotifyChanged("Code");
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

        #region PrintDescription

        private string _printDescription;

        public string PrintDescription
        {
            get { return _printDescription; }
            set
            {
                _printDescription = value;
                NotifyChanged("PrintDescription");
            }
        }

        #endregion

        /// <summary>
        /// Computed on each read from Code, so it has no backing field or setter; Text2 follows
        /// PrintDescription the same way.
        /// </summary>
        public override string Text1
        {
            get { return Code; }
        }

        public override string Text2
        {
            get { return PrintDescription; }
        }

        #endregion
    }
}
