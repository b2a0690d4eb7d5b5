namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class Id<T> { public Id(T value) { Value = value; } public T Value { get; } }
    public class TypedDataObject<T> { public TypedDataObject(T value) { Value = value; } public T Value { get; } }
}
