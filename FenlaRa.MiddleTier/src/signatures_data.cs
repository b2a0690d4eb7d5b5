/*
 * A flat signature capture record keyed by a named field and its value, holding the signature as
 * raw bytes in vector_sig along with location, timestamps and the same flag fields as
 * shipments_data.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class signatures_data
    {
        public Nullable<int> contract_id { get; set; }
        public int capture_seq_nbr { get; set; }
        /// <summary>
        /// key_field_name and key_field_val are both strings, so this record names the field it
        /// keys on instead of using a typed foreign key.
        /// </summary>
        public string key_field_name { get; set; }
        public string key_field_val { get; set; }
        public string location { get; set; }
        public Nullable<int> image_delayed { get; set; }
        public byte[] vector_sig { get; set; }
        public Nullable<int> needs_forward { get; set; }
        public Nullable<System.DateTime> sys_date_time { get; set; }
        public Nullable<int> blob_id { get; set; }
        public Nullable<byte> hidden { get; set; }
        public string guid { get; set; }
    }
}
