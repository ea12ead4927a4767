/*
 * License kinds numbered upward from zero to twelve in declaration order.
 */
namespace GalneRa.Constants
{
    public enum ELicenseType
    {
        /// <summary>
        /// Pinned to zero, so a default-initialised value reads as unset.
        /// </summary>
        unset = 0,
        expired,
        alpha,
        beta,
        free,
        opensource,
        trial,
        commercial,
        educational,
        developer,
        reseller,
        nfr,
        other
    }
}
