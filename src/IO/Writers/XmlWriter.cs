/*
 * Writes fixed-width text records as an indented XML document. Open creates the file and a root
 * element, each Write call cuts one buffer into fields by the maps and emits one child element per
 * column, and Close ends the root and the document. Calls must run Open, then Write once per
 * record, then Close, because all three share the one XmlTextWriter.
 */
using System;
using System.Text;
using System.Xml;

using SydaVan.LL.Utilities;
using SydaVan.LL.Logger;

namespace SydaVan.IO.Writers
{
    public class XmlWriter : FileWriter
    {
        private XmlTextWriter writer;
        private string data;
        private System.Text.StringBuilder sb;

        public XmlWriter(Encoding encoding)
            : base(encoding)
        {
            this.sb = new StringBuilder();
        }

        public override void Open()
        {
            // Aliases are applied before anything is written, because every element name is read
            // from ColumnName.
            if (this.useAlias)
            {
                this.ApplyColumnAliases();
            }

            this.writer = new XmlTextWriter(this.FileName, this.encoding);
            this.writer.Formatting = Formatting.Indented;
            this.writer.WriteStartDocument();
            this.writer.WriteStartElement(PayloadLoader.GetString(99330));
        }

        public override void Close(bool WriteIniFile)
        {
            this.writer.WriteEndElement();
            this.writer.WriteEndDocument();
            this.writer.Close();
        }

        private void ApplyColumnAliases()
        {
            for (int i = 0; i < this.columns.Count; i++)
            {
                if (!string.IsNullOrEmpty(this.columns[i].ClientName))
                {
                    this.columns[i].ColumnName = this.columns[i].ClientName;
                }
            }
        }

        /// <summary>
        /// Returns the truncation count after whatever WriteMappedField adds to it. Columns and
        /// maps are indexed together, so columns must hold at least as many entries as maps.
        /// </summary>
        public override int Write(string buffer, SimpleDataTableMapCollection maps, OperationLogger audit, int truncations)
        {
            this.sb.Clear();

            int dataLength, idx;
            SimpleDataTableMap map;

            this.writer.WriteStartElement(PayloadLoader.GetString(100030));

            for (idx = 0; idx < maps.Count; idx++)
            {
                map = maps[idx];

                // An index of -1 means the column has no source field, so an empty element keeps
                // the column present in the record.
                if (map.SimpleTableFieldIndex == -1)
                {
                    // EncodeLocalName escapes characters not allowed in XML names, so a column
                    // named "Unit Price" becomes Unit_x0020_Price.
                    this.writer.WriteElementString(XmlConvert.EncodeLocalName(this.columns[idx].ColumnName), "");
                    continue;
                }

                this.data = buffer.Substring(map.SimpleTableFieldOffset, map.SimpleTableFieldLength);

                if (!map.UseToken)
                {
                    truncations = WriteMappedField(buffer, maps[idx], audit, truncations, map.DataTableFieldName);
                }
                else
                {
                    // With a token, the field ends at its first occurrence: "AB|CD" with token "|"
                    // gives "AB". A field lacking the token is written empty.
                    dataLength = this.data.IndexOf(map.SimpleTableFieldLengthToken);

                    if (dataLength != -1)
                    {
                        this.data = this.data.Substring(0, dataLength);
                    }
                    else
                    {
                        this.data = "";
                    }
                }

                this.writer.WriteElementString(XmlConvert.EncodeLocalName(this.columns[idx].ColumnName), this.data.Trim());
            }

            this.writer.WriteEndElement();

            return truncations;
        }

        public override void Initialise()
        {
        }
    }
}
