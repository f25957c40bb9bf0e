-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 slip, @p2 bill type,
-- @p3 barcode, @p4 warehouse, @p5 place, @p6 second warehouse, @p7 out place, @p8 maker, @p9 red/blue.
-- Adds one buffer row with the barcode's material, quantity and batch.
insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HWhID, HStockPlaceID, HSCWHID, HOutStockPlaceID, HQty, HQtyMust, HBatchNo, HBarCode, HMaker, HMakeDate, HRedBlueFlag)
select @p1, @p2, HMaterID, @p4, @p5, @p6, @p7, HQty, 0, HBatchNo, HBarCode, @p8, getdate(), @p9 from Gy_BarCodeBill where HBarCode = @p3;
