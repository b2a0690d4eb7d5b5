/*
 * Holds one yard's id, name and next-number list; the edit view model matches rows by YardId and
 * updates Numbers in place on each refresh.
 */
#region

using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.SystemVariables
{
    public class YardSystemVariablesData : ViewModel
    {
        #region Constructor

        public YardSystemVariablesData()
        {
            YardId = Guid.Empty;
            YardName = string.Empty;
            Numbers = new List<NextNumberDataModel>();
        }

        #endregion

        #region Autoload Properties

        public Guid YardId { get; set; }
        public string YardName { get; set; }
        public List<NextNumberDataModel> Numbers { get; set; }

        #endregion
    }
}
