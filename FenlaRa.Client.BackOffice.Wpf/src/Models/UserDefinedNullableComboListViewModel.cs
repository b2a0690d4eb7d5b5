namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using CODE.Framework.Wpf.Mvvm;

    /// <summary>
    /// Row for one user-defined list value in a combo list that offers a blank (null Id) entry.
    /// </summary>
    public class UserDefinedNullableComboListViewModel : ViewModel
    {
        public UserDefinedNullableComboListViewModel()
        {
            CodeValue = string.Empty;
            ReportDescription = string.Empty;
        }

        public Guid? Id { get; set; }

        public string CodeValue { get; set; }

        public string ReportDescription { get; set; }
    }
}
