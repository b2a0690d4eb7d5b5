/*
 * Holds a processing status and a net weight string, defaulting to Processed with no weight, and
 * joins both into one display line.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class PackProcessDataModel
    {
        public PackProcessDataModel()
        {
            ProcessStatus = PackProcessStatus.Processed;
            NetWeight = string.Empty;
        }

        public PackProcessStatus ProcessStatus { get; set; }
        public string NetWeight { get; set; }

        /// <summary>
        /// With the constructor defaults this reads "Processed " with a trailing space, because
        /// NetWeight starts empty.
        /// </summary>
        public string Display { get { return ProcessStatus.ToString() + " " + NetWeight; } }
    }
}
