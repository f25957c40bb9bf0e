/*
 * Builds a database from the schema script, seeds one market-intelligence bill with two lines in a
 * single multi-statement call, then loads it through ClsCrm_MarketInfoBill.ShowBill. It prints the
 * header from omodel and each line from DetailColl. Seeding has to come after the schema and
 * before ShowBill, which reads HInterID 1.
 */
using System;
using System.IO;
using SQLHelper;

namespace Example
{
    /// <summary>
    /// Makes a fresh stand-in database from schema.sql, adds a market-intelligence bill with two
    /// lines, and prints what ClsCrm_MarketInfoBill.ShowBill reads back.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // File.Delete does not throw when the file is absent, so the first run works too.
            // Removing the old file keeps the fixed keys of the inserts from clashing with rows
            // left by an earlier run.
            File.Delete("example.db");
            ClsCN oCn = new ClsCN();
            oCn.RunProc(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            oCn.RunProc("insert into Crm_MarketInfoBillMain (HInterID, HBillNo, HDate, HYear, HPeriod, HBillType, HInfoName, HMaker) values (1, 'SCQB0001', '2026-12-15', 2026, 12, '4012', 'Competitor price cut', 'admin');"
                + " insert into Crm_MarketInfoBillSub (HInterID, HEntryID, HSourceBillNo, HRelationQty, HRemark) values (1, 1, 'XS001', 10, 'north'), (1, 2, 'XS002', 4.5, 'south')");

            DAL.ClsCrm_MarketInfoBill oBill = new DAL.ClsCrm_MarketInfoBill();
            string sReturn = "";
            bool bFound = oBill.ShowBill(1, ref sReturn);
            Console.WriteLine("ShowBill: " + bFound + " " + sReturn);
            Console.WriteLine("Bill " + oBill.omodel.HBillNo + " of " + oBill.omodel.HDate.ToString("yyyy-MM-dd") + ", type " + oBill.omodel.HBillType + ": " + oBill.omodel.HInfoName + " (by " + oBill.omodel.HMaker + ")");
            foreach (Model.ClsCrm_MarketInfoBillSub oLine in oBill.DetailColl)
            {
                Console.WriteLine("  line " + oLine.HEntryID + ": source " + oLine.HSourceBillNo + ", qty " + oLine.HRelationQty + ", " + oLine.HRemark);
            }
        }
    }
}
