/*
 * One error message, read from a failed reply's JSON list or set locally.
 */
namespace BelmeVexService.OhioDps.Classes
{
    public class Error
    {
        public string Message { get; set; }
    }
}
