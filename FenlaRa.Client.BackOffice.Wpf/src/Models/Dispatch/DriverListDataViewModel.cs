using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// List row for one driver, filled from a DriverListInformation; Display is the shown name.
    /// </summary>
    public class DriverListDataViewModel : StandardViewModel
    {
        public DriverListDataViewModel()
        {
            Id = Guid.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            YardId = Guid.Empty;
            Display = string.Empty;
        }

        public Guid Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Guid YardId { get; set; }
        public string Display { get; set; }

        public override string Text1
        {
            get { return Display; }
        }
    }
}
