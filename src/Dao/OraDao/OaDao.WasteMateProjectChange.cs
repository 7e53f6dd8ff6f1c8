/*
 * Builds a dynamic object describing one project change record for an approval workflow, and
 * passes the creator's workflow user name back through the ref parameter. A single query joins the
 * change to its project, creating user and employee. Fields are then copied onto the object
 * according to the change type. For supplier adjustments, a second parameterized query fetches
 * contact details for the added suppliers, restricted to the added employee ids.
 */
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using WonderFramework;
using WonderFramework.Common;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        #region 集采 项目变更
        protected override object GetWasteMateProjectChangeAuditObj(int projectChangeId, ref string oaUserName)
        {
            dynamic objectInfo = new DynamicModel();
            // create_by is matched against both the user table and the employee table, and both
            // joins are LEFT, so a missing user or employee yields empty name columns rather than
            // dropping the change row.
            DataTable dt = OraHelper.ExecuteDataTable(@"
                SELECT wmpo.project_code,
                       wmpo.project_name,
                       uo.oa_user_name,
                       eo.employee_name,
                       wpco.pre_app_end_date,
                       wpco.change_app_end_date,
                       wpco.pre_bid_end_date,
                       wpco.change_bid_end_date,
                       wpco.pre_bid_open_date,
                       wpco.change_bid_open_date,
                       wpco.finial_bid_open_date,       
                       wpco.qualification_desc,       
                       wpco.addsupids,
                       wpco.addempids,
                       decode(wpco.change_type, 0, '时间调整', 1, '投标资格要求', 2, '项目终止', 3, '流标', 4, '作废', 5, '供应商调整') change_type_desc,
                       wpco.change_type,
                       wpco.create_date,
                       wpco.change_desc
                FROM buz_waste_project_change wpco
                INNER JOIN buz_waste_mate_project wmpo
                ON wpco.waste_mate_project_id = wmpo.waste_mate_project_id
                LEFT JOIN base_user uo
                ON uo.user_id = wpco.create_by
                LEFT JOIN base_employee eo
                ON eo.employee_id = wpco.create_by
                WHERE waste_project_change_id =:OnlineProjectChangeId",
              OraHelper.EPSConnString,
              new OracleParameter(":OnlineProjectChangeId", projectChangeId));

            // Only the first row is read; when nothing matches, the returned object has no
            // properties and oaUserName keeps whatever value the caller passed in.
            if (dt.Rows.Count > 0)
            {
                var dataRow = dt.Rows[0];

                objectInfo.ProjectCode = dataRow.GetString("project_code");
                objectInfo.ProjectName = dataRow.GetString("project_name");
                objectInfo.CreateBy = dataRow.GetString("employee_name");
                objectInfo.CreateDate = dataRow.GetDateTime("create_date");
                objectInfo.ChangeTypeDesc = dataRow.GetString("change_type_desc");

                // Type 0 copies the previous and changed date pairs, and type 1 copies the
                // qualification text; every other type carries only the common fields set before
                // and after this block.
                int changeType = dataRow.GetInt32("change_type");
                if (changeType == 0)
                {
                    objectInfo.PreAppEndDate = dataRow.GetDateTime("pre_app_end_date");
                    objectInfo.ChangeAppEndDate = dataRow.GetDateTime("change_app_end_date");
                    objectInfo.PreBidEndDate = dataRow.GetDateTime("pre_bid_end_date");
                    objectInfo.ChangeBidEndDate = dataRow.GetDateTime("change_bid_end_date");
                    objectInfo.PreBidOpenDate = dataRow.GetDateTime("pre_bid_open_date");
                    objectInfo.ChangeBidOpenDate = dataRow.GetDateTime("change_bid_open_date");
                }
                else if (changeType == 1)
                {
                    objectInfo.QualificationDesc = dataRow.GetString("qualification_desc");
                }

                objectInfo.ChangeDesc = dataRow.GetString("change_desc");

                string addSupIds = dataRow.GetString("addsupids");
                string addEmpIds = dataRow.GetString("addempids");
                // The supplier list is attached only for change type 5 with a non-empty supplier
                // id list; otherwise ChangeSupList is never set.
                if (!string.IsNullOrEmpty(addSupIds) && changeType == 5)
                {
                    var idParameters = new List<OracleParameter>();
                    var supIdNames = new List<string>();
                    foreach (string id in addSupIds.Split(','))
                    {
                        // Each id gets its own bind variable so no value enters the SQL text; for
                        // example "12, 34" yields :SupId0 = "12" and :SupId1 = "34" after
                        // trimming.
                        string name = ":SupId" + supIdNames.Count;
                        supIdNames.Add(name);
                        idParameters.Add(new OracleParameter(name, id.Trim()));
                    }
                    var empIdNames = new List<string>();
                    // A null employee id list becomes an empty string, whose Split returns one
                    // empty element, so at least one :EmpId parameter is always bound and the IN
                    // list is never empty.
                    foreach (string id in (addEmpIds ?? string.Empty).Split(','))
                    {
                        string name = ":EmpId" + empIdNames.Count;
                        empIdNames.Add(name);
                        idParameters.Add(new OracleParameter(name, id.Trim()));
                    }

                    // Because the WHERE clause filters on rubro.user_id, rows without a matching
                    // role link drop out, and the LEFT JOIN to rubro behaves like an inner join.
                    var supTable = OraHelper.ExecuteDataTable($@"
                        SELECT so.supplier_id,so.supplier_code, so.supplier_name,eo.employee_id, eo.employee_name, eo.employee_mobile
                        FROM base_supplier so
                        LEFT JOIN base_r_business_role rbro
                        ON so.supplier_id = rbro.supplier_id
                        LEFT JOIN base_r_user_business_role rubro
                        ON rubro.business_role_id = rbro.business_role_id
                        LEFT JOIN base_employee eo
                        ON eo.employee_id = rubro.user_id
                        WHERE so.supplier_id IN ({string.Join(",", supIdNames)}) AND rubro.user_id IN ({string.Join(",", empIdNames)})",
                        OraHelper.EPSConnString,
                        idParameters.ToArray());

                    // The projection is lazy; it runs over supTable whenever the stored sequence
                    // is enumerated.
                    var supInfoList = supTable.AsEnumerable().Select(o1 => new
                    {
                        Code = o1.GetString("supplier_code"),
                        Name = o1.GetString("supplier_name"),
                        Contact = o1.GetString("employee_name"),
                        Mobile = o1.GetString("employee_mobile")
                    });

                    objectInfo.ChangeSupList = supInfoList;
                }

                // The ref output is assigned only here, after a row has been found.
                oaUserName = dataRow.GetString("oa_user_name");
            }

            return objectInfo;
        }
        #endregion
    }
}
