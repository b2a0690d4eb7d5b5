/*
 * Holds one captured record with an int capture_seq_nbr, string id and guid fields, camera and
 * location names, a customer number, name and address, optional forward, blob and hidden values,
 * and a capture time.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class fingerprints_data
    {
        public int capture_seq_nbr { get; set; }
        public string id { get; set; }
        public string location { get; set; }
        public string camera_name { get; set; }
        public string camera_group { get; set; }
        public string cust_nbr { get; set; }
        public string last_name { get; set; }
        public string first_name { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        /// <summary>
        /// needs_forward, blob_id, sys_date_time and hidden are nullable, so null is a distinct
        /// state from zero.
        /// </summary>
        public Nullable<int> needs_forward { get; set; }
        public Nullable<int> blob_id { get; set; }
        public Nullable<System.DateTime> sys_date_time { get; set; }
        public Nullable<byte> hidden { get; set; }
        public string guid { get; set; }
    }
}
