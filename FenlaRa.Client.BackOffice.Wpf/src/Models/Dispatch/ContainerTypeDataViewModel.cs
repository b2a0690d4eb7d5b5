/*
 * Holds one container type as a list row, with its id, type code, description, notes and two
 * verification flags, and derives the Text1 to Text4 captions shown in standard list templates.
 * The constructor gives the row a new Guid, empty strings, both flags false and an icon model
 * built for AddressType.BlockAndLot, so IconColor can be read at once.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class ContainerTypeDataViewModel : StandardViewModel
    {
        private IconDataViewModel _iconModel;

        public ContainerTypeDataViewModel()
        {
            Id = Guid.NewGuid();
            Type = string.Empty;
            Description = string.Empty;
            Notes = string.Empty;

            TagRequired = false;
            AllowOverride = false;
            IconModel = new IconDataViewModel(AddressType.BlockAndLot);
        }

        public Guid Id { get; set; }

        public string Type { get; set; }

        public string Description { get; set; }

        public string Notes { get; set; }

        public bool TagRequired { get; set; }

        public bool AllowOverride { get; set; }

        public bool IsChecked { get; set; }

        public IconDataViewModel IconModel
        {
            get { return _iconModel; }

            set
            {
                _iconModel = value;

                // IconColor is read through the icon model and has no setter of its own, so
                // swapping the icon model must raise the change notice for IconColor by name.
                NotifyChanged("IconColor");
            }
        }

        public string IconColor
        {
            // IconModel must not be null when this is read.
            get { return IconModel.IconColor; }
        }

        public override string Text1
        {
            get { return Type; }
        }

        public override string Text2
        {
            get { return Description; }
        }

        public override string Text3
        {
            // Gives the localized label, a colon and bool.ToString, which yields "True" or
            // "False", e.g. "<label>: False".
            get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.VerificationAllowOverride) + ": " + AllowOverride.ToString(); }
        }

        public override string Text4
        {
            get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.VerificationTagRequired) + ": " + TagRequired.ToString(); }
        }
    }
}
