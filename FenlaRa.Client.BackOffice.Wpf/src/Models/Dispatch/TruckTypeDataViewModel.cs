/*
 * Holds one truck type as a grid item, with Type and Description in the first two display slots
 * and an icon model for its colour. The constructor creates the icon model for the truck address
 * type, so IconColor can be read on a new instance.
 */
#region Using

using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class TruckTypeDataViewModel : StandardViewModel
    {

        #region Constructor

        public TruckTypeDataViewModel()
        {
            // Starts with a fresh Id and empty strings, so the display properties never return
            // null on a new instance.
            Id = Guid.NewGuid();
            Type = string.Empty;
            Description = string.Empty;
            Notes = string.Empty;
            IconModel = new IconDataViewModel(AddressType.Truck);
        }

        #endregion Constructor


        #region Public Properties

        public Guid Id { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public bool IsChecked { get; set; }

        #endregion Public Properties

        #region Grid Display Properties

        public override string Text1
        {
            get { return Type; }
        }

        public override string Text2
        {
            get { return Description; }
        }

        #endregion end of Grid Display Properties

        #region Icon

        IconDataViewModel _iconModel;
        public IconDataViewModel IconModel
        {
            get
            {
                return _iconModel;
            }
            // Raises a change notification for IconColor, the bound property that is derived from
            // this model, so bindings to IconColor read it again.
            set
            {
                _iconModel = value;
                NotifyChanged("IconColor");
            }
        }
        public string IconColor
        {
            get
            {
                // Reads through IconModel, so it throws if IconModel has been set to null.
                return IconModel.IconColor;
            }
        }

        #endregion end of Icon

    
    }

}
