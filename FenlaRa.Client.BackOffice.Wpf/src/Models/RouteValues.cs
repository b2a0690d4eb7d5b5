/*
 * Generic carriers of route values for Controller.Action, one class per set of parameter names.
 * Each property is lowercase to match its parameter name and is set only by the constructor, so
 * the values cannot change after the object is built. The two-value classes fg and ic take their
 * arguments in the same order as their properties: fg takes id then settingsid, and ic takes
 * settingsid then machineName.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    // Route values handed to Controller.Action; each property binds to the action parameter of
    // the same name and position.

    public class aw<T>
    {
        public aw(T id) { this.id = id; }
        public T id { get; private set; }
    }

    public class bg<T>
    {
        public bg(T contactLookupType) { this.contactLookupType = contactLookupType; }
        public T contactLookupType { get; private set; }
    }

    public class cf<T>
    {
        public cf(T formType) { this.formType = formType; }
        public T formType { get; private set; }
    }

    public class fe<T>
    {
        public fe(T settingsid) { this.settingsid = settingsid; }
        public T settingsid { get; private set; }
    }

    public class fg<T1, T2>
    {
        public fg(T1 id, T2 settingsid) { this.id = id; this.settingsid = settingsid; }
        public T1 id { get; private set; }
        public T2 settingsid { get; private set; }
    }

    public class ic<T1, T2>
    {
        public ic(T1 settingsid, T2 machineName) { this.settingsid = settingsid; this.machineName = machineName; }
        public T1 settingsid { get; private set; }
        public T2 machineName { get; private set; }
    }
}
