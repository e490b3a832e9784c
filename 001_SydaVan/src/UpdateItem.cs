/*
 * Pairs a timestamp, a long size and a label for one update entry.
 */
using System;

internal class UpdateItem
{
    public DateTime Stamp { get; set; }
    public long Size { get; set; }
    public string Label { get; set; }
}
