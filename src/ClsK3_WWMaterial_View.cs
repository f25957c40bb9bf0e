/*
 * Looks up material records in the view h_v_K3_WWMaterialList and loads them into shared model
 * fields. GetInfoByID and GetInfoByNumber each run a single-row query and pass the DataSet to
 * GetInfo, which builds a new omodel from the first row. RefreshView and RefreshViewMul open the
 * help dialog with WherePart as its search text. RefreshView copies the current grid row into
 * omodel, and RefreshViewMul copies every selected row into omodelList. Every method overwrites
 * omodel, so callers should read it right after the call that filled it.
 */
using System;
using System.Data;
using System.Windows.Forms;

using System.Collections.Generic;


using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{  
    public class ClsK3_WWMaterial_View :DBUtility.ClsGy_Base_View 
    {  
	    	/// <summary>
	    	/// GetInfo replaces this instance, but RefreshView writes into the existing one, so
	    	/// fields it doesn't set (such as HDYMaterID) keep whatever an earlier call left there.
	    	/// </summary>
	    	public ClsK3_WWMaterial_Model omodel = new ClsK3_WWMaterial_Model();
	    /// <summary>
	    /// Filled only by RefreshViewMul, which clears it once a non-empty selection is confirmed.
	    /// </summary>
	    public List<ClsK3_WWMaterial_Model> omodelList=new List<ClsK3_WWMaterial_Model>();
	    //数据访问类
		private ClsCN oCn = new ClsCN();
	    //报表基本标题
	    public ClsK3_WWMaterial_View()
		{
			MvarReportTitle = "物料设置";//'报表标题
		    // The view name is reused by the query methods to build their "Select * from"
		    // statements.
		    MvarItemKey = "h_v_K3_WWMaterialList";//'视图名			
			//内码查询 外部调用
			SQLName = "Select * from h_v_K3_WWMaterialList where hstopflag=0 " +
						" Order by 物料代码 ";
			//条件查询
			SQLList = "Select * from " + MvarItemKey + " ";
		}
	    #region IDisPose 成员

	    /// <summary>
	    /// Only suppresses finalization; oCn and the models are left as they are.
	    /// </summary>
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
			    // The ID is a long, so the text pasted into the SQL holds only digits and an
			    // optional minus sign.
			    DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'",MvarItemKey, ref ClsPub.sExeReturnInfo);
                // A missing row returns false without touching omodel, so it still holds the
                // previous record.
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
                // Null becomes an empty string and quotes are doubled, so O'Ring is sent as
                // O''Ring and stays inside the literal.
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
			    // The fresh instance is assigned before any column is read, so a conversion
			    // failure leaves omodel half filled rather than holding the old record.
			    omodel=new ClsK3_WWMaterial_Model();
			    // Only row 0 is read and extra rows are ignored; Convert.ToInt64 throws on a
			    // DBNull in HItemID or HDYMaterID.
			    omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
			    omodel.HNumber = DS.Tables[0].Rows[0]["物料代码"].ToString().Trim();
			    omodel.HName = DS.Tables[0].Rows[0]["物料名称"].ToString().Trim();
			    omodel.HModel = DS.Tables[0].Rows[0]["规格型号"].ToString().Trim();			
                // HMaterID and HMaterNumber are filled from the same columns as HItemID and
                // HNumber.
                omodel.HMaterID= Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]) ;
                omodel.HMaterNumber= DS.Tables[0].Rows[0]["物料代码"].ToString().Trim() ;
                omodel.HDYMaterID= Convert.ToInt64(DS.Tables[0].Rows[0]["HDYMaterID"]) ;
                omodel.HDYMaterNumber= DS.Tables[0].Rows[0]["对应物料代码"].ToString().Trim() ;
                omodel.HDYMaterName = DS.Tables[0].Rows[0]["对应物料名称"].ToString().Trim();
                omodel.HDYMaterModel = DS.Tables[0].Rows[0]["对应规格型号"].ToString().Trim();

			    return true;
		    }
		    catch (Exception ex)
		    {            
                throw ex;
            }
	    }

	    //重新刷新
	    public override bool RefreshView()
	    {
		    try
		    {
		        Pub_Control.frmHlpInfo frmHlpInfo1=new Pub_Control.frmHlpInfo();
			    frmHlpInfo1.sTitle = MvarReportTitle;
			    frmHlpInfo1.sBill = "h_v_K3_WWMaterial";                
			    // 传递查询条件
                frmHlpInfo1.txtFindInfo.Text = WherePart;
			    frmHlpInfo1.sOtherItem = "";// '传递格式控制参数
			    frmHlpInfo1.grdShow.RowTemplate.Height=20;
			    frmHlpInfo1.ShowDialog();
			    // Cancelling disposes the dialog and returns false, leaving omodel untouched.
			    if (frmHlpInfo1.OKTag == ClsPub.Enum_OKTag.ForCancel)
			    {
                    frmHlpInfo1.Dispose();
                    return false;
			    }
				else
			    {
					//把对象属性传给模型
			        if (frmHlpInfo1.grdShow.CurrentRow == null)
			        {
			            frmHlpInfo1.Dispose();
			            return false;
			        }
			        // Cells are read by position: 0 ID, 1 number, 2 name, 3 model, 4 unit number,
			        // 5 unit name, 6 unit ID. The grid must keep this order, and an empty cell 6
			        // throws at ToString.
			        this.omodel.HItemID = ClsPub.isLong(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.CurrentRow.Index].Cells[0].Value);
			        this.omodel.HNumber = ClsPub.isStrNull(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.CurrentRow.Index].Cells[1].Value);
			        this.omodel.HName = ClsPub.isStrNull(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.CurrentRow.Index].Cells[2].Value);
			        this.omodel.HModel = ClsPub.isStrNull(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.CurrentRow.Index].Cells[3].Value);
			        this.omodel.HUnitID = ClsPub.isLong(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.CurrentRow.Index].Cells[6].Value.ToString());
			        this.omodel.HUnitNumber = ClsPub.isStrNull(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.CurrentRow.Index].Cells[4].Value);
			        this.omodel.HUnitName = ClsPub.isStrNull(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.CurrentRow.Index].Cells[5].Value);
			    }
		        frmHlpInfo1.Dispose();
                frmHlpInfo1 = null;
                return true;
		    }
		    catch (Exception ex)
		    {            
                throw ex;
            }
	    }
	    /// <summary>
	    /// Works like RefreshView but collects every selected row into omodelList instead of only
	    /// the current row.
	    /// </summary>
	    public bool RefreshViewMul()
	    {
		    try
		    {
		        Pub_Control.frmHlpInfo frmHlpInfo1=new Pub_Control.frmHlpInfo ();
			    frmHlpInfo1.sTitle = MvarReportTitle;
			    frmHlpInfo1.sBill = "h_v_K3_WWMaterial";                
			    // 传递查询条件
                frmHlpInfo1.txtFindInfo.Text = WherePart;
			    frmHlpInfo1.sOtherItem = "";// '传递格式控制参数
			    frmHlpInfo1.grdShow.RowTemplate.Height=20;
			    frmHlpInfo1.ShowDialog();
			    if (frmHlpInfo1.OKTag == ClsPub.Enum_OKTag.ForCancel)
			    {
                    frmHlpInfo1.Dispose();
                    return false;
			    }
				else
			    {
					//把对象属性传给模型
			        if (frmHlpInfo1.grdShow.SelectedRows.Count == 0)
			        {
			            frmHlpInfo1.Dispose();
			            return false;
			        }
			        // The list is cleared only after a confirmed, non-empty selection, so a cancel
			        // keeps the previous list.
			        this.omodelList.Clear();
			       for (int li = 0; li < frmHlpInfo1.grdShow.SelectedRows.Count; li++)
                    {
                        // Each row gets its own model instance, so list entries are distinct;
                        // omodel ends up pointing at the last one added.
                        omodel  = new ClsK3_WWMaterial_Model();
			            omodel.HItemID = ClsPub.isLong(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.SelectedRows[li].Index].Cells[0].Value);
			            omodel.HNumber = ClsPub.isStrNull(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.SelectedRows[li].Index].Cells[1].Value);
			            omodel.HName = ClsPub.isStrNull(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.SelectedRows[li].Index].Cells[2].Value);
			            omodel.HModel = ClsPub.isStrNull(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.SelectedRows[li].Index].Cells[3].Value);
			            // Same column positions as RefreshView, including the ToString on cell 6.
			            omodel.HUnitID = ClsPub.isLong(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.SelectedRows[li].Index].Cells[6].Value.ToString());
			            omodel.HUnitNumber = ClsPub.isStrNull(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.SelectedRows[li].Index].Cells[4].Value);
			            omodel.HUnitName = ClsPub.isStrNull(frmHlpInfo1.grdShow.Rows[frmHlpInfo1.grdShow.SelectedRows[li].Index].Cells[5].Value);
                        omodelList.Add(omodel);
                    }
			    }
		        frmHlpInfo1.Dispose();
                frmHlpInfo1 = null;
                return true;
		    }
		    catch (Exception ex)
		    {            
                throw ex;
            }
	    }
    }
}
