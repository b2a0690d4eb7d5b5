/*
 * Supplies a fixed palette of 48 named WPF colors as Xceed ColorItem entries, each paired with a
 * readable display name, which IconDataViewModel assigns as its ColorList.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class ColorPallet
    {
        /// <summary>
        /// Builds a new collection of new ColorItem objects on every read, so each caller gets its
        /// own list; adding, removing or reordering items in one caller's collection leaves other
        /// callers and later reads unaffected.
        /// </summary>
        public static ObservableCollection<ColorItem> Standard
        {
            get
            {
                // The order here is the display order. Entries run from pale tints toward deeper
                // shades in rows of three, and the last six run through the grays from Black to
                // White.
                return new ObservableCollection<ColorItem> { 
                new ColorItem(Colors.Pink, "Pink"), new ColorItem(Colors.PeachPuff,"Peach Puff"),new ColorItem(Colors.LemonChiffon,"Lemon Chiffon"),
                new ColorItem(Colors.LightGreen,"Light Green"),new ColorItem(Colors.SkyBlue,"Sky Blue"),new ColorItem(Colors.Plum,"Plum"),
                new ColorItem(Colors.Salmon,"Salmon"),new ColorItem(Colors.Tan,"Tan"),new ColorItem(Colors.Khaki,"Khaki"),
                new ColorItem(Colors.Lime,"Lime"),new ColorItem(Colors.Aqua,"Aqua"),new ColorItem(Colors.MediumPurple,"Medium Purple"),
                new ColorItem(Colors.Coral,"Coral"),new ColorItem(Colors.SandyBrown,"Sandy Brown"),new ColorItem(Colors.Yellow,"Yellow"),
                new ColorItem(Colors.YellowGreen,"Yellow Green"),new ColorItem(Colors.DodgerBlue,"Dodger Blue"),new ColorItem(Colors.DarkOrchid,"Dark Orchid"),
                new ColorItem(Colors.DarkSalmon,"Dark Salmon"),new ColorItem(Colors.Orange,"Orange"),new ColorItem(Colors.Gold,"Gold"),
                new ColorItem(Colors.Green,"Green"),new ColorItem(Colors.Blue,"Blue"),new ColorItem(Colors.Purple,"Purple"),
                new ColorItem(Colors.Red,"Red"), new ColorItem(Colors.Chocolate,"Chocolate"),new ColorItem(Colors.Goldenrod,"Goldenrod"),
                new ColorItem(Colors.DarkGreen,"Dark Green"),new ColorItem(Colors.Navy,"Navy"),new ColorItem(Colors.Indigo,"Indigo"),
                new ColorItem(Colors.Firebrick,"Firebrick"),new ColorItem(Colors.Peru,"Peru"),new ColorItem(Colors.DarkGoldenrod,"Dark Goldenrod"),
                new ColorItem(Colors.DarkOliveGreen,"Dark Olive Green"),new ColorItem(Colors.SteelBlue,"Steel Blue"),new ColorItem(Colors.Violet,"Violet"),
                new ColorItem(Colors.Maroon,"Maroon"),new ColorItem(Colors.SaddleBrown,"Saddle Brown"),new ColorItem(Colors.Olive,"Olive"),
                new ColorItem(Colors.Teal,"Teal"),new ColorItem(Colors.Fuchsia,"Fuchsia"),new ColorItem(Colors.DeepPink,"Deep Pink"),
                new ColorItem(Colors.Black,"Black"),new ColorItem(Colors.DimGray,"Dim Gray"),new ColorItem(Colors.Gray,"Gray"),
                new ColorItem(Colors.DarkGray,"Dark Gray"),new ColorItem(Colors.Silver,"Silver"),new ColorItem(Colors.White,"White")};
            }
        }
    }
}
