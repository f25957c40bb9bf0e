-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 slip HInterID,
-- @p2 bill type, @p3 bill number. Copies the slip's scanned rows into Kf_ICStockBillSub_WMS.
insert into Kf_ICStockBillSub_WMS (HInterID, HEntryID, HBillType, HBillNo, HMaterID, HProcID, HWhID, HSCWhID, HStockPlaceID, HOutStockPlaceID, HGroupID, HQty, HBarCode, HAddr, HBatchNo, HMaker, HMakeDate, HSourceInterID, HSourceEntryID, HSourceBillType)
select HInterID, row_number() over (order by HItemID), @p2, @p3, HMaterID, HProcID, HWhID, HSCWHID, HStockPlaceID, HOutStockPlaceID, HGroupID, HQty, HBarCode, HAddr, HBatchNo, HMaker, getdate(), HSourceInterID, HSourceEntryID, HSourceBillType
from KF_PonderationBillMain_Temp where HInterID = @p1 and HBillType = @p2 and HQty <> 0;
