/*
 * Plain field holder for one envelope line, tied to its envelope by HInterID and numbered by
 * HEntryID. Dates are held as strings, quantities as double and HPOLINE as an int.
 * HRelationInterID comes back exactly as stored, which EnvelopRecShowBillThroughK3 checks with 77.
 */
namespace Model
{
    /// <summary>
    /// Imported EDI envelope entry (EDI_NORDEVIK_EnvelopRecEntry).
    /// </summary>
    public class ClsEDI_NORDEVIK_EnvelopRecEntry
    {
        public long HInterID;
        public long HEntryID;
        public string HSUPPLIERNO;
        public string HNAME;
        public string HPARTNO;
        public string HDESCRIPTION;
        public string HPONO;
        public int HPOLINE;
        public string HRELEASENO;
        public string HPERIOD;
        public string HDATEFROM;
        public string HDATETO;
        public double HQTY;
        public double HCUMRELEASE;
        public double HCUMRECEIPT;
        public string HLASTDELDATE;
        public double HLASTDELQTY;
        public string HLASTDELNOTE;
        public string HCREATIONDATE;
        public string HPLANNER;
        public string HBBA_CUSTOMER;
        public string HBBAPLANT;
        public string HSLOC;
        public long HRelationInterID;
    }
}
