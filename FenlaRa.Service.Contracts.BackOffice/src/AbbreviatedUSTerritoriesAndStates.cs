/*
 * Lists US state and territory codes as an enum whose first member, Select_a_state, holds 0 and so
 * is the default value of any unset field of this type.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Enumerator defining abbreviated states of US territories and states
    /// </summary>
    public enum AbbreviatedUSTerritoriesandStates
    {
        /// <summary>
        /// Being 0, this placeholder is what a new or unassigned value reads as, so code can tell
        /// that no state was chosen.
        /// </summary>
        Select_a_state,
        /// <summary>
        /// Values count up from 0 in declared order, so AL is 1 and AK is 2. Inserting or
        /// reordering members shifts every later number.
        /// </summary>
        AL,
        AK,
        AS,
        AZ,
        AR,
        CA,
        CO,
        CT,
        DC,
        DE,
        FM,
        FL,
        GA,
        GU,
        HI,
        ID,
        IL,
        IN,
        IA,
        KS,
        KY,
        LA,
        ME,
        MH,
        MD,
        MA,
        MI,
        MN,
        MS,
        MO,
        MT,
        NE,
        NV,
        NH,
        NJ,
        NM,
        NY,
        NC,
        ND,
        MP,
        OH,
        OK,
        OR,
        PW,
        PA,
        PR,
        RI,
        SC,
        SD,
        TN,
        TX,
        UT,
        VT,
        VI,
        VA,
        WA,
        WV,
        WI,
        WY,
        /// <summary>
        /// UM is last, at 60; appending after it keeps existing values unchanged.
        /// </summary>
        UM,
    }
}
