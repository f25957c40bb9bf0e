-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 slip, @p2 bill type,
-- @p3 material, @p4 warehouse, @p5 place, @p6 second warehouse, @p7 second place, @p8 batch,
-- @p9 source InterID, @p10 source EntryID, @p11 barcode, @p12 quantity. Removes what Add_BatchNo added for them.
delete from KF_PonderationBillMain_Temp where HInterID = @p1 and HBillType = @p2 and HMaterID = @p3 and HWhID = @p4 and HStockPlaceID = @p5 and HSCWHID = @p6 and HOutStockPlaceID = @p7
  and HBatchNo = @p8 and HSourceInterID = @p9 and HSourceEntryID = @p10 and HBarCode = @p11 and HQty = @p12;
