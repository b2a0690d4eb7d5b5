/*
 * One Do Not Buy match returned by the Ohio DPS search; DoNotBuySearch deserializes the JSON reply
 * into a list of these, and ToString turns one into labelled lines for display.
 */
using System;

namespace BelmeVexService.OhioDps.Classes
{
    public class DoNotBuyData
    {
        /// <summary>
        /// Numeric unlike the other fields, so an age missing from the reply stays 0 and prints as
        /// "Age: 0".
        /// </summary>
        public int Age { get; set; }

        public string Alias { get; set; }

        public string ConvictionCaseNo { get; set; }

        public string ConvictionCourt { get; set; }

        public string ConvictionDate { get; set; }

        public string ConvictionOffense { get; set; }

        public string ConvictionOffenseClass { get; set; }

        public string DLIssueState { get; set; }

        public string DLNumber { get; set; }

        /// <summary>
        /// Kept as text; nothing here parses or checks the date format.
        /// </summary>
        public string Dob { get; set; }

        public string Ethnicity { get; set; }

        public string EyeColor { get; set; }

        public string FirstName { get; set; }

        public string FullName { get; set; }

        public string HairColor { get; set; }

        public string Height { get; set; }

        public string LastName { get; set; }

        public string MiddleName { get; set; }

        public string ScarsMarksTattoos { get; set; }

        public string Sex { get; set; }

        public string SourceAgencyName { get; set; }

        public string Suffix { get; set; }

        public string Weight { get; set; }

        /// <summary>
        /// Prints FullName rather than the separate name parts, and leaves out SourceAgencyName and
        /// ScarsMarksTattoos; null strings come out as empty text under String.Format. A height of
        /// any other length, such as "5100", passes through unchanged.
        /// </summary>
        public override string ToString()
        {
            // Format indexes are swapped on purpose so court prints before case number and offense
            // class before offense. A three-character height is split after the first character,
            // e.g. "510" shows as "5 10". A null height is shown blank.
            return String.Format("Name: {0}\nAlias: {1}\nSex: {2}\nEthnicity: {3}\nEye Color: {4}\nHairColor: {5}\nHeight: {6}\nWeight: {7}\nAge: {8}\nDate of Birth: {9}\nDriver License Issue State: {10}\nDriver License Number: {11}\nCourt & Case #: {13} - {12}\nCourt Date: {14}\nOffense: {16} - {15}",
                FullName, Alias, Sex, Ethnicity, EyeColor, HairColor, Height != null && Height.Length == 3 ? Height.Substring(0, 1) + " " + Height.Substring(1, 2) : Height, Weight, Age, Dob, DLIssueState, DLNumber, ConvictionCaseNo, ConvictionCourt, ConvictionDate,
                ConvictionOffense, ConvictionOffenseClass);
        }
    }
}
