/*
 * Wraps one warning string, Str, as an EventArgs payload, in the same shape as the message
 * payload.
 */
using System;

namespace SydaVan.LL.SortMessages
{
    public class CYSALINWarningEventArgs : EventArgs
    {
        string _str;
        public CYSALINWarningEventArgs(string str)
        {
            _str = str;
        }

        public string Str { get => _str; set => _str = value; }
    }
}
