-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 slip, @p2 bill type,
-- @p3 material, @p4 warehouse, @p5 place, @p6 second warehouse, @p7 second place, @p8 batch,
-- @p9 source InterID, @p10 source EntryID, @p11 barcode, @p12 quantity. Adds that row.
insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HWhID, HStockPlaceID, HSCWHID, HOutStockPlaceID, HBatchNo, HSourceInterID, HSourceEntryID, HBarCode, HQty, HQtyMust, HMakeDate)
values (@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, 0, getdate());
