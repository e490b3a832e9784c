/*
 * Declares gender and marital status enums nested in the partial Burst class, each member fixed to
 * an explicit integer value.
 */
namespace SydaVan.Core.Burst.Name
{
    public partial class Burst
    {
        public enum GenderStatus
        {
            Male = 77,

            Female = 70,

            Unknown = 85,

            Contradiction = 67,
        }

        public enum MaritalStatus
        {
            NotMarried = 78,

            Married = 89,

            Unknown = 85,
        }
    }
}
