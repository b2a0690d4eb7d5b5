/*
 * A list row for a dispatch container whose generic Number1 and Text1 show the user container
 * number and the description. Commodity and LocationId are carried along without being displayed
 * through those members.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// List row for one dispatch container, filled from a DispatchContainerListInformation.
    /// </summary>
    public class DispatchContainerListDataViewModel : StandardViewModel
    {
        /// <summary>
        /// The two texts start as empty strings, so Number1 and Text1 return "" rather than null
        /// before mapping. Commodity alone starts null.
        /// </summary>
        public DispatchContainerListDataViewModel()
        {
            Id = Guid.Empty;
            UserDispatchContainerNumber = string.Empty;
            Description = string.Empty;
        }

        public Guid Id { get; set; }
        public string UserDispatchContainerNumber { get; set; }
        public string Description { get; set; }
        public string Commodity { get; set; }
        public Guid LocationId { get; set; }

        public override string Number1
        {
            get { return UserDispatchContainerNumber; }
        }

        public override string Text1
        {
            get { return Description; }
        }
    }
}
