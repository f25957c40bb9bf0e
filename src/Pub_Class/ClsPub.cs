using System;

namespace Pub_Class
{
    /// <summary>
    /// Shared statics of the DAL: the current user, the message slot that RunProc and
    /// RunProcReturn fill by ref, the dialog and bill-status enums, and the conversions that read
    /// DataRow and grid cells. DBNull, null and unreadable text give the type's empty value.
    /// </summary>
    public static class ClsPub
    {
        public static string CurUserName = "";
        public static string sExeReturnInfo = "";

        public enum Enum_OKTag
        {
            ForOK,
            ForCancel
        }

        /// <summary>
        /// AddNew and bsAdd name one status.
        /// </summary>
        public enum Enum_BillStatus
        {
            AddNew = 1,
            bsAdd = 1
        }

        public static long isLong(object oValue)
        {
            try
            {
                return Convert.ToInt64(oValue);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int isInt(object oValue)
        {
            try
            {
                return Convert.ToInt32(oValue);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static double isDoule(object oValue)
        {
            try
            {
                return Convert.ToDouble(oValue);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static string isStrNull(object oValue)
        {
            return Convert.ToString(oValue);
        }

        public static DateTime isDate(object oValue)
        {
            try
            {
                return Convert.ToDateTime(oValue);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        public static bool isBool(object oValue)
        {
            try
            {
                return Convert.ToBoolean(oValue);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
