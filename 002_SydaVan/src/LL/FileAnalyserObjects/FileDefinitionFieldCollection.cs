using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;

namespace SydaVan.LL.FileAnalyserObjects
{
    [Serializable]
    [TypeConverter(typeof(FileDefinitionFieldCollection))]
    [Browsable(true)]
    public class FileDefinitionFieldCollection : CollectionBase
    {
        #region Indexers

        public FileDefinitionField this[int index]
        {
            get
            {
                // The cast throws if a non-FileDefinitionField was placed in the underlying List.
                return (FileDefinitionField)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        #endregion

        /// <summary>Adds the object field to this collection.</summary>
        /// <param name="field">The field to be added.</param>
        /// <returns>The field's index in the collection list.</returns>
        public int Add(FileDefinitionField field)
        {
            return List.Add(field);
        }

        /// <summary>Inserts an item into the collection list at the specified index.</summary>
        /// <param name="index">The index at which the item should be inserted.</param>
        /// <param name="field">The field to be inserted.</param>
        public void Insert(int index, FileDefinitionField field)
        {
            List.Insert(index, field);
        }

        /// <summary>Removes an object from the collection.</summary>
        /// <param name="field">The item to be removed.</param>
        public void Remove(FileDefinitionField field)
        {
            List.Remove(field);
        }

        /// <summary>Checks the list to see if it contains a particular item.</summary>
        /// <param name="field">The field you are looking for in the collection list.</param>
        /// <returns>True if the field is located in the collection list.  False otherwise.</returns>
        public bool Contains(FileDefinitionField field)
        {
            return List.Contains(field);
        }

        /// <summary>
        /// Returns the index of the field in the list based on its name, or -1 if not found.
        /// </summary>
        /// <param name="fieldName">The name of the field to be found.</param>
        /// <returns>The index, or -1.</returns>
        public int FindFieldByName(string fieldName)
        {
            // The match ignores case and surrounding whitespace. The first match wins when names
            // repeat.
            string loText = fieldName.Trim().ToUpper();
            for (int index = 0; index < Count; index++)
            {
                if (loText == this[index].name.Trim().ToUpper())
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds a newline-separated layout. It holds the total width (6 digits), the field count
        /// (4 digits), then per field the name padded to 30, a 1-based start (6 digits) and the
        /// length (4 digits). Fields of 10 and 5 give starts 000001 and 000011 and total 000015.
        /// </summary>
        public string SimpleStructure()
        {
            int totalCount = 0;
            int start = 0;

            // The total is summed first because it heads the output before the per-field lines.
            foreach (FileDefinitionField field in this.List)
            {
                totalCount += field.Length;
            }

            StringBuilder toReturn = new StringBuilder();
            toReturn.Append(totalCount.ToString("000000"));
            toReturn.Append("\n");
            toReturn.Append(this.Count.ToString("0000"));
            toReturn.Append("\n");
            // Start positions are 1-based; each field begins right after the previous one's width.
            start = 1;

            foreach (FileDefinitionField field in this.List)
            {
                int length = field.Length;
                toReturn.Append(field.name.PadRight(30, ' '));
                toReturn.Append("\n");
                toReturn.Append(start.ToString("000000"));
                toReturn.Append("\n");
                toReturn.Append(field.Length.ToString("0000"));
                toReturn.Append("\n");
                start += length;
            }
            
            return toReturn.ToString();
        }
        
        /// <summary>
        /// Widens each field to the matching observed length and never shrinks one. Lengths are
        /// matched by position, so the list must line up one-to-one with the fields.
        /// </summary>
        public void AccomodateFields(IList<int> lengthsToUse)
        {
            // A count mismatch throws before any field is touched, so a partial update never
            // happens.
            if (List.Count != lengthsToUse.Count)
            {
                throw new ApplicationException("New Lengths Count " + lengthsToUse.Count + " doesn't match old Lengths Count " + List.Count);
            }
            for (int i = 0; i < List.Count; i++)
            {
                if ((List[i] as FileDefinitionField).Length < lengthsToUse[i])
                {
                    (List[i] as FileDefinitionField).Length = lengthsToUse[i];
                }
            }
        }

        /// <summary>
        /// Has the same grow-only, position-matched effect as AccomodateFields.
        /// </summary>
        public void UpdateLengths(IList<int> lengthsToUse)
        {
            if (List.Count != lengthsToUse.Count)
            {
                throw new ApplicationException("New Lengths Count " + lengthsToUse.Count + " doesn't match old Lengths Count " + List.Count);
            }
            for (int i = 0; i < List.Count; i++)
            {
                if ((List[i] as FileDefinitionField).Length < lengthsToUse[i])
                {
                    (List[i] as FileDefinitionField).Length = lengthsToUse[i];
                }
            }
        }

        /// <summary>
        /// This gives the same sum as the header of SimpleStructure. An empty collection gives 0.
        /// </summary>
        public int TotalLength()
        {
            int toReturn = 0;
            foreach (FileDefinitionField field in this.List)
            {
                toReturn += field.Length;
            }
            return toReturn;
        }
        /// <summary>
        /// Tab-separated export. The first line carries a fixed "fileDefinitionFieldCollection" tag
        /// and ends with a trailing tab. Each later field goes on its own "\ndetails" line with no
        /// trailing tab. An empty collection gives "" rather than a header.
        /// </summary>
        public string AsLFDelimitedString()
        {
            if (this.List.Count == 0)
            {
                return "";
            }
            FileDefinitionField lastField = this.List[0] as FileDefinitionField;
            string toReturn = "fileDefinitionFieldCollection\t" + lastField.name + "\t" + lastField.Length + "\t";
            int count = 1;
            while (count < this.Count)
            {
                FileDefinitionField field = this.List[count] as FileDefinitionField;
                toReturn = toReturn + "\ndetails\t" + field.name + "\t" + field.Length;
                count++;
            }
            return toReturn;
        }

        public static FileDefinitionFieldCollection FromXmlString(string xmlString)
        {
            // The XML root must be a serialized FileDefinitionFieldCollection. Malformed input
            // makes Deserialize throw.
            XmlSerializer xs = new XmlSerializer(typeof(FileDefinitionFieldCollection));
            // The string is encoded as UTF-8 before parsing.
            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString)))
            {
                return (FileDefinitionFieldCollection)xs.Deserialize(memoryStream);
            }
        }
    }
}
