/*
 * Holds the settings for a flat-file invoice export as bindable properties: file name, path and
 * type, delimiter, header and double-entry flags, and the chosen flat-file template id. Each
 * setter stores its value and calls NotifyChanged with the property's own name as a string, so
 * that string must follow any rename. The two collection properties carry XmlIgnore. XML
 * serialization therefore writes the selected values but leaves out the file-type and template
 * lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.GeneralLedger.Objects.Enumerations;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.InvoiceModels
{
    /// <summary>
    /// Invoice Parameters Associated with Flat File Export
    /// </summary>
    [System.Serializable]
    public class FlatFileInvoiceParameters : InvoiceParametersBase
    {
        [XmlIgnore]
        private ObservableCollection<EnumsForBinding<FileType>> _fileTypeCollection;

        private bool _includeHeaders;

        private string _fileName;

        private string _filePath;

        private FileType _fileType;

        [XmlIgnore]
        private ICollection<FlatFileTemplateModel> _flatFileTemplateCollection;

        private System.Guid _flatFileTemplateId;

        private bool _isDoubleEntry;

        private string _delimiter;

        /// <summary>
        /// FilePath and FileName start as empty strings rather than null, and both collections
        /// start empty. Delimiter stays null, and FileType, the two flags and FlatFileTemplateId
        /// keep their default values.
        /// </summary>
        public FlatFileInvoiceParameters()
        {
            FilePath = string.Empty;
            FileName = string.Empty;
            FileTypeCollection = new ObservableCollection<EnumsForBinding<FileType>>();
            FlatFileTemplateCollection = new ObservableCollection<FlatFileTemplateModel>();
        }

        /// <summary>
        /// Like FileName, FilePath, FileType, IncludeHeaders and IsDoubleEntry, this setter
        /// notifies on every assignment, even when the new value equals the old one.
        /// </summary>
        public string Delimiter
        {
            get { return _delimiter; }
            set
            {
                _delimiter = value;
                NotifyChanged("Delimiter");
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                NotifyChanged("FileName");
            }
        }

        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                NotifyChanged("FilePath");
            }
        }

        public FileType FileType
        {
            get { return _fileType; }
            set
            {
                _fileType = value;
                NotifyChanged("FileType");
            }
        }

        [XmlIgnore]
        public ObservableCollection<EnumsForBinding<FileType>> FileTypeCollection
        {
            get { return _fileTypeCollection; }
            set
            {
                _fileTypeCollection = value;
                NotifyChanged("FileTypeCollection");
            }
        }

        /// <summary>
        /// The property is typed as ICollection, while the constructor supplies an
        /// ObservableCollection; a replacement may be any ICollection.
        /// </summary>
        [XmlIgnore]
        public ICollection<FlatFileTemplateModel> FlatFileTemplateCollection
        {
            get { return _flatFileTemplateCollection; }
            set
            {
                _flatFileTemplateCollection = value;
                NotifyChanged("FlatFileTemplateCollection");
            }
        }

        /// <summary>
        /// Unlike the other setters, this one acts only when the Guid changes, and then calls
        /// NotifyChanged before SendAlert with SelectionChanged. Assigning the same id again
        /// triggers neither call.
        /// </summary>
        public System.Guid FlatFileTemplateId
        {
            get { return _flatFileTemplateId; }
            set
            {
                if (_flatFileTemplateId != value)
                {
                    _flatFileTemplateId = value;
                    NotifyChanged("FlatFileTemplateId");
                    SendAlert(AlertType.SelectionChanged);
                }
            }
        }

        public bool IncludeHeaders
        {
            get { return _includeHeaders; }
            set { _includeHeaders = value; NotifyChanged("IncludeHeaders"); }
        }

        public bool IsDoubleEntry
        {
            get { return _isDoubleEntry; }
            set { _isDoubleEntry = value; NotifyChanged("IsDoubleEntry"); }
        }
    }
}
