/*
 * Holds the ordered chunks of one address line, tracks whether a postcode chunk was added and
 * renders the chunks as text. Chunks enter through the constructor or AddChunk, which keep the
 * postcode flag and the list in step.
 */
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SydaVan.Core.Address.Burst.Formatter
{
    /// <summary>
    /// A collection of AddressChunks relating to a single deliverable line
    /// </summary>
    public class AddressLine
    {
        #region properties

        public bool ContainsPostcode
        {
            get
            {
                return _hasPostcode;
            }
        }
        /// <summary>
        /// Set by AddChunk when a PostCode chunk arrives and never cleared; chunks put straight
        /// into Line leave it unchanged.
        /// </summary>
        bool _hasPostcode = false;

        public int Length
        {
            get
            {
                var length = 0;
                foreach (var chunk in Line)
                {
                    length += chunk.Length;
                }
                // Counts one space between every pair of chunks, so chunks of length 4 and 6 give
                // 4+6+1=11.
                length += Line.Count - 1; // there's a space after every token, apart from the last

                return length;
            }
        }

        #endregion properties

        public List<AddressChunk> Line;

        public AddressLine(AddressChunk chunk)
        {
            Line = new List<AddressChunk>();
            AddChunk(chunk);
        }

        public void AddChunk(AddressChunk chunk)
        {
            if (chunk.Type == AddressChunk.ChunkType.PostCode)
            {
                _hasPostcode = true;
            }
            Line.Add(chunk);
        }
        public void AddChunks(IEnumerable<AddressChunk> chunks)
        {
            foreach (var chunk in chunks)
            {
                AddChunk(chunk);
            }
        }

        public override string ToString()
        {
            var b = new StringBuilder();
            for (int i = 0; i < Line.Count; i++)
            {
                var chunk = Line[i];
                b.Append(chunk.Value);

                // Skips the space after the last chunk and before a punctuation chunk, so High, a
                // comma and Street render as "High, Street".
                if (i != Line.Count - 1 && !(Line[i + 1].Type == AddressChunk.ChunkType.Punctuation))
                {
                    b.Append(' ');
                }
            }

            return b.ToString();
        }
    }
}
