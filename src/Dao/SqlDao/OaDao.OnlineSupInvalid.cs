/*
 * Builds the data for an approval record of an online supplier invalidation adjustment, keyed by
 * its id. It runs two queries against the same connection string. The adjustment header fills
 * scalar fields and hands back the creator's OA user name through the ref parameter. The
 * adjustment's supplier detail rows become a list on the same dynamic object, which is then
 * returned.
 */
using Eps.WebService.Helper;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using WonderFramework.Common;


namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {

        protected override object GetOnlineSupInvalidAuditObj(int supInvalidAdjustId,ref string oaUserName)
        {
            dynamic auditObj = new DynamicModel();

            #region 废标校正单信息

            // The left joins keep the adjustment row even when project, user or employee records
            // are missing, which leaves those columns null; adjust_type values other than 0 or 1
            // also come back as null.
            var invalidTable = SQLServerHelper.ExecuteDataTable(
                @"select adjust_name,b.project_code,b.project_name,c.oa_user_name,d.employee_name,a.create_date,
case when adjust_type=0 then '供应商取消废标' when adjust_type=1 then '供应商废标' end as adjust_type
from buz_online_sup_invalid  a
left join buz_online_pricing_project b on a.online_pricing_project_id=b.online_pricing_project_id
left join base_user c on a.create_by=c.user_id
left join base_employee d on d.employee_id=a.create_by
where online_sup_invalid_id=@OnlineSupInvalidId",
                SQLServerHelper.EPSConnString, new SqlParameter("@OnlineSupInvalidId", supInvalidAdjustId));

            // With no matching row, the header fields stay unset and oaUserName keeps whatever
            // value the caller passed in.
            if (invalidTable.Rows.Count > 0)
            {
                var row = invalidTable.Rows[0];
                auditObj.ProjectCode = row.GetString("project_code");
                auditObj.ProjectName = row.GetString("project_name");
                auditObj.CreateDate = row.GetDateTime("create_date");
                auditObj.CreateBy = row.GetString("employee_name");
                auditObj.AdjustName = row.GetString("adjust_name");
                auditObj.AdjustType = row.GetString("adjust_type");
                oaUserName = row.GetString("oa_user_name");
            }

            #endregion

            #region 供应商信息

            var supTable = SQLServerHelper.ExecuteDataTable(
                @"select b.supplier_code,b.supplier_name,b.primary_contacter,b.contacter_mobile,a.detail_desc
from buz_online_sup_invalid_detail a
left join buz_online_pri_pro_sup b on a.online_pri_pro_sup_id=b.online_pri_pro_sup_id
where online_sup_invalid_id=@OnlineSupInvalidId",
                SQLServerHelper.EPSConnString, new SqlParameter("@OnlineSupInvalidId", supInvalidAdjustId));
            // Select is deferred, so the projection runs over the already loaded DataTable each
            // time SupDetailList is enumerated, not here.
            var supInfos = supTable.AsEnumerable().Select(o1 => new
            {
                SupplierCode = o1.GetString("supplier_code"),
                SupplierName = o1.GetString("supplier_name"),
                PrimaryContacter = o1.GetString("primary_contacter"),
                ContacterMobile = o1.GetString("contacter_mobile"),
                DetailDesc = o1.GetString("detail_desc")
            });

            auditObj.SupDetailList = supInfos;
            #endregion

            return auditObj;
        }
    }
}
