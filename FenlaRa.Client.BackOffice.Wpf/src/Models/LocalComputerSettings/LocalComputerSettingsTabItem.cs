/*
 * Describes one tab tile of the local computer settings screen: it holds a brush name, two lines
 * of text, a tab type and the view model the tab shows, and it implements ITile. Each settable
 * property stores its value and then calls NotifyChanged with a name string, so the field already
 * holds the new value when the notification goes out.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings
{
    public class LocalComputerSettingsTabItem : ViewModelLite, ITile
    {
        private string _brush;

        private LocalComputerSettingsTabType _localComputerSettingsTabType;

        private string _text1;

        private string _text2;

        private ViewModelLite _viewModel;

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
            get { return _text2; }
            set
            {
                _text2 = value;
                NotifyChanged("Text2");
            }
        }

        /// <summary>
        /// Text3 and Text4 always return an empty string, so only Text1 and Text2 carry text for
        /// this tile.
        /// </summary>
        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }

        public LocalComputerSettingsTabType Type
        {
            get { return _localComputerSettingsTabType; }
            set
            {
                _localComputerSettingsTabType = value;
                NotifyChanged("LocalComputerSettingsTabType");
            }
        }

        /// <summary>
        /// Typed as the ViewModelLite base, so any model derived from it can be shown behind the
        /// tab.
        /// </summary>
        public ViewModelLite ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                NotifyChanged("ViewModel");
            }
        }
    }
}
