/*
 * Turns a bindable list of report parameter view models into a WPF form that is generated at
 * runtime. Setting Parameters, or changing that collection, clears the grid and rebuilds it. The
 * parameters are split into columns of a set size, and each column is a scrolling stack. For each
 * parameter, SetParameters adds a caption label and then an editor chosen by its ParameterType.
 * Editors bind either to the parameter object itself or, when no source is given, to the inherited
 * DataContext. Small static factories build the pickers, buttons, icons, text boxes and combo
 * boxes that the switch reuses.
 */
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// The builder is itself a Grid, but after each rebuild its only child is one inner grid
    /// holding the columns. Anything placed in it from markup is lost, because RepopulateParameters
    /// clears Children first.
    /// </summary>
    public class ReportParameterBuilder : Grid
    {
        /// <summary>
        /// Per-column parameter count used by the layout math in RepopulateParameters; it starts at
        /// 5. Because the field is static, a value written through ParametersPerColumn on any
        /// builder changes the layout of every builder in the process from its next rebuild onward.
        /// </summary>
        static int MAXPARAMETERSPERCOLUMN = 5;

        /// <summary>
        /// The change callback registered here drives every rebuild of the form. The default of
        /// null leaves the grid empty.
        /// </summary>
        public static readonly DependencyProperty ParametersProperty =
            DependencyProperty.Register("Parameters", typeof(ObservableCollection<ReportParameterViewModel>), typeof(ReportParameterBuilder), new UIPropertyMetadata(null, ParametersChanged));

        /// <summary>
        /// CLR wrapper over ParametersProperty. Assigning a new collection, directly or through a
        /// binding, runs ParametersChanged.
        /// </summary>
        public ObservableCollection<ReportParameterViewModel> Parameters
        {
            get { return (ObservableCollection<ReportParameterViewModel>)GetValue(ParametersProperty); }
            set { SetValue(ParametersProperty, value); }
        }

        /// <summary>
        /// The property is nullable, so its default of null means the shared count is kept. Only a
        /// non-null value reaches MAXPARAMETERSPERCOLUMN.
        /// </summary>
        public static readonly DependencyProperty ParametersPerColumnProperty =
            DependencyProperty.Register("ParametersPerColumn", typeof(int?), typeof(ReportParameterBuilder), new UIPropertyMetadata(null, ParametersPerColumnChanged));

        public int? ParametersPerColumn
        {
            get { return (int?)GetValue(ParametersPerColumnProperty); }
            set { SetValue(ParametersPerColumnProperty, value); }
        }

        /// <summary>
        /// Copies a non-null new value into the static per-column count. It does not rebuild the
        /// form, so the new count shows only when Parameters or its collection next changes.
        /// Setting ParametersPerColumn before Parameters therefore lets the first layout use it.
        /// </summary>
        private static void ParametersPerColumnChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            // The callback is static and gets the owner as a plain DependencyObject; anything that
            // is not a builder is ignored.
            var builder = o as ReportParameterBuilder;
            if (builder == null)
            {
                return;
            }

            // NewValue is either a boxed int or null. The as cast yields an empty int? when the
            // property is cleared, and that leaves the shared count unchanged.
            var newValue = args.NewValue as int?;
            if (newValue.HasValue)
                MAXPARAMETERSPERCOLUMN = newValue.Value;

        }

        /// <summary>
        /// Runs whenever Parameters gets a new value. It first rebuilds from the new collection,
        /// then subscribes to that collection. After that, any later add, remove or replace in the
        /// collection rebuilds the whole form again.
        /// </summary>
        private static void ParametersChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            var builder = o as ReportParameterBuilder;
            if (builder == null)
            { return; }

            // When the callback fires, the property already returns args.NewValue, so
            // RepopulateParameters sees the new collection. A null assignment simply clears the
            // grid.
            builder.RepopulateParameters();
            var collection = args.NewValue as ObservableCollection<ReportParameterViewModel>;
            if (collection != null)
            {
                //listen for changes
                collection.CollectionChanged += (s, a) =>
                {
                    // Any collection change, even to one item, throws away all generated controls
                    // and builds them anew. The controls hold no state of their own beyond what
                    // their bindings write back.
                    builder.RepopulateParameters();
                };
            }
        }

        /// <summary>
        /// Rebuilds the form from scratch. It clears the builder, works out the column count, and
        /// creates one Auto-width column per group of MAXPARAMETERSPERCOLUMN parameters. It then
        /// fills each column through SetParameters, keeping the order of the collection.
        /// </summary>
        private void RepopulateParameters()
        {
            Children.Clear();
            if (Parameters == null)
                return;

            //layout parameters in columns
            var NUMBEROFCOLUMNS = Parameters.Count / MAXPARAMETERSPERCOLUMN;
            // The integer division above rounds down, and a non-zero remainder adds one more
            // column, which gives the ceiling. Example with the default of 5: 12 parameters give
            // 12 / 5 = 2 plus one for the remainder 2, so 3 columns holding indices 0-4, 5-9 and
            // 10-11. With 10 parameters the remainder is 0, so there are 2 columns. An empty
            // collection gives no columns and an empty inner grid.
            if ((Parameters.Count % MAXPARAMETERSPERCOLUMN) != 0)
                NUMBEROFCOLUMNS++;
            var panel = new Grid();
            for (var i = 0; i < NUMBEROFCOLUMNS; i++)
            {
                // Each column sizes to its content but is never narrower than 275, so columns with
                // short captions still get a common minimum width. This first loop only defines
                // the columns; the second loop builds their content.
                panel.ColumnDefinitions.Add(
                    new ColumnDefinition
                    {
                        Width = GridLength.Auto,
                        MinWidth = 275
                    });
            }
            for (var i = 0; i < NUMBEROFCOLUMNS; i++)
            {
                // Each column is a vertically scrolling viewer with 10 units of margin on the left
                // and right.
                var scrollViewer = new ScrollViewer();
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                scrollViewer.HorizontalAlignment = HorizontalAlignment.Stretch;
                scrollViewer.Margin = new Thickness(10, 0, 10, 0);

                // The viewer's Height follows the ActualHeight of the nearest ancestor of type
                // View, passed through SubtractNConverter with 6 as its parameter. Tying the
                // height to the host rather than to the content lets the Auto vertical scroll bar
                // appear when the editors are taller than the view. With no View ancestor the
                // binding finds no source, and the viewer sizes to its content.
                var heightBinding = new Binding { Path = new PropertyPath("ActualHeight"), RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(View), 1), Converter = new SubtractNConverter(), ConverterParameter = 6d };
                BindingOperations.SetBinding(scrollViewer, Grid.HeightProperty, heightBinding);

                Grid.SetColumn(scrollViewer, i);

                // Every column gets a caption slot 35 high, but only column 0 shows text. The
                // empty labels in later columns keep their first parameter at the same vertical
                // offset as the first parameter in column 0.
                var captionLabel = new Label { Height = 35 };
                if (i == 0)
                {
                    captionLabel.Content = "Report Parameters";
                    // The brush and the font size are dynamic resource references, so they follow
                    // theme changes made after the form is built.
                    captionLabel.SetResourceReference(Label.ForegroundProperty, "CODE.Framework-Application-ThemeBrush2");
                    captionLabel.SetResourceReference(Label.FontSizeProperty, "FontSize-Larger");
                    captionLabel.FontWeight = FontWeights.Bold;
                }

                var columnStackPanel = new StackPanel { Margin = new Thickness(10, 0, 10, 0) };

                // Fills column i with the parameters at indices i*max through i*max+max-1. Example
                // with max 5: column 2 takes indices 10 to 14. The bounds check skips slots past
                // Count, so the last column may be shorter.
                for (int p = 0; p < MAXPARAMETERSPERCOLUMN; p++)
                {
                    var paramArrayIndex = (i * MAXPARAMETERSPERCOLUMN) + p;
                    if (paramArrayIndex < Parameters.Count)
                        SetParameters(columnStackPanel, Parameters[paramArrayIndex]);
                }

                // The caption and the parameter stack are nested in one panel so that they scroll
                // together as a single unit inside the viewer.
                var combinedStackPanel = new StackPanel();
                combinedStackPanel.Children.Add(captionLabel);
                combinedStackPanel.Children.Add(columnStackPanel);
                combinedStackPanel.SetValue(Grid.ColumnProperty, i);
                scrollViewer.Content = combinedStackPanel;
                panel.Children.Add(scrollViewer);
            }
            // The inner grid is the builder's only child once the rebuild finishes.
            Children.Add(panel);
        }

        /// <summary>
        /// Adds the controls for one parameter to a column's stack. It appends a caption label
        /// first, then switches on ParameterType to append the editor. Bindings with a Source write
        /// into the parameter object itself. Bindings without one resolve against the DataContext
        /// inherited from the builder, so their properties and commands must exist there. Types
        /// that no case handles fall to default and keep only the caption.
        /// </summary>
        private void SetParameters(StackPanel stack, ReportParameterViewModel parameter)
        {
            // The caption is added before the switch, so it stays even when a case returns early
            // or adds nothing. Some cases later hide or pad this same label.
            var label = new Label { Content = parameter.Caption }; stack.Children.Add(label);
            switch (parameter.ParameterType)
            {
                case ReportParameterControlTypes.Boolean:
                    // Boolean editor; the check box repeats the caption as its content. The
                    // binding created next targets the parameter's own BoolValue and is used only
                    // in the final else branch. The named special cases bind IsChecked to
                    // DataContext properties instead.
                    var checkBox = new CheckBox { Content = parameter.Caption };
                    var binding = new Binding("BoolValue") { Source = parameter };
                    // The parameter name is lower-cased before the comparison, so this match
                    // ignores case. The DefaultValue comparisons below are exact and
                    // case-sensitive.
                    if (parameter.ParameterName.ToLowerInvariant() == "yesno consolidate yard")
                    {
                        var yesNoEntting = new Binding("YesNoSpecial");
                        // For this name, IsChecked binds to YesNoSpecial on the DataContext
                        // instead of the parameter.
                        checkBox.SetBinding(ToggleButton.IsCheckedProperty, yesNoEntting);
                    }
                    else if (parameter.DefaultValue == "showWeek")
                    {
                        // For each DefaultValue key in this chain, IsChecked binds to a different
                        // DataContext property and gets its own tool tip. Because IsChecked binds
                        // two-way by default, the local assignments that follow go through to that
                        // property rather than only changing the box.
                        var yesNoWeekBinding = new Binding("YesNoWeek");
                        checkBox.SetBinding(ToggleButton.IsCheckedProperty, yesNoWeekBinding);
                        // Set to checked, then unchecked again when the parameter's BoolValue is
                        // false. For that false case, the block after the chain decides the final
                        // state anyway.
                        checkBox.IsChecked = true;
                        checkBox.ToolTip = " Return Aging by Week";
                        if (!parameter.BoolValue)
                        {
                            checkBox.IsChecked = false;
                        }


                    }
                    else if (parameter.DefaultValue == "showMonth")
                    {
                        var yesNoMonthBinding = new Binding("YesNoMonth");
                        checkBox.SetBinding(ToggleButton.IsCheckedProperty, yesNoMonthBinding);
                        checkBox.ToolTip = "Return Aging by Month";
                        if (!parameter.BoolValue)
                        {
                            checkBox.IsChecked = false;
                        }
                    }
                    else if (parameter.DefaultValue == "showCreated")
                    {
                        var yesNoMonthBinding = new Binding("YesNoHeld");
                        checkBox.SetBinding(ToggleButton.IsCheckedProperty, yesNoMonthBinding);
                        checkBox.IsChecked = true;
                        checkBox.ToolTip = " Return Created not Closed";
                        if (!parameter.BoolValue)
                        {
                            checkBox.IsChecked = false;
                        }
                    }
                    else if (parameter.DefaultValue == "showClosed")
                    {
                        var yesNoMonthBinding = new Binding("YesNoClosed");
                        checkBox.SetBinding(ToggleButton.IsCheckedProperty, yesNoMonthBinding);
                        checkBox.ToolTip = " Return Clsoed not Paid";
                        if (!parameter.BoolValue)
                        {
                            checkBox.IsChecked = false;
                        }
                    }
                    else if (parameter.DefaultValue == "EnforceAllYards")
                    {
                        var yesEnforce = new Binding("YesNoEnforceAllYards");
                        checkBox.SetBinding(ToggleButton.IsCheckedProperty, yesEnforce);
                        checkBox.ToolTip = "Will check other yards to see if items were purchased outside of the current yard";
                        if (!parameter.BoolValue)
                        {
                            checkBox.IsChecked = false;
                        }
                    }
                    else if (parameter.DefaultValue == "UseWeight")
                    {
                        var yesUseWeight = new Binding("YesNoUseWeight");
                        checkBox.SetBinding(ToggleButton.IsCheckedProperty, yesUseWeight);
                        checkBox.ToolTip = "Use LB/KG instead of Quantity";
                        if (!parameter.BoolValue)
                        {
                            checkBox.IsChecked = false;
                        }
                    }

                    else if (parameter.DefaultValue == "DailyMax")
                    {
                        var DailyMaxBalance = new Binding("DailyMax");
                        checkBox.SetBinding(ToggleButton.IsCheckedProperty, DailyMaxBalance);
                        checkBox.ToolTip = "Use for all tickets in a given day";
                        if (!parameter.BoolValue)
                        {
                            checkBox.IsChecked = false;
                        }
                    }
                    else
                    {
                        // Any other Boolean parameter binds directly to its own BoolValue.
                        checkBox.SetBinding(ToggleButton.IsCheckedProperty, binding);
                    }
                    // Sets the final state for any Boolean whose BoolValue is false. It ends
                    // checked only when the lower-cased name is ispayablebyweek or
                    // showcreatednotclosed, or when DefaultValue is exactly "true" or "1".
                    // Example: BoolValue false, name "IsPayableByWeek", DefaultValue "showWeek".
                    // The week branch sets it true, then false, and this line sets it true again.
                    // When BoolValue is true, this block does not run and the earlier branch's
                    // state stands.
                    if (!parameter.BoolValue)
                    {
                        checkBox.IsChecked = parameter.ParameterName.ToLower() == "ispayablebyweek" || parameter.ParameterName.ToLower() == "showcreatednotclosed" || parameter.DefaultValue == "true" || parameter.DefaultValue == "1";
                    }

                    stack.Children.Add(checkBox);
                    break;

                case ReportParameterControlTypes.StartDate:
                    // The start picker is skipped when any parameter in the whole collection is
                    // FromToDates, because that type draws its own picker bound to StartDate. The
                    // case returns instead of breaking, so only the caption added above remains.
                    if (Parameters.FirstOrDefault(x => x.ParameterType == ReportParameterControlTypes.FromToDates) != null)
                    {
                        return;
                    }
                    // The start picker cannot browse past EndDate. Its button runs
                    // SetStartToEndCommand from the DataContext.
                    var dateStackOne = CreateDatePickerWithFilter("StartDate", "Same as End Date", "SetStartToEndCommand", "Same as End", "", "EndDate");
                    stack.Children.Add(dateStackOne);
                    break;

                case ReportParameterControlTypes.EndDate:
                    // The same rule applies to the end date. A ToDate parameter anywhere in the
                    // collection already draws an EndDate picker, so this one is suppressed and
                    // only its caption stays.
                    if (Parameters.FirstOrDefault(x => x.ParameterType == ReportParameterControlTypes.ToDate) != null)
                    {
                        return;
                    }
                    // The end picker cannot browse before StartDate. Its button runs
                    // SetEndToStartCommand.
                    var dateStackTwo = CreateDatePickerWithFilter("EndDate", "Same as Start Date", "SetEndToStartCommand", "Same as Start", "StartDate");
                    stack.Children.Add(dateStackTwo);
                    break;

                case ReportParameterControlTypes.DateTimePicker:
                    // A plain picker with no range limits and no button. It is bound to the same
                    // EndDate property that the other end-date editors use.
                    var dateStackMMM = CreateDatePicker("EndDate");
                    stack.Children.Add(dateStackMMM);
                    break;

                case ReportParameterControlTypes.FromToDates:
                    // FromToDates draws two columns side by side. The left one, under Caption2,
                    // picks StartDate and is limited by EndDate. The right one, under Caption3,
                    // picks ComparativeStartDate and is limited by ComparativeEndDate. Each column
                    // has a "Same as End" button wired to its own command.
                    var dateStackThree = new BidirectionalStackPanel();
                    var dateStackFour = new BidirectionalStackPanel();
                    var dateStackFive = new BidirectionalStackPanel();
                    dateStackThree.Children.Add(new Label { Content = parameter.Caption2 });
                    dateStackFour.Children.Add(new Label { Content = parameter.Caption3 });
                    dateStackFive.Orientation = Orientation.Horizontal;
                    dateStackThree.Orientation = Orientation.Vertical;
                    dateStackFour.Orientation = Orientation.Vertical;
                    var datepickerStartDate = new DatePicker();
                    var binddingStartDate = new Binding("StartDate");
                    var binddingEndDate = new Binding("EndDate");
                    var buttonStartDate = new Button();
                    buttonStartDate.SetResourceReference(Button.BorderBrushProperty, "CODE.Framework-Application-ThemeBrush2");
                    buttonStartDate.HorizontalAlignment = HorizontalAlignment.Right;
                    buttonStartDate.ToolTip = "Same as End Date";
                    buttonStartDate.Content = "Same as End";
                    var buttonBindingDate = new Binding("SetStartToEndCommand");
                    buttonStartDate.SetBinding(Button.CommandProperty, buttonBindingDate);
                    // The start picker cannot browse past EndDate, and the date picked is stored
                    // in StartDate.
                    datepickerStartDate.SetBinding(DatePicker.DisplayDateEndProperty, binddingEndDate);
                    datepickerStartDate.SetBinding(DatePicker.SelectedDateProperty, binddingStartDate);
                    dateStackThree.Children.Add(datepickerStartDate);
                    dateStackThree.Children.Add(buttonStartDate);

                    var datepickerEndDate = new DatePicker();
                    var bindingEndDateCompa = new Binding("ComparativeStartDate");
                    var bindingComparativeEndDate = new Binding("ComparativeEndDate");
                    datepickerEndDate.SetBinding(DatePicker.DisplayDateEndProperty, bindingComparativeEndDate);
                    datepickerEndDate.SetBinding(DatePicker.SelectedDateProperty, bindingEndDateCompa);
                    // A non-empty DefaultValue is written into the comparative picker's Text after
                    // its bindings are set, and the DatePicker parses that text as a date.
                    if (!string.IsNullOrEmpty(parameter.DefaultValue))
                    {
                        datepickerEndDate.Text = parameter.DefaultValue;
                    }

                    var buttonEndDate = new Button();
                    buttonEndDate.SetResourceReference(Button.BorderBrushProperty, "CODE.Framework-Application-ThemeBrush2");
                    buttonEndDate.HorizontalAlignment = HorizontalAlignment.Right;
                    buttonEndDate.ToolTip = "Same as End Date";
                    buttonEndDate.Content = "Same as End";
                    var buttonBindingEndDate = new Binding("SetStartToEndCommand2");
                    buttonEndDate.SetBinding(Button.CommandProperty, buttonBindingEndDate);
                    dateStackFour.Children.Add(datepickerEndDate);
                    dateStackFour.Children.Add(buttonEndDate);
                    dateStackFive.Children.Add(dateStackThree);
                    // A label of two spaces is the gap between the two picker columns; the
                    // quick-date rows use the same kind of spacer.
                    dateStackFive.Children.Add(new Label { Content = "  " });
                    dateStackFive.Children.Add(dateStackFour);

                    stack.Children.Add(dateStackFive);
                    break;

                // The pair is bound to EndDate and ComparativeEndDate. The first picker cannot
                // browse before StartDate, and the second cannot browse before ComparativeStartDate.
                case ReportParameterControlTypes.ToDate:
                    // ToDate mirrors FromToDates for the end side. It uses Caption2 and Caption3
                    // and two "Same as Start" buttons wired to SetEndToStartCommand and
                    // SetEndToStartCommand2.
                    var dateStackSix = new BidirectionalStackPanel();
                    var dateStackSeven = new BidirectionalStackPanel();
                    var dateStackEight = new BidirectionalStackPanel();
                    dateStackSix.Children.Add(new Label { Content = parameter.Caption2 });
                    dateStackSeven.Children.Add(new Label { Content = parameter.Caption3 });
                    dateStackEight.Orientation = Orientation.Horizontal;
                    dateStackSix.Orientation = Orientation.Vertical;
                    dateStackSeven.Orientation = Orientation.Vertical;
                    var datepickerEndDateOne = new DatePicker();
                    var binddingEndDateOne = new Binding("EndDate");
                    var binddingStartDateOne = new Binding("StartDate");

                    var buttonEndDateOne = new Button();
                    buttonEndDateOne.SetResourceReference(Button.BorderBrushProperty, "CODE.Framework-Application-ThemeBrush2");
                    buttonEndDateOne.HorizontalAlignment = HorizontalAlignment.Right;
                    buttonEndDateOne.ToolTip = "Same as Start Date";
                    buttonEndDateOne.Content = "Same as Start";
                    var buttonBindingEndDateOne = new Binding("SetEndToStartCommand");
                    buttonEndDateOne.SetBinding(Button.CommandProperty, buttonBindingEndDateOne);
                    datepickerEndDateOne.SetBinding(DatePicker.DisplayDateStartProperty, binddingStartDateOne);
                    datepickerEndDateOne.SetBinding(DatePicker.SelectedDateProperty, binddingEndDateOne);
                    dateStackSix.Children.Add(datepickerEndDateOne);
                    dateStackSix.Children.Add(buttonEndDateOne);

                    var datepickerEndDateTwo = new DatePicker();
                    var bindingEndDateCompaTwo = new Binding("ComparativeEndDate");
                    var bindingComparativeEndDateTwo = new Binding("ComparativeStartDate");
                    datepickerEndDateTwo.SetBinding(DatePicker.DisplayDateStartProperty, bindingComparativeEndDateTwo);
                    datepickerEndDateTwo.SetBinding(DatePicker.SelectedDateProperty, bindingEndDateCompaTwo);
                    // As in FromToDates, a non-empty DefaultValue goes into the second picker's
                    // Text after the binding is set.
                    if (!string.IsNullOrEmpty(parameter.DefaultValue))
                    {
                        datepickerEndDateTwo.Text = parameter.DefaultValue;
                    }

                    var buttonEndDateTwo = new Button();
                    buttonEndDateTwo.SetResourceReference(Button.BorderBrushProperty, "CODE.Framework-Application-ThemeBrush2");
                    buttonEndDateTwo.HorizontalAlignment = HorizontalAlignment.Right;
                    buttonEndDateTwo.ToolTip = "Same as Start Date";
                    buttonEndDateTwo.Content = "Same as Start";
                    var buttonBindingEndDateTwo = new Binding("SetEndToStartCommand2");
                    buttonEndDateTwo.SetBinding(Button.CommandProperty, buttonBindingEndDateTwo);
                    dateStackSeven.Children.Add(datepickerEndDateTwo);
                    dateStackSeven.Children.Add(buttonEndDateTwo);
                    dateStackEight.Children.Add(dateStackSix);
                    dateStackEight.Children.Add(new Label { Content = "  " });
                    dateStackEight.Children.Add(dateStackSeven);

                    stack.Children.Add(dateStackEight);
                    break;

                case ReportParameterControlTypes.QuickDates:
                    // The quick-date cases share one layout: start and end pickers for a numbered
                    // DateRangeStartN and DateRangeEndN pair, then a button with a calendar icon.
                    // QuickDates uses pair 1 with SetStartToEndCommand3, SetEndToStartCommand3 and
                    // GetQuickDateCommand1.
                    var dateStackQuickDates = new BidirectionalStackPanel();
                    var dateStackQuickDatesTwo = new BidirectionalStackPanel();

                    // The start picker's DisplayDateEnd binds to the matching end property, and
                    // the end picker's DisplayDateStart binds to the matching start property. Each
                    // picker therefore limits the other's browsing range.
                    var quickdateStackOne = CreateDatePickerWithQuickDates("DateRangeStart1", "Same as End Date", "SetStartToEndCommand3", "Same as End", "", "DateRangeEnd1");
                    var quickdateStackTwo = CreateDatePickerWithQuickDates("DateRangeEnd1", "Same as Start Date", "SetEndToStartCommand3", "Same as Start", "DateRangeStart1");

                    dateStackQuickDatesTwo.Orientation = Orientation.Horizontal;
                    dateStackQuickDatesTwo.Children.Add(quickdateStackOne);
                    dateStackQuickDatesTwo.Children.Add(new Label { Content = "  " });
                    dateStackQuickDatesTwo.Children.Add(quickdateStackTwo);
                    dateStackQuickDatesTwo.Children.Add(new Label { Content = "  " });
                    // CreateButton uses the tool tip argument as a binding path. The text content
                    // it sets is then replaced here by the calendar icon.
                    var quickDateButton = CreateButton("Quick Date", "GetQuickDateCommand1");
                    quickDateButton.Content = CreateIcon("CODE.Framework-Icon-Calendar");
                    dateStackQuickDatesTwo.Children.Add(quickDateButton);
                    stack.Children.Add(dateStackQuickDatesTwo);
                    break;

                case ReportParameterControlTypes.QuickDatesPredefined:
                    // Same layout as QuickDates, using pair 2, the commands numbered 4, and
                    // GetQuickDateCommand2.
                    var dateStackQuickDatesTwoTwo = new BidirectionalStackPanel();
                    var dateStackQuickDatesTwoTwoTwo = new BidirectionalStackPanel();

                    var quickdateStackOneTwo = CreateDatePickerWithQuickDates("DateRangeStart2", "Same as End Date", "SetStartToEndCommand4", "Same as End", "", "DateRangeEnd2");
                    var quickdateStackTwoTwo = CreateDatePickerWithQuickDates("DateRangeEnd2", "Same as Start Date", "SetEndToStartCommand4", "Same as Start", "DateRangeStart2");

                    dateStackQuickDatesTwoTwoTwo.Orientation = Orientation.Horizontal;
                    dateStackQuickDatesTwoTwoTwo.Children.Add(quickdateStackOneTwo);
                    dateStackQuickDatesTwoTwoTwo.Children.Add(new Label { Content = "  " });
                    dateStackQuickDatesTwoTwoTwo.Children.Add(quickdateStackTwoTwo);
                    dateStackQuickDatesTwoTwoTwo.Children.Add(new Label { Content = "  " });
                    var quickDateButtonTwo = CreateButton("Quick Date", "GetQuickDateCommand2");
                    quickDateButtonTwo.Content = CreateIcon("CODE.Framework-Icon-Calendar");
                    dateStackQuickDatesTwoTwoTwo.Children.Add(quickDateButtonTwo);
                    stack.Children.Add(dateStackQuickDatesTwoTwoTwo);
                    break;

                case ReportParameterControlTypes.QuickDatesMonth:
                    // Same layout again, using pair 3, the commands numbered 5, and
                    // GetQuickDateCommand3. Each variant binds its own DataContext properties and
                    // commands, so the three never share date values.
                    var dateStackQuickDatesThree = new BidirectionalStackPanel();
                    var dateStackQuickDatesThreeTree = new BidirectionalStackPanel();

                    var quickdateStackOneThree = CreateDatePickerWithQuickDates("DateRangeStart3", "Same as End Date", "SetStartToEndCommand5", "Same as End", "", "DateRangeEnd3");
                    var quickdateStackTwoThree = CreateDatePickerWithQuickDates("DateRangeEnd3", "Same as Start Date", "SetEndToStartCommand5", "Same as Start", "DateRangeStart3");

                    dateStackQuickDatesThreeTree.Orientation = Orientation.Horizontal;
                    dateStackQuickDatesThreeTree.Children.Add(quickdateStackOneThree);
                    dateStackQuickDatesThreeTree.Children.Add(new Label { Content = "  " });
                    dateStackQuickDatesThreeTree.Children.Add(quickdateStackTwoThree);
                    dateStackQuickDatesThreeTree.Children.Add(new Label { Content = "  " });
                    var quickDateButtonThree = CreateButton("Quick Date", "GetQuickDateCommand3");
                    quickDateButtonThree.Content = CreateIcon("CODE.Framework-Icon-Calendar");
                    dateStackQuickDatesThreeTree.Children.Add(quickDateButtonThree);
                    stack.Children.Add(dateStackQuickDatesThreeTree);
                    break;

                case ReportParameterControlTypes.FreeformList:
                    // Options are listed in Sequence order. SelectedValuePath "Content" makes
                    // SelectedValue the option's Value text, and the binding writes that text into
                    // the parameter's TextValue.
                    var freeFormComboBox = new ComboBox { IsEditable = false, SelectedValuePath = "Content" };
                    foreach (var option in parameter.AvailableOptions.OrderBy(o => o.Sequence))
                    {
                        freeFormComboBox.Items.Add(new ComboBoxItem { Content = option.Value });
                    }
                    var defaultValue = parameter.DefaultValue;
                    var valueBinding = new Binding("TextValue") { Source = parameter };
                    freeFormComboBox.SetBinding(Selector.SelectedValueProperty, valueBinding);
                    // The starting index comes from DefaultValue when it is present, otherwise
                    // from EnumValue. int.TryParse stores 0 when parsing fails, so a non-numeric
                    // default such as "abc" selects index 0. The -1 check only stops a literal
                    // "-1".
                    if (!string.IsNullOrEmpty(defaultValue))
                    {
                        int defaultInt = -1;
                        int.TryParse(defaultValue, out defaultInt);
                        if (defaultInt != -1)
                        {
                            freeFormComboBox.SelectedIndex = defaultInt;
                        }
                    }
                    else
                    {
                        freeFormComboBox.SelectedIndex = parameter.EnumValue;
                    }
                    // IsDisabled greys out the list but keeps it visible.
                    freeFormComboBox.IsEnabled = !parameter.IsDisabled;
                    stack.Children.Add(freeFormComboBox);
                    break;

                case ReportParameterControlTypes.Text:
                    // Text editor, 180 wide and two-way bound to the parameter's TextValue. It
                    // shows DefaultValue while TextValue is empty.
                    var textBox = new TextBox();
                    textBox.Width = 180;
                    var textBinding = new Binding("TextValue") { Source = parameter };
                    textBox.SetBinding(TextBox.TextProperty, textBinding);
                    textBox.Text = string.IsNullOrEmpty(parameter.TextValue) ? parameter.DefaultValue : parameter.TextValue;

                    // A DefaultValue of "hidden", in any letter case, collapses both the box and
                    // the caption added at the start. The parameter then takes no space but stays
                    // in the collection.
                    if (parameter.DefaultValue.ToLowerInvariant() == "hidden")
                    {
                        textBox.Visibility = Visibility.Collapsed;
                        label.Visibility = Visibility.Collapsed;
                    }

                    stack.Children.Add(textBox);
                    break;

                case ReportParameterControlTypes.TextMultiline:
                    // Multiline version: 120 high, with wrapping, the same TextValue binding and
                    // the same DefaultValue prefill, but no "hidden" option.
                    var textMultilineBox = new TextBox();
                    textMultilineBox.Height = 120;
                    textMultilineBox.Width = 180;
                    textMultilineBox.TextWrapping = TextWrapping.Wrap;
                    var textMultilineBinding = new Binding("TextValue") { Source = parameter };
                    textMultilineBox.SetBinding(TextBox.TextProperty, textMultilineBinding);
                    textMultilineBox.Text = string.IsNullOrEmpty(parameter.TextValue) ? parameter.DefaultValue : parameter.TextValue;
                    stack.Children.Add(textMultilineBox);
                    break;

                case ReportParameterControlTypes.TextMultiLinebyPoint:
                    // A disabled box 135 wide shows TextValue, or DefaultValue when TextValue is
                    // empty, and cannot be typed into. Editing goes through EditDisclosureCommand
                    // on the DataContext. The tool tip is copied once here and does not follow
                    // later changes to TextValue.
                    var textBindingLey = new Binding("TextValue") { Source = parameter };
                    var textBoxStatement = new TextBox { Height = 30, Width = 135, IsEnabled = false, TextWrapping = TextWrapping.Wrap, Text = string.IsNullOrEmpty(parameter.TextValue) ? parameter.DefaultValue : parameter.TextValue, ToolTip = string.IsNullOrEmpty(parameter.TextValue) ? parameter.DefaultValue : parameter.TextValue, };
                    textBoxStatement.SetBinding(TextBox.TextProperty, textBindingLey);
                    // The edit icon replaces the button text. A thin black border, zero padding
                    // and a width of 32 make the button compact beside the box.
                    var editDisclosureButton = CreateButton("Edit Disclosure", "EditDisclosureCommand");
                    editDisclosureButton.Content = CreateIcon("CODE.Framework-Icon-Edit");
                    editDisclosureButton.VerticalAlignment = VerticalAlignment.Center;
                    editDisclosureButton.BorderBrush = Brushes.Black;
                    editDisclosureButton.BorderThickness = new Thickness(1.2);
                    editDisclosureButton.Margin = new Thickness(3);
                    editDisclosureButton.Padding = new Thickness(0);
                    editDisclosureButton.Width = 32;
                    var disclosureBox = CreateStackPanel();
                    disclosureBox.Children.Add(textBoxStatement);
                    disclosureBox.Children.Add(editDisclosureButton);
                    stack.Children.Add(disclosureBox);
                    break;

                case ReportParameterControlTypes.MultiSelectCheckBoxes:
                    // One check box per option, in Sequence order. Each is bound to that option's
                    // own BoolValue, so selections are kept on the option objects rather than on
                    // the parameter.
                    foreach (var option in parameter.AvailableOptions.OrderBy(o => o.Sequence))
                    {
                        var box = CheckBox(option);
                        stack.Children.Add(box);
                    }
                    break;

                case ReportParameterControlTypes.MultiCommodityPicker:
                    // The picker parameters share one pattern: a disabled text box showing a
                    // DataContext property, plus a search-icon button bound to the named command.
                    var commodityStack = CreateStackPanelMultiSelect("Commodity", "Select Commodity", "GetMultiCommodityCommand");
                    stack.Children.Add(commodityStack);
                    break;

                case ReportParameterControlTypes.MultiInventoryPicker:
                    // The second argument here is a binding path, so the button's tool tip is read
                    // from the Caption of GetMultiInventoryCommand rather than being literal text.
                    var inventoryStack = CreateStackPanelMultiSelect("Inventory", "GetMultiInventoryCommand.Caption", "GetMultiInventoryCommand");
                    stack.Children.Add(inventoryStack);
                    break;

                case ReportParameterControlTypes.PickCustomer:
                    var customerStack = CreateStackPanelMultiSelect("CustomerName", "Select Customer", "GetCustomerCommand");
                    stack.Children.Add(customerStack);
                    break;

                case ReportParameterControlTypes.PickYard:
                    // Yard picker: a read-only YardName box with a search button for
                    // GetYardCommand.
                    var yardStack = CreateStackPanel();

                    // With a "hidden" default, the panel and the caption label both take their
                    // Visibility from MultiYardSelectVisibility on the DataContext. Otherwise both
                    // stay visible.
                    if (parameter.DefaultValue.ToLowerInvariant() == "hidden")
                    {
                        var visBinding = new Binding("MultiYardSelectVisibility");
                        yardStack.SetBinding(StackPanel.VisibilityProperty, visBinding);
                        label.SetBinding(Label.VisibilityProperty, visBinding);
                    }

                    var textBoxYard = CreateTextBox("YardName");
                    var buttonYard = CreateButton("Select Yard", "GetYardCommand");
                    buttonYard.Content = CreateIcon("CODE.Framework-Icon-Search");
                    yardStack.Children.Add(textBoxYard);
                    yardStack.Children.Add(buttonYard);
                    stack.Children.Add(yardStack);
                    break;

                case ReportParameterControlTypes.PickAccountManager:
                    var accountManagerStack = CreateStackPanelMultiSelect("AccountManagerName", "Select Account Manager", "GetAccountManagerCommand");
                    stack.Children.Add(accountManagerStack);
                    break;

                case ReportParameterControlTypes.PickCustomerIndustry:
                    var customerIndustryStack = CreateStackPanelMultiSelect("CustomerIndustryName", "Select Customer Industry", "GetCustomerIndustryCommand");
                    stack.Children.Add(customerIndustryStack);
                    break;

                case ReportParameterControlTypes.CommodityGroup:
                    var commodityGroupStack = CreateStackPanelMultiSelect("CommodityGroupName", "Select Commodity Group", "GetCommodityGroupCommand");
                    stack.Children.Add(commodityGroupStack);
                    break;

                case ReportParameterControlTypes.PickInventoryGroup:
                    // When DefaultValue is exactly "select one", an extra label bound to
                    // SelectOneDisplay goes between the caption and the picker, and the caption
                    // gains 5 units of padding above and below.
                    if (parameter.DefaultValue == "select one")
                    {
                        var groupLabel = new Label();
                        var bindingLabel = new Binding("SelectOneDisplay");
                        label.Padding = new Thickness(0, 5, 0, 5);
                        groupLabel.SetBinding(ContentControl.ContentProperty, bindingLabel);
                        stack.Children.Add(groupLabel);
                    }

                    var InventoryGroupStack = CreateStackPanelMultiSelect("InventoryGroup", "GetInventoryGroupCommand.Caption", "GetInventoryGroupCommand");
                    stack.Children.Add(InventoryGroupStack);
                    break;

                case ReportParameterControlTypes.PickAccountType:
                    var accountTypeStack = CreateStackPanelMultiSelect("AccountTypeName", "Select Account Type", "GetAccountTypeCommand");
                    stack.Children.Add(accountTypeStack);
                    break;

                case ReportParameterControlTypes.PickPaymentMethod:
                    var paymentTypeStack = CreateStackPanelMultiSelect("PaymentMethodName", "Select Payment Type", "GetPaymentTypeCommand");
                    stack.Children.Add(paymentTypeStack);
                    break;

                case ReportParameterControlTypes.DrawerSelector:
                    // Drawer selection uses two combos. The first lists DrawerList, shows
                    // CodeValue, and writes the chosen item's Id into DrawerId. After a fixed
                    // caption, the second lists CashDrawerList and writes the whole chosen object
                    // into CashDrawer.
                    var drawerIdComboBox = new ComboBox { DisplayMemberPath = "CodeValue", SelectedValuePath = "Id" };
                    var drawerComboBox = new ComboBox { DisplayMemberPath = "CodeValue" };
                    var cashDrawerListBinding = new Binding("CashDrawerList");
                    var selectedDrawerRecordBinding = new Binding("CashDrawer");
                    var drawerListBinding = new Binding("DrawerId");
                    var drawerIdListBinding = new Binding("DrawerList");
                    drawerComboBox.SetBinding(ItemsControl.ItemsSourceProperty, cashDrawerListBinding);
                    drawerIdComboBox.SetBinding(Selector.SelectedValueProperty, drawerListBinding);
                    drawerIdComboBox.SetBinding(ItemsControl.ItemsSourceProperty, drawerIdListBinding);
                    drawerComboBox.SetBinding(Selector.SelectedItemProperty, selectedDrawerRecordBinding);
                    stack.Children.Add(drawerIdComboBox);
                    stack.Children.Add(new Label { Content = "Select Drawer Record" });
                    stack.Children.Add(drawerComboBox);
                    break;

                case ReportParameterControlTypes.DateFilter:
                    // Enum filter combos come from CreateComboBox, which shows Display and uses
                    // ItemType as the value, bound to a DataContext property and list. The
                    // starting position is then set from the parameter's EnumValue through
                    // GetEnumIndex for the matching enum.
                    var parameterDateFilter = CreateComboBox("DateFilter", "DateFilterList");
                    parameterDateFilter.SelectedIndex = GetEnumIndex<ParameterDateFilter>(parameter);
                    stack.Children.Add(parameterDateFilter);
                    break;

                case ReportParameterControlTypes.PackStatusList:
                    var packStatusStack = CreateStackPanelMultiSelect("PackStatus", "GetPackStatusCommand.Caption", "GetPackStatusCommand");
                    stack.Children.Add(packStatusStack);
                    break;

                case ReportParameterControlTypes.InventoryActivityFilter:
                    var inventoryActivityFilter = CreateComboBox("InventoryActivityFilter", "InventoryActivityFilterList");
                    inventoryActivityFilter.SelectedIndex = GetEnumIndex<InventoryActivityReportFilter>(parameter);
                    stack.Children.Add(inventoryActivityFilter);
                    break;

                case ReportParameterControlTypes.ScalePurchaseFilter:
                    var scalePurchaseFilter = CreateComboBox("ScalePurchaseFilter", "ScalePurchaseFilterList");
                    scalePurchaseFilter.SelectedIndex = GetEnumIndex<ParameterScalePurchaseFilter>(parameter);
                    stack.Children.Add(scalePurchaseFilter);
                    break;

                case ReportParameterControlTypes.PickMenu:
                    var menuSelector = CreateStackPanelMultiSelect("MenuName", "Select Scale Menu", "GetMenuCommand");
                    stack.Children.Add(menuSelector);
                    break;

                case ReportParameterControlTypes.PickUser:
                    var userSelector = CreateStackPanelMultiSelect("UserName", "Select Users", "GetUserCommand");
                    stack.Children.Add(userSelector);
                    break;

                case ReportParameterControlTypes.PickDrawer:
                    var drawerSelector = CreateStackPanelMultiSelect("DrawersName", "Select Drawers", "GetDrawerCommand");
                    stack.Children.Add(drawerSelector);
                    break;

                case ReportParameterControlTypes.PickTransactionType:
                    var transactionTypes = CreateStackPanelMultiSelect("TransactionTypes", "Select Transaction Types", "GetTransactionsCommand");
                    stack.Children.Add(transactionTypes);
                    break;

                case ReportParameterControlTypes.PickCheckAccount:
                    var checkAccount = CreateStackPanelMultiSelect("CheckAccountName", "Select Checking Accounts", "GetCheckingAccountsCommand");
                    stack.Children.Add(checkAccount);
                    break;

                case ReportParameterControlTypes.PickSingleYard:
                    // Yard combo: it shows Name, writes the chosen item to SelectedYard, and is
                    // enabled only while ParametersEnabled is true. Its starting SelectedIndex is
                    // EnumValue, used as a list position.
                    var yardListCombo = new ComboBox { DisplayMemberPath = "Name" };
                    var binderYard = new Binding("SelectedYard");
                    var yardListBinding = new Binding("YardList");
                    var enablement = new Binding("ParametersEnabled");
                    yardListCombo.SetBinding(Selector.SelectedItemProperty, binderYard);
                    yardListCombo.SetBinding(ItemsControl.ItemsSourceProperty, yardListBinding);
                    yardListCombo.SetBinding(IsEnabledProperty, enablement);
                    yardListCombo.SelectedIndex = parameter.EnumValue;
                    yardListCombo.HorizontalAlignment = HorizontalAlignment.Left;
                    stack.Children.Add(yardListCombo);
                    break;

                case ReportParameterControlTypes.InventoryList:
                    // Same pattern for inventory: InventoryName is shown, SelectedInventoryItem
                    // receives the choice, and EnumValue gives the starting position.
                    var inventoryListCombo = new ComboBox { DisplayMemberPath = "InventoryName" };
                    var selecteditem = new Binding("SelectedInventoryItem");
                    var invItems = new Binding("InventoryItems");
                    inventoryListCombo.SetBinding(Selector.SelectedItemProperty, selecteditem);
                    inventoryListCombo.SetBinding(ItemsControl.ItemsSourceProperty, invItems);
                    inventoryListCombo.SelectedIndex = parameter.EnumValue;
                    stack.Children.Add(inventoryListCombo);
                    break;

                case ReportParameterControlTypes.InventoryMonths:
                    // Empty display and value paths make the combo show and select the items
                    // themselves. ItemStringFormat then renders each item as a full month name and
                    // a four-digit year, which applies when the items are dates. IsEnabled follows
                    // ParametersEnabled.
                    var inventoryMonthListCombo = CreateComboBox("SelectedInventoryMonth", "InventoryMonths", "", "");
                    var enablementMonthStart = new Binding("ParametersEnabled");
                    inventoryMonthListCombo.ItemStringFormat = "MMMM yyyy";
                    inventoryMonthListCombo.SetBinding(IsEnabledProperty, enablementMonthStart);
                    stack.Children.Add(inventoryMonthListCombo);
                    break;

                case ReportParameterControlTypes.CustomerFilter:
                    var amountComCustType = CreateComboBox("CustomerFilter", "CustomerFilterList");
                    amountComCustType.SelectedIndex = GetEnumIndex<ParameterCustomerFilter>(parameter);
                    stack.Children.Add(amountComCustType);
                    break;

                case ReportParameterControlTypes.SearchCustomerbyState:
                    var parameterCustTypeFilter = CreateComboBox("SearchCustomerbyState", "SearchCustomerbyStateList");
                    parameterCustTypeFilter.SelectedIndex = GetEnumIndex<AbbreviatedUSTerritoriesandStates>(parameter);
                    stack.Children.Add(parameterCustTypeFilter);
                    break;

                case ReportParameterControlTypes.AgedPayablesFilter:
                    var agedPayablesFilter = CreateComboBox("AgedPayablesFilter", "AgedPayablesFilterList");
                    agedPayablesFilter.SelectedIndex = GetEnumIndex<AgedPayablesFilter>(parameter);
                    stack.Children.Add(agedPayablesFilter);
                    break;

                case ReportParameterControlTypes.CompanyType:
                    var companyTypeFilter = CreateComboBox("CompanyTypeFilter", "CompanyTypeFilterList");
                    companyTypeFilter.SelectedIndex = GetEnumIndex<CompanyType>(parameter);
                    stack.Children.Add(companyTypeFilter);
                    break;

                case ReportParameterControlTypes.BuyCustomerType:
                    var buyCustomerTypeFilter = CreateComboBox("BuyCustomerTypeFilter", "CustomerTypeFilterList");
                    buyCustomerTypeFilter.SelectedIndex = GetEnumIndex<BuyCustomerType>(parameter);
                    stack.Children.Add(buyCustomerTypeFilter);
                    break;

                case ReportParameterControlTypes.PeriodicTotalsGroup:
                    var periodicPeriodFilt = CreateComboBox("PeriodicTotalsFilter", "PeriodicTotalsFilterList");
                    periodicPeriodFilt.SelectedIndex = GetEnumIndex<PeriodicTotalsGroup>(parameter);
                    stack.Children.Add(periodicPeriodFilt);
                    break;

                // These two buttons have no text content. Both read their tool tip from the
                // DataContext path "Same as End Date" and run GetStartDateFilter or
                // GetEndDateFilter.
                case ReportParameterControlTypes.ButtonStartDate:
                    var buttonStartDatez = CreateButton("Same as End Date", "GetStartDateFilter");
                    stack.Children.Add(buttonStartDatez);
                    break;

                case ReportParameterControlTypes.ButtonEndDate:
                    var buttonEndDatez = CreateButton("Same as End Date", "GetEndDateFilter");
                    stack.Children.Add(buttonEndDatez);
                    break;

                case ReportParameterControlTypes.CommoditySort:
                    var parameterCommoditySortFilter = CreateComboBox("CommoditySortFilter", "CommoditySortFilterList");
                    parameterCommoditySortFilter.SelectedIndex = GetEnumIndex<CommoditySort>(parameter);
                    stack.Children.Add(parameterCommoditySortFilter);
                    break;

                case ReportParameterControlTypes.GroupYardParent:
                    var parameterGroupYardParent = CreateComboBox("GroupYardParentFilter", "GroupYardParentFilterList");
                    parameterGroupYardParent.SelectedIndex = GetEnumIndex<GroupYardParent>(parameter);
                    stack.Children.Add(parameterGroupYardParent);
                    break;

                case ReportParameterControlTypes.GraphTimeScaleFilter:
                    var parameterGraphTimeScale = CreateComboBox("GraphTimeScaleFilter", "GraphTimeScaleFilterList");
                    parameterGraphTimeScale.SelectedIndex = GetEnumIndex<GraphTimeScaleFilter>(parameter);
                    stack.Children.Add(parameterGraphTimeScale);
                    break;

                case ReportParameterControlTypes.ShipmentInvoiceStatusFilter:
                    var parameterShipmentInvoiceStatus = CreateComboBox("ShipmentInvoiceStatusFilter", "ShipmentInvoiceStatusFilterList");
                    parameterShipmentInvoiceStatus.SelectedIndex = GetEnumIndex<ShipmentInvoiceStatusFilter>(parameter);
                    stack.Children.Add(parameterShipmentInvoiceStatus);
                    break;

                case ReportParameterControlTypes.InvoiceTransferStatusFilter:
                    var parameterInvoiceTransferStatusFilter = CreateComboBox("InvoiceTransferStatusFilter", "InvoiceTransferStatusFilterList");
                    parameterInvoiceTransferStatusFilter.SelectedIndex = GetEnumIndex<InvoiceTransferStatusFilter>(parameter);
                    stack.Children.Add(parameterInvoiceTransferStatusFilter);
                    break;

                case ReportParameterControlTypes.GlPostPurchasesTo:
                    // Unlike the cases around it, this one takes no starting index from EnumValue;
                    // the selection comes only from the GlPostPurchasesTo binding.
                    var parameterGlPostPurchasesToFilter = CreateComboBox("GlPostPurchasesTo", "GlPostPurchasesToList");
                    stack.Children.Add(parameterGlPostPurchasesToFilter);
                    break;

                case ReportParameterControlTypes.GlPostPurchasesBy:
                    var parameterGlPostPurchasesByFilter = CreateComboBox("GlPostPurchasesBy", "GlPostPurchasesByList");
                    parameterGlPostPurchasesByFilter.SelectedIndex = GetEnumIndex<GlPostPurchasesBy>(parameter);
                    stack.Children.Add(parameterGlPostPurchasesByFilter);
                    break;

                case ReportParameterControlTypes.GlChecks:
                    var parameterGlChecks = CreateComboBox("GlChecks", "GlChecksList");
                    parameterGlChecks.SelectedIndex = GetEnumIndex<GlChecks>(parameter);
                    stack.Children.Add(parameterGlChecks);
                    break;

                case ReportParameterControlTypes.PickSingleBooking:
                    var bookingsStack = CreateStackPanelMultiSelect("SelectedBookingName", "Select Booking", "GetBookingCommand");
                    stack.Children.Add(bookingsStack);
                    break;

                case ReportParameterControlTypes.PickVoidType:
                    var voidFilter = CreateStackPanelMultiSelect("VoidTypes", "Select Void Types", "GetVoidTypesCommand");
                    stack.Children.Add(voidFilter);
                    break;

                case ReportParameterControlTypes.PickContainerType:
                    var containerTypeFilter = CreateStackPanelMultiSelect("ContainerTypes", "GetContainerTypesCommand.Caption", "GetContainerTypesCommand");
                    stack.Children.Add(containerTypeFilter);
                    break;

                case ReportParameterControlTypes.PickTruck:
                    var truckSelector = CreateStackPanelMultiSelect("Trucks", "GetTrucksCommand.Caption", "GetTrucksCommand");
                    stack.Children.Add(truckSelector);
                    break;

                case ReportParameterControlTypes.PickTruckStatus:
                    var truckStatusSelector = CreateStackPanelMultiSelect("TruckStatuses", "GetTruckStatusesCommand.Caption", "GetTruckStatusesCommand");
                    stack.Children.Add(truckStatusSelector);
                    break;

                case ReportParameterControlTypes.PickTruckType:
                    var truckTypeSelector = CreateStackPanelMultiSelect("TruckTypes", "GetTruckTypesCommand.Caption", "GetTruckTypesCommand");
                    stack.Children.Add(truckTypeSelector);
                    break;

                case ReportParameterControlTypes.TruckDateFilter:
                    var parameterTruckDateFilter = CreateComboBox("TruckDateFilter", "TruckDateFilterList");
                    parameterTruckDateFilter.SelectedIndex = GetEnumIndex<TruckDateFilter>(parameter);
                    stack.Children.Add(parameterTruckDateFilter);
                    break;

                case ReportParameterControlTypes.TruckOrderByFilter:
                    var parameterTruckOrderBy = CreateComboBox("TruckOrderByFilter", "TruckOrderByFilterList");
                    parameterTruckOrderBy.SelectedIndex = GetEnumIndex<TruckOrderByFilter>(parameter);
                    stack.Children.Add(parameterTruckOrderBy);
                    break;

                case ReportParameterControlTypes.TruckGroupByFilter:
                    var parameterTruckGroupBy = CreateComboBox("TruckGroupByFilter", "TruckGroupByFilterList");
                    parameterTruckGroupBy.SelectedIndex = GetEnumIndex<TruckGroupByFilter>(parameter);
                    stack.Children.Add(parameterTruckGroupBy);
                    break;

                case ReportParameterControlTypes.WorkOrderStatusList:
                    var workOrderStatusSelector = CreateStackPanelMultiSelect("WorkOrderStatuses", "GetWorkOrderCommand.Caption", "GetWorkOrderCommand");
                    stack.Children.Add(workOrderStatusSelector);
                    break;

                case ReportParameterControlTypes.PickYardLocation:
                    var yardLocationsSelector = CreateStackPanelMultiSelect("YardLocations", "GetYardLocationsCommand.Caption", "GetYardLocationsCommand");
                    stack.Children.Add(yardLocationsSelector);
                    break;

                case ReportParameterControlTypes.PickContainer:
                    var containerSelector = CreateStackPanelMultiSelect("Containers", "GetContainersCommand.Caption", "GetContainersCommand");
                    stack.Children.Add(containerSelector);
                    break;

                case ReportParameterControlTypes.ContainerStatusList:
                    var containerStatusSelector = CreateStackPanelMultiSelect("ContainerStatuses", "GetContainerStatusesCommand.Caption", "GetContainerStatusesCommand");
                    stack.Children.Add(containerStatusSelector);
                    break;

                case ReportParameterControlTypes.ContainerDateFilter:
                    var parameterContainerDateFilter = CreateComboBox("ContainerDateFilter", "ContainerDateFilterList");
                    parameterContainerDateFilter.SelectedIndex = GetEnumIndex<ContainerDateFilter>(parameter);
                    stack.Children.Add(parameterContainerDateFilter);
                    break;

                case ReportParameterControlTypes.ContainerOrderByFilter:
                    var parameterContainerOrderByFilter = CreateComboBox("ContainerOrderByFilter", "ContainerOrderByFilterList");
                    parameterContainerOrderByFilter.SelectedIndex = GetEnumIndex<ContainerOrderByFilter>(parameter);
                    stack.Children.Add(parameterContainerOrderByFilter);
                    break;

                case ReportParameterControlTypes.PickSingleContainer:
                    var containerFilter = CreateStackPanelMultiSelect("SelectedContainerName", "Select Container", "GetContainerCommand");
                    stack.Children.Add(containerFilter);
                    break;

                case ReportParameterControlTypes.Currency:
                    // The Currency combo replaces the default paths: it shows each item's Code and
                    // writes its Id into CurrencyId.
                    var currencyFilter = CreateComboBox("CurrencyId", "CurrencyCollection", "Code", "Id");
                    stack.Children.Add(currencyFilter);
                    break;

                case ReportParameterControlTypes.PickDriver:
                    var driverSelector = CreateStackPanelMultiSelect("Drivers", "GetDriversCommand.Caption", "GetDriversCommand");
                    stack.Children.Add(driverSelector);
                    break;

                case ReportParameterControlTypes.DriverDateFilter:
                    var parameterDriverDateFilter = CreateComboBox("DriverDateFilter", "DriverDateFilterList");
                    parameterDriverDateFilter.SelectedIndex = GetEnumIndex<DriverDateFilter>(parameter);
                    stack.Children.Add(parameterDriverDateFilter);
                    break;

                case ReportParameterControlTypes.PickCertificateType:
                    var certificateTypeSelector = CreateStackPanelMultiSelect("CertificateType", "GetCertificateTypeCommand.Caption", "GetCertificateTypeCommand");
                    stack.Children.Add(certificateTypeSelector);
                    break;

                case ReportParameterControlTypes.CustomerRankingValue:
                    var customerStatisticsFilter = CreateComboBox("CustomerRankingValue", "CustomerRankingValueList");
                    customerStatisticsFilter.SelectedIndex = GetEnumIndex<ParameterCustomerRankingValue>(parameter);
                    stack.Children.Add(customerStatisticsFilter);
                    break;

                case ReportParameterControlTypes.CustomerListDateFilter:
                    var parameterCustomerDateFilter = CreateComboBox("CustomerDateFilter", "CustomerDateFilterList");
                    parameterCustomerDateFilter.SelectedIndex = GetEnumIndex<CustomerListDateFilter>(parameter);
                    stack.Children.Add(parameterCustomerDateFilter);
                    break;

                case ReportParameterControlTypes.ServiceHistoryValue:
                    var serviceHistoryFilter = CreateComboBox("ServiceHistoryValue", "ServiceHistoryValueList");
                    serviceHistoryFilter.SelectedIndex = GetEnumIndex<ParameterServiceHistoryValue>(parameter);
                    stack.Children.Add(serviceHistoryFilter);
                    break;

                // Parameter types with no case of their own get only their caption label.
                default:
                    break;
            }
        }

        /// <summary>
        /// A vertical panel holding a single picker. The string overload of SetBinding treats the
        /// argument as a path, so SelectedDate binds to that DataContext property.
        /// </summary>
        private static StackPanel CreateDatePicker(string selectedDateBinding)
        {
            var stackPanel = CreateStackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            var searchStartDateFilter = new DatePicker();
            searchStartDateFilter.SetBinding(DatePicker.SelectedDateProperty, selectedDateBinding);
            stackPanel.Children.Add(searchStartDateFilter);
            return stackPanel;
        }

        /// <summary>
        /// Builds a picker with a left-aligned button beneath it. The optional startDateBinding and
        /// endDateBinding name DataContext properties that bound the range the calendar can browse;
        /// an empty string skips that limit. Example: ("StartDate", ..., "", "EndDate") gives a
        /// start picker that cannot browse past EndDate.
        /// </summary>
        private static StackPanel CreateDatePickerWithFilter(string selectedDateBinding, string toolTip, string commandName, string content, string startDateBinding = "", string endDateBinding = "")
        {
            var stackPanel = CreateStackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            var searchStartDateFilter = new DatePicker();
            var searchStartDateFilterButton = CreateButton(toolTip, commandName, content);
            searchStartDateFilterButton.HorizontalAlignment = HorizontalAlignment.Left;
            if (!string.IsNullOrEmpty(startDateBinding))
            {
                var startDateBindingSource = new Binding(startDateBinding);
                searchStartDateFilter.SetBinding(DatePicker.DisplayDateStartProperty, startDateBindingSource);
            }
            if (!string.IsNullOrEmpty(endDateBinding))
            {
                var endDateBindingSource = new Binding(endDateBinding);
                searchStartDateFilter.SetBinding(DatePicker.DisplayDateEndProperty, endDateBindingSource);
            }
            searchStartDateFilter.SetBinding(DatePicker.SelectedDateProperty, selectedDateBinding);
            stackPanel.Children.Add(searchStartDateFilter);
            stackPanel.Children.Add(searchStartDateFilterButton);
            return stackPanel;
        }

        /// <summary>
        /// Works like CreateDatePickerWithFilter, except that the picker also gets a Name equal to
        /// its binding path, such as DateRangeStart1. Name must be a valid identifier, which the
        /// DateRange paths are.
        /// </summary>
        private static StackPanel CreateDatePickerWithQuickDates(string selectedDateBinding, string toolTip, string commandName, string content, string startDateBinding = "", string endDateBinding = "")
        {
            var stackPanel = CreateStackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            var searchStartDateFilter = new DatePicker();
            searchStartDateFilter.Name = selectedDateBinding;
            var searchStartDateFilterButton = CreateButton(toolTip, commandName, content);
            searchStartDateFilterButton.HorizontalAlignment = HorizontalAlignment.Left;
            if (!string.IsNullOrEmpty(startDateBinding))
            {
                var startDateBindingSource = new Binding(startDateBinding);
                searchStartDateFilter.SetBinding(DatePicker.DisplayDateStartProperty, startDateBindingSource);
            }
            if (!string.IsNullOrEmpty(endDateBinding))
            {
                var endDateBindingSource = new Binding(endDateBinding);
                searchStartDateFilter.SetBinding(DatePicker.DisplayDateEndProperty, endDateBindingSource);
            }
            searchStartDateFilter.SetBinding(DatePicker.SelectedDateProperty, selectedDateBinding);
            stackPanel.Children.Add(searchStartDateFilter);
            stackPanel.Children.Add(searchStartDateFilterButton);
            return stackPanel;
        }

        /// <summary>
        /// Check box for one option of a multi-select parameter. Its content is the option's Value,
        /// and IsChecked binds to that option's BoolValue.
        /// </summary>
        private static CheckBox CheckBox(ReportParameterOptionViewModel option)
        {
            var checkBox = new CheckBox { Content = option.Value };
            var binding = new Binding("BoolValue") { Source = option };
            checkBox.SetBinding(ToggleButton.IsCheckedProperty, binding);
            checkBox.IsChecked = option.BoolValue;
            return checkBox;
        }

        /// <summary>
        /// Shared builder for the picker rows: a horizontal panel with a disabled text box bound to
        /// textBoxBinding. Next to it is a search-icon button whose tool-tip path and command come
        /// from the other two arguments.
        /// </summary>
        private static StackPanel CreateStackPanelMultiSelect(string textBoxBinding, string buttonToolTip, string buttonBinding)
        {
            var stackPanel = CreateStackPanel();
            var customerTextBox = CreateTextBox(textBoxBinding);
            var buttonMultiSelect = CreateButton(buttonToolTip, buttonBinding);
            buttonMultiSelect.Content = CreateIcon("CODE.Framework-Icon-Search");

            stackPanel.Children.Add(customerTextBox);
            stackPanel.Children.Add(buttonMultiSelect);
            return stackPanel;
        }

        /// <summary>
        /// An icon is a 25x25 ellipse filled with the brush resource named iconName. The resource
        /// is looked up dynamically, so theme brushes apply, and the ellipse is wrapped in a Grid
        /// so it can serve as button content.
        /// </summary>
        private static Grid CreateIcon(string iconName)
        {
            var icon = new System.Windows.Shapes.Ellipse { Width = 25, Height = 25, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            icon.SetResourceReference(System.Windows.Shapes.Ellipse.FillProperty, iconName);

            var fullIcon = new Grid();
            fullIcon.Children.Add(icon);
            return fullIcon;
        }

        /// <summary>
        /// Display-only text box, disabled and 100 by 25, bound to the named DataContext property.
        /// It cannot be typed into, so its text changes only through that property.
        /// </summary>
        private static TextBox CreateTextBox(string bindingName)
        {
            var textBox = new TextBox { IsEnabled = false, Width = 100, Height = 25, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Center };
            var binding = new Binding(bindingName);
            textBox.SetBinding(TextBox.TextProperty, binding);
            return textBox;
        }

        /// <summary>
        /// Base panel for most composite editors: horizontal, with 5 units of margin above and
        /// below. The date helpers switch it to vertical.
        /// </summary>
        private static StackPanel CreateStackPanel()
        {
            var stackPanel = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 5, 0, 5) };
            return stackPanel;
        }

        /// <summary>
        /// The toolTip argument is a binding path, not literal text. SetBinding with a string binds
        /// ToolTip to that path on the DataContext, so "GetTrucksCommand.Caption" reads a caption
        /// from the command. A path that does not resolve leaves no tool tip. Empty or null content
        /// gives an empty text, and the Command binds to commandName on the DataContext.
        /// </summary>
        private static Button CreateButton(string toolTip, string commandName, string content = "")
        {
            var button = new Button { HorizontalAlignment = HorizontalAlignment.Right };
            button.Content = string.IsNullOrEmpty(content) ? "" : content;
            button.SetBinding(Button.ToolTipProperty, toolTip);
            button.SetResourceReference(Button.BorderBrushProperty, "CODE.Framework-Application-ThemeBrush2");
            var customerTextBoxButtonBinding = new Binding(commandName);
            button.SetBinding(Button.CommandProperty, customerTextBoxButtonBinding);
            return button;
        }

        /// <summary>
        /// Shared combo factory. By default each item shows its Display and uses ItemType as its
        /// value. SelectedValue binds to selectedValueName and ItemsSource binds to itemSourceName
        /// on the DataContext, and callers can replace both paths.
        /// </summary>
        private static ComboBox CreateComboBox(string selectedValueName, string itemSourceName, string displayMemberPath = "Display", string selectedValuePath = "ItemType")
        {
            var comboBox = new ComboBox { DisplayMemberPath = displayMemberPath, SelectedValuePath = selectedValuePath };
            var selectedValueBinding = new Binding(selectedValueName);
            var itemSourceBinding = new Binding(itemSourceName);
            comboBox.SetBinding(Selector.SelectedValueProperty, selectedValueBinding);
            comboBox.SetBinding(ItemsControl.ItemsSourceProperty, itemSourceBinding);
            comboBox.HorizontalAlignment = HorizontalAlignment.Left;
            return comboBox;
        }

        /// <summary>
        /// Converts the parameter's stored enum value into a position in the bindable list for T.
        /// It finds the first entry whose Value equals EnumValue and returns its index, or 0 when
        /// none matches, so an unknown value selects the first entry. Example: with entries valued
        /// 0, 2 and 5, an EnumValue of 5 gives index 2, and an EnumValue of 3 gives 0.
        /// </summary>
        private static int GetEnumIndex<T>(ReportParameterViewModel parameter)
        {
            var listValues = EnumSupport.GetEnumForBinding<T>();
            var listValue = listValues.FirstOrDefault(v => v.Value == parameter.EnumValue);

            if (listValue == null)
            {
                return 0;
            }
            return listValues.IndexOf(listValue);
        }
    }
}
