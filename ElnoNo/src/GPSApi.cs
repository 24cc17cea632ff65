using System;
using System.Linq;

namespace ElnoNo
{
    /// <summary>
    /// Computes today's sunrise and sunset from latitude and longitude so presets can switch day
    /// and night by position.
    /// </summary>
    public class GPSApi
    {
        private static double pi = Math.PI; // pi to machine precision
        private static double tpi = 2d * pi;
        private static double degs = 180d / pi; // convert between degrees and radians
        private static double rads = pi / 180d;
        /// <summary>
        /// Written as a side effect of FNsun and read afterwards by CalculateSunriseSunsetTime, so
        /// calls must not overlap across threads.
        /// </summary>
        private static double L, g; // Mean Longitude, Mean Aanomaly
        private static double daylen;
        private static double SunDia = 0.53;   // Sun diameter degrees
        private static double AirRefr = (34 / 60.0); // Athmospheric refraction degrees

        /* Functions */
        private static double FNday(double y, double m, double d, double h)
        {
            /* Universal Date/Time System */
            long luku = (long)(-7 * (y + (m + 9) / 12.0) / 4.0 + 275 * m / 9.0 + d);
            // type conversion may be unnecessary
            luku += (long)y * 367;
            // Days counted from the epoch the constant 730531.5 stands for, plus the hour as a
            // fraction of a day; noon adds 0.5.
            return luku - 730531.5 + h / 24.0;
        }

        /// <summary>
        /// Reduces an angle to the range 0 to 2*pi; for example -1 rad becomes 2*pi - 1, about
        /// 5.283.
        /// </summary>
        private static double FNrange(double x)
        { // double return, argument and variables
            // reduce angle to within range 0 to 2*pi
            double b = x / tpi;
            double a = tpi * (b - (long)(b));
            if (a < 0) a = tpi + a;
            return (a);
        }

        /// <summary>
        /// Hour angle at sunrise and sunset, widened by half the sun's diameter plus refraction,
        /// which is 0.265 + 0.567, about 0.832 degrees.
        /// </summary>
        private static double f0(double lat, double declin)
        {
            double dfo;

            // solve equation for hour angle (lha) 
            dfo = rads * (0.5 * SunDia + AirRefr);
            if (lat < 0.0) dfo = -dfo;
            double fo = Math.Tan(declin + dfo) * Math.Tan(lat * rads);
            // Clamps the value before Asin, since Asin gives NaN outside -1 to 1 near the poles:
            // 1 gives the sun up all day (polar day), -1 a day of no length (polar night).
            if (fo > 0.99999) fo = 1.0; // to avoid overflow //
            if (fo < -0.99999) fo = -1.0;
            fo = Math.Asin(fo) + pi / 2.0;

            return fo;
        }

        /// <summary>
        /// Same as f0 but for the sun 6 degrees below the horizon, which marks civil twilight.
        /// </summary>
        private static double f1(double lat, double declin)
        {
            double df1;
            // solve equation for hour angle (lha) 
            df1 = rads * 6.0; // Sun's position at civil twilight 
            if (lat < 0.0) df1 = -df1;
            double f1 = System.Math.Tan(declin + df1) * System.Math.Tan(lat * rads);
            if (f1 > 0.99999) f1 = 1.0; // to avoid overflow //
            f1 = System.Math.Asin(f1) + pi / 2.0;

            return f1;
        }

        /// <summary>
        /// Returns the sun's ecliptic longitude and leaves the mean longitude and anomaly in L and
        /// g for the caller.
        /// </summary>
        private static double FNsun(double d)
        {
            L = FNrange(280.461 * rads + .9856474 * rads * d);
            g = FNrange(357.528 * rads + .9856003 * rads * d);
            return FNrange(L + 1.915 * rads * System.Math.Sin(g) + .02 * rads * System.Math.Sin(2 * g));
        }

        #region  Functions Calculate sunrise and sunset through given GPS
        /// <summary>
        /// Always returns true. The results are in UTC (tz is 0), the sunrise before the sunset;
        /// in polar night both are the same time.
        /// </summary>
        public static bool CalculateSunriseSunsetTime(double i_dLatt, double i_dLong, out DateTime odtSunriseTime, out DateTime odtSunSetTime)
        {
            bool boolResult = false;
            odtSunriseTime = DateTime.Today;
            odtSunSetTime = DateTime.Today;

            System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
            double dlocalTimeZone = 0;

            double y, m, d, h = 0.0, n, sr, sset, dlatt, dlong, tz;

            DateTime today = System.DateTime.Now;
            // The day is the one at that longitude, so the times found are those of the sun's day
            // now running or next there.
            DateTime dateThisDay = localZone.ToUniversalTime( today ).AddHours(i_dLong / 15);

            y = dateThisDay.Year; // Input: Year,
            m = dateThisDay.Month; // month,
            d = dateThisDay.Day; // day,
            n = 12;     // 12 noon
            dlatt = i_dLatt; 
            dlong = i_dLong; 

            tz = dlocalTimeZone;
            h = tz;
            /* start computation */
            double t = FNday(y, m, d, n); // Computing the day no //
            /* Compute Mean Longitude */
            double ml = FNsun(t);
            /* Compute Mean obliquity of the ecliptic */
            double me = (23.439 * rads - 0.0000004 * rads * t); // obliquity of orbit //
            /* Compute the right ascension */
            double ra = System.Math.Atan2(System.Math.Cos(me) * System.Math.Sin(ml), System.Math.Cos(ml));
            /* Compute the declination of the sun from its equatorial rectangular coordinates */
            double declin = System.Math.Asin(System.Math.Sin(me) * System.Math.Sin(ml));
            /* Compute the sidereal time */
            double slong = L - ra;
            /* Compute the universal Greenwich time at sunset */
            if (L < pi) slong += tpi; // adjustment for pm to pm //
            // The minute value at which the sun crosses the meridian, taken from the difference
            // between mean longitude and right ascension.
            double tr = 1440.0 * (1.0 - slong / tpi); // Julian Day //
            /* Compute the hour angle */
            double latt = f0(dlatt, declin);
            /* Compute the hour angle at civil twilight */
            double lattr = f1(dlatt, declin);
            // Twilight length in hours; it is worked out but not used in the result.
            double dur = lattr - latt;
            dur = 12 * dur / pi;
            daylen = degs * latt / 7.5;
            if (daylen < 0.0001)
            {
                daylen = 0.0;
            }
            // Compute local time and account for timezone
            sr = 12 - (12 * latt / pi) + tz - (dlong / 15) + tr / 60;
            sset = 12 + (12 * latt / pi) + tz - (dlong / 15) + tr / 60;
            // Hours below 0 or from 24 on fall on the day before or after. Minutes are truncated,
            // not rounded; 6.99 h gives 06:59.
            odtSunriseTime = new DateTime((int)y, (int)m, (int)d).AddMinutes((int)(sr * 60));
            odtSunSetTime = new DateTime((int)y, (int)m, (int)d).AddMinutes((int)(sset * 60));
            boolResult = true;

            return boolResult;
        }

        /// <summary>
        /// Divides longitude by 15 degrees per hour; 24 E gives 1.6.
        /// </summary>
        private static double GetTimeZoneHourByGPS(double i_dLong)
        {
            //Instead of +24 starts from angular 7,5 one hour difference and so on..
            double dTimeZone = (i_dLong / (double)15);
            return dTimeZone;
        }
        #endregion
    }
}
