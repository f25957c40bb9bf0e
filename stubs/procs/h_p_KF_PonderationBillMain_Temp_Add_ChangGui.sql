-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 slip, @p2 bill type,
-- @p3 material, @p4 quantity. Adds a row of that material and quantity.
insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HQty, HQtyMust, HMakeDate) values (@p1, @p2, @p3, @p4, 0, getdate());
