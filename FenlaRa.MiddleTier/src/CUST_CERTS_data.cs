/*
 * Carries one flat record of camera-capture data tied to a customer certificate. It has no logic
 * and no links to other classes.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CUST_CERTS_data
    {
        public int capture_seq_nbr { get; set; }
        public string cust_nbr { get; set; }
        public Nullable<System.DateTime> sys_date_time { get; set; }
        public string location { get; set; }
        public string camera_name { get; set; }
        public string camera_group { get; set; }
        public string cert_nbr { get; set; }
        public string last_name { get; set; }
        public string first_name { get; set; }
        public string company { get; set; }
        public string cert_desc { get; set; }
        /// <summary>
        /// Kept as text, unlike sys_date_time, so it must be parsed before any date comparison,
        /// because text order and date order can differ.
        /// </summary>
        public string expire_date { get; set; }
        public Nullable<int> update_flag { get; set; }
        public string file_name { get; set; }
        public Nullable<int> needs_forward { get; set; }
        public Nullable<int> blob_id { get; set; }
        public Nullable<byte> hidden { get; set; }
        public string guid { get; set; }
    }
}
