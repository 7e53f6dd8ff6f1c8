/*
 * Builds the audit payload for one online project change. A single parameterized Oracle query
 * loads the change row joined with its pricing project, the creator's user record and the
 * creator's employee record. The fields copied onto the dynamic object depend on change_type. For
 * type 5 with supplier ids, a second query expands the comma-separated supplier and employee id
 * lists into bind parameters and attaches the matching supplier contacts. The creator's OA user
 * name is handed back through the ref parameter.
 */
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using WonderFramework.Common;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// When no change row matches the id, this returns an empty DynamicModel and leaves
        /// oaUserName unchanged.
        /// </summary>
        protected override dynamic GetOnlineProjectChangeAuditObj(int projectChangeId, ref string oaUserName)
        {
            dynamic obj = new DynamicModel();

            var data = OraHelper.ExecuteDataTable(@"select b.project_code,b.project_name,c.oa_user_name,d.employee_name,
PRE_APP_END_DATE,CHANGE_APP_END_DATE,PRE_BID_END_DATE,CHANGE_BID_END_DATE,PRE_BID_OPEN_DATE,FINIAL_BID_OPEN_DATE,PRE_CLARIFY_END_DATE,a.CLARIFY_END_DATE,
QUALIFICATION_DESC,QUALIFICATION_DATE_DESC,AddSupIds,AddEmpIds,
decode(change_type,0,'日期变更',1,'投标资格变更',2,'终止项目',3,'流标',4,'作废',5,'供应商变更') change_type_desc,a.change_type,a.create_date,a.CHANGE_DESC
 from buz_online_project_change a
left join buz_online_pricing_project b on a.online_pricing_project_id=b.online_pricing_project_id
left join base_user c on c.user_id=a.create_by
left join base_employee d on d.employee_id=a.create_by
where online_project_change_id=:OnlineProjectChangeId", OraHelper.EPSConnString, new OracleParameter(":OnlineProjectChangeId", projectChangeId));

            if (data.Rows.Count > 0)
            {
                // Only the first row is read.
                var row = data.Rows[0];
                obj.ProjectCode = row.GetString("project_code");
                obj.ProjectName = row.GetString("project_name");
                obj.CreateBy = row.GetString("employee_name");
                obj.CreateDate = row.GetDateTime("create_date");
                obj.ChangeTypeDesc = row.GetString("change_type_desc");
                var changeType = row.GetInt32("change_type");
                // Type 0 copies the before and after values for the application end, bid end, bid
                // opening and clarification end dates. Type 1 copies the qualification texts.
                // Other types set neither group, so those members are never set on the object.
                if (changeType == 0)
                {
                    obj.PreAppEndDate = row.GetDateTime("pre_app_end_date");
                    obj.ChangeAppEndDate = row.GetDateTime("change_app_end_date");
                    obj.PreBidEndDate = row.GetDateTime("pre_bid_end_date");
                    obj.ChangeBidEndDate = row.GetDateTime("change_bid_end_date");
                    obj.PreBidOpenDate = row.GetDateTime("pre_bid_open_date");
                    obj.BidOpenDate = row.GetDateTime("finial_bid_open_date");
                    obj.PreClarifyEndDate = row.GetDateTime("pre_clarify_end_date");
                    obj.ClarifyEndDate = row.GetDateTime("clarify_end_date");
                }
                else if (changeType == 1)
                {
                    obj.QualificationDesc = row.GetString("qualification_desc");
                    obj.QualificationDateDesc = row.GetString("qualification_date_desc");
                }

               obj.ChangeDesc = row.GetString("change_desc");
                var addSupIds = row.GetString("addsupids");
                var addEmpIds = row.GetString("addempids");
                // The supplier list is built only for type 5 with a non-empty AddSupIds. A null
                // AddEmpIds becomes a single empty-string id, so the employee in-list still has
                // one placeholder.
                if (!string.IsNullOrEmpty(addSupIds) && changeType == 5)
                {
                    var parameters = new List<OracleParameter>();
                    var supIdList = addSupIds.Split(',');
                    var empIdList = (addEmpIds ?? string.Empty).Split(',');
                    // Each id gets its own numbered placeholder, so ids stay out of the SQL text.
                    // For example, AddSupIds "12, 34" yields ":SupId0,:SupId1" bound to "12" and
                    // "34" after trimming.
                    var supParams = string.Join(",", supIdList.Select((id, i) => ":SupId" + i));
                    var empParams = string.Join(",", empIdList.Select((id, i) => ":EmpId" + i));
                    parameters.AddRange(supIdList.Select((id, i) => new OracleParameter(":SupId" + i, id.Trim())));
                    parameters.AddRange(empIdList.Select((id, i) => new OracleParameter(":EmpId" + i, id.Trim())));

                    // A row comes back only when the supplier is in the supplier list and a user
                    // linked through its business roles is in the employee list.
                    var supTable = OraHelper.ExecuteDataTable($@"select a.supplier_code,a.supplier_name,d.employee_name,d.employee_mobile from base_supplier a 
left join base_r_business_role b on a.supplier_id = b.supplier_id
left join base_r_user_business_role c on c.business_Role_id=b.business_role_id
left join base_employee d on d.employee_id =c.user_id
where a.supplier_id in({supParams}) and c.user_id in({empParams})", OraHelper.EPSConnString, parameters.ToArray());

                    var query = from o1 in (supTable.AsEnumerable())
                                   select new { SupplierCode = o1.GetString( "supplier_code"), SupplierName = o1.GetString( "supplier_name"), EmployeeName = o1.GetString( "employee_name"), EmployeeMobile = o1.GetString( "employee_mobile") };

                    // The projection is a deferred LINQ query over the already-loaded table. It
                    // runs each time the value is enumerated.
                    obj.AddSupList =  query; 
                }

                oaUserName = row.GetString("oa_user_name");
            }


            return obj;
        }
    }
}
