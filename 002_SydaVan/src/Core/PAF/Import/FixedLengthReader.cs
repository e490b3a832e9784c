/*
 * Reads a fixed-width text file line by line and splits each line into named fields, using
 * positions taken from an XML map file. The constructor loads three field lists from the map: data
 * columns, header fields and footer fields. The default value of the first header field, and
 * likewise of the first footer field, is kept as the whole-line text that marks those rows.
 * ReadLine compares each line against these markers, chooses the matching list and returns one
 * Field per entry with trailing spaces trimmed.
 */
using System;
using System.Linq;

using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.PAF.Import
{
    public class FixedLengthReader : StreamReader
    {
        #region Public Variables
        public string FileName;
        public string MapName;
        public string FileIdentifier { get; set; }
        public string Edition { get; set; }
        #endregion

        #region Protected Variables
        protected List<Field> m_fields = null;
        protected List<Field> m_headerFields = null;
        protected List<Field> m_footerFields = null;

        protected string m_headerIDValue = null;
        protected string m_footerIDValue = null;
        #endregion

        // Specify which file and map to use when creating an object from this class
        public FixedLengthReader(string path, string map, Encoding encoding)
            : base(path, encoding)
        {
            // MapName must be set before the field lists are loaded, because getFields loads the
            // XML from it.
            this.MapName = map;
            // Check the path and map exist
            if (File.Exists(path) == false)
                throw new Exception("The file \"" + path + "\" doesn't exist.");
            if (File.Exists(map) == false)
                throw new Exception("The map file \"" + map + "\" doesn't exist.");
            m_fields = getFieldMap();
            m_headerFields = getFields("/map/PAF/Header");
            m_footerFields = getFields("/map/PAF/Footer");

            // If the first header field has no defaultValue, the marker stays null and header
            // lines are read with the data columns.
            if (m_headerFields.Count > 0)
                m_headerIDValue = m_headerFields[0].DefaultValue;

            if (m_footerFields.Count > 0)
                m_footerIDValue = m_footerFields[0].DefaultValue;
        }

        public FixedLengthReader(string path, string map, int fileMapNumber, Encoding encoding)
            : this(path, map, encoding)
        {
            // Replaces the columns loaded by the chained constructor with those whose listIndex
            // attribute matches. For example, 2 selects Columns[@listIndex='2'], so the map file
            // is parsed again.
            m_fields = getFieldMap(fileMapNumber);
        }

        public List<Field> ReadLine()
        {
            string sourceRow = null;
            List<Field> retRow = null;
            List<Field> listFields = null;
            Field field = null;

            // Read in a new line
            sourceRow = base.ReadLine();

            // EOF return a null row
            if ((sourceRow != null) && (sourceRow.Length > 0) && (sourceRow[0] != 26))
            {
                // NUL characters become spaces before comparing, so a NUL-padded marker line still
                // matches its space-padded default value.
                if ((m_headerIDValue != null) && (sourceRow.Replace('\0', ' ') == m_headerIDValue))
                    listFields = m_headerFields;
                else if ((m_footerIDValue != null) && (sourceRow.Replace('\0', ' ') == m_footerIDValue))
                    listFields = m_footerFields;
                else
                    listFields = m_fields;

                retRow = new List<Field>();

                foreach (Field f in listFields)
                {
                    field = new Field();
                    field.Name = f.Name;
                    // Substring's second argument is a length, so PositionEnd acts as the field
                    // width. For example, start 10 and end 5 take characters 10 to 14. A line
                    // shorter than start plus width throws ArgumentOutOfRangeException.
                    field.Value = sourceRow.Substring(f.PositionStart, f.PositionEnd).TrimEnd();
                    retRow.Add(field);
                }
            };
            // Null is returned at end of stream, for an empty line and for a line starting with
            // character 26.
            return retRow;
        }

        private List<Field> getFieldMap()
        {
            return getFields("/map/PAF/Columns");
        }

        private List<Field> getFieldMap(int fileMap)
        {
            return getFields("/map/PAF/Columns[@listIndex='" + fileMap.ToString() + "']");
        }

        private List<Field> getFields(string xpath)
        {
            XmlDocument mapFile = null;
            XmlNodeList columns = null;
            Field field = null;
            List<Field> retVal = null;

            // Load the map file, containing all definition of fields to be read in
            mapFile = new XmlDocument();
            // With no resolver, external resources referenced from the map are not fetched.
            mapFile.XmlResolver = null;
            mapFile.Load(MapName);

            retVal = new List<Field>();

            // Collate information about the fields to be read
            columns = mapFile.SelectNodes(xpath);
            foreach (XmlNode column in columns)
            {
                field = new Field();
                field.Name = column.SelectSingleNode("columnName").InnerText;
                // Non-numeric text throws FormatException, and a missing child element throws
                // NullReferenceException.
                field.PositionStart = int.Parse(column.SelectSingleNode("columnStart").InnerText);
                field.PositionEnd = int.Parse(column.SelectSingleNode("columnEnd").InnerText);

                bool hasDefaultValue = column.SelectSingleNode("defaultValue") != null;

                if (hasDefaultValue)
                    field.DefaultValue = column.SelectSingleNode("defaultValue").InnerText;

                retVal.Add(field);
            };
            return retVal;
        }
    }
}
