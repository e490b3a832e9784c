/*
 * Plain uint codes from 0 to 2, not flags; TF_CB_EXPIRED is 0 and the default.
 */
namespace wyDay.TF
{
    public enum TF_LeaseStatus : uint
    {
       TF_CB_EXPIRED =0,
       TF_CB_EXPIRED_INET =1,
       TF_CB_FEATURES_CHANGED = 2
    }
}
