/*
 * Sets up the clue bill list: view h_v_Crm_ClueBillList, item key 4014, newest bill numbers first
 * then hsubid, keyed by HMainID.
 */
using System.Windows.Forms;

using SQLHelper;

using Model;
using Pub_Class;

namespace DAL
{    
    public class Cls_S_Crm_ClueBill: Cls_S_Xt_BaseBill 	
    {       		
	   //单据构造函数
	    public Cls_S_Crm_ClueBill()
		{
			ViewName = "h_v_Crm_ClueBillList";
			mvarReportTitle = "线索";
			mvarItemKey = "4014";
			sCondtion = "  ";			
			sOrderSql = " order by 单据号 desc,hsubid ";
		    sKeyCol = "HMainID";
        }
    }
}
