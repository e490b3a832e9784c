/*
 * Pairs a Guid identifier with a one-byte state value. Both are plain properties with no checks,
 * so State can hold any value from 0 to 255.
 */
using System;

namespace SydaVan.LL.FileAnalyserObjects
{

    public class AnalysingObjectState
    {
        private Guid _id;
        private byte _state;

        public Guid Id
        {
            set
            {
                _id = value;
            }

            get
            {
                return _id;
            }
        }

        public byte State
        {
            set
            {
                _state = value;
            }

            get
            {
                return _state;
            }
        }
    }
}
