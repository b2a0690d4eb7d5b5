/*
 * Shows a user-defined value as a tile: a contact icon as its image, the code value as the first
 * text line and the description as the second.
 */
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class AccountTile : UserDefinedValuesDataModel
    {
        public override Brush Image1
        {
            get
            {
                // A new view model is built on every read of Image1, only to look up the brush.
                var stdViewModel = new StandardViewModel();
                return stdViewModel.GetBrushFromResource("CODE.Framework-Icon-Contact2");
            }
        }

        public override string Text1
        {
            get { return CodeValue; }
        }

        public override string Text2
        {
            get { return Description; }
        }
    }
}
