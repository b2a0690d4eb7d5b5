namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class cust_pics_data
    {
        /// <summary>
        /// capture_seq_nbr is the only non-nullable column; every other field, guid included, may
        /// be null or free text.
        /// </summary>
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
        public string zip { get; set; }
        /// <summary>
        /// The flag columns are nullable ints or bytes rather than bools, so null and 0 have to be
        /// handled separately.
        /// </summary>
        public Nullable<int> update_flag { get; set; }
        public Nullable<int> needs_forward { get; set; }
        public Nullable<int> blob_id { get; set; }
        public Nullable<System.DateTime> sys_date_time { get; set; }
        public Nullable<byte> hidden { get; set; }
        public string guid { get; set; }
    }
}
