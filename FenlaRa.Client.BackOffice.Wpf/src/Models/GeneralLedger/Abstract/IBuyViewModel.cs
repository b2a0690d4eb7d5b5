/*
 * Ties a parameters object, which must derive from BuyParametersBase, to transfer, XDocument
 * completion and logging, and a DLL location.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;
using System;
using System.Xml.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract
{
    public interface IBuyViewModel<T> where T : BuyParametersBase
    {
        T Parameters { get; set; }

        void Transfer();

        void Complete(XDocument doc);

        void AddLog(XDocument doc);
        
        String GetDllLocation();
    }
}
