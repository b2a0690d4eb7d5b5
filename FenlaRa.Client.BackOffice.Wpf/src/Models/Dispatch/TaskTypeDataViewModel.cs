/*
 * Represents one task type row in an EditTaskFunctionViewModel's TaskTypes collection. The parent
 * sets Sequence by position whenever that collection changes. A change to this row's type calls
 * the parent's UpdateTotals, so its pickup, drop-off and truck movement counts follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class TaskTypeDataViewModel : ViewModel
    {
        private EditTaskFunctionViewModel _parent;
        private InternalTaskType _internalTaskType;
        private int _sequence;

        /// <summary>
        /// The parent must be non-null, because the InternalTaskType assignment below calls its
        /// UpdateTotals during construction.
        /// </summary>
        public TaskTypeDataViewModel(EditTaskFunctionViewModel parent)
        {
            _parent = parent;
            Id = Guid.NewGuid();
            DispatchTaskTypeFunctionId = Guid.Empty;
            InternalTaskType = InternalTaskType.Pickup_container;
            IsMultipleContainer = false;
            // Sequence 0 is only temporary: AddTask sets a value, and the parent's renumbering
            // sets the row's position once it is added.
            Sequence = 0;
            ExpectedTaskSite = ExpectedTaskSite.OnHold;

            RemoveCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CmdRemove),
                             false,
                             a => RemoveTask());
        }

        public ExpectedTaskSite ExpectedTaskSite { get; set; }

        public List<InternalTaskType> TypeList
        {
            get
            {
                return EnumSupport.GetEnumForBinding<InternalTaskType>().Select(items => items.ItemType).ToList();
            }
        }

        /// <summary>
        /// Hides the arrow on the first row: sequence 1 gives Collapsed, while 2 and higher give
        /// Visible.
        /// </summary>
        public Visibility ArrowVisibility
        {
            get { return (Sequence > 1) ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Guid Id { get; set; }

        public Guid DispatchTaskTypeFunctionId { get; set; }

        public InternalTaskType InternalTaskType
        {
            get
            {
                return _internalTaskType;
            }

            set
            {
                _internalTaskType = value;
                _parent.UpdateTotals();
            }
        }

        public bool IsMultipleContainer { get; set; }

        public int Sequence
        {
            get
            {
                return _sequence;
            }

            // Also raises ArrowVisibility, which is derived from this value.
            set
            {
                _sequence = value;
                NotifyChanged("Sequence");
                NotifyChanged("ArrowVisibility");
            }
        }

        public ViewAction RemoveCmd { get; set; }

        /// <summary>
        /// Removal fires the parent's collection handler, which refreshes the totals and renumbers
        /// the remaining rows. Removing row 1 of 3 turns the old rows 2 and 3 into 1 and 2, and the
        /// new first row's arrow collapses.
        /// </summary>
        private void RemoveTask()
        {
            _parent.TaskTypes.Remove(this);
        }
    }
}
