-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 slip, @p2 bill type,
-- @p3 barcode, @p4 maker, @p5 source InterID, @p6 source EntryID. Adds the barcode's row against
-- that source line, with the planned quantity of its placeholder row.
insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HQty, HQtyMust, HBatchNo, HBarCode, HMaker, HMakeDate, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo)
select @p1, @p2, b.HMaterID, b.HQty, ifnull(t.HQtyMust, 0), b.HBatchNo, b.HBarCode, @p4, getdate(), @p5, @p6, t.HSourceBillType, t.HSourceBillNo
from Gy_BarCodeBill b left join KF_PonderationBillMain_Temp t on t.HInterID = @p1 and t.HSourceInterID = @p5 and t.HSourceEntryID = @p6 and t.HQty = 0 where b.HBarCode = @p3;
