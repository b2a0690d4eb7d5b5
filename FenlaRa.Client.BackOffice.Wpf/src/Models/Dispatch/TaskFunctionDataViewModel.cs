/*
 * Holds one task function row for the search list: the fields filled from the service contract,
 * plus the Text and Number slots that StandardViewModel exposes for display, built from those
 * fields.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    using System;
    using System.Collections.Generic;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// ViewModel for Task Function
    /// </summary>
    public class TaskFunctionDataViewModel : StandardViewModel
    {
        #region public properties
        public Guid Id { get; set; }
        public String Description { get; set; }
        public String Name { get; set; }
        public Boolean UserCreated { get; set; }
        public DateTime LastModified { get; set; }
        public Boolean IsDisabled { get; set; }
        #endregion

        #region Constructor
        public TaskFunctionDataViewModel()
        {
            Id = Guid.Empty;
            Description = String.Empty;
            Name = String.Empty;
            UserCreated = false;
            // Stays the current time until mapping copies the stored value.
            LastModified = DateTime.Now;
            IsDisabled = false;
            // Starts as an empty list rather than null.
            TaskTypes = new List<DispatchTaskTypeInformation>();
        }

        #endregion

        /// <summary>Task Type List</summary>
        public List<DispatchTaskTypeInformation> TaskTypes { get; set; }

        public override string Number1
        {
            get { return "";}
        }

        public override string Text1
        {
            get { return Name; }
        }

        public override string Text2
        {
            get { return Description; }
        }

        public override string Text3
        {
            // Formats the date with ToShortDateString, which uses the current culture.
            get { return "Modified: " + LastModified.ToShortDateString(); }
        }

        public override string Text4
        {
            // Shows the inverse of IsDisabled: a disabled row reads "N" after the localized Active
            // label, and an enabled row reads "Y".
            get { return Helper.GetTextOptionsText(TextBindingName.Active) + ": " + (IsDisabled ? "N" : "Y"); }
        }

        public override string Text5
        {
            get { return ""; }
        }
    }
}
