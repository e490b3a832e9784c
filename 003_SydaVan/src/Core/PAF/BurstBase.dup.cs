namespace SydaVan.Core.PAF
{
    // Moved from BurstBase.cs: a second MatchState and IncomingPostcodeState beside the ones in
    // BurstBase.11.cs (which the callers use). Not built.
    public partial class BurstBase
    {
        /// <summary>
        /// Explicit values are set, so reordering members does not change stored or compared
        /// numbers. None is 0 and is the default for an uninitialised field.
        /// </summary>
        public enum MatchState
        {
            Full = 1,
            Partial = 2,
            None = 0,
        }

        /// <summary>
        /// Undefined, not None, is the "not yet computed" marker that IncomingPostcodeStatus relies
        /// on. None (0) means no postcode was supplied.
        /// </summary>
        public enum IncomingPostcodeState
        {
            Full = 1,
            None = 0,
            OutboundOnly = 2,
            Undefined = 3,
        }
    }
}
