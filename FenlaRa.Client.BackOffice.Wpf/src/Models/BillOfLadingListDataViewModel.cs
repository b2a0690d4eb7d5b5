namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using CODE.Framework.Wpf.Mvvm;

    /// <summary>
    /// Row for one bill of lading set up on a computer profile.
    /// </summary>
    public class BillOfLadingListDataViewModel : ViewModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
