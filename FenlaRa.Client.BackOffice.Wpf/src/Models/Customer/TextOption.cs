namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    /// Text binding numbers as the callers name them; each value is the number in its name.
    /// </summary>
    public enum TextOption
    {
        TEXT_BINDING_3159 = 3159,
        TEXT_BINDING_6944 = 6944,
        TEXT_BINDING_6945 = 6945,
        TEXT_BINDING_6946 = 6946
    }
}
