namespace FenlaRa.Client.BackOffice.Wpf.Models.RulesEngine
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class ViewParameterSet<T> { public ViewParameterSet(T value) { Value = value; } public T Value { get; } }

    public class ViewParameterSet<T1, T2>
    {
        public ViewParameterSet(T1 value1, T2 value2) { Value1 = value1; Value2 = value2; }
        public T1 Value1 { get; }
        public T2 Value2 { get; }
    }
}
