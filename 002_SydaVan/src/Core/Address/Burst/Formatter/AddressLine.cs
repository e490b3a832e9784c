/*
 * Builds one address line from ordered chunks and records whether any of them is a postcode. The
 * constructor, AddChunk and AddChunks all go through AddChunk, so the postcode flag is updated for
 * every chunk added that way.
 */
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using System.Collections.Generic;
using System.Text;

namespace SydaVan.Core.Address.Burst.Formatter
{
    public class AddressLine
    {
        /// <summary>
        /// Set to true when a postcode chunk is added; nothing here resets it.
        /// </summary>
        private bool _containsPostcode = false;

        public bool ContainsPostcode
        {
            get
            {
                return _containsPostcode;
            }
        }

        public List<AddressChunk> Line;

        public int Length
        {
            get
            {
                var __result = 0;
                foreach (var item in Line)
                {
                    __result += item.Length;
                }

                // Counts one separating space per gap between chunks, so chunks of lengths 2 and 3
                // give 2 + 3 + 1 = 6.
                __result += Line.Count - 1;
                return __result;
            }
        }

        public AddressLine(AddressChunk chunk)
        {
            Line = new List<AddressChunk>();
            AddChunk(chunk);
        }

        public void AddChunk(AddressChunk chunk)
        {
            Line.Add(chunk);
            if (chunk.Type == AddressChunk.ChunkType.PostCode)
            {
                _containsPostcode = true;
            }
        }

        public void AddChunks(IEnumerable<AddressChunk> chunks)
        {
            foreach (var item in chunks)
            {
                AddChunk(item);
            }
        }

        public override string ToString()
        {
            var __result = new StringBuilder(60);
            for (int i = 0; i < Line.Count; i++)
            {
                __result.Append(Line[i].ToString());

                // A space follows each chunk except the last one and any chunk whose next chunk is
                // punctuation, so punctuation sits directly against the text before it.
                if (!(i == Line.Count - 1 || Line[i + 1].Type == AddressChunk.ChunkType.Punctuation))
                {
                    __result.Append(' ');
                }
            }
            return __result.ToString();
        }
    }
}
