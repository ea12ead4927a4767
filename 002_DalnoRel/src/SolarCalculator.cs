using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Angles are in degrees. Sun-position methods use the latitude passed to them, not Latitude.
/// </summary>
class SolarCalculator
{
    #region private field
    private double latitude = 36.5;
    private double tilt;
    private double surfaceAzimuth;
    private double groundReflectance;
    private Vector3d normal;
    /// <summary>
    /// Static: ShadingMinSteps and ShadingMaxSteps set on one instance change them for every
    /// instance.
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
    /// <summary>
    /// Returns {azimuth, altitude} in degrees. hh:mm is solar time with 12:00 as solar noon.
    /// </summary>
    public List<double> SunPositionAtTime(double latitude, int month, int day, int hh, int mm)
    {
        double Hours = Hh_Mmtohours(hh, mm);
        return SunPositionByHour(latitude, month, day, Hours);
    }

    public List<double> SunPositionByHour(double latitude, int month, int day, double hours)
    {
        int Date = MakeDays(month, day);
        double delt = GetDelta(Date);
        double hourAngle = HoursToAngle(hours);
        double HBetaAngle = GetHBetaFact(latitude, delt, hourAngle);
        double ABetaAngle = GetABetaFact(hourAngle, delt, HBetaAngle, latitude);
        return new List<double>() { ABetaAngle, HBetaAngle };
    }
    #endregion

    #region Get Up/Down
    /// <summary>
    /// Flat list alternating azimuth and altitude. top "1" samples 0–12 h and any other value 12–24
    /// h. Both ends are included, so step 0.1 gives 121 samples, or 242 values.
    /// </summary>
    public List<double> SunPathOverDay(double latitude, int month, int day,
        double block = 0.1, string top = "1")
    {
        int Date = MakeDays(month, day);
        double delt = GetDelta(Date);
        List<double> tmpAll = new List<double>();
        if (top == "1")
        {
            foreach (var item in MakeList(0, 12, block))
            {
                double hourAngle = HoursToAngle(item);
                double HBetaAngle = GetHBetaFact(latitude, delt, hourAngle);
                double ABetaAngle = GetABetaFact(hourAngle, delt, HBetaAngle, latitude);
                tmpAll.Add(ABetaAngle);
                tmpAll.Add(HBetaAngle);
            }
        }
        else
        {
            foreach (var item in MakeList(12, 24, block))
            {
                double hourAngle = HoursToAngle(item);
                double HBetaAngle = GetHBetaFact(latitude, delt, hourAngle);
                double ABetaAngle = GetABetaFact(hourAngle, delt, HBetaAngle, latitude);
                // An azimuth that rounds to −180, as at hour 24, becomes +180 so the afternoon
                // half ends on the positive side.
                if (Math.Round(ABetaAngle) == -180)
                {
                    ABetaAngle = 180;
                }
                tmpAll.Add(ABetaAngle);
                tmpAll.Add(HBetaAngle);
            }
        }
        return tmpAll;
    }

    /// <summary>
    /// Times may come in either order. Equal times give two empty lists.
    /// </summary>
    public (List<double>, List<double>) MorningAndAfternoonPaths(double latitude, int month, int day,
        int hh, int mm, int hh1, int mm1, double block = 0.1)
    {
        int Date = MakeDays(month, day);
        double delt = GetDelta(Date);
        List<double> morningHours = new List<double>();
        List<double> afternoonHours = new List<double>();
        List<double> morning = new List<double>();
        List<double> afternoon = new List<double>();
        List<double> TimesList = MakeHoursList(hh, mm, hh1, mm1, block);
        // SplitByNoon calls Last(), which throws on an empty list.
        if (TimesList.Count != 0)
        {
            var halves = SplitByNoon(TimesList);
            morningHours = halves.Item1;
            afternoonHours = halves.Item2;
        }
        foreach (var item in morningHours)
        {
            double hourAngle = HoursToAngle(item);
            double HBetaAngle = GetHBetaFact(latitude, delt, hourAngle);
            double ABetaAngle = GetABetaFact(hourAngle, delt, HBetaAngle, latitude);
            morning.Add(ABetaAngle);
            morning.Add(HBetaAngle);
        }
        foreach (var item in afternoonHours)
        {
            double hourAngle = HoursToAngle(item);
            double HBetaAngle = GetHBetaFact(latitude, delt, hourAngle);
            double ABetaAngle = GetABetaFact(hourAngle, delt, HBetaAngle, latitude);
            // As in SunPathOverDay, a noon azimuth of −180 becomes +180 on the afternoon side.
            if (Math.Round(ABetaAngle) == -180)
            {
                ABetaAngle = 180;
            }
            afternoon.Add(ABetaAngle);
            afternoon.Add(HBetaAngle);
        }
        return (morning, afternoon);
    }

    /// <summary>
    /// Each day step is rounded to a whole day by Convert.ToInt32, so with step 0.1 about ten
    /// samples share each day.
    /// </summary>
    public List<double> SunPathOverDays(double latitude, int month, int day, int month1, int day1,
        int hh, int mm, double block = 0.1)
    {
        List<double> tmpAll = new List<double>();
        List<double> DaysList = MakeDaysList(month, day, month1, day1, block);
        double Hours = Hh_Mmtohours(hh, mm);
        foreach (var item in DaysList)
        {
            double delt = GetDelta(Convert.ToInt32(item));
            double hourAngle = HoursToAngle(Hours);
            double HBetaAngle = GetHBetaFact(latitude, delt, hourAngle);
            double ABetaAngle = GetABetaFact(hourAngle, delt, HBetaAngle, latitude);
            tmpAll.Add(ABetaAngle);
            tmpAll.Add(HBetaAngle);
        }
        return tmpAll;
    }
    #endregion

