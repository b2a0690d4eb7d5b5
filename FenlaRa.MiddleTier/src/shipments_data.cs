/*
 * A flat capture record for a ticket, holding camera, location, customer, contract, container and
 * booking details, a weight, an amount and two timestamps. It uses lowercase column-style names
 * and has no navigation properties, so it connects to other records only through matching values
 * such as ticket_nbr or guid.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class shipments_data
    {
        public int capture_seq_nbr { get; set; }
        public string ticket_nbr { get; set; }
        public string location { get; set; }
        public string camera_name { get; set; }
        public string camera_group { get; set; }
        public string transaction_type { get; set; }
        public string event_code { get; set; }
        /// <summary>
        /// Flag-like fields are nullable ints or a nullable byte, so each has a null state besides
        /// its numeric values.
        /// </summary>
        public Nullable<int> image_delayed { get; set; }
        public Nullable<int> slave_seq { get; set; }
        public string cust_name { get; set; }
        public string cust_nbr { get; set; }
        public Nullable<int> weight { get; set; }
        public Nullable<int> man_weight_flag { get; set; }
        public string branch_code { get; set; }
        public string ticket_type { get; set; }
        public Nullable<double> amount { get; set; }
        public string initials { get; set; }
        public string slave_ip { get; set; }
        public Nullable<int> needs_forward { get; set; }
        public Nullable<System.DateTime> sys_date_time { get; set; }
        public Nullable<System.DateTime> app_date_time { get; set; }
        public Nullable<int> blob_id { get; set; }
        public string file_name { get; set; }
        public string contr_nbr { get; set; }
        public string contr_name { get; set; }
        public string container_nbr { get; set; }
        public string booking_nbr { get; set; }
        public Nullable<byte> hidden { get; set; }
        public Nullable<int> thumbnail { get; set; }
        /// <summary>
        /// guid is a string, so nothing here checks that it parses as a Guid.
        /// </summary>
        public string guid { get; set; }
    }
}
