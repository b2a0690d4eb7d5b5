/*
 * Success is set true only when ParseSoapResponse finds no soap:Fault; FaultInformation exists
 * from the start so fault fields can be written into it directly.
 */
using BelmeVexService.LeadsOnline.Classes;

namespace BelmeVexService.LeadsOnline.RnR
{
    public class LeadsOnlineBelmeVexServiceBaseResponse
    {
        public bool Success { get; set; }

        public Fault FaultInformation { get; set; }

        public LeadsOnlineBelmeVexServiceBaseResponse()
        {
            this.Success = false;
            this.FaultInformation = new Fault();
        }
    }
}
