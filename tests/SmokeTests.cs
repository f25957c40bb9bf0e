using Xunit;
namespace DAL.Tests
{
    public class SmokeTests : Db
    {
        [Fact]
        public void Market()
        {
            Run("insert into Crm_MarketInfoBillMain (HInterID, HBillNo, HDate, HYear) values (5, 'SC001', '2026-12-01', 2026); insert into Crm_MarketInfoBillSub (HInterID, HEntryID, HRelationQty) values (5, 1, 2.5), (5, 2, 3)");
            var b = new ClsCrm_MarketInfoBill();
            string s = "";
            Assert.True(b.ShowBill(5, ref s), s);
            Assert.Equal("SC001", b.omodel.HBillNo);
            Assert.Equal(2, b.DetailColl.Count);
            var d = Rows("declare @InterID int set @InterID=0 exec GetICMaxNumOld  'ICStockBill',@InterID output select ltrim(@InterID)");
            Assert.Equal(1L, d[0][0]);
        }
    }
}
