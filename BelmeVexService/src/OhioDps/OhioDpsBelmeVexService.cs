using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using BelmeVexService.OhioDps.Classes;
using CODE.Framework.Core.Utilities;
using BelmeVexService.OhioDps.RnR;
using System.Web.Http;
using System.Collections;

namespace BelmeVexService.OhioDps
{
    /// <summary>
    /// Set of methods and structures to consume the Ohio DPS SCRAP web services.
    /// The set of available methods includes the following:
    /// - DoNotBuySearch (No Hold) - Using personal information, searches the Do Not Buy database to determine if any matches are found.
    /// - Submit (Post Hold) - Using a unique transaction number, submits a previously validated transaction.
    /// - Validate (Pre Hold) - Using the same information as the submit except the transaction number, Validates the transaction.
    /// </summary>
    public static class OhioDpsBelmeVexService
    {
        /// <summary>
        /// Send Do Not Buy Search request.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        /// <remarks>Do not buy search is used to search for possible matches in a no-hold jurisdiction.</remarks>
        public static async Task<DoNotBuySearchResponse> DoNotBuySearch(DoNotBuySearchRequest request)
        {
            // A new client is created and disposed per call, so headers set below belong to this
            // request only and concurrent calls never share state.
            using (var client = new HttpClient())
            {
                try
                {
                    client.BaseAddress = new Uri(request.Url.EndsWith("/", true, System.Globalization.CultureInfo.InvariantCulture) ? request.Url : request.Url + "/");
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    // Credentials travel as plain custom headers named "username" and "password",
                    // not as an Authorization header.
                    client.DefaultRequestHeaders.Add("username", request.UserName);
                    client.DefaultRequestHeaders.Add("password", request.Password);

                    // Pass the store fac id from the outer request to the inner api request.
                    request.DriverLicenseData.FacilityRegNumber = request.FacilityRegNumber;

                    // Only the inner driver license data is posted as JSON; the outer request's
                    // credentials and URL are not part of the body.
                    var response = await client.PostAsJsonAsync("v1/DoNotBuy/Search", request.DriverLicenseData);

                    var doNotBuyResponse = new DoNotBuySearchResponse();

                    // On success the body is read as a list of matches; an empty list means no
                    // do-not-buy matches, with Success still true.
                    if (response.IsSuccessStatusCode)
                    {
                        doNotBuyResponse.Success = true;
                        doNotBuyResponse.DoNotBuyData = await response.Content.ReadAsAsync<List<DoNotBuyData>>();
                    }
                    else if (response.Content.Headers.ContentType.Equals(System.Net.Http.Headers.MediaTypeHeaderValue.Parse("text/html")))
                    {
                        // This repeats the outer condition, so the branch always runs once
                        // reached.
                        if (response.Content.Headers.ContentType.Equals(System.Net.Http.Headers.MediaTypeHeaderValue.Parse("text/html")))
                        { // server is probably offline
                            doNotBuyResponse.Errors.Add(new Error { Message = "Service is unavailable." });
                        }
                    }
                    else
                    {
                        // Any non-HTML failure body is expected to be a JSON array of Error
                        // objects; if it is not, the read throws and the catch below reports a
                        // generic error.
                        doNotBuyResponse.Errors = await response.Content.ReadAsAsync<List<Error>>();
                    }

                    return doNotBuyResponse;
                }
                catch (Exception ex)
                {
                    // Logging happens before building the fallback response so the exception
                    // detail is kept even though the caller only sees a fixed message.
                    LoggingMediator.Log("DoNotBuySearch", LogEventType.Information);
                    LoggingMediator.Log(ex, LogEventType.Exception);

                    // Success stays false here because the base response defaults it to false.
                    return new DoNotBuySearchResponse { Errors = new List<Error> { new Error { Message = "Error in OhioBelmeVexService.cs::DoNotBuySearch" } } };
                }
            }
        }

