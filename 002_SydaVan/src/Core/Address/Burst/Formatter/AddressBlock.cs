/*
 * Holds an address as an ordered list of lines, each line a list of chunks, and reshapes it to fit
 * size limits. Chunks are added as new lines or appended to the last line. Chunks of a given type
 * can be stripped, and lines left empty are dropped. Adjacent lines can be merged with a ", "
 * separator, picking the pair with the shortest combined length. ToString ends every line, the
 * last one included, with CRLF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Address.UK_Culture.UK;

namespace SydaVan.Core.Address.Burst.Formatter
{
    public class AddressBlock
    {
        public List<AddressLine> Block = new List<AddressLine>();

        public int Lines
        {
            get
            {
                return Block.Count;
            }
        }

        public void AddLine(AddressChunk chunk)
        {
            if (chunk != null)
                Block.Add(new AddressLine(chunk));
        }

        /// <summary>
        /// With no lines yet, the chunk starts the first line rather than failing on an empty list.
        /// </summary>
        public void AppendLine(AddressChunk chunk)
        {
            if (chunk != null)
                if (Block.Count == 0)
                    Block.Add(new AddressLine(chunk));
                else
                    Block[Block.Count - 1].Line.Add(chunk);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(200);

            foreach (var i in Block)
                sb.Append(i.ToString() + "\r\n");

            return sb.ToString();
        }

        public int GetMaxLineLength()
        {
            // Returns -1 when the block has no lines.
            int max = -1;

            foreach (var i in Block)
            {
                if (i.GetLength() > max)
                    max = i.GetLength();
            }

            return max;
        }

        public bool RemoveChunksOfType(AddressChunk.ChunkType type)
        {
            bool r = false;

            // Loops over copies so chunks and lines can be removed from the live lists mid-loop.
            // Returns true if any chunk matched.
            foreach (var line in Block.ToList())
            {
                foreach (var i in line.Line.ToList())
                    if (i.Type == type)
                    {
                        line.Line.Remove(i);
                        r = true;
                    }

                if (line.Line.Count == 0)
                    Block.Remove(line);
            }

            return r;
        }

        public bool MergeShortestTwoAdjecenetLines(int maxLines, int MaxLineLength, bool leavePostCodeUntillLast = true)
        {
            AddressLine a, b;

            int shortest = int.MaxValue;
            int position = -1;

            for (int i = 0; i < Lines - 1; i++)
            {
                a = Block[i];
                b = Block[i + 1];

                if (leavePostCodeUntillLast)
                    if ((a.IsPostCode() == true || b.IsPostCode() == true))
                        continue;

                // The +2 allows for the ", " that MergeLine inserts. For example, lengths 10 and 8
                // give 20, which is kept only if it is the smallest so far and not over
                // MaxLineLength.
                if (a.GetLength() + b.GetLength() + 2 < shortest && !(a.GetLength() + b.GetLength() + 2 > MaxLineLength))
                {
                    shortest = a.GetLength() + b.GetLength() + 2;
                    position = i;
                }
            }

            if (position != -1)
            {
                MergeLine(position, position + 1);
                return true;
            }

            // If every pair was skipped or too long, it tries once more with postcode lines
            // allowed. Passing false stops any further recursion.
            if (leavePostCodeUntillLast)
                return MergeShortestTwoAdjecenetLines(maxLines, MaxLineLength, false);

            return false;
        }

        public void MergeLine(int to, int from)
        {
            // Callers pass adjacent indices with from directly after to, so the merged text keeps
            // its order.
            Block[to].Line.Add(new AddressChunk(", ", AddressChunk.ChunkType.Punctuation));
            Block[to].Line.AddRange(Block[from].Line);
            Block.Remove(Block[from]);
        }
    }
}