    #region Final calculation H and A
    /// <summary>
    /// Declination in degrees, within ±23.45. Day 81 gives sin 360° = 0, and day 172 gives about
    /// 23.45.
    /// </summary>
    private double GetDelta(int D)
    {
        double day = Convert.ToDouble(D);
        return 23.45 * Math.Sin(AngleConverter.ToRadians(360d * ((284d + day) / 365d)));
    }

    /// <summary>
    /// 15° per hour from noon, negative before it: 9:00 is −45 and 15:00 is +45.
    /// </summary>
    private double HoursToAngle(double hours)
    {
        return (hours - 12) * 15;
    }

    /// <summary>
    /// sin h = sin φ sin δ + cos φ cos δ cos H. At latitude 36.5 with δ 0 at noon: cos 36.5° = sin
    /// 53.5°, so 53.5.
    /// </summary>
    private double GetHBetaFact(double latitude, double delt, double hourAngle)
    {
        double latRad = AngleConverter.ToRadians(latitude);
        double deltRad = AngleConverter.ToRadians(delt);
        double hourRad = AngleConverter.ToRadians(hourAngle);
        return AngleConverter.ToDegrees(
            Math.Asin(Math.Sin(latRad) * Math.Sin(deltRad) +
                      Math.Cos(latRad) * Math.Cos(deltRad) * Math.Cos(hourRad)));
    }

    /// <summary>
    /// Azimuth from south, positive west: 0 is south, +90 west, ±180 north. Asin only reaches ±90,
    /// so when the sun is north of the east–west line the value is reflected to 180 − A or −(180 +
    /// A). The test's direction flips with the sign of latitude.
    /// </summary>
    private double GetABetaFact(double hourAngle, double delt, double hBeta, double latitude)
    {
        double hourRad = AngleConverter.ToRadians(hourAngle);
        double deltRad = AngleConverter.ToRadians(delt);
        double HBetaRad = AngleConverter.ToRadians(hBeta);
        double latRad = AngleConverter.ToRadians(latitude);

        double val1 = Math.Sin(hourRad);
        double val2 = Math.Cos(deltRad);
        double val3 = Math.Cos(HBetaRad);
        double A = AngleConverter.ToDegrees(Math.Asin(val1 * val2 / val3));
        // Latitude exactly 0 is nudged to 0.001 rad so tan(latRad) below is not 0.
        if (latRad == 0)
        {
            latRad = 0.001;
        }
        if (latRad > 0)
        {
            if (!(Math.Cos(hourRad) >= Math.Tan(deltRad) / Math.Tan(latRad)))
            {
                A = (A > 0) ? 180 - A : -(180 + A);
            }
        }
        else if (latRad < 0)
        {
            if (Math.Cos(hourRad) >= Math.Tan(deltRad) / Math.Tan(latRad))
            {
                A = (A > 0) ? 180 - A : -(180 + A);
            }
        }
        return A;
    }
    #endregion

    #region Fetch DayOfYear
    /// <summary>
    /// Day of year for a non-leap year: 1 March is 31 + 28 + 1 = 60, and 29 February also gives 60.
    /// A month below 1 throws from GetRange; day is not checked.
    /// </summary>
    private int MakeDays(int m, int d)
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
        int _m = m - 1;
        return DaysPerMonth.GetRange(0, _m).Sum() + d;
    }
    #endregion

    #region Hours calc
    /// <summary>
    /// Convert hh:mm to double hours
    /// </summary>
    private double Hh_Mmtohours(int hours, int min)
    {
        double dblMinute;
        if (min == 0)
        {
            dblMinute = hours;
        }
        else
        {
            dblMinute = hours + (min / 60.0);
        }
        // Rounded to 5 decimals, so 20 minutes adds 0.33333.
        double dblHours = Math.Round(dblMinute, 5);
        return dblHours;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Inclusive range, with the ends swapped if given reversed; equal ends give an empty list.
    /// Each step is rounded to 5 decimals so 0 to 12 by 0.1 lands exactly on 12. delta must be
    /// positive or the loop never ends.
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
        List<double> List = new List<double>();
        for (double i = a; i <= b; i = Math.Round((i + delta), 5))
        {
            double temp = Math.Round(i, 5);
            List.Add(temp);
        }
        return List;
    }

    private List<double> MakeHoursList(int hh, int mm, int hh1, int mm1, double block = 0.1)
    {
        double Hours = Hh_Mmtohours(hh, mm);
        double Hours1 = Hh_Mmtohours(hh1, mm1);
        return MakeList(Hours, Hours1, block);
    }

    private (List<double>, List<double>) SplitByNoon(List<double> hours)
    {
        double zeroIndex = hours[0];
        // A range ending at or before 12 is all morning and keeps 12, and one starting at or after
        // 12 is all afternoon and keeps 12. Otherwise exactly 12 falls in neither half.
        if (hours.Last() <= 12)
        {
            return (hours, new List<double>());
        }
        if (zeroIndex >= 12)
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

    /// <summary>
    /// A range straddling day 172 is rewritten: 1 March (60) to 1 August (213) becomes 213 to 344 −
    /// 60 = 284, and the reversed order gives the same range.
    /// </summary>
    private List<double> MakeDaysList(int month, int day, int month1, int day1, double block = 0.1)
    {
        int Date = MakeDays(month, day);
        int Date1 = MakeDays(month1, day1);
        if (Date < 172 && Date1 > 172)
        {
            int temp = Date;
            Date = Date1;
            Date1 = 344 - temp;
        }
        else if (Date1 < 172 && Date > 172)
        {
            int start = Date;
            int end = Date1;
            Date1 = start;
            Date = 344 - end;
        }
        return MakeList(Date, Date1, block);
    }
    #endregion
}
