-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 FInterID. Marks the bill checked.
update ICStockBill set FStatus = 1, FCheckDate = date('now', 'localtime') where FInterID = @p1;
