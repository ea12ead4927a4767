/*
 * Seven command states with implicit values zero through six, following declaration order.
 */
namespace GalneRa.Constants
{
    public enum ECommandState
    {
        Cancel,
        Failure,
        IncorrectParameter,
        Nothing,
        NotLicense,
        Processing,
        Success
    }
}
