/*
 * Loads one online project change record by id, joined with its pricing project and with the
 * creator's user and employee rows, and turns it into a dynamic object for an audit view. Which
 * fields are filled depends on change_type: date pairs for 0, qualification text for 1, and for 5
 * a second query that lists the added suppliers with their employees. The creator's OA user name
 * is handed back through the ref parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using WonderFramework.Common;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        protected override object GetOnlineProjectChangeAuditObj(int projectChangeId,ref string oaUserName)
        {
            dynamic res = new DynamicModel();
            DataTable dt = SQLServerHelper.ExecuteDataTable(@"select b.project_code,b.project_name,c.oa_user_name,d.employee_name,
PRE_APP_END_DATE,CHANGE_APP_END_DATE,PRE_BID_END_DATE,CHANGE_BID_END_DATE,PRE_BID_OPEN_DATE,FINIAL_BID_OPEN_DATE,PRE_CLARIFY_END_DATE,a.CLARIFY_END_DATE,
QUALIFICATION_DESC,QUALIFICATION_DATE_DESC,AddSupIds,AddEmpIds,
case change_type when 0 then '日期变更' when 1 then '投标资格变更' when 2 then '终止项目' when 3 then '流标' when 4 then '作废' when 5 then '供应商变更' end change_type_desc,a.change_type,a.create_date,a.CHANGE_DESC
 from buz_online_project_change a
left join buz_online_pricing_project b on a.online_pricing_project_id=b.online_pricing_project_id
left join base_user c on c.user_id=a.create_by
left join base_employee d on d.employee_id=a.create_by
where online_project_change_id=@OnlineProjectChangeId",
                                                            SQLServerHelper.EPSConnString,
                                                                      new SqlParameter("@OnlineProjectChangeId", projectChangeId)
    );
            // Only the first row is read. If no change matches the id, an empty DynamicModel is
            // returned and oaUserName keeps the caller's value.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];

                res.ProjectCode = dr.GetString("project_code");
                res.ProjectName = dr.GetString("project_name");
                // CreateBy is the employee name: base_employee is joined on the same create_by id
                // that base_user is matched on.
                res.CreateBy = dr.GetString("employee_name");
                res.CreateDate = dr.GetDateTime("create_date");
                res.ChangeTypeDesc = dr.GetString("change_type_desc");
                // change_type picks the extra fields: 0 fills the previous and changed dates, 1
                // fills the qualification texts, 5 may add a supplier list, and other values get
                // only the common fields.
                int changeType = dr.GetInt32("change_type");
                if (changeType == 0)//日期变更
                {
                    res.PreAppEndDate = dr.GetDateTime("pre_app_end_date");
                    res.ChangeAppEndDate = dr.GetDateTime("change_app_end_date");
                    res.PreBidEndDate = dr.GetDateTime("pre_bid_end_date");
                    res.ChangeBidEndDate = dr.GetDateTime("change_bid_end_date");
                    res.PreBidOpenDate = dr.GetDateTime("pre_bid_open_date");
                    // The new bid open date comes from the finial_bid_open_date column, which does
                    // not follow the CHANGE_ prefix used by the other date columns.
                    res.BidOpenDate = dr.GetDateTime("finial_bid_open_date");
                    res.PreClarifyEndDate = dr.GetDateTime("pre_clarify_end_date");
                    res.ClarifyEndDate = dr.GetDateTime("clarify_end_date");
                }
                else if (changeType == 1)
                {
                    res.QualificationDesc = dr.GetString("qualification_desc");
                    res.QualificationDateDesc = dr.GetString("qualification_date_desc");
                }
                res.ChangeDesc = dr.GetString("change_desc");
                string addSupIds = dr.GetString("addsupids");
                string addEmpIds = dr.GetString("addempids");
                //供应商变更
                if (!string.IsNullOrEmpty(addSupIds) && changeType == 5)
                {
                    List<SqlParameter> inParams = new List<SqlParameter>();
                    List<string> supNames = new List<string>();
                    // Each comma-separated id becomes a numbered parameter. For example, "12, 34"
                    // yields @SupId0='12' and @SupId1='34', so only the parameter names are joined
                    // into the SQL text.
                    string[] supIds = addSupIds.Split(',');
                    for (int i = 0; i < supIds.Length; i++)
                    {
                        supNames.Add("@SupId" + i);
                        inParams.Add(new SqlParameter("@SupId" + i, supIds[i].Trim()));
                    }
                    List<string> empNames = new List<string>();
                    // A null AddEmpIds becomes an empty string. Split then yields one empty
                    // element, so @EmpId0 is still added and the employee IN list is never empty.
                    string[] empIds = (addEmpIds ?? string.Empty).Split(',');
                    for (int i = 0; i < empIds.Length; i++)
                    {
                        empNames.Add("@EmpId" + i);
                        inParams.Add(new SqlParameter("@EmpId" + i, empIds[i].Trim()));
                    }
                    // The c.user_id condition in WHERE drops every row without a matching user
                    // role, so a result row needs both a listed supplier and a listed employee.
                    DataTable dtAddSup = SQLServerHelper.ExecuteDataTable(@"select a.supplier_code,a.supplier_name,d.employee_name,d.employee_mobile from base_supplier a 
left join base_r_business_role b on a.supplier_id = b.supplier_id
left join base_r_user_business_role c on c.business_Role_id=b.business_role_id
left join base_employee d on d.employee_id =c.user_id
where a.supplier_id in(" + string.Join(",", supNames) + ") and c.user_id in(" + string.Join(",", empNames) + ")",
                        SQLServerHelper.EPSConnString,
                        inParams.ToArray());

                    // Select is deferred, so the projection runs from dtAddSup only when
                    // AddSupList is enumerated.
                    var addSupList = dtAddSup.AsEnumerable()
                        .Select(o1 => new
                        {
                            SupplierCode = o1.GetString("supplier_code"),
                            SupplierName = o1.GetString("supplier_name"),
                            EmployeeName = o1.GetString("employee_name"),
                            EmployeeMobile = o1.GetString("employee_mobile")
                        });
                    res.AddSupList = addSupList;
                }

                // oa_user_name comes from base_user and is assigned only when a change row was
                // found.
                oaUserName = dr.GetString("oa_user_name");
            }
            return res;
        }
    }
}
