/*
 * Reads task records from the view h_v_K3_icmo. The constructor sets the SQL fragments for name
 * and drop-down lookups, and GetInfoByID or GetInfoByNumber load the first matching row into
 * omodel through GetInfo.
 */
using System;
using System.Data;
using System.Windows.Forms;


using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{	
    public class ClsK3_icmo_View :DBUtility.ClsGy_Base_View 
    {  
	    	public ClsK3_icmo_Model omodel = new ClsK3_icmo_Model();
	    //数据访问类
		private ClsCN oCn = new ClsCN();
	    //报表基本标题
	    public ClsK3_icmo_View()
		{
			MvarReportTitle = "任务单设置";//'报表标题
		    MvarItemKey = "h_v_K3_icmo";//'视图名			
			//内码查询 外部调用
			SQLName = "Select HItemID,HNumber 任务单号,hname from h_v_K3_icmo  ";
			// The name query is split into select, where and order parts, and each keeps only rows
			// with HStopflag=0.
			SQLWhere= " where HStopflag=0 ";
            SQLOrder = " Order by HNumber ";
			//条件查询
			SQLList = "Select * from " + MvarItemKey + " ";
			//编号查询 由外部调用	
	        SQLNameForDown = " Select top 30 HItemID,HNumber 任务单号,HName 产品名称 from h_v_K3_icmo ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
		}
	    #region IDisPose 成员

	    public void Dispose()
	    {
		    System.GC.SuppressFinalize(this);
	    }

	    #endregion

	    //根据ID查找到对象属性
	    public override bool GetInfoByID(System.Int64 sItemID)
	    {
		    try
		    {
			    DataSet DS;
			    DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'",MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No match returns false and leaves omodel as it was.
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
		    catch (Exception ex)
		    {                
                 throw ex;
            }
	    }

	    //根据编号找到相应的属性
	    public override bool GetInfoByNumber(System.String sNumber)
	    {
		    try
		    {
			    DataSet DS;
                // Null becomes an empty string and quotes are doubled before the number is placed
                // in the literal.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
		    catch (Exception ex)
		    {
                throw ex;
            }
	    }

	    //根据数据集，返回属性
	    public override bool GetInfo(DataSet DS)
	    {
		    try
		    {
			    // Replaced before reading, so a failed conversion leaves a partly filled new
			    // model.
			    omodel=new ClsK3_icmo_Model();
			    omodel.HItemID = System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
			    omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
			    omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
			    // The stop flag goes through ClsPub.isBool, while the ID uses Convert.ToInt64,
			    // which throws on DBNull.
			    omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);			
			    return true;
		    }
		    catch (System.Exception ex)
		    {            
                throw ex;
            }
	    }
	     
    }
}
