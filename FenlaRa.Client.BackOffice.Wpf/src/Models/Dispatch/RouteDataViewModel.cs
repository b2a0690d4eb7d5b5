/*
 * Holds one route's data, which the list view model fills from a RouteInformation with Mapper.Map,
 * and presents it through the Number1 and Text1 to Text5 overrides of StandardViewModel. Those
 * overrides show the name, yard, customer, distance, active flag and state count, with labels
 * taken from the localized text options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class RouteDataViewModel : StandardViewModel
    {
        /// <summary>
        /// The defaults give an unmapped instance a fresh unique Id, empty strings and an empty
        /// States list, so the display overrides can read them before mapping replaces the values.
        /// </summary>
        public RouteDataViewModel()
        {
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            Yard = string.Empty;
            Name = string.Empty;
            Description = string.Empty;
            DateCreated = DateTime.Now;
            CustomerAddressId = null;
            Customer = null;
            IsDisabled = false;
            States = new List<RouteStateMileageInformation>();
            EstimatedDistanceUnit = string.Empty;
        }

        public Guid Id { get; set; }

        public Guid YardId { get; set; }

        public string Yard { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public DateTime DateCreated { get; set; }

        public Guid? CustomerAddressId { get; set; }

        public string Customer { get; set; }

        public List<RouteStateMileageInformation> States { get; set; }

        public decimal EstimatedDurationInMinutes { get; set; }

        public decimal EstimatedDistance { get; set; }

        public string EstimatedDistanceUnit { get; set; }

        public bool IsDisabled { get; set; }

        #region Standard View Model Methods

        public override string Number1
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.DistanceX) +
                       ": " +
                       (string.IsNullOrEmpty(EstimatedDistance.ToString()) ? States.Sum(st=>st.Mileage).ToString() : EstimatedDistance + " " + EstimatedDistanceUnit);
            }
        }

        public override string Text1
        {
            get { return Name; }
        }

        public override string Text2
        {
            get { return Yard; }
        }

        public override string Text3
        {
            get { return Customer; }
        }

        /// <summary>
        /// Shows Y when the route is not disabled and N when it is.
        /// </summary>
        public override string Text4
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Active) +
                       ": " +
                       (IsDisabled == false ? "Y" : "N");
            }
        }

        /// <summary>
        /// Counts distinct states rather than entries, so two mileage entries for one state and one
        /// for another give 2.
        /// </summary>
        public override string Text5
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.RouteStates) + ": " + States.GroupBy(st => st.State).ToList().Count;
            }
        }

        #endregion
    }
}
