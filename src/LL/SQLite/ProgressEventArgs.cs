/*
 * Carries a count of processed items for progress notifications.
 */
namespace SydaVan.LL.SQLite
{
  using System;
    public class ProgressEventArgs : EventArgs
    {
      public ProgressEventArgs(int processed)
      {
        this.processed = processed;
      }
      public int processed;
    }
}
