using System;
using System.Globalization;

namespace sybevan
{
    public class clsContant
    {
        public static int intTempSlNo;

        /// <summary>
        /// A date typed as dd/MM/yyyy, as yyyy-MM-dd for SQL; any other text comes back as it is.
        /// </summary>
        public static string convDate_yyymmdd(string strDate)
        {
            DateTime dt;
            if (DateTime.TryParseExact(strDate.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                return dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return strDate;
        }

        /// <summary>
        /// A date as a DataRow value's ToString() gives it, as dd/MM/yyyy; "" stays "".
        /// </summary>
        public static string convertDate2(string strDate)
        {
            DateTime dt;
            if (DateTime.TryParse(strDate, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt)
                || DateTime.TryParse(strDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                return dt.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
            return strDate;
        }
    }
}