        /// <summary>
        /// Send Transaction Submit requests in parallel.
        /// </summary>
        /// <param name="requests"></param>
        /// <returns></returns>
        /// <remarks>Transaction submit is used to submit a Hold (Pre Hold) or Post (Post Hold) for specified jurisdictions.</remarks>
        /// <remarks>Usage of this method requires usage of the Microsoft.AspNet.WebApi.Client NuGet package.</remarks>
        /// <remarks>The async/await keyword is used on the asynchronous methods below (TransactionSubmit and ParallelTransactionSubmitAsync).</remarks>
        /// <remarks>You should take care when changing the methods to maintain thread safety.</remarks>
        [HttpGet]
        public static async Task<IEnumerable<TransactionSubmitResponse>> ParallelTransactionSubmitAsync(IEnumerable<TransactionSubmitRequest> requests)
        {
            // All requests run concurrently and results come back in the same order as the input.
            // Each call catches its own exceptions, so one failure does not fault the others.
            return await Task.WhenAll(requests.Select(TransactionSubmit));
        }

        /// <summary>
        /// Send Transaction Submit request,
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        /// <remarks>Transaction submit is used to submit a Hold (Pre Hold) or Post (Post Hold) for specified jurisdictions.</remarks>
        private static async Task<TransactionSubmitResponse> TransactionSubmit(TransactionSubmitRequest request)
        {
            // Each parallel submission gets its own client, so the per-request credential headers
            // never mix between requests.
            using (var client = new HttpClient())
            {
                try
                {
                    client.BaseAddress = new Uri(request.Url.EndsWith("/", true, System.Globalization.CultureInfo.InvariantCulture) ? request.Url : request.Url + "/");
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Add("username", request.UserName);
                    client.DefaultRequestHeaders.Add("password", request.Password);

                    // Pass the store fac id from the outer request to the inner api request.
                    request.TransactionData.FacilityRegNumber = request.FacilityRegNumber;

                    // The Validate flag picks the endpoint; the body is the same transaction data
                    // either way.
                    var response = await client.PostAsJsonAsync(request.Validate ? "v1/Transaction/Validate" : "v1/Transaction/Submit", request.TransactionData);

                    // The transaction number is echoed back so callers can match each response to
                    // its request after the parallel run.
                    var transactionSubmitResponse = new TransactionSubmitResponse { TranNumber = request.TransactionData.TranNumber };

                    if (response.IsSuccessStatusCode)
                    {
                        transactionSubmitResponse.Success = true;
                    }
                    else if(response.Content.Headers.ContentType.Equals(System.Net.Http.Headers.MediaTypeHeaderValue.Parse("text/html")))
                    { // server is probably offline
                        transactionSubmitResponse.Errors.Add(new Error { Message = "Service is unavailable." });
                    }
                    else
                    {
                        transactionSubmitResponse.Errors = await response.Content.ReadAsAsync<List<Error>>();

                        // A duplicate transaction number is treated as success, so resubmitting a
                        // transaction the state already holds is reported as done. This only
                        // applies when it is the sole error and the message matches exactly.
                        if (transactionSubmitResponse.Errors.Count == 1 && transactionSubmitResponse.Errors[0].Message == "Transaction number is duplicate.")
                        { // check for duplicate transaction number error and return success
                            transactionSubmitResponse.Errors.Clear();
                            transactionSubmitResponse.Success = true;
                        }
                    }

                    return transactionSubmitResponse;
                }
                catch (Exception ex)
                {
                    LoggingMediator.Log("TransactionSubmit", LogEventType.Information);
                    LoggingMediator.Log(ex, LogEventType.Exception);

                    // TranNumber is left empty on this path, so callers cannot match an exception
                    // result to its request by number.
                    return new TransactionSubmitResponse { Errors = new List<Error> { new Error { Message = "Error in OhioBelmeVexService.cs::TransactionSubmit" } } };

                }
            }
        }
    }
}
