namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands {
    using System;
    using Args;
    using Classes;
    using Base;
    using Helpers;
    using Interfaces;
    using ReportBuilder.Response;
    using Service.Contracts.BackOffice;
    using Service.Contracts.BackOffice.RequestAndResponse;

    /// <summary>
    /// Class VoidedItemsCommand. 
    /// Implements the <see cref="FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base.BaseReportCommand" />
    /// </summary>
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base.BaseReportCommand" />
    /// <seealso cref="FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces.IReportCommand" />
    public class VoidedItemsCommand : BaseReportCommand, IReportCommand<VoidedItemsReportResponse> {
        /// <summary>
        /// The name
        /// </summary>
        private const string NAME = "VoidedItemsExtended";

        /// <summary>
        /// Gets a value indicating whether the name of this instance.
        /// </summary>
        /// <value><c>true</c> if this instance is name; otherwise, <c>false</c>.</value>
        public string CommandName {
            get { return NAME; }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type CommandType {
            // Unlike the other report commands, this one reports the information type its data is
            // built from.
            get { return typeof (VoidedItemsReportInformation); }
        }

        /// <summary>
        /// Gets or sets the arguments.
        /// </summary>
        /// <value>The arguments.</value>
        public ReportArgs Args { get; set; }

        /// <summary>
        /// Makes the command.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ICommand&lt;ReportResponse&gt;.</returns>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args) {
            return new VoidedItemsCommand {
                                              Args = args
                                          };
        }

        /// <summary>
        /// Occurs when the executable program is requested to execute this instance.
        /// </summary>
        /// <returns>ReportResponse.</returns>
        public ReportResponse Execute() {
            ReportResponse result = new ReportResponse();
            // This command ignores Args.HasDataSource and always fetches from the service, so any
            // data supplied in Args is never used.
            VoidedItemsReportResponse response = GetReportInformation();

            // A failed call still returns a populated response object, so only Success is tested;
            // when it is false the result keeps Success false.
            if (response.Success) {
                VoidedItemsReportInformation reponse = response.VoidedItemsReportInformation;
                // The chosen parameters are attached to the item list before the database is
                // generated, so they end up in the database the viewer renders.
                reponse.VoidedItemsInformationList.ReportParameterCollection = Args.ReportParameterInformationList;

                // This runs on the collection before it is written, so its effect is included in
                // the generated database.
                CsvHelper.HandleParameterIfExists<VoidedItemsInformation>(Args.ReportParameterInformationList,
                                                                          reponse.VoidedItemsInformationList.Collection);

                // The inner report information, not the whole service response, is what gets
                // written to SQLite.
                var sqliteResponse = SqLiteHelper.GenerateDatabase(CommandName, reponse);
                if (sqliteResponse.Success) {
                    result.Success = true;
                    result.DatabasePath = sqliteResponse.DatabasePath;
                }
            }
            return result;
        }

        /// <summary>
        /// Voided the items report.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>VoidedItemsReportResponse.</returns>
        private static VoidedItemsReportResponse VoidedItemsReport(VoidedItemsReportRequest request) {
            // A failed or null call is replaced by PopulateNullResponse, so Execute can read
            // Success without checking for null.
            VoidedItemsReportResponse response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.VoidedItemsReport(request)) as
                    VoidedItemsReportResponse ?? ServiceHelper.PopulateNullResponse<VoidedItemsReportResponse>();
            return response;
        }

        /// <summary>
        /// Gets the report information.
        /// </summary>
        /// <returns>VoidedItemsReportResponse.</returns>
        public VoidedItemsReportResponse GetReportInformation() {
            // The parameter list is passed as is, not cloned, so the request and Args share the
            // same list instance.
            return VoidedItemsReport(new VoidedItemsReportRequest {
                                                                      Parameters = Args.ReportParameterInformationList
                                                                  });
        }
    }
}
