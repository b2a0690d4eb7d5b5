/*
 * Describes one flat-file column as a CellInformation and groups the cells of one row in a
 * RowInformation. Clone makes a copy of a column description whose Value can be set without
 * changing the original.
 */
using System;
using System.Collections.Generic;
using FenlaRa.GeneralLedger.Objects.Enumerations;

namespace FenlaRa.GeneralLedger.Objects
{
    /// <summary>
    /// One column of a flat file: where its value comes from and how it is written. Value holds
    /// the text written for one row.
    /// </summary>
    public class CellInformation : ICloneable
    {
        public int Sequence { get; set; }

        public string Header { get; set; }

        public FlatFileType FlatFileType { get; set; }

        public string PropertyName { get; set; }

        public bool IsFlatFileArgsValue { get; set; }

        public bool IsFromInvoiceHead { get; set; }

        public bool IsAmount { get; set; }

        public bool IsDoubleEntryAccountPlaceHolder { get; set; }

        public bool IsStaticValueUsed { get; set; }

        public string StaticValue { get; set; }

        public bool IsFormatUsed { get; set; }

        public string Format { get; set; }

        public bool IsExpressionUsed { get; set; }

        public string Expression { get; set; }

        public string DefaultValue { get; set; }

        public FieldType DefaultFieldType { get; set; }

        public string Value { get; set; }

        public object Clone()
        {
            // This is a shallow copy, but every property is a string, number, bool or enum, so the
            // copy shares nothing that can change through the original.
            return MemberwiseClone();
        }
    }

    public class RowInformation
    {
        public RowInformation()
        {
            // The list starts empty, so cells can be added without a null check.
            CellCollection = new List<CellInformation>();
        }

        public List<CellInformation> CellCollection { get; set; }
    }
}
