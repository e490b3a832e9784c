/*
 * Reads a text file of fixed-width records and splits each line into named fields, using column
 * layouts loaded from an XML map. The constructor loads one layout for each record type index from
 * 0 to numberOfTypes-1. It also loads layouts with ID 1000 and 10000, and their first field's
 * StartValue marks header and footer lines. Each ReadLine call skips blank lines and picks a
 * layout by the caller's record type. A header or footer layout replaces it when the trimmed line
 * equals that marker, and each field is then cut out by start and length.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

namespace SydaVan.Core.PAF.Import
{
    public class MultiFixedLengthReader : StreamReader
	{
        public string FileName;
        public string MapName;

        public string FileIdentifier { get; set; }

        public string Edition {get; set;}
        public bool EndOfFile => EndOfStream;
        /// <summary>The record type character that starts the next line; empty lines before it are skipped.</summary>
        public int GetCurrentEntry() { while (Peek() == '\r' || Peek() == '\n') base.ReadLine(); return Peek(); }
        public List<Field> GetFields(int recordType) => ReadLine(recordType);

        protected List<Field>[] m_fields = null;

        protected List<Field> m_headerFields = null;
        protected List<Field> m_footerFields = null;

        protected string m_headerIDValue = null;
        protected string m_footerIDValue = null;

        public MultiFixedLengthReader(string path, string map, int numberOfTypes, Encoding encoding) : base (path, encoding)
		{
			if(System.IO.File.Exists(path) ==false)
			{
				throw new ArgumentException ("The path provided '" + path + "' doesn't exist. No file has been found to export.");
			}
			if(System.IO.File.Exists(map) ==false)
			{
				throw new ArgumentException ("The map path provided '" + map + "' doesn't exist. No file has been found to export.");
			}

			MapName = map;
	
			m_fields = new List<Field>[numberOfTypes];

            for (int i = 0; i < numberOfTypes; i++)
            {
                m_fields[i] = getRecordType(i);
            }

            // The header layout is stored under ID 1000; when it exists, its first field's
            // StartValue is the whole-line marker that ReadLine compares against.
            m_headerFields = getRecordType(1000);
            if(m_headerFields.Count > 0)
			{
                m_headerIDValue = m_headerFields[0].ID;
			}

            m_footerFields = getRecordType(10000);
            if(m_footerFields.Count > 0)
			{
                m_footerIDValue = m_footerFields[0].ID;
			}
		}

		public List<Field> ReadLine(int recordType)
		{
			string strLine = base.ReadLine();

            while(strLine != null && strLine.Length == 0)
            {
                strLine = base.ReadLine();
            }

            // Character 26 marks end of file and ends reading as if the stream were exhausted. An
            // empty line is skipped above, because index 0 does not exist.
            if(strLine != null && strLine[0] != (char)26)
			{
				List<Field> record = new List<Field>();

                // Record types below 0 or above 5 fall back to layout 0, so -1 and 7 are both read
                // with layout 0.
                List<Field> recordFields = m_fields[recordType < 0 || recordType > 5 ? 0 : recordType];

                if(m_headerIDValue != null && strLine.Trim('\0', ' ') == m_headerIDValue)
				{
                    recordFields = m_headerFields;
                }
				else if(m_footerIDValue != null && strLine.Trim('\0', ' ') == m_footerIDValue)
				{
                    recordFields = m_footerFields;
				}

				List<Field>.Enumerator enumerator = recordFields.GetEnumerator();
				
				while(enumerator.MoveNext())
				{
					Field readerMap	= enumerator.Current;

					Field emptyReaderMap = new Field();

                    // EndPos is used as a length, not an end column: StartPos 3 with EndPos 5
                    // takes characters 3 to 7. A line shorter than Start + Length makes Substring
                    // throw ArgumentOutOfRangeException.
                    emptyReaderMap.Value = strLine.Substring(readerMap.Start, readerMap.Length).Trim();						
						
					emptyReaderMap.Name			= readerMap.Name;
						
					record.Add (emptyReaderMap);
				}

                return record;
			}

			// Null is returned both at end of stream and at the character-26 marker.
			return null;
		}

        private List<Field> getRecordType(int RecordType)
        {
            // Matches elements at any depth whose ID attribute equals the number, such as
            // ID='1000' for the header.
            string XPath = "//*[@ID='" + RecordType.ToString() + "']";

            return getFields(XPath);
        }

        private List<Field> getFields(string XPath)
        {
            List<Field> returnList = new List<Field>();

            XmlDocument map = new XmlDocument();
            // The map is loaded again on every lookup, so the constructor parses it numberOfTypes
            // + 2 times.
            map.Load(MapName);

            XmlNodeList xmlNodeList = map.SelectNodes(XPath);

            foreach (XmlNode xmlNode in xmlNodeList)
            {
                // Only nodes with a StartValue attribute get an ID, and that ID is what identifies
                // header and footer lines.
                bool writeField = (xmlNode.SelectSingleNode("@StartValue") != null);

                Field readerMap = new Field();

                // Name, StartPos and EndPos must be present on every matched node; if one is
                // missing, SelectSingleNode returns null and the InnerText access throws.
                readerMap.Name = xmlNode.SelectSingleNode("@Name").InnerText;
                readerMap.Start = Convert.ToInt32(xmlNode.SelectSingleNode("@StartPos").InnerText);
                readerMap.Length = Convert.ToInt32(xmlNode.SelectSingleNode("@EndPos").InnerText);

                if (writeField == true)
                {
                    readerMap.ID = Convert.ToString(xmlNode.SelectSingleNode("@StartValue").InnerText);
                }

                returnList.Add(readerMap);

            }

            return returnList;
        }
	}
}
