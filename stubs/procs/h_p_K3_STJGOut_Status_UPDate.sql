-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 source InterID,
-- @p2 source EntryID, @p3 bill type. Sets the line's issued quantity to what Kf_ICStockBillSub_WMS holds for it.
update ICSTJGBillEntry set FOutQty = (select ifnull(sum(HQty), 0) from Kf_ICStockBillSub_WMS where HSourceInterID = @p1 and HSourceEntryID = @p2 and HBillType = @p3)
where FInterID = @p1 and FEntryID = @p2;
