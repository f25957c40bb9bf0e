-- Stands in for the SQL Server procedure of this name (see README). Arguments: @p1 table name.
-- Raises that table's counter and returns it as the new internal id.
insert or ignore into ICMaxNum (FTableName, FMaxNum) values (@p1, 0);
update ICMaxNum set FMaxNum = FMaxNum + 1 where FTableName = @p1;
select FMaxNum from ICMaxNum where FTableName = @p1;
