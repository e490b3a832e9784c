/*
 * Caches fixed-length records from a seekable stream in a small ring of byte blocks. Get scans the
 * loaded blocks for one whose id range covers the requested id. On a miss, it seeks to a start
 * record, reads one block, and stores it in the next ring slot, replacing the slot filled one full
 * round earlier. Record ids are 1-based: record n begins at byte (n-1) times the record length.
 */
using System;

namespace SydaVan.Core.Indexes.File
{
    public class Buffer
    {
        /// <summary>
        /// One loaded block, holding records StartID through EndID inclusive.
        /// </summary>
        public class BufferItem
        {
            internal BufferItem(byte[] buffer, int startId, int endId)
            {
                this.Buffer = buffer;
                StartID = startId;
                EndID = endId;
            }

            public byte[] Buffer;

            public int StartID;

            public int EndID;
        }

        private static int numBufs = 10;

        private static int lookBack = 200;

        public int Hit
        {
            get
            {
                return hitCount;
            }
        }

        public int Miss
        {
            get
            {
                return missCount;
            }
        }

        /// <summary>
        /// Reading this property advances the ring: from slot 0 the first read returns 1, and reads
        /// wrap back to 0 after the last slot.
        /// </summary>
        public int LoadPoint
        {
            get
            {
                currentBuffer = currentBuffer >= buffers.Length - 1 ? 0 : ++currentBuffer;
                return currentBuffer;
            }
        }

        private System.IO.Stream stream = null;

        private Buffer.BufferItem[] buffers = null;

        private int currentBuffer = 0;

        private int buffSize;

        private int recLen;

        private int hitCount = 0;

        private int missCount = 0;

        public Buffer(System.IO.Stream fs, int numberOfBuffers, int bufferSize, int recordLength)
        {
            stream = fs;
            // numBufs is static, so it holds the ring size of the latest Buffer; each instance
            // walks its own array.
            numBufs = numberOfBuffers;
            buffers = new Buffer.BufferItem[numBufs];
            buffSize = bufferSize;
            recLen = recordLength;
        }

        public Buffer.BufferItem Get(int id)
        {
            Buffer.BufferItem item = null;

            for (int i = 0; i < buffers.Length; i++)
            {
                if (buffers[i] == null)
                {
                    continue;
                }

                // Both bounds are inclusive, so the first matching block wins and the search
                // stops.
                if (id >= buffers[i].StartID && id <= buffers[i].EndID)
                {
                    hitCount++;
                    item = buffers[i];
                    break;
                }
            }

            if (item == null)
            {
                // Loads from up to lookBack records before id, but no more than the buffer holds,
                // so nearby lower ids also hit; e.g. 64 records per buffer loads id 500 from 437.
                int back = Math.Min(lookBack, buffSize / recLen - 1);
                // Ids at or below back start at record 1, so the seek never goes before byte 0.
                int start = id <= back ? 1 : id - back;
                stream.Seek((start - 1) * recLen, System.IO.SeekOrigin.Begin);
                byte[] data = new byte[buffSize];
                stream.Read(data, 0, buffSize);
                // With 64 records per block and start 437, EndID is 500.
                item = new Buffer.BufferItem(data, start, start + buffSize / recLen - 1);
                buffers[LoadPoint] = item;
                missCount++;
            }

            return item;
        }
    }
}
