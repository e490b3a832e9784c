using System.IO;

namespace SydaVan.Core.Indexes.File {
  public class Buffer {
    public int Hit { get { return hits; } }
    public int Miss { get { return misses; } }
    public int LoadPoint {
      get {
        // Advances before returning and wraps after bufferCount - 1, so slot 0 is first filled
        // only after every other slot; with 10 buffers the order is 1..9, 0, 1...
        loadPoint = loadPoint < buffers.Length - 1 ? ++loadPoint : 0;
        return loadPoint;
      }
    }
    private Stream stream;
    private static int bufferCount = 10;
    private static int recordCount = 200;
    private int recordLength;
    private int bufferSize;
    private BufferItem[] buffers = null;
    private int loadPoint = 0;
    private int hits = 0;
    private int misses = 0;
    public Buffer(Stream fs, int numberOfBuffers, int bufferSize,
        int recordLength) {
      // bufferCount is static, so it holds the slot count of the latest Buffer; each instance
      // walks its own array.
      bufferCount = numberOfBuffers;
      this.bufferSize = bufferSize;
      buffers = new BufferItem[bufferCount];
      this.recordLength = recordLength;
      stream = fs;
      return;
    }
    public BufferItem Get(int id) {
      BufferItem item = null;
      for (int i = 0; i < buffers.Length; i++) {
        // Slots fill from 1 onward, so an empty slot 0 stops the search before any loaded block is
        // checked.
        if (buffers[i] == null)
          break;
        if (id >= buffers[i].StartID && id <= buffers[i].EndID) {
          hits++; // Hit
          item = buffers[i];
          break;
        }
      }
      if (item == null) {
        // On a miss the block starts up to recordCount IDs before the requested one, but no more
        // than the block holds, or at 1; IDs are 1-based, so with 64 records a block id 500 loads
        // from ID 437 at byte offset 436 * recordLength.
        int back = System.Math.Min(recordCount, bufferSize / recordLength - 1);
        int loc = id <= back ? 1 : id - back; //loc starts at offset 1.
        byte[] buffer = new byte[bufferSize];
        stream.Seek((loc - 1) * recordLength, SeekOrigin.Begin);
        stream.Read(buffer, 0, bufferSize);
        item = new BufferItem(buffer, loc,
            (loc + (bufferSize / recordLength) - 1));
        buffers[LoadPoint] = item;
        misses++; // Miss
      }
      return item;
    }
    public class BufferItem {
      public byte[] Buffer;
      public int StartID;
      public int EndID;
      internal BufferItem(byte[] buffer, int startId, int endId) {
        this.Buffer = buffer;
        StartID = startId;
        EndID = endId;
      }
    }
  }
}
