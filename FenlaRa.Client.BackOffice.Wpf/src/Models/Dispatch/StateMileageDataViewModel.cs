/*
 * Holds one state-and-mileage row for an EditRouteViewModel, which keeps these rows in its States
 * collection. Changing State or Mileage calls the parent's UpdateTotals so its totals follow the
 * edit. Removing the row through RemoveCmd does the same.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class StateMileageDataViewModel : ViewModel
    {
        private EditRouteViewModel _parent;
        private AbbreviatedUSTerritoriesandStates _state;
        private decimal _mileage;
        private int _sequence;
       
        /// <summary>
        /// The parent must be non-null, because the State assignment below already calls its
        /// UpdateTotals.
        /// </summary>
        public StateMileageDataViewModel(EditRouteViewModel parent)
        {
            _parent = parent;

            Id = Guid.NewGuid();

            RouteId = Guid.Empty;

            // New rows start at AL, mileage 0 and sequence 1 until the user edits them.
            State = AbbreviatedUSTerritoriesandStates.AL;

            Mileage = 0;
            Sequence = 1;

            RemoveCmd = new ViewAction
                            (Helper.GetTextOptionsText(TextBindingName.CmdRemove),
                             false,
                             a => RemoveTask());
        }

        public List<AbbreviatedUSTerritoriesandStates> StateList
        {
            get
            {
                // Unwraps the enum's binding items to their raw values and rebuilds the list on
                // every read.
                return EnumSupport.GetEnumForBinding<AbbreviatedUSTerritoriesandStates>().Select(items => items.ItemType).ToList();
            }
        }

        public Guid Id { get; set; }
        public Guid RouteId { get; set; }


        public AbbreviatedUSTerritoriesandStates State
        {
            get
            {
                return _state;
            }

            set
            {
                _state = value;
                NotifyChanged("State");
                _parent.UpdateTotals();
            }
        }

        public decimal Mileage
        {
            get
            {
                return _mileage;
            }

            // Raises no change for Mileage itself; only the parent's totals are refreshed.
            set
            {
                _mileage = value;
                _parent.UpdateTotals();
            }
        }

        public int Sequence
        {
            get
            {
                return _sequence;
            }

            set
            {
                _sequence = value;
                NotifyChanged("Sequence");
                NotifyChanged("ArrowVisibility");
            }
        }

        public ViewAction RemoveCmd { get; set; }

        /// <summary>
        /// The parent's totals are refreshed explicitly once the row has left States.
        /// </summary>
        private void RemoveTask()
        {
            _parent.States.Remove(this);
            _parent.UpdateTotals();
        }
    }
}
