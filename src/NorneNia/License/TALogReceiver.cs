/*
 * Delegate through which a sender passes a LicenceType value to a callback.
 */
using SydaVan.Engine.Dps.Params;   

namespace SydaVan.NorneNia.License
{
    public delegate void LicenceTypeCallback(
        object sender,
        LicenceType licenceType);
}
