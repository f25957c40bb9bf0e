using System;
using System.Data;
using Pub_Class;
using SQLHelper;

namespace DBUtility
{
    public class Xt_BaseBillFun
    {
        /// <summary>
        /// Raises the current number of the bill type in ICBillNo, in the caller's transaction,
        /// and returns its prefix and the new number, e.g. PY + 8 gives PY8.
        /// </summary>
        public static string get_MaxBillNo_K3(string BillType, ClsCNK3 oCnK3)
        {
            try
            {
                DataSet ds = oCnK3.RunProcReturn("update ICBillNo set FCurNo=FCurNo+1 where FBillID=@p1; select FPreLetter,FCurNo from ICBillNo where FBillID=@p1", "ICBillNo", BillType);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ClsPub.isStrNull(ds.Tables[0].Rows[0]["FPreLetter"]) + ClsPub.isStrNull(ds.Tables[0].Rows[0]["FCurNo"]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
