/*
 * Reads a text file line by line and cuts each non-empty line into named fields at column
 * positions taken from an XML map file. The constructor loads three field lists from the map:
 * body, header and footer. It keeps the ID of the first header field and of the first footer
 * field. Each ReadLine call compares the trimmed line with those IDs to choose the list that
 * slices it, and returns new Field objects holding trimmed values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace SydaVan.Core.PAF.Import
{
    public class FixedLengthReader : StreamReader
    {
        public String FileName;
        public String MapName;
        public String FileIdentifier { get; set; }
        public String Edition { get; set; }
        public bool EndOfFile => EndOfStream;
        /// <summary>
        /// Same as ReadLine, so it returns null once data runs out.
        /// </summary>
        public List<Field> GetFields() => ReadLine();
        protected List<Field> m_fields = null;
        protected List<Field> m_headerFields = null;
        protected List<Field> m_footerFields = null;
        protected String m_headerIDValue = null;
        protected String m_footerIDValue = null;

        public FixedLengthReader(String path, String map, Encoding encoding)
            : base(path, encoding)
        {
            MapName = map;
            if (!System.IO.File.Exists(path))
            {
                throw new FileNotFoundException("[" + path + "] is not a path");
            }
            if (!System.IO.File.Exists(map))
            {
                throw new FileNotFoundException("[" + map + "] is not a path");
            }
            // A map without header or footer entries gives empty lists, so the ID values stay null
            // and every line is cut with the body fields.
            m_fields = LoadFields();
            m_headerFields = LoadXml("//map[@shape='FormattedText']/HeaderFields/field");
            m_footerFields = LoadXml("//map[@shape='FormattedText']/FooterFields/field");
            if (m_headerFields.Count > 0)
            {
                m_headerIDValue = m_headerFields[0].ID;
            }
            if (m_footerFields.Count > 0)
            {
                m_footerIDValue = m_footerFields[0].ID;
            }
        }

        public FixedLengthReader(String path, String map, Int32 fileMapNumber, Encoding encoding)
            : this(path, map, encoding)
        {
            // Replaces the body list the chained constructor loaded; header and footer lists are
            // kept.
            m_fields = LoadMemXml(fileMapNumber);
        }

        public List<Field> ReadLine()
        {
            String line = base.ReadLine();
            while (line != null && line.Length == 0)
            {
                line = base.ReadLine();
            }
            // Empty lines are skipped before line[0] is read. A leading 0x1A character is treated
            // as end of data.
            if (line == null || line[0] == 0x1A)
            {
                return null;
            }

            List<Field> values = new List<Field>();
            List<Field> activeFields = m_fields;
            // Only a whole line equal to the ID after trimming NULs and spaces at both ends
            // switches lists; the header is tested first, so it wins if both IDs match.
            if (m_headerIDValue != null && line.Trim('\0', ' ') == m_headerIDValue)
            {
                activeFields = m_headerFields;
            }
            else if (m_footerIDValue != null && line.Trim('\0', ' ') == m_footerIDValue)
            {
                activeFields = m_footerFields;
            }

            foreach (Field f in activeFields)
            {
                Field field = new Field();
                field.Name = f.Name;
                // Throws ArgumentOutOfRangeException when the line is shorter than Start + Length;
                // Start 3, Length 5 on "ABCDEFGHIJ" yields "DEFGH".
                field.Value = line.Substring(f.Start, f.Length).Trim();
                values.Add(field);
            }
            return values;
        }

        private List<Field> LoadFields()
        {
            return LoadXml("//map[@shape='FormattedText']/fields/field");
        }

        private List<Field> LoadMemXml(Int32 fileMapNumber)
        {
            // With number 2 this selects field elements under an NCHTPDDL whose NCHTPDDLB child is
            // '2'.
            return LoadXml("//map[@shape='FormattedText']/NCHTPDDL[NCHTPDDLB='" + fileMapNumber.ToString() + "']/field");
        }

        private List<Field> LoadXml(String xpath)
        {
            List<Field> fields = new List<Field>();
            XmlDocument doc = new XmlDocument();
            // The map is parsed again on every call, once per list loaded.
            doc.Load(MapName);
            XmlNodeList fieldList = doc.SelectNodes(xpath);

            foreach (XmlNode f in fieldList)
            {
                Field field = new Field();
                // A missing UserName, StartPosition or EndPosition attribute throws
                // NullReferenceException; a non-integer position throws FormatException.
                field.Name = f.Attributes["UserName"].Value;
                field.Start = Int32.Parse(f.Attributes["StartPosition"].Value);
                // EndPosition is used as the character count in ReadLine's Substring, not as an
                // end index.
                field.Length = Int32.Parse(f.Attributes["EndPosition"].Value);
                if (f.Attributes["IDValue"] != null)
                {
                    field.ID = f.Attributes["IDValue"].Value;
                }
                fields.Add(field);
            }
            return fields;
        }
    }
}
