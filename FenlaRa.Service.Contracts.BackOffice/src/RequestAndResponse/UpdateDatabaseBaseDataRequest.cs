#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Loads base data into the database. When IsCustomFile is true, the data comes from
    /// CustomXDocument, an XML document passed as text.
    /// </summary>
    public class UpdateDatabaseBaseDataRequest : BaseRequest
    {
        public UpdateDatabaseBaseDataRequest()
        {
            // Defaults to false, with the document left empty.
            IsCustomFile = false;
            CustomXDocument = string.Empty;
        }

        /// <summary>
        ///     Gets or sets the custom X doc.
        /// </summary>
        /// <value>The custom X doc.</value>
        [DataMember(IsRequired = true)]
        public string CustomXDocument { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is custom file.
        /// </summary>
        /// <value><c>true</c> if this instance is custom file; otherwise, <c>false</c>.</value>
        [DataMember(IsRequired = true)]
        public bool IsCustomFile { get; set; }
    }
}
