/*
 * Pairs a Guid with a one-byte state code, both freely settable.
 */
using System;

namespace SydaVan.LL.FileAnalyserObjects
{
    public class AnalysingObjectState
    {
        private Guid _id;
        /// <summary>
        /// A byte, so the state code ranges from 0 to 255.
        /// </summary>
        private byte _state;

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public byte State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Leaves the Guid and the state at their default values until the properties are set.
        /// </summary>
        public AnalysingObjectState()
        {
        }

        public AnalysingObjectState(Guid id, byte state)
        {
            _id = id;
            _state = state;
        }
    }
}
