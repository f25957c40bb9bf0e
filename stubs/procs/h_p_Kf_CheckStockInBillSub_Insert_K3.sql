-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 slip HInterID,
-- @p2 K3 FInterID, @p3 warehouse, @p4 place. Copies the slip's rows into the bill's entries.
insert into ICStockBillEntry (FInterID, FEntryID, FItemID, FQty, FBatchNo, FDCStockID, FDCSPID)
select @p2, row_number() over (order by HItemID), HMaterID, HQty, HBatchNo, @p3, @p4 from KF_PonderationBillMain_Temp where HInterID = @p1;
