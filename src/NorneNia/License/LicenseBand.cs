/*
 * Licence bands numbered in declared order, from Gold at 0 to Custom at 4.
 */
namespace SydaVan.NorneNia.License {
    public enum LicenseBand {
        Gold,
        Silver,
        Bronze,
        Platinum,
        Custom
    }
}
