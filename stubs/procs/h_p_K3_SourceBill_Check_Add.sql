-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 slip, @p2 bill type,
-- @p3 source bill number, @p4 source bill type, @p5 red/blue. Adds a placeholder row (HQty 0) per
-- line of the source bill and returns 9; returns 1 when no such bill is found.
insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HQty, HQtyMust, HBatchNo, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HRedBlueFlag, HMakeDate, HWhID, HStockPlaceID, HSCWHID, HOutStockPlaceID)
select @p1, @p2, e.FItemID, 0, e.FQty, e.FBatchNo, e.FInterID, e.FEntryID, @p4, b.FBillNo, @p5, getdate(), e.FDCStockID, e.FDCSPID, e.FSCStockID, e.FSCSPID from ICStockBill b join ICStockBillEntry e on e.FInterID = b.FInterID where b.FBillNo = @p3 and b.FTranType = @p4;
select case when exists (select 1 from ICStockBill where FBillNo = @p3 and FTranType = @p4) then 9 else 1 end;
