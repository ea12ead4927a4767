/*
 * Names log severity levels, numbered from zero in declared order, ending with All.
 */
namespace GalneRa.Constants
{
    enum ELogLevel
    {
        Debug,
        Info,
        Warning,
        Error,
        All
    }
}
