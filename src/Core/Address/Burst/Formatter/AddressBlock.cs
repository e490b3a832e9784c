/*
 * Builds a multi-line address as a list of AddressLine objects, each holding AddressChunk items,
 * and reshapes it to fit size limits. Chunks go in as new lines or are appended to the last line.
 * Lines can be dropped by chunk type, or adjacent lines merged until the block fits. The short
 * wrapper methods at the top pass straight through to the longer methods below them.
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
        public int Lines
        {
            get => Block.Count();
        }

        public List<AddressLine> Block = new List<AddressLine>();

        public int Count() { return Lines; }
        public void Add(AddressChunk chunk) { AddLine(chunk); }
        public void Append(AddressChunk chunk) { AppendLine(chunk); }
        public int GetSize() { return GetMaxLineLength(); }
        public bool ContainsChunk(AddressChunk.ChunkType type) { return RemoveChunksOfType(type); }
        public bool RunSubstitution(int maxLines, int maxLineLength, bool leavePostCodeUntillLast) { return MergeShortestTwoAdjecenetLines(maxLines, maxLineLength, leavePostCodeUntillLast); }

        public void AddLine(AddressChunk chunk)
        {
            if (chunk != null)
            {
                Block.Add(new AddressLine(chunk));
            }
        }

        public void AppendLine(AddressChunk chunk)
        {
            // Null chunks are ignored, and an empty block starts its first line here.
            if (chunk != null)
            {
                if (Block.Count() == 0)
                {
                    Block.Add(new AddressLine(chunk));
                }
                else
                {
                    Block.ElementAt(Block.Count() -1).Line.Add(chunk);
                }
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(200);
            foreach(AddressLine l in Block)
            {
                // Each line is followed by the separator from StringTable, including the last
                // line.
                sb.Append(string.Concat(l.ToString(), StringTable.Lookup(27422)));
            }

            return sb.ToString();
        }

        public int GetMaxLineLength()
        {
            // An empty block returns -1, not 0.
            int maxLength = -1;
            foreach(AddressLine l in Block)
            {
                if(l.Length> maxLength)
                {
                    maxLength = l.Length;
                }
            }
            return maxLength;
        }

        public bool RemoveChunksOfType(AddressChunk.ChunkType type)
        {
            bool chunkRemoved = false;


            // Both loops walk ToList copies, so removing from Block or Line does not break the
            // enumeration.
            foreach (AddressLine l in Block.ToList())
            {
                foreach (AddressChunk c in l.Line.ToList())
                {
                    bool isType = c.Type == type;
                    if (isType)
                    {
                        l.Line.Remove(c);
                        chunkRemoved = true;
                    }
                }
                // A line left with no chunks is dropped, even if it was already empty before this
                // call.
                bool noChunks = l.Line.Count == 0;
                if (noChunks)
                    Block.Remove(l);

            }

            return chunkRemoved;
            
        }


        public bool MergeShortestTwoAdjecenetLines(int maxLines, int MaxLineLength, bool leavePostCodeUntillLast = true)
        {
            int shortestLen = int.MaxValue;
            int shortestLine = -1;

            // There are at most two passes: postcode lines are skipped first, then all pairs are
            // tried.
            while (true)
            {
                for (int i = 0; i < (Lines - 1); i++)
                {
                    AddressLine less = Block[i + 1];
                    AddressLine more = Block[i];
                    if (leavePostCodeUntillLast && (less.ContainsPostcode || more.ContainsPostcode))
                    {
                        continue;
                    }
                    // The pair's lengths plus 2 make up the budget, so lines of 10 and 8 give 20.
                    // Because the comparison is a strict less-than, the earlier of two equal pairs
                    // wins.
                    int total = more.Length + less.Length + 2;
                    if ((total < shortestLen) && (total <= MaxLineLength))
                    {
                        shortestLen = total;
                        shortestLine = i;
                    }
                }

                if (shortestLine != -1)
                {
                    // Only one merge happens per call, so callers repeat the call until it returns
                    // false or the block fits.
                    MergeLine(shortestLine, shortestLine + 1);
                    return true;
                }
                else if (leavePostCodeUntillLast)
                {
                    leavePostCodeUntillLast = false;
                }
                else
                {
                    return false;
                }
            }
        }

        public void MergeLine(int to, int from)
        {
            // Separate the merged lines with a space
            Block[to].Line.Add(new AddressChunk(" ", AddressChunk.ChunkType.Punctuation));
            // The chunks of `from` go after the space in their original order, then `from` is
            // taken out of Block.
            foreach (AddressChunk c in Block[from].Line)
            {
                Block[to].Line.Add(c);
            }
            Block.Remove(Block[from]);

        }
    }
}
