-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 slip, @p2 bill type,
-- @p3 material, @p4 quantity, @p5 barcode, @p6 maker. Adds a counted row.
insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HQty, HQtyMust, HBarCode, HMaker, HMakeDate) values (@p1, @p2, @p3, @p4, 0, @p5, @p6, getdate());
