/*
 * Describes one selectable ticket field by Id, name and description for binding. Only Visible
 * raises a change notification, so changing Name or Description after binding does not refresh
 * what is shown.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using System.Windows;

    using CODE.Framework.Wpf.Mvvm;

    public class FieldListDataViewModel : ViewModel
    {
        private Visibility _visible;

        public FieldListDataViewModel()
        {
            this.Id = Guid.Empty;
            this.Name = string.Empty;
            this.Description = string.Empty;
            this.Visible = Visibility.Visible;
        }

        public string Description { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public Visibility Visible
        {
            get
            {
                return this._visible;
            }

            set
            {
                this._visible = value;
                this.NotifyChanged("Visible");
            }
        }
    }
}
