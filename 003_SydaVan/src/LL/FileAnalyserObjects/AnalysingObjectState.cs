/*
 * Mutable holder pairing a Guid with a byte state. The class gives state values no meaning and
 * validates neither field, so callers must agree on the codes.
 */
using System;

namespace SydaVan.LL.FileAnalyserObjects
{
    public class AnalysingObjectState
    {
        #region Fields
        private Guid _id;
        private byte _state;
        #endregion Fields

        #region Properties
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public byte State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
        #endregion Properties

        /// <summary>
        /// Leaves Id as Guid.Empty and State as 0.
        /// </summary>
        public AnalysingObjectState()
        {
        }

        /// <summary>
        /// Assigns through the properties, which store the values unchanged.
        /// </summary>
        public AnalysingObjectState(Guid id, byte state)
        {
            this.Id = id;
            this.State = state;
        }
    }
}
