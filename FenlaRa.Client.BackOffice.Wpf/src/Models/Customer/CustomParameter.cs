/*
 * Generic holders for one, two or four values, passed as route values. Each value is fixed when
 * the holder is built and can be read only through its property.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    // Route values handed to Controller.Action; they bind to the action's parameters in order.

    public class CustomParameter<T>
    {
        /// <summary>
        /// The setters are private, so a holder's values can't change after construction. The two-
        /// and four-value forms follow the same rule.
        /// </summary>
        public CustomParameter(T value1) { Value1 = value1; }
        public T Value1 { get; private set; }
    }

    public class CustomParameter<T1, T2>
    {
        public CustomParameter(T1 value1, T2 value2) { Value1 = value1; Value2 = value2; }
        public T1 Value1 { get; private set; }
        public T2 Value2 { get; private set; }
    }

    public class CustomParameter<T1, T2, T3, T4>
    {
        public CustomParameter(T1 value1, T2 value2, T3 value3, T4 value4) { Value1 = value1; Value2 = value2; Value3 = value3; Value4 = value4; }
        public T1 Value1 { get; private set; }
        public T2 Value2 { get; private set; }
        public T3 Value3 { get; private set; }
        public T4 Value4 { get; private set; }
    }
}
