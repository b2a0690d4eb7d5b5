/*
 * Represents one editable option in the parent EditReportParametersViewModel's
 * ReportParameterOptions list, with view actions that move it up, move it down or remove it. Each
 * move finds this option's current index in the parent list, removes it, reinserts it one place
 * away, and asks the parent to Refresh. The option takes its ReportParameterId from the parent's
 * Id during construction, so the parent must not be null and its Id must already be set.
 */
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    using System;

    using CODE.Framework.Wpf.Mvvm;

    public class ReportParameterOptionDataViewModel : ViewModel
    {
        private readonly EditReportParametersViewModel _parent;

        public ReportParameterOptionDataViewModel(EditReportParametersViewModel parent)
        {
            _parent = parent;            
            InitializeComponents();
            LoadActions();
        }

        public Guid Id { get; set; }

        public ViewAction MoveDownAction { get; set; }

        public ViewAction MoveUpAction { get; set; }

        public ViewAction RemoveReportParameterOptionCommand { get; set; }

        public Guid ReportParameterId { get; set; }

        public int Sequence { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// With 3 options, index 1 passes (1 &lt;= 1) and index 2 fails, so the last option cannot
        /// move down.
        /// </summary>
        public bool CanSelectedMoveDown(int selectedIndex)
        {
            return selectedIndex <= _parent.ReportParameterOptions.Count - 2;
        }

        /// <summary>
        /// Index 0, the first option, cannot move up.
        /// </summary>
        public bool CanSelectedMoveUp(int selectedIndex)
        {
            return selectedIndex > 0;
        }

        public void RemoveReportParameterOption()
        {
            _parent.ReportParameterOptions.Remove(this);
        }

        private void InitializeComponents()
        {
            Id = Guid.Empty;
            ReportParameterId = _parent.Id;
            Value = string.Empty;
            Sequence = 0;
        }

        private void LoadActions()
        {
            // Each action ignores its arguments and acts on this option itself.
            MoveUpAction = new ViewAction("Up", false, (a, o) => MoveReportParameterOptionUp());

            MoveDownAction = new ViewAction("Down", false, (a, o) => MoveReportParameterOptionDown());

            RemoveReportParameterOptionCommand = new ViewAction("Remove", false, (a, o) => RemoveReportParameterOption());
        }

        /// <summary>
        /// With [A,B,C] and B at index 1, removing B gives [A,C] and inserting it at 2 gives
        /// [A,C,B]. Sequence is not changed, so only the list order reflects the move.
        /// </summary>
        private void MoveReportParameterOptionDown()
        {
            var index = _parent.ReportParameterOptions.IndexOf(this);
            if (CanSelectedMoveDown(index))
            {
                var item = _parent.ReportParameterOptions.ElementAt(index);
                _parent.ReportParameterOptions.RemoveAt(index);
                index++;
                _parent.ReportParameterOptions.Insert(index, item);
                _parent.Refresh();
            }
        }

        /// <summary>
        /// With [A,B,C] and B at index 1, removing B gives [A,C] and inserting it at 0 gives
        /// [B,A,C]; Sequence is left as it was.
        /// </summary>
        private void MoveReportParameterOptionUp()
        {
            int index = _parent.ReportParameterOptions.IndexOf(this);
            if (CanSelectedMoveUp(index))
            {
                var item = _parent.ReportParameterOptions.ElementAt(index);
                _parent.ReportParameterOptions.RemoveAt(index);
                index--;
                _parent.ReportParameterOptions.Insert(index, item);
                _parent.Refresh();
            }
        }
    }
}
