/*
 * Holds one tab entry for the belmevex transfer screen: a label in Text1, a Brush string and the
 * tab kind in Type, each raising a change notification when set. Text2, Text3 and Text4 have no
 * setter and always return an empty string.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex
{
    public class BelmeVexServiceTransferTabItem : ViewModelLite, ITile
    {
        private string _brush;

        private BelmeVexServiceTransferTabType _type;

        private string _text1;

        public string Brush
        {
            get { return _brush; }
            set
            {
                _brush = value;
                NotifyChanged("Brush");
            }
        }

        public string Text1
        {
            get { return _text1; }
            set
            {
                _text1 = value;
                NotifyChanged("Text1");
            }
        }

        public string Text2
        {
            get { return string.Empty; }
        }

        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// LoadTabs in the transfer view model sets this when it creates each tab, and SetView and
        /// LoadActions switch on it to pick the view and the toolbar actions.
        /// </summary>
        public BelmeVexServiceTransferTabType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                NotifyChanged("Type");
            }
        }
    }
}
