/*
 * Carries a single blob id string, empty until set.
 */
namespace FenlaRa.Client.BackOffice.Wpf
{
    public class JpeggerBlobDataModel
    {
        public string Blob_Id { get; set; }

        public JpeggerBlobDataModel()
        {
            Blob_Id = string.Empty;
        }
    }
}
