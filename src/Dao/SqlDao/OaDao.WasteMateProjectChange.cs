/*
 * Builds the data an OA audit of one waste-material project change needs, read from the EPS
 * database. GetWasteMateProjectChangeAuditObj reads the change row with its project and creator,
 * copies the fields that fit the change type into a dynamic model, and, for supplier changes, runs
 * a second query. BuildChangeInParameters turns a comma-separated id string into numbered SQL
 * parameters for that second query's IN lists.
 */
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Returns an empty model and leaves oaUserName unchanged when no row matches. oaUserName
        /// is only set from the change creator's user record when a row is found.
        /// </summary>
        protected override Object GetWasteMateProjectChangeAuditObj(int projectChangeId, ref string oaUserName)
        {
            dynamic obj = new WonderFramework.Common.DynamicModel();
            // The INNER JOIN drops changes whose project row is missing. create_by is matched
            // against both user and employee ids, and both LEFT JOINs yield nulls when there is no
            // match. The CASE gives a label for change_type 0 to 5 and null for other values.
            var dt = SQLServerHelper.ExecuteDataTable(@"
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
                       case when wpco.change_type = 0 then '时间调整' when wpco.change_type =  1 then '投标资格要求' when wpco.change_type = 2 then '项目终止' when wpco.change_type = 3 then '流标' when wpco.change_type = 4 then '作废' when wpco.change_type = 5 then '供应商调整' end change_type_desc,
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
                WHERE waste_project_change_id =@OnlineProjectChangeId", SQLServerHelper.EPSConnString, new SqlParameter("@OnlineProjectChangeId", projectChangeId));
            // Only the first row is read.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                obj.ProjectCode = dr.GetString("project_code");
                obj.ProjectName = dr.GetString("project_name");
                obj.CreateBy = dr.GetString("employee_name");
                obj.CreateDate = dr.GetDateTime("create_date");
                obj.ChangeTypeDesc = dr.GetString("change_type_desc");
                int changeType = dr.GetInt32("change_type");
                // Type 0 fills the six before and after dates and type 1 the qualification text.
                // Other types add neither set of members to the dynamic object, so readers must
                // not expect them.
                if (changeType == 0)
                {
                    obj.PreAppEndDate = dr.GetDateTime("pre_app_end_date");
                    obj.ChangeAppEndDate = dr.GetDateTime("change_app_end_date");
                    obj.PreBidEndDate = dr.GetDateTime("pre_bid_end_date");
                    obj.ChangeBidEndDate = dr.GetDateTime("change_bid_end_date");
                    obj.PreBidOpenDate = dr.GetDateTime("pre_bid_open_date");
                    obj.ChangeBidOpenDate = dr.GetDateTime("change_bid_open_date");
                }
                else if (changeType == 1)
                {
                    obj.QualificationDesc = dr.GetString("qualification_desc");
                }
                obj.ChangeDesc = dr.GetString("change_desc");
                var addSupIds = dr.GetString("addsupids");
                var addEmpIds = dr.GetString("addempids");
                // The supplier list is built only for type 5 with a non-empty addsupids. An empty
                // addempids still becomes one empty-string parameter, which matches no user.
                if (!string.IsNullOrEmpty(addSupIds) && changeType == 5)
                {
                    var parameters = new List<SqlParameter>();
                    // Both calls fill one shared list, and their distinct prefixes keep the
                    // parameter names unique.
                    var supParams = BuildChangeInParameters(addSupIds, "@AddSupId", parameters);
                    var empParams = BuildChangeInParameters(addEmpIds, "@AddEmpId", parameters);
                    // Only the placeholder names are spliced into the text, and the values travel
                    // as parameters. The filter on rubro.user_id also drops suppliers with no
                    // matching role user.
                    var supTable = SQLServerHelper.ExecuteDataTable($@"
                        SELECT so.supplier_id,so.supplier_code, so.supplier_name,eo.employee_id, eo.employee_name, eo.employee_mobile
                        FROM base_supplier so
                        LEFT JOIN base_r_business_role rbro
                        ON so.supplier_id = rbro.supplier_id
                        LEFT JOIN base_r_user_business_role rubro
                        ON rubro.business_role_id = rbro.business_role_id
                        LEFT JOIN base_employee eo
                        ON eo.employee_id = rubro.user_id
                        WHERE so.supplier_id IN ({supParams}) AND rubro.user_id IN ({empParams})", SQLServerHelper.EPSConnString, parameters.ToArray());
                    // The LINQ query is deferred and runs over supTable each time ChangeSupList is
                    // enumerated.
                    var changeSupList =
                    from o1 in supTable.AsEnumerable()
                    select new
                    {
                        SupplierCode = o1.GetString("supplier_code"),
                        SupplierName = o1.GetString("supplier_name"),
                        EmployeeName = o1.GetString("employee_name"),
                        EmployeeMobile = o1.GetString("employee_mobile")
                    };
                    obj.ChangeSupList = changeSupList;
                }
                oaUserName = dr.GetString("oa_user_name");
            }
            return obj;
        }

        private static string BuildChangeInParameters(string ids, string prefix, List<SqlParameter> parameters)
        {
            var names = new List<string>();
            foreach (var id in (ids ?? string.Empty).Split(','))
            {
                var name = prefix + names.Count;
                parameters.Add(new SqlParameter(name, id.Trim()));
                names.Add(name);
            }
            return string.Join(",", names);
        }
    }
}
