/// <summary>
/// Where a point lies against a polygon's bounds (First to Eight, None inside), and the seam mode of a
/// shadow piece.
/// </summary>
internal enum OrientationMode
{
    First,
    Second,
    Third,
    Four,
    Five,
    Six,
    Seven,
    Eight,
    None,
    TrimmedSunPaths,
    ReversedSunPaths,
    Lines,
    SeasonalTimes,
    DailyTimes
}
