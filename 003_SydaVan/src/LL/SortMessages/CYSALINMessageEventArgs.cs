/*
 * Wraps one message string, Str, as an EventArgs payload that can still be replaced after
 * construction.
 */
using System;

namespace SydaVan.LL.SortMessages
{
    public class CYSALINMessageEventArgs : EventArgs
    {
        private string _str;

        public CYSALINMessageEventArgs(string str)
        {
            this._str = str;
        }

        public string Str { get => _str; set => _str = value; }
    }
}
