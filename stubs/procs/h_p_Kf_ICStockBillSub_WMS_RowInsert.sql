-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 source InterID,
-- @p2 source EntryID, @p3 bill type. Copies the scanned rows of that source line into Kf_ICStockBillSub_WMS.
insert into Kf_ICStockBillSub_WMS (HInterID, HEntryID, HBillType, HBillNo, HMaterID, HProcID, HWhID, HSCWhID, HStockPlaceID, HOutStockPlaceID, HGroupID, HQty, HBarCode, HAddr, HBatchNo, HMaker, HMakeDate, HSourceInterID, HSourceEntryID, HSourceBillType)
select HInterID, row_number() over (order by HItemID), @p3, null, HMaterID, HProcID, HWhID, HSCWHID, HStockPlaceID, HOutStockPlaceID, HGroupID, HQty, HBarCode, HAddr, HBatchNo, HMaker, getdate(), HSourceInterID, HSourceEntryID, HSourceBillType
from KF_PonderationBillMain_Temp where HSourceInterID = @p1 and HSourceEntryID = @p2 and HBillType = @p3 and HQty <> 0;
