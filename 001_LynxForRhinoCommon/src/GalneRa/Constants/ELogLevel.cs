/*
 * Levels rise in value from Debug to Error, with All highest at four.
 */
namespace GalneRa.Constants
{
    internal enum ELogLevel
    {
        Debug,
        Info,
        Warning,
        Error,
        All
    }
}
