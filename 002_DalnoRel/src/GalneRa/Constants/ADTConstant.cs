namespace GalneRa.Constants
{
    public enum ECommandState
    {
        /// <summary>
        /// Cancel is value 0, so an unassigned ECommandState reads as Cancel.
        /// </summary>
        Cancel,
        Failure,
        IncorrectParameter,
        Nothing,
        NotLicense,
        Processing,
        Success,
    }

    /// <summary>
    /// The license codes of ALNOVIA.
    /// </summary>
    public enum ELicenseType
    {
        /// <summary>
        /// As value 0, unset is the default of an ELicenseType field.
        /// </summary>
        unset,
        expired,
        alpha,
        beta,
        free,
        /// <summary>
        /// Doesn't have limitation of the license.
        /// </summary>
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
