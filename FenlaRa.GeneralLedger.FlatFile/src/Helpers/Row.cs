/*
 * Turns one transfer object into a RowInformation by walking the column template
 * FlatFileArgs.FileItemCollection in Sequence order. Each template cell is cloned, and its value
 * comes from one of four sources: a static value, the amount, the caller's account for placeholder
 * cells, or a property read by name from the object or the args. In double entry, the amount is
 * split into a Debit cell and an added Credit cell. An optional expression then transforms the
 * value, and GetFormattedValue applies Format or ToString, falling back to the cell's typed
 * default. The generic overload serves single objects, and the invoice overload reads from the
 * invoice head or line.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;

namespace FenlaRa.GeneralLedger.FlatFile.Helpers
{
    public class Row
    {
        public FlatFileArgsBase FlatFileArgs { get; set; }

        public GeneralledgerObjectType Type { get; set; }

        public Row(FlatFileArgsBase args, GeneralledgerObjectType type)
        {
            FlatFileArgs = args;
            Type = type;
        }

        /// <summary>
        /// T is the type used for property lookups on transferObject. account fills placeholder
        /// cells, such as the cash or payable account code.
        /// </summary>
        public RowInformation Get<T>(GeneralLedgerObjectBase transferObject, bool isDebit,
            string account = "", XElement element = null) where T : class, ITransfer
        {
            if (transferObject == null) throw new Exception("Transfer Object can not be null");

            var row = new RowInformation();

            foreach (var cellItem in FlatFileArgs.FileItemCollection.OrderBy(i => i.Sequence))
            {
                // Cloning keeps the shared template untouched while this row's values and headers
                // are set.
                var cell = cellItem.Clone() as CellInformation;

                CellInformation linkedCell = null;

                // A template item that does not clone to CellInformation produces no column.
                if (cell == null) continue;

                object cellValue;

                if (cell.IsStaticValueUsed)
                {
                    cellValue = cell.StaticValue;
                }
                else if (cell.IsAmount && FlatFileArgs.IsDoubleEntry)
                {
                    cell.Header = @"Debit";
                    var amount = Math.Abs(transferObject.Amount);

                    cellValue = isDebit ? amount : GetDefaultValue(cell);

                    // The Credit cell shares the Debit cell's Sequence and is added right after
                    // it. CsvWriter's stable OrderBy therefore writes Debit first, then Credit.
                    // Its value is formatted with the Debit cell's Format, because none is copied
                    // here.
                    linkedCell = new CellInformation
                    {
                        Sequence = cellItem.Sequence,
                        PropertyName = cellItem.PropertyName,
                        Header = @"Credit",
                        IsAmount= cellItem.IsAmount,
                        IsDoubleEntryAccountPlaceHolder = cellItem.IsDoubleEntryAccountPlaceHolder
                    };

                    if (!isDebit)
                    {
                        linkedCell.Value = GetFormattedValue(cell, amount);
                    }
                    else
                    {
                        linkedCell.Value = GetFormattedValue(cell, null);
                    }
                }
                else
                {
                    if (!cell.IsDoubleEntryAccountPlaceHolder)
                    {
                        cellValue = !cell.IsFlatFileArgsValue 
                            ? TypeHelper.GetPropertyValue<T>(transferObject, cell.PropertyName) 
                            : TypeHelper.GetPropertyValue<FlatFileBuyArgs>(FlatFileArgs, cell.PropertyName);
                    }
                    else
                    {
                        // Placeholder cells take the account passed by the caller, so debit and
                        // credit rows can carry different accounts.
                        cellValue = account;
                    }
                }

                if (cell.IsExpressionUsed)
                {
                    // The expression receives the default value when the resolved value is null.
                    // The linked Credit cell is never passed through an expression.
                    cellValue = Expression.Execute(cell.Expression, Type, cellValue ?? GetDefaultValue(cell), FlatFileArgs, isDebit,transferObject, null );
                }
                // The expression's string result is formatted again, so a Format applied here
                // works on that string.
                cell.Value = GetFormattedValue(cell, cellValue);

                row.CellCollection.Add(cell);

                if (linkedCell != null)
                    row.CellCollection.Add(linkedCell);
            }

            return row;
        }

        /// <summary>
        /// Invoice overload: it follows the same steps as the generic one, but takes the amount
        /// from the invoice line. There is no null check, so a null invoiceItem fails at the amount
        /// or property read.
        /// </summary>
        public RowInformation Get(Invoice invoice, InvoiceItem invoiceItem, bool isDebit,
         string account = "", XElement element = null)
        {
            var row = new RowInformation();

            foreach (var cellItem in FlatFileArgs.FileItemCollection.OrderBy(i => i.Sequence))
            {
                var cell = cellItem.Clone() as CellInformation;

                CellInformation linkedCell = null;

                if (cell == null) continue;

                object cellValue;

                if (cell.IsStaticValueUsed)
                {
                    cellValue = cell.StaticValue;
                }
                else if (cell.IsAmount && FlatFileArgs.IsDoubleEntry)
                {
                    cell.Header = @"Debit";
                    var amount = Math.Abs(invoiceItem.Amount);

                    cellValue = isDebit ? amount : GetDefaultValue(cell);

                    linkedCell = new CellInformation
                    {
                        Sequence = cellItem.Sequence,
                        PropertyName = cellItem.PropertyName,
                        Header = @"Credit",
                        IsAmount = cellItem.IsAmount,
                        IsDoubleEntryAccountPlaceHolder = cellItem.IsDoubleEntryAccountPlaceHolder
                    };

                    if (!isDebit)
                    {
                        linkedCell.Value = GetFormattedValue(cell, amount);
                    }
                    else
                    {
                        linkedCell.Value = GetFormattedValue(cell, null);
                    }
                }
                else
                {
                    if (!cell.IsDoubleEntryAccountPlaceHolder)
                    {
                        if (!cell.IsFlatFileArgsValue)
                        {
                            // IsFromInvoiceHead picks the invoice header over the line for this
                            // column.
                            cellValue = cellItem.IsFromInvoiceHead ? TypeHelper.GetPropertyValue<Invoice>(invoice, cell.PropertyName) : TypeHelper.GetPropertyValue<InvoiceItem>(invoiceItem, cell.PropertyName);
                        }
                        else
                        {
                            cellValue = TypeHelper.GetPropertyValue<FlatFileArgsBase>(FlatFileArgs, cell.PropertyName);
                        }
                    }
                    else
                    {
                        cellValue = account;
                    }
                }

                if (cell.IsExpressionUsed)
                {
                    // The expression sees the line as transferObject and the whole invoice as obj.
                    cellValue = Expression.Execute(cell.Expression, Type, cellValue ?? GetDefaultValue(cell), FlatFileArgs, isDebit, invoiceItem, invoice);
                }
                cell.Value = GetFormattedValue(cell, cellValue);

                row.CellCollection.Add(cell);

                if (linkedCell != null)
                    row.CellCollection.Add(linkedCell);
            }

            return row;
        }

        /// <summary>
        /// Null falls back to the cell default. If that is also null, the field stays null and
        /// CsvWriter writes it empty. With Format "{0:0.00}", the value 5 becomes 5.00.
        /// </summary>
        string GetFormattedValue(CellInformation cell, object value)
        {
            if (value == null) value = GetDefaultValue(cell);
            if (value == null) return null;

            return cell.IsFormatUsed ? string.Format(cell.Format, value) : value.ToString();
        }

        /// <summary>
        /// Parse failures yield the type default: DateTime.MinValue, 0 or false. Parsing uses the
        /// current culture, and the non-string branches need DefaultValue to be set.
        /// </summary>
        private object GetDefaultValue(CellInformation cell)
        {
            switch (cell.DefaultFieldType)
            {
                case FieldType.String:
                    return cell.DefaultValue;
                case FieldType.DateTime:
                    DateTime date;
                    DateTime.TryParse(cell.DefaultValue.ToString(), out date);
                    return date;
                case FieldType.Decimal:
                    decimal amount;
                    decimal.TryParse(cell.DefaultValue.ToString(), out amount);
                    return amount;
                case FieldType.Boolean:
                    bool result;
                    bool.TryParse(cell.DefaultValue.ToString(), out result);
                    return result;
                // Any FieldType not listed above throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
