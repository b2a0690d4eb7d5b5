namespace FenlaRa.Service.Contracts.BackOffice.Information.Drawer.Api
{
    using System;

    /// <summary>
    /// Api drawer entity.
    /// </summary>
    public class ApiDrawer
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the current user id.
        /// </summary>
        /// <value>The current user id.</value>
        public Guid? CurrentUserId { get; set; }

        /// <summary>
        /// Gets or sets the cash drawer id.
        /// </summary>
        /// <value>The cash drawer id.</value>
        public Guid CashDrawerId { get; set; }

        /// <summary>
        /// Gets or sets the drawer type.
        /// </summary>
        /// <value>The drawer type.</value>
        public string DrawerType { get; set; }

        /// <summary>
        /// Gets or sets the drawer name.
        /// </summary>
        /// <value>The drawer name.</value>
        public string DrawerName { get; set; }

        /// <summary>
        /// Gets or sets the drawer description.
        /// </summary>
        /// <value>The drawer description.</value>
        public string DrawerDescription { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is logable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is logable; otherwise, <c>false</c>.
        /// </value>
        public int Logable { get; set; }

        /// <summary>
        /// Gets or sets the begining balance.
        /// </summary>
        /// <value>The begining balance.</value>
        public decimal BeginingBalance { get; set; }

        /// <summary>
        /// Gets or sets the last closing time.
        /// </summary>
        /// <value>The last closing time.</value>
        public DateTime? LastClosingTime { get; set; }

        /// <summary>
        /// Gets or sets the current drawer status.
        /// </summary>
        /// <value>The current drawer status.</value>
        public int CurrentDrawerStatus { get; set; }

        /// <summary>
        /// Gets or sets the current user.
        /// </summary>
        /// <value>The current user.</value>
        public string CurrentUser { get; set; }

        /// <summary>
        /// Gets or sets the name of the yard.
        /// </summary>
        /// <value>The name of the yard.</value>
        public string YardName { get; set; }

        /// <summary>
        /// Gets or sets the currency id.
        /// CurrencyType.
        /// </summary>
        /// <value>The currency id.</value>
        public Guid? CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is multi user.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is multi user; otherwise, <c>false</c>.
        /// </value>
        public bool IsMultiUser { get; set; }

        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        /// <value>The yard id.</value>
        public Guid YardId { get; set; }
    }
}
