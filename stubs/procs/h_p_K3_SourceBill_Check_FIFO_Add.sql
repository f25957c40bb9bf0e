-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 slip, @p2 bill type,
-- @p3 source bill number, @p4 source bill type, @p5 warehouse. As h_p_K3_SourceBill_Check_Add, and
-- fills the pick list with the lines' barcodes in stock in that warehouse, oldest batch first.
insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HQty, HQtyMust, HBatchNo, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HRedBlueFlag, HMakeDate, HWhID, HStockPlaceID, HSCWHID, HOutStockPlaceID)
select @p1, @p2, e.FItemID, 0, e.FQty, e.FBatchNo, e.FInterID, e.FEntryID, @p4, b.FBillNo, 0, getdate(), e.FDCStockID, e.FDCSPID, e.FSCStockID, e.FSCSPID from ICStockBill b join ICStockBillEntry e on e.FInterID = b.FInterID where b.FBillNo = @p3 and b.FTranType = @p4;
insert into Kf_ICInventory_FIFO_Tmp (HInterID, HBillType, HMaterID, HBarCode, HBatchNo, HWHID, HSPID, HQty, HSumQtyMust, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HlineStatus)
select @p1, @p2, g.HMaterID, g.HBarCode, g.HBatchNo, g.HWhID, g.HSPID, g.HQty, e.FQty, e.FInterID, e.FEntryID, @p4, b.FBillNo, 0
from ICStockBill b join ICStockBillEntry e on e.FInterID = b.FInterID join Gy_BarCodeBill g on g.HMaterID = e.FItemID and g.HWhID = @p5 where b.FBillNo = @p3 and b.FTranType = @p4 order by g.HBatchNo;
select case when exists (select 1 from ICStockBill where FBillNo = @p3 and FTranType = @p4) then 9 else 1 end;
