/*
 * Exercises the do-not-buy lookups and the Ohio DPS transaction submission against a StandInServer
 * listening on a local port, loaded at start with two listed rows. The constructor asks the system
 * for a free loopback port, releases it and starts the server there, and every request URL is
 * built from that one base. The tests check the matched entries, the service errors and the echoed
 * transaction number. Dispose stops the server after each test.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BelmeVexService.LeadsOnline;
using BelmeVexService.LeadsOnline.RnR;
using BelmeVexService.OhioDps;
using BelmeVexService.OhioDps.Classes;
using BelmeVexService.OhioDps.RnR;
using GovernmentServicesStandIn;
using Xunit;

namespace FenlaRa.Tests
{
    public class GovernmentReportingTests : IDisposable
    {
        private readonly StandInServer _server = new StandInServer();
        private readonly string _url;

        public GovernmentReportingTests()
        {
            // Port 0 lets the system choose a free port; the listener stops at once so the server
            // can bind that port itself.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Each row is comma separated. As the tests read the rows back, they hold last name,
            // first name, birth date, licence number, state and the reporting agency.
            _server.Start(port, new[] { "Smith,John,1980-03-07,D1234567,OH,Columbus PD", "Doe,Jane,1975-11-30,X999,MI,Detroit PD" });
            _url = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            _server.Stop();
        }

        [Fact]
        public async Task LeadsOnlineCheckDoNotBuyFindsTheListedSeller()
        {
            // The request gives first name then last name and a month/day/year birth date, while
            // the listed row holds last, first and year-month-day, yet the row is still matched.
            // The URL ends in a space and the password holds XML-special characters, and the
            // lookup must succeed regardless.
            var response = await LeadsOnlineBelmeVexService.CheckDoNotBuy(new CheckDoNotBuyRequest
            {
                Url = _url + "/leadsws/leadsws.asmx ",
                StoreId = "F100",
                UserName = "yard",
                Password = "p<&>",
                Name = "John Smith",
                BirthDate = "03/07/1980"
            });

            Assert.True(response.Success);
            var info = Assert.Single(response.DoNotBuyInfos);
            Assert.Equal("D1234567", info.ID);
            Assert.Equal("Columbus PD", info.agency);
        }

        [Fact]
        public async Task OhioDoNotBuySearchFindsTheListedLicence()
        {
            // The given name matches no listed row; only licence number and state match, so the
            // search finds the second row by licence alone.
            var response = await OhioDpsBelmeVexService.DoNotBuySearch(new DoNotBuySearchRequest
            {
                Url = _url,
                FacilityRegNumber = "F100",
                DriverLicenseData = new DriverLicenseData { FirstName = "Someone", LastName = "Else", DLNumber = "X999", DLState = "MI" }
            });

            Assert.True(response.Success);
            var match = Assert.Single(response.DoNotBuyData);
            // FullName puts the first name before the last name.
            Assert.Equal("Jane Doe", match.FullName);
            Assert.Equal("Detroit PD", match.SourceAgencyName);
            // The buy screen shows each match as its text; the listed entry has no height.
            Assert.Contains("Height: \nWeight", match.ToString());
        }

        [Fact]
        public async Task OhioTransactionSubmitIsAcceptedAndItsDuplicateCountsAsDone()
        {
            // A factory, so each submit gets a fresh request object carrying the same transaction
            // number.
            Func<TransactionSubmitRequest> request = () => new TransactionSubmitRequest
            {
                Url = _url + "/",
                FacilityRegNumber = "F100",
                TransactionData = new TransactionData
                {
                    TranNumber = "0000042",
                    TranDate = "2024-05-01T10:30",
                    SellerInfo = new Seller { FirstName = "John", LastName = "Smith", Photo = new Photo { Image = new byte[] { 1, 2, 3 } } },
                    RecycMaterialsNotSpPurchaseInfo = new RecycMaterialsNotSpPurchase { Items = { new NonSpecialPurchase { Code = 12, Weight = 340 } } },
                    RecycMaterialsSpPurchaseInfo = null
                }
            };

            var first = (await OhioDpsBelmeVexService.ParallelTransactionSubmitAsync(new[] { request() })).Single();
            // Sent again with the same TranNumber, the submit still reports success with no
            // errors, so a repeated submission counts as done.
            var again = (await OhioDpsBelmeVexService.ParallelTransactionSubmitAsync(new[] { request() })).Single();

            Assert.True(first.Success);
            Assert.Equal("0000042", first.TranNumber);
            Assert.True(again.Success);
            Assert.Empty(again.Errors);
        }

        [Fact]
        public async Task OhioTransactionSubmitReturnsTheServiceErrorsForAnIncompleteTransaction()
        {
            var response = (await OhioDpsBelmeVexService.ParallelTransactionSubmitAsync(new[]
            {
                new TransactionSubmitRequest
                {
                    // This URL has no trailing slash while the test above uses one; both reach the
                    // service.
                    Url = _url,
                    FacilityRegNumber = "F100",
                    TransactionData = new TransactionData { TranNumber = "0000043", TranDate = "2024-05-01T10:30", SellerInfo = new Seller { FirstName = "John" } }
                }
            })).Single();

            Assert.False(response.Success);
            Assert.Equal("0000043", response.TranNumber);
            // The errors come back in the service's order: the missing last name first, then the
            // empty materials. The transaction number is echoed even when the submit fails.
            Assert.Equal(new[] { "SellerInfo.LastName is required.", "At least one purchased material is required." }, response.Errors.Select(e => e.Message));
        }
    }
}
