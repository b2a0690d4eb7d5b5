namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class BaseModel<T> { public BaseModel(T value) { Value = value; } public T Value { get; } }
}
