-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 barcode, @p2 quantity.
-- No row while no slip holds the barcode; else one row whose HQty is the barcode's quantity less what the slips hold.
select (select ifnull(sum(HQty), 0) from Gy_BarCodeBill where HBarCode = @p1) - sum(HQty) HQty from KF_PonderationBillMain_Temp where HBarCode = @p1 group by HBarCode;
