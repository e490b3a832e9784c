using System.Collections.Generic;

namespace SydaVan.Core.PAF.Score
{
    /// <summary>
    /// A scored field of an address: the members of Field that callers use through the interface.
    /// </summary>
    public interface IField
    {
        List<IField> Linked { get; set; }
        FieldType Type { get; set; }
        FieldCategory Category { get; set; }
        string Value { get; set; }
        bool Matched { get; set; }
        bool Alias { get; set; }
        bool Joined { get; set; }
        int JoinedCount { get; set; }
        void Link(IField iF);
        void Link(IEnumerable<IField> en);
        void SetAllMatched(bool b = true);
    }
}
