/*
 * Copies DataRow fields: Maps entry j gives the destination column for source column j, and -1
 * skips it, so [2,-1,0] copies column 0 to 2 and column 2 to 0.
 */
using System.Collections.Generic;
using System.Data;

namespace SydaVan.LL.Utilities
{
    public class Mapping
    {
        private List<int> maps = new List<int>();
        public List<int> Maps
        {
            get
            {
                return maps;
            }

            set
            {
                maps = value;
            }
        }

        public void Update(DataRow source, DataRow destination)
        {
            for (int j = 0; j < maps.Count; j++)
            {
                int target = maps[j];
                if (target != -1)
                {
                    destination[target] = source[j];
                }
            }
        }
    }
}
