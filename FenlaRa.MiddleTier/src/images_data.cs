/*
 * Holds one captured image record: capture details, ticket, customer, commodity, weight and
 * payment data, file and storage references, and several integer and byte flags. Every member
 * except capture_seq_nbr is a string, a byte array or a nullable value, and no navigation property
 * links it to other types.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class images_data
    {
        /// <summary>
        /// VIN and TagNbr use mixed-case names beside the snake_case ones, and TagNbr and tag_nbr
        /// are separate properties that hold separate values.
        /// </summary>
        public string VIN { get; set; }
        public string TagNbr { get; set; }
        public int capture_seq_nbr { get; set; }
        public Nullable<int> sys_seq_nbr { get; set; }
        public string ticket_nbr { get; set; }
        public string location { get; set; }
        public string camera_name { get; set; }
        public string camera_group { get; set; }
        public string tag_nbr { get; set; }
        public string receipt_nbr { get; set; }
        public Nullable<int> tare_seq_nbr { get; set; }
        public string transaction_type { get; set; }
        public string event_code { get; set; }
        public Nullable<int> image_delayed { get; set; }
        public Nullable<int> slave_seq { get; set; }
        public Nullable<int> needs_forward { get; set; }
        /// <summary>
        /// Each of the three timestamps is nullable and is set independently of the others.
        /// </summary>
        public Nullable<System.DateTime> sys_date_time { get; set; }
        public Nullable<System.DateTime> app_date_time { get; set; }
        public Nullable<System.DateTime> swx_date_time { get; set; }
        public string cust_name { get; set; }
        public string cust_nbr { get; set; }
        /// <summary>
        /// Weight and amount are nullable doubles, so binary floating-point rounding applies to
        /// them, unlike the decimal Rate in FreightRate.
        /// </summary>
        public Nullable<double> weight { get; set; }
        public string cmdy_nbr { get; set; }
        public string cmdy_name { get; set; }
        public Nullable<int> man_weight_flag { get; set; }
        public string branch_code { get; set; }
        public string ticket_type { get; set; }
        public Nullable<double> amount { get; set; }
        public string initials { get; set; }
        public string payment_type { get; set; }
        public string bank_code { get; set; }
        public string slave_ip { get; set; }
        public string contract_name { get; set; }
        /// <summary>
        /// Raw bytes, which can be null when no value is held.
        /// </summary>
        public byte[] vector_sig { get; set; }
        public Nullable<int> contract_id { get; set; }
        public Nullable<int> sent_to_leads { get; set; }
        public Nullable<int> flag2 { get; set; }
        public Nullable<int> flag3 { get; set; }
        public string file_name_saved { get; set; }
        public Nullable<int> blob_id { get; set; }
        public string file_name { get; set; }
        public Nullable<int> thumbnail { get; set; }
        public string contr_nbr { get; set; }
        public string contr_name { get; set; }
        public string container_nbr { get; set; }
        public string booking_nbr { get; set; }
        /// <summary>
        /// hidden and sendtoleads are nullable bytes, while sent_to_leads is a nullable int; all
        /// three are distinct properties.
        /// </summary>
        public Nullable<byte> hidden { get; set; }
        public Nullable<int> lol_store_id { get; set; }
        public string leadsonline { get; set; }
        public Nullable<byte> sendtoleads { get; set; }
        /// <summary>
        /// Held as a string here, not as a System.Guid like the keys of the other types.
        /// </summary>
        public string guid { get; set; }
    }
}
