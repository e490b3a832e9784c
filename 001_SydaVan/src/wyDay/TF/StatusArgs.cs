/*
 * Event data that carries one TF_LeaseStatus value, which handlers can read and set.
 */
using System;

namespace wyDay.TF
{
    public class StatusArgs : EventArgs
    {
        private TF_LeaseStatus _status;

        public TF_LeaseStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
