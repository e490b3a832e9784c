/*
 * Passes c and a fixed width of 4 to the Nibble base.
 */
namespace SydaVan.Core.Indexes.Compression
{
    public class FourBits
        : Nibble
    {
        public FourBits(int c ) : base(c, 4)
        {


        }
    }


}
