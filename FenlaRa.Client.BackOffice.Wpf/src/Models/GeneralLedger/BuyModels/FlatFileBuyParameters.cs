/*
 * Holds the settings for a flat-file buy: where the file goes and what it is called, its delimiter
 * and file type, the header and double-entry flags, the fiscal year and period, and the chosen
 * template. Each settable property stores its value and then calls NotifyChanged from the base
 * class with its own name, so bound views refresh. The option lists and the computed year list are
 * marked XmlIgnore, so only the chosen values are written when the object is XML-serialized.
 * Changing the template id also raises alerts through SendAlert.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.BuyModels
{
    [Serializable]
    public class FlatFileBuyParameters : BuyParametersBase
    {
        private string _delimiter;
        private string _fileName;
        private string _filePath;
        private FileType _fileType;

        [XmlIgnore]
        private ObservableCollection<EnumsForBinding<FileType>> _fileTypeCollection;

        [XmlIgnore]
        private ObservableCollection<UserDefinedComboListViewModel> _fiscalPeriodCollection;

        private Guid? _fiscalPeriodUdlvId;
        private string _fiscalYear;

        [XmlIgnore]
        private ObservableCollection<FlatFileTemplateModel> _flatFileTemplateCollection;

        private Guid _flatFileTemplateId;
        private bool _includeHeaders;
        private bool _isDoubleEntry;

        /// <summary>
        /// Path and name start as empty strings rather than null, and the three option lists start
        /// empty but non-null, so bindings have a source from the start. Delimiter and FiscalYear
        /// stay null until they are set.
        /// </summary>
        public FlatFileBuyParameters( )
        {
            FilePath = string.Empty;
            FileName = string.Empty;
            FileTypeCollection = new ObservableCollection<EnumsForBinding<FileType>>();
            FiscalPeriodCollection = new ObservableCollection<UserDefinedComboListViewModel>();
            FlatFileTemplateCollection = new ObservableCollection<FlatFileTemplateModel>();
        }

        /// <summary>
        /// No checks are made here, so null, empty or multi-character delimiters are all stored as
        /// given.
        /// </summary>
        public string Delimiter
        {
            get { return _delimiter; }
            set
            {
                _delimiter = value;
                NotifyChanged( "Delimiter" );
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                NotifyChanged( "FileName" );
            }
        }

        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                NotifyChanged( "FilePath" );
            }
        }

        public FileType FileType
        {
            get { return _fileType; }
            set
            {
                _fileType = value;
                NotifyChanged( "FileType" );
            }
        }

        /// <summary>
        /// Holds the choices offered for FileType. Only the selected FileType is serialized, not
        /// this list.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<EnumsForBinding<FileType>> FileTypeCollection
        {
            get { return _fileTypeCollection; }
            set
            {
                _fileTypeCollection = value;
                NotifyChanged( "FileTypeCollection" );
            }
        }

        [XmlIgnore]
        public ObservableCollection<UserDefinedComboListViewModel> FiscalPeriodCollection
        {
            get { return _fiscalPeriodCollection; }
            set
            {
                _fiscalPeriodCollection = value;
                NotifyChanged( "FiscalPeriodCollection" );
            }
        }

        /// <summary>
        /// This is nullable, so the period can be cleared. FlatFileTemplateId is not nullable and
        /// instead defaults to Guid.Empty.
        /// </summary>
        public Guid? FiscalPeriodUdlvId
        {
            get { return _fiscalPeriodUdlvId; }
            set
            {
                _fiscalPeriodUdlvId = value;
                NotifyChanged( "FiscalPeriodUdlvId" );
            }
        }

        public string FiscalYear
        {
            get { return _fiscalYear; }
            set
            {
                _fiscalYear = value;
                NotifyChanged( "FiscalYear" );
            }
        }

        /// <summary>
        /// Rebuilt on every read from the current clock and never stored. If the clock is in year
        /// N, it yields the four-digit strings for N-1, N and N+1 in that order. A saved FiscalYear
        /// can later fall outside this list.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<string> FiscalYearCollection
        {
            get
            {
                var returnVal = new List<string>();
                returnVal.Add( DateTime.Now.AddYears( -1 ).ToString( "yyyy" ) );
                returnVal.Add( DateTime.Now.ToString( "yyyy" ) );
                returnVal.Add( DateTime.Now.AddYears( 1 ).ToString( "yyyy" ) );
                return returnVal;
            }
        }

        [XmlIgnore]
        public ObservableCollection<FlatFileTemplateModel> FlatFileTemplateCollection
        {
            get { return _flatFileTemplateCollection; }
            set
            {
                _flatFileTemplateCollection = value;
                NotifyChanged( "FlatFileTemplateCollection" );
            }
        }

        /// <summary>
        /// SelectionChanged fires only when the id actually changes, and after the new value is
        /// stored. The change notification and InvalidateActionsRequired fire on every assignment,
        /// even when the same id is set again, so actions are re-evaluated each time.
        /// </summary>
        public Guid FlatFileTemplateId
        {
            get { return _flatFileTemplateId; }
            set
            {
                if( _flatFileTemplateId != value )
                {
                    _flatFileTemplateId = value;
                    SendAlert( AlertType.SelectionChanged );
                }
                NotifyChanged( "FlatFileTemplateId" );
                SendAlert( AlertType.InvalidateActionsRequired );
            }
        }

        public bool IncludeHeaders
        {
            get { return _includeHeaders; }
            set
            {
                _includeHeaders = value;
                NotifyChanged( "IncludeHeaders" );
            }
        }

        public bool IsDoubleEntry
        {
            get { return _isDoubleEntry; }
            set
            {
                _isDoubleEntry = value;
                NotifyChanged( "IsDoubleEntry" );
            }
        }
    }

    public class FlatFileBuyLabels
    {
        public FlatFileBuyLabels()
        {
        }
    }
}
