using System.Collections.Generic;

namespace SydaVan.Core.PAF.Score
{
    /// <summary>
    /// An address that AddressScorer can score: its fields grouped by category.
    /// </summary>
    public interface IAddressScorable
    {
        List<IField> SubBuildingFields { get; }
        List<IField> BnumFields { get; }
        List<IField> BnameOrgFields { get; }
        List<IField> TfareFields { get; }
        List<IField> TopFields { get; }
        List<IField> TownFields { get; }
        List<IField> CountyFields { get; }
        IField PostCodeField { get; }
    }
}
