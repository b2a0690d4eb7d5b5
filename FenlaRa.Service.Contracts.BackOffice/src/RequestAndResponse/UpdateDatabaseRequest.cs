/*
 * Request describing a database update through an UpdateType value plus a from-version and a
 * to-version.
 */
#region

using System;
using System.Runtime.Serialization;
using System.ServiceModel;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class UpdateDatabaseRequest : BaseRequest
    {
        public UpdateDatabaseRequest()
        {
            // new Version() gives 0.0, with Major and Minor at 0 and Build and Revision at -1, so
            // both versions start non-null.
            UpdateFromVersion = new Version();
            UpdateToVersion = new Version();
        }

        [DataMember(IsRequired = true)]
        public UpdateType UpdateType { get; set; }


        [DataMember(IsRequired = true)]
        public Version UpdateFromVersion { get; set; }


        [DataMember(IsRequired = true)]
        public Version UpdateToVersion { get; set; }
    }
}
