/*
 * Immutable wrappers for one, two or four values, each value set once through the constructor and
 * exposed as Value or as Value1 to Value4.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class Parameter<T> { public Parameter(T value) { Value = value; } public T Value { get; } }
    /// <summary>
    /// These single-value classes have the same shape as Parameter&lt;T&gt;, and only the name
    /// differs.
    /// </summary>
    public class ModelParameter<T> { public ModelParameter(T value) { Value = value; } public T Value { get; } }
    public class ActionArgs<T> { public ActionArgs(T value) { Value = value; } public T Value { get; } }
    public class ModelArgs<T> { public ModelArgs(T value) { Value = value; } public T Value { get; } }
    public class Wrapper<T> { public Wrapper(T value) { Value = value; } public T Value { get; } }

    /// <summary>
    /// This class shares its name with the single-value ModelParameter&lt;T&gt;; C# tells the two
    /// apart by their number of type arguments.
    /// </summary>
    public class ModelParameter<T1, T2>
    {
        public ModelParameter(T1 value1, T2 value2) { Value1 = value1; Value2 = value2; }
        public T1 Value1 { get; }
        public T2 Value2 { get; }
    }

    public class Pair<T1, T2>
    {
        public Pair(T1 value1, T2 value2) { Value1 = value1; Value2 = value2; }
        public T1 Value1 { get; }
        public T2 Value2 { get; }
    }

    /// <summary>
    /// Value1 to Value4 follow the order of the constructor's arguments.
    /// </summary>
    public class Quadruple<T1, T2, T3, T4>
    {
        public Quadruple(T1 value1, T2 value2, T3 value3, T4 value4) { Value1 = value1; Value2 = value2; Value3 = value3; Value4 = value4; }
        public T1 Value1 { get; }
        public T2 Value2 { get; }
        public T3 Value3 { get; }
        public T4 Value4 { get; }
    }
}
