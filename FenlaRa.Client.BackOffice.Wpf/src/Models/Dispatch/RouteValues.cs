/*
 * Small generic value holders that are filled once through their constructors and then exposed as
 * read-only properties. Single-value holders expose their value as Id or Value, and the two-value
 * holders expose Value1 and Value2.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class IdKey<T> { public IdKey(T id) { Id = id; } public T Id { get; } }
    public class PrimaryKey<T> { public PrimaryKey(T id) { Id = id; } public T Id { get; } }
    public class RootIdParameters<T> { public RootIdParameters(T id) { Id = id; } public T Id { get; } }
    public class SingleParameter<T> { public SingleParameter(T id) { Id = id; } public T Id { get; } }
    public class PassData<T> { public PassData(T value) { Value = value; } public T Value { get; } }
    public class BindingModel<T> { public BindingModel(T value) { Value = value; } public T Value { get; } }
    public class BackOfficeMessage<T> { public BackOfficeMessage(T value) { Value = value; } public T Value { get; } }
    public class BindingTargetX<T> { public BindingTargetX(T value) { Value = value; } public T Value { get; } }

    /// <summary>
    /// This is a separate type from the one-parameter BindingTargetX, told apart by its number of
    /// type parameters.
    /// </summary>
    public class BindingTargetX<T1, T2>
    {
        public BindingTargetX(T1 value1, T2 value2) { Value1 = value1; Value2 = value2; }
        public T1 Value1 { get; }
        public T2 Value2 { get; }
    }

    /// <summary>
    /// Holds the two values in constructor order, Value1 first.
    /// </summary>
    public class ParameterPair<T1, T2>
    {
        public ParameterPair(T1 value1, T2 value2) { Value1 = value1; Value2 = value2; }
        public T1 Value1 { get; }
        public T2 Value2 { get; }
    }
}
