namespace FenlaRa.Client.BackOffice.Wpf.Models.Location
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class ActionParameters<T> { public ActionParameters(T value) { Value = value; } public T Value { get; } }
}
