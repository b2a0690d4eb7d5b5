namespace FenlaRa.Client.BackOffice.Wpf.Models.UserMenu
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class ViewModelParameter<T> { public ViewModelParameter(T value) { Value = value; } public T Value { get; } }
}
