using System.IO;
using System.Linq;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;
using Xunit;

namespace SydaVan.Tests
{
    /// <summary>
    /// The PAF side of Core: the sets and compressed strings the indexes rest on, import, lookup,
    /// DPS, matching and scoring, and the Core batch.
    /// </summary>
    public class PafTests
    {
        [Fact]
        public void SetsMergeIntersectAndCompressedStringsRoundTrip()
        {
            // An index reads its ids from the ranges text; overlapping ranges merge into one.
            var ids = new IntervalTreeSets();
            ids.AddRanges("1-3,7-9,2-5");
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 7, 8, 9 }, ids.GetPoints().ToArray());
            Assert.Equal(2, ids.Count);

            // Distil narrows the candidates of several lookups to the ids they share.
            var numbers = new OrderedSet(new[] { 2, 4, 6, 8 });
            IStructuredSet both = Set.Distil(ids, numbers);
            Assert.Equal(new[] { 2, 4, 8 }, both.GetPoints().ToArray());
            IStructuredSet diff = null;
            Set.Distil(ids, numbers, ref diff);
            Assert.Equal(new[] { 1, 3, 5, 7, 9 }, diff.OrderBy(i => i).ToArray());
            Assert.Equal(3, numbers.Union(new OrderedSet(new[] { 3, 9 })).RangeCount);

            // Six-bit packed text as the tiny indexes keep it.
            var packed = new CompressedString("SW1A1AA", 6);
            Assert.Equal(6, packed.CompressedValues.Length);
            Assert.Equal("SW1A1AA", new CompressedString(packed.CompressedValues, 6).String);

            // The lookup tables hold lstrings, serialised with protobuf.
            lstring town = "LONDON";
            var ms = new MemoryStream();
            ProtoBuf.Serializer.Serialize(ms, town);
            ms.Position = 0;
            Assert.Equal("LONDON", (string)ProtoBuf.Serializer.Deserialize<lstring>(ms));
        }
    }
}
