/*
 * Computes sun altitude and azimuth in degrees from a latitude, a date and a solar time, either as
 * a single position or as sampled paths over part of a day or a range of days. Each calculation
 * turns the date into a day number and takes the declination from it. It then turns hours into an
 * hour angle, 15 degrees per hour from noon, and feeds these to GetAltitude and GetAzimuth. Paths
 * come back as flat lists of azimuth and altitude pairs. The calculation methods take latitude as
 * an argument rather than reading the Latitude property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

class SolarCalculator
{
    #region private field
    private double latitude = 36.5;
    private double tilt;
    private double surfaceAzimuth;
    private double groundReflectance;
    private Vector3d normal;
    /// <summary>
    /// Both step counts are static, so setting ShadingMinSteps or ShadingMaxSteps through any
    /// instance changes it for every instance.
    /// </summary>
    private static int shadingMinSteps = 3;
    private static int shadingMaxSteps = 5;
    private int solarNoonHour = 12;
    private int dayOfYear;
    #endregion

    #region properties
    /// <summary>
    /// Represents the latitude value (in degrees) of the location.
    /// </summary>
    public double Latitude
    {
        get { return latitude; }
        set { latitude = value; }
    }

    public double Tilt
    {
        get { return tilt; }
        set { tilt = value; }
    }

    public double SurfaceAzimuth
    {
        get { return surfaceAzimuth; }
        set { surfaceAzimuth = value; }
    }

    public double GroundReflectance
    {
        get { return groundReflectance; }
        set { groundReflectance = value; }
    }

    public Vector3d Normal
    {
        get { return normal; }
        set { normal = value; }
    }

    public int ShadingMinSteps
    {
        get { return shadingMinSteps; }
        set { shadingMinSteps = value; }
    }

    public int ShadingMaxSteps
    {
        get { return shadingMaxSteps; }
        set { shadingMaxSteps = value; }
    }

    public int SolarNoonHour
    {
        get { return solarNoonHour; }
        set { solarNoonHour = value; }
    }

    public int DayOfYear
    {
        get { return dayOfYear; }
        set { dayOfYear = value; }
    }
    #endregion

    #region Sun position
    public List<double> SunPositionAtTime(double latitude, int month, int day, int hh, int mm)
    {
        double hours = ToHours(hh, mm);
        return SunPositionByHour(latitude, month, day, hours);
    }

    /// <summary>
    /// Returns azimuth first, then altitude, both in degrees. Time 12:00 gives hour angle 0.
    /// </summary>
    public List<double> SunPositionByHour(double latitude, int month, int day, double hours)
    {
        int dayNumber = ToDayOfYear(month, day);
        double declination = GetDeclination(dayNumber);
        double hourAngle = HoursToAngle(hours);
        double altitude = GetAltitude(latitude, declination, hourAngle);
        double azimuth = GetAzimuth(hourAngle, declination, altitude, latitude);
        return new List<double>() { azimuth, altitude };
    }
    #endregion

    #region Get Up/Down
    /// <summary>
    /// Flat list alternating azimuth and altitude. half "1" samples 0–12 h and any other value 12–24
    /// h. Both ends are included, so step 0.1 gives 121 samples, or 242 values.
    /// </summary>
    public List<double> SunPathOverDay(double latitude, int month, int day,
        double step = 0.1, string half = "1")
    {
        int dayNumber = ToDayOfYear(month, day);
        double declination = GetDeclination(dayNumber);
        List<double> values = new List<double>();
        if (half == "1")
        {
            foreach (var item in MakeList(0, 12, step))
            {
                double hourAngle = HoursToAngle(item);
                double altitude = GetAltitude(latitude, declination, hourAngle);
                double azimuth = GetAzimuth(hourAngle, declination, altitude, latitude);
                values.Add(azimuth);
                values.Add(altitude);
            }
        }
        else
        {
            foreach (var item in MakeList(12, 24, step))
            {
                double hourAngle = HoursToAngle(item);
                double altitude = GetAltitude(latitude, declination, hourAngle);
                double azimuth = GetAzimuth(hourAngle, declination, altitude, latitude);
                // Any value that rounds to −180, that is within half a degree of it, is stored as
                // exactly 180, which keeps the afternoon path on the positive side.
                if (Math.Round(azimuth) == -180)
                {
                    azimuth = 180;
                }
                values.Add(azimuth);
                values.Add(altitude);
            }
        }
        return values;
    }

    /// <summary>
    /// Samples every step hours between the two times, in either order, and returns morning and
    /// afternoon pairs separately. For 11:00 to 13:00 at step 0.5, the morning gets 11 and 11.5,
    /// the afternoon gets 12.5 and 13, and 12 is left out.
    /// </summary>
    public (List<double>, List<double>) MorningAndAfternoonPaths(double latitude, int month, int day,
        int hh, int mm, int hh1, int mm1, double step = 0.1)
    {
        int dayNumber = ToDayOfYear(month, day);
        double declination = GetDeclination(dayNumber);
        List<double> morningHours = new List<double>();
        List<double> afternoonHours = new List<double>();
        List<double> morning = new List<double>();
        List<double> afternoon = new List<double>();
        List<double> times = MakeHoursList(hh, mm, hh1, mm1, step);
        // Equal start and end times give an empty list, and SplitByNoon reads hours[0], so the
        // split is skipped and both halves stay empty.
        if (times.Count != 0)
        {
            var halves = SplitByNoon(times);
            morningHours = halves.Item1;
            afternoonHours = halves.Item2;
        }
        foreach (var item in morningHours)
        {
            double hourAngle = HoursToAngle(item);
            double altitude = GetAltitude(latitude, declination, hourAngle);
            double azimuth = GetAzimuth(hourAngle, declination, altitude, latitude);
            morning.Add(azimuth);
            morning.Add(altitude);
        }
        foreach (var item in afternoonHours)
        {
            double hourAngle = HoursToAngle(item);
            double altitude = GetAltitude(latitude, declination, hourAngle);
            double azimuth = GetAzimuth(hourAngle, declination, altitude, latitude);
            // As in SunPathOverDay, a noon azimuth of −180 becomes +180 on the afternoon side.
            if (Math.Round(azimuth) == -180)
            {
                azimuth = 180;
            }
            afternoon.Add(azimuth);
            afternoon.Add(altitude);
        }
        return (morning, afternoon);
    }

    /// <summary>
    /// Sun position at one time of day, sampled every step days. The fractional day values are
    /// rounded by Convert.ToInt32, which rounds halves to even, so 10.5 becomes day 10.
    /// </summary>
    public List<double> SunPathOverDays(double latitude, int month, int day, int month1, int day1,
        int hh, int mm, double step = 0.1)
    {
        List<double> values = new List<double>();
        List<double> days = MakeDaysList(month, day, month1, day1, step);
        double hours = ToHours(hh, mm);
        foreach (var item in days)
        {
            double declination = GetDeclination(Convert.ToInt32(item));
            double hourAngle = HoursToAngle(hours);
            double altitude = GetAltitude(latitude, declination, hourAngle);
            double azimuth = GetAzimuth(hourAngle, declination, altitude, latitude);
            values.Add(azimuth);
            values.Add(altitude);
        }
        return values;
    }
    #endregion

    #region Final calculation H and A
    private double GetDeclination(int day)
    {
        // Day 81 gives 360 × 365 / 365 = 360 degrees, so the result is about 0. The result always
        // stays within ±23.45 degrees.
        return 23.45 * Math.Sin(AngleConverter.ToRadians(360d * ((284d + day) / 365d)));
    }

    private double HoursToAngle(double hours)
    {
        // Hour 9 gives −45 degrees and hour 15 gives +45 degrees.
        return (hours - 12) * 15;
    }

    private double GetAltitude(double latitude, double declination, double hourAngle)
    {
        double latRad = AngleConverter.ToRadians(latitude);
        double declinationRad = AngleConverter.ToRadians(declination);
        double hourRad = AngleConverter.ToRadians(hourAngle);
        // Evaluates sin h = sin φ sin δ + cos φ cos δ cos H. Latitude 0, declination 0 and hour
        // angle 0 give asin(1) = 90 degrees.
        return AngleConverter.ToDegrees(
            Math.Asin(Math.Sin(latRad) * Math.Sin(declinationRad) +
                      Math.Cos(latRad) * Math.Cos(declinationRad) * Math.Cos(hourRad)));
    }

    private double GetAzimuth(double hourAngle, double declination, double altitude, double latitude)
    {
        double hourRad = AngleConverter.ToRadians(hourAngle);
        double declinationRad = AngleConverter.ToRadians(declination);
        double altitudeRad = AngleConverter.ToRadians(altitude);
        double latRad = AngleConverter.ToRadians(latitude);

        double sinHour = Math.Sin(hourRad);
        double cosDeclination = Math.Cos(declinationRad);
        double cosAltitude = Math.Cos(altitudeRad);
        // Asin alone only yields −90 to 90 degrees, so the result is moved to the far half when
        // cos H falls below tan δ / tan φ. For southern latitudes the test is reversed. At
        // latitude 36.5, declination 0 and noon, A is 0 and no flip occurs.
        double A = AngleConverter.ToDegrees(Math.Asin(sinHour * cosDeclination / cosAltitude));
        if (latRad == 0)
        {
            // A zero latitude is nudged to 0.001 radians so that tan φ is never zero in the flip
            // test.
            latRad = 0.001;
        }
        if (latRad > 0)
        {
            if (!(Math.Cos(hourRad) >= Math.Tan(declinationRad) / Math.Tan(latRad)))
            {
                A = (A > 0) ? 180 - A : -(180 + A);
            }
        }
        else if (latRad < 0)
        {
            if (Math.Cos(hourRad) >= Math.Tan(declinationRad) / Math.Tan(latRad))
            {
                A = (A > 0) ? 180 - A : -(180 + A);
            }
        }
        return A;
    }
    #endregion

    #region Fetch DayOfYear
    private int ToDayOfYear(int m, int d)
    {
        List<int> DaysPerMonth = new List<int>();
        DaysPerMonth.Add(31);
        DaysPerMonth.Add(28);
        DaysPerMonth.Add(31);
        DaysPerMonth.Add(30);
        DaysPerMonth.Add(31);
        DaysPerMonth.Add(30);
        DaysPerMonth.Add(31);
        DaysPerMonth.Add(31);
        DaysPerMonth.Add(30);
        DaysPerMonth.Add(31);
        DaysPerMonth.Add(30);
        DaysPerMonth.Add(31);
        // Sums the full months before m and adds d, always counting 28 days for February: month 3,
        // day 1 gives 31 + 28 + 1 = 60. GetRange throws when m is below 1 or above 13.
        return DaysPerMonth.GetRange(0, m - 1).Sum() + d;
    }
    #endregion

    #region Hours calc
    /// <summary>
    /// Convert hh:mm to double hours
    /// </summary>
    private double ToHours(int hours, int min)
    {
        double exactHours;
        if (min == 0)
        {
            exactHours = hours;
        }
        else
        {
            exactHours = hours + (min / 60.0);
        }
        // A time of 9:20 gives 9.33333 after rounding to five places.
        return Math.Round(exactHours, 5);
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Samples from the smaller to the larger of a and b, inclusive, every delta. Each next value
    /// is rounded to 5 places so repeated additions of 0.1 do not drift: 0 to 12 gives 121 values.
    /// A step that does not divide the range stops early, so 0 to 1 at 0.3 ends at 0.9. Equal ends
    /// give an empty list, and delta must be positive for the loop to advance.
    /// </summary>
    private List<double> MakeList(double a, double b, double delta = 0.1)
    {
        if (a == b)
        {
            return new List<double>();
        }
        if (a > b)
        {
            double c = a;
            a = b;
            b = c;
        }
        List<double> values = new List<double>();
        for (double i = a; i <= b; i = Math.Round((i + delta), 5))
        {
            values.Add(Math.Round(i, 5));
        }
        return values;
    }

    private List<double> MakeHoursList(int hh, int mm, int hh1, int mm1, double step = 0.1)
    {
        double start = ToHours(hh, mm);
        double end = ToHours(hh1, mm1);
        return MakeList(start, end, step);
    }

    private (List<double>, List<double>) SplitByNoon(List<double> hours)
    {
        // hours must be non-empty and ascending, as MakeList produces it; an empty list makes
        // hours[0] throw.
        double first = hours[0];
        // A range ending at or before 12 is all morning and keeps 12, and one starting at or after
        // 12 is all afternoon and keeps 12. Otherwise exactly 12 falls in neither half.
        if (hours.Last() <= 12)
        {
            return (hours, new List<double>());
        }
        if (first >= 12)
        {
            return (new List<double>(), hours);
        }
        List<double> morning = new List<double>();
        List<double> afternoon = new List<double>();
        foreach (var item in hours)
        {
            if (item < 12)
            {
                morning.Add(item);
            }
            else if (item > 12)
            {
                afternoon.Add(item);
            }
        }
        return (morning, afternoon);
    }

    private List<double> MakeDaysList(int month, int day, int month1, int day1, double step = 0.1)
    {
        int startDay = ToDayOfYear(month, day);
        int endDay = ToDayOfYear(month1, day1);
        // A range that spans day 172 maps to the same span in either order: start 100 and end 200
        // become days 200 to 244, and start 200 and end 100 become 244 to 200, which MakeList
        // swaps.
        if (startDay < 172 && endDay > 172)
        {
            int temp = startDay;
            startDay = endDay;
            endDay = 344 - temp;
        }
        else if (endDay < 172 && startDay > 172)
        {
            int start = startDay;
            int end = endDay;
            endDay = start;
            startDay = 344 - end;
        }
        return MakeList(startDay, endDay, step);
    }
    #endregion
}
