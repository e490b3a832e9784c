using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;


namespace SydaVan.Core.PAF.Import
{
    public class MultiFixedLengthReader : StreamReader
    {
        public String FileName = null;
        public String MapName = null;
        public String FileIdentifier { get; set; } = null;
        public String Edition { get; set; } = null;

        protected List<Field>[] m_fields = null;
        protected List<Field> m_headerFields = null;
        protected List<Field> m_footerFields = null;
        protected String m_headerIDValue = null; 
        protected String m_footerIDValue = null; 

        /// <summary>
        /// The base constructor opens the path before these checks run.
        /// </summary>
        public MultiFixedLengthReader(String path, String map, int numberOfTypes, System.Text.Encoding encoding) : base(path,encoding)
        {            
            if (!File.Exists(path)) throw new FileNotFoundException("File {0} does not exist".FormatString(path));
            if (!File.Exists(map)) throw new FileNotFoundException("File {0} does not exist".FormatString(map));

            MapName = map;

            m_fields = new List<Field>[numberOfTypes];

            for (int i = 0; i < numberOfTypes; i++)
            {
                this.m_fields[i] = this.getFields(i);
            }
            // If there are no header nodes, m_headerIDValue stays null and no line is treated as a
            // header.
            this.m_headerFields = this.getFields("Fields_header");
            bool bHeaderRecord = m_headerFields.Count > 0;
            if (bHeaderRecord)   // These can be null, then no check ID will be applied        
                m_headerIDValue = m_headerFields[0].value;

            m_footerFields = this.getFields("Fields_footer");
            if (m_footerFields.Count > 0)   // These can be null, then no check ID will be applied        
                m_footerIDValue = m_footerFields[0].value;
        }

        public List<Field> ReadLine(int recordType)
        {
            String line;

            // Reading stops at end of stream or at a line starting with 0x1A (Ctrl-Z end-of-file
            // marker), and null is returned in both cases.
            // Empty lines are skipped.
            do line = this.ReadLine(); while (line != null && line.Length == 0);
            if (null != line && line[0] != '\x1A')
            {
                List<Field> fl = new List<Field>();

                // A record type outside 0 to 5 falls back to layout 0.
                var ft = m_fields[recordType > 5 || recordType < 0 ? 0 : recordType];
                // The whole line, with NUL characters read as spaces, must equal the first header
                // field's value for the header layout to be used. A header match takes precedence
                // over a footer match.
                bool isHeaderRecord = m_headerIDValue != null && line.Replace('\0', ' ').IsEqualTo(m_headerIDValue);
                // Header Records

                if (isHeaderRecord)
                    ft = m_headerFields;
                else
                {
                    bool isFooterRecord = m_footerIDValue != null && line.Replace('\0', ' ').IsEqualTo(m_footerIDValue);
                    // Footer Records
                    if (isFooterRecord)
                        ft = m_footerFields;
                }
                foreach (var r in ft)
                {
                    // Copy field list, and replace 'value' with contents from line
                    Field f = new Field();
                    // Pseudo columns - specify offset/length, and line is left trimmed and returned
                    f.Name = r.Name;
                    // A line shorter than Pos plus Length throws ArgumentOutOfRangeException. Only
                    // leading spaces are trimmed, so trailing padding stays in the value.
                    f.value = line.Substring(r.Pos, r.Length).TrimStart();
                    fl.Add(f);
                }
                return fl;
            }
            return null;
        }
        private List<Field> getFields()
        {
            List<Field> fl = new List<Field>();
            // Now, load map file
            fl = this.getFields("Fields");
            return fl;
        }
        private List<Field> getFields(int index)
        {
            List<Field> fl = new List<Field>();
            // Now, load map file
            fl = this.getFields("Fields_{0}".FormatString(index));
            return fl;
        }
        private List<Field> getFields(String xpath)
        {
            List<Field> fl = new List<Field>();
            XmlDocument doc = new XmlDocument();
            XmlNodeList nl;

            // Now, load map file
            doc.Load(MapName);
            // Each call reloads the map file, so construction reads it numberOfTypes plus two
            // times.
            nl = doc.SelectNodes(xpath);
            foreach (XmlNode node in nl)
            {
                Field fd = new Field();
                // A node without a name, pos or length attribute throws NullReferenceException. A
                // non-numeric pos or length throws FormatException.
                fd.Name = node.Attributes["name"].InnerText;
                fd.Pos = int.Parse(node.Attributes["pos"].InnerText);
                fd.Length = int.Parse(node.Attributes["length"].InnerText);
                bool hasMap = node.Attributes["map"] != null;
                if (hasMap)
                    fd.MapName = node.Attributes["map"].InnerText;
                fl.Add(fd);
            }
            return fl;
        }
    }
}
