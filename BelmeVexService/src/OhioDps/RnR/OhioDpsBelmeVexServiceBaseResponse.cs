/*
 * Success is true after an HTTP success, or on a submit whose only error is a duplicate
 * transaction number; otherwise Errors explains the failure.
 */
using System.Collections.Generic;
using BelmeVexService.OhioDps.Classes;

namespace BelmeVexService.OhioDps.RnR
{
    public class OhioDpsBelmeVexServiceBaseResponse
    {
        public bool Success { get; set; }

        public List<Error> Errors { get; set; }

        public OhioDpsBelmeVexServiceBaseResponse()
        {
            this.Success = false;
            this.Errors = new List<Error>();
        }
    }
}
