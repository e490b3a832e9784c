/*
 * Passes c and a fixed width of 6 to the Nibble base.
 */
namespace SydaVan.Core.Indexes.Compression
{
    public class SixBits
        : Nibble
    {
        public SixBits(int c)
            : base(c, 6)
        {


        }
    }


}
