/*
 * Sets up the purchase return list over h_v_K3_POOrderBackBillList_Lite: select clause top 10, no
 * condition, bill number descending then material number.
 */
using System.Windows.Forms;

using SQLHelper;

using Model;
using Pub_Class;

namespace DAL
{    
    public class Cls_S_K3_POOrderBackBill_Lite: Cls_S_Xt_BaseBill 	
    {       		
	   //单据构造函数
	    public Cls_S_K3_POOrderBackBill_Lite() 
        {
		    ViewName = "h_v_K3_POOrderBackBillList_Lite";
            sShowItemSql = " top 10 * ";
		    sCondtion = "";
		    sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}
