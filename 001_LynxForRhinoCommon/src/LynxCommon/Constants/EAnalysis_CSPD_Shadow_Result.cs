/*
 * Five analysis result codes valued zero through four; Error is the last.
 */
namespace LynxCommon.Constants
{
    internal enum EAnalysis_CSPD_Shadow_Result
    {
        ThereIsMeshes,
        ThereIsNotMeshes,
        LimitExceeded,
        PointInsideObject,
        Error
    }
}
