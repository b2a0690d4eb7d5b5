/*
 * Writes a DataTable to an XML file with its schema inline. The table is merged into a new
 * DataSet, renamed "Table", and every column is mapped as an attribute, so each row becomes one
 * element carrying its values as attributes. The text is reparsed by XmlDocument and saved to
 * filePath.
 */
using System.Data;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class ReportManipulationSettings
    {
        public ReportManipulationSettings()
        {
        }

        public static void ConvertDataTableToXml(DataTable dataTable, string filePath)
        {
            var dataSet = new DataSet();
            var strWriter = new System.Text.StringBuilder();
            var stringWriter = new System.IO.StringWriter(strWriter);
            try
            {
                // Merging into a fresh DataSet leaves the caller's table and its name untouched;
                // AddWithKey also brings primary key information.
                dataSet.Merge(dataTable, true, MissingSchemaAction.AddWithKey);
                dataSet.Tables[0].TableName = "Table";
                foreach (DataColumn column in dataSet.Tables[0].Columns)
                {
                    column.ColumnMapping = MappingType.Attribute;
                }
                dataSet.WriteXml(stringWriter, XmlWriteMode.WriteSchema);
                var xmlStr = strWriter.ToString();

                var xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(xmlStr);
                xmlDoc.Save(filePath);
            }
            catch (System.Exception)
            {
                // Any failure shows this message instead of throwing, so callers cannot tell from
                // the method whether the file was written.
                MessageBoxHelper.ShowError("Could not convert to XML", "Error conversion");
            }
        }
    }
}
