/// <summary>
/// Lists license actions; None is zero, so an unset field reads None.
/// </summary>
internal enum LicenseOption
{
    None,
    Activate,
    license,
    Deactivate,
    Renew,
    Verify,
    addpoint,
    Transfer,
    Suspend
}
