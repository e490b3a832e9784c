/*
 * Copies values between DataRows: entry i of Maps gives the destination column for source column
 * i.
 */
using System.Collections.Generic;
using System.Data;

namespace SydaVan.LL.Utilities
{
    public class Mapping
    {
        public List<int> Maps { get; set; } = new List<int>();

        public void Update(DataRow source, DataRow destination)
        {
            int sourceIndex = 0;

            while (sourceIndex < this.Maps.Count)
            {
                int destinationIndex = this.Maps[sourceIndex];

                // -1 skips a column; Maps {2,-1,0} copies source 0 to 2 and 2 to 0.
                if (destinationIndex != -1)
                {
                    destination[destinationIndex] = source[sourceIndex];
                }

                sourceIndex++;
            }
        }
    }
}
