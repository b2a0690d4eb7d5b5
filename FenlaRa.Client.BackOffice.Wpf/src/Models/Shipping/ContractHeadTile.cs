namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    #region Uses

    using System.Globalization;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Service.Contracts.BackOffice;

    #endregion

    /// <summary>
    /// Contract Head Tile
    /// </summary>
    public class ContractHeadTile : ContractHeadInformation
    {
        #region Properties

        /// <summary>
        /// Gets the Text 1 For the Tile
        /// </summary>
        public string Text1
        {
            get
            {
                // Tile line texts are derived on every read and never raise change notifications;
                // a change to the underlying contract fields will not refresh a bound tile.
                return ContractDescription;
            }
        }

        /// <summary>
        /// Gets the Text 2 For the Tile
        /// </summary>
        public string Text2
        {
            get
            {
                return Helper.GetCustomerName(BillTo, false, false);
            }
        }

        /// <summary>
        /// Gets the Text 3 For the Tile
        /// </summary>
        public string Text3
        {
            get
            {
                // Uses the current culture's default date formatting for both ends of the contract
                // period.
                return string.Format("{0} - {1}", BeginDate, EndDate);
            }
        }

        /// <summary>
        /// Gets the Text 4 For the Tile
        /// </summary>
        public string Text4
        {
            get
            {
                return ContractNumber.ToString(CultureInfo.InvariantCulture);
            }
        }
        #endregion
    }
}
