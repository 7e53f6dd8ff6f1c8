/*
 * Builds the data objects for two OA approval flows: a waste-material review result and an online
 * supplier invalidation adjustment. Each method reads one header row by id from the EPS Oracle
 * connection into a DynamicModel and returns the creator's OA user name through the ref parameter.
 * It then runs a second query for supplier rows and attaches them to the model as a projected
 * sequence. The two methods share no state, so they can be called in any order.
 */
using Eps.WebService.Helper;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using WonderFramework.Common;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        #region 废旧物资评审结果OA流程相关

        protected override dynamic GetWasteReviewResultAuditObj(int wasteReviewResultId, ref string oaUserName)
        {
            dynamic adjustModel = new DynamicModel();

            // Left joins keep the review result row even when the project, user, employee, role or
            // organization lookup finds nothing, so those columns can come back null.
            var mainTable = OraHelper.ExecuteDataTable(@"select c.oa_user_name,d.employee_name,f.organization_name,a.create_date,b.project_code, b.project_name,
b.BIDDING_REQUIREMENT,a.review_desc
from buz_waste_review_result a
left join buz_waste_mate_project b on a.waste_mate_project_id=b.waste_mate_project_id
left join base_user c on c.user_id=a.create_by
left join base_employee d on d.employee_id=a.create_by
left join base_r_business_role e on e.business_role_id=a.create_business_Role
left join base_organization f on f.organization_id=e.organization_id
where waste_review_result_id=:WasteReviewResultId", OraHelper.EPSConnString, new OracleParameter(":WasteReviewResultId", wasteReviewResultId));
            // If no row matches the id, the model gets no header properties and oaUserName keeps
            // the value the caller passed in. The detail query below still runs.
            if (mainTable.Rows.Count > 0)
            {
                System.Data.DataRow dr = mainTable.Rows[0];
                adjustModel.ProjectCode = dr.GetString("project_code");
                adjustModel.ProjectName = dr.GetString("project_name");
                adjustModel.CreateBy = dr.GetString("employee_name");
                adjustModel.OrganizationName = dr.GetString("organization_name");
                adjustModel.CreateDate = dr.GetDateTime("create_date");
                adjustModel.BiddingRequirement = dr.GetString("bidding_requirement");
                adjustModel.ReviewDesc = dr.GetString("review_desc");
                oaUserName = dr.GetString("oa_user_name");
            }
            // Supplier rows are reached through the review result's project id, not through a
            // column on the attendance table. Only attendance records with attend_status of 2 or
            // higher are kept. The CASE maps 0 to '不同意' and 1 to '同意'; any other value, or null,
            // gives null.
            var detailTable = OraHelper.ExecuteDataTable(@"select b.supplier_code,b.supplier_name,b.primary_contacter,b.contacter_mobile,
case when a.Qualify_Audit_Result=0 then '不同意' when a.Qualify_Audit_Result=1 then '同意' end Qualify_Audit_Result,
  a.Qualify_Audit_Desc
 from buz_waste_mate_pro_sup_attend a
left join buz_waste_mate_pro_sup b on a.waste_mate_pro_sup_id=b.waste_mate_pro_sup_id
left join buz_waste_review_result c on c.waste_mate_project_id=a.waste_mate_project_id
where c.waste_review_result_id=:WasteReviewResultId
and  a.attend_status>=2", OraHelper.EPSConnString, new OracleParameter(":WasteReviewResultId", wasteReviewResultId));
            // Select is deferred, so detailTable is read only when the consumer enumerates the
            // list, and each enumeration projects the rows again.
            var rows = detailTable.AsEnumerable().Select(o1 => new
            {
                SupplierCode = o1.GetString("supplier_code"),
                SupplierName = o1.GetString("supplier_name"),
                PrimaryContacter = o1.GetString("primary_contacter"),
                ContacterMobile = o1.GetString("contacter_mobile"),
                QualifyAuditResult = o1.GetString("qualify_audit_result"),
                QualifyAuditDesc = o1.GetString("qualify_audit_desc")
            });
            adjustModel.ReviewSupDetailList = rows;
            return adjustModel;
        }

        #endregion

        #region 线上供应商无效调整OA流程相关

        protected override dynamic GetOnlineSupInvalidAuditObj(int supInvalidAdjustId, ref string oaUserName)
        {
            dynamic adjustModel = new DynamicModel();

            // adjust_type 0 becomes '供应商取消废标' and 1 becomes '供应商废标'. Any other value gives null,
            // because the CASE has no ELSE.
            var mainTable = OraHelper.ExecuteDataTable(@"select adjust_name,b.project_code,b.project_name,c.oa_user_name,d.employee_name,a.create_date,
case when adjust_type=0 then '供应商取消废标' when adjust_type=1 then '供应商废标' end as adjust_type
from buz_online_sup_invalid  a
left join buz_online_pricing_project b on a.online_pricing_project_id=b.online_pricing_project_id
left join base_user c on a.create_by=c.user_id
left join base_employee d on d.employee_id=a.create_by
where online_sup_invalid_id=:OnlineSupInvalidId", OraHelper.EPSConnString, new OracleParameter(":OnlineSupInvalidId", supInvalidAdjustId));
            // As above, when no header row is found the model stays without header properties and
            // oaUserName is left unchanged.
            if (mainTable.Rows.Count > 0)
            {
                System.Data.DataRow dr = mainTable.Rows[0];
                adjustModel.ProjectCode = dr.GetString("project_code");
                adjustModel.ProjectName = dr.GetString("project_name");
                adjustModel.CreateBy = dr.GetString("employee_name");
                adjustModel.CreateDate = dr.GetDateTime("create_date");
                adjustModel.AdjustName = dr.GetString("adjust_name");
                adjustModel.AdjustType = dr.GetString("adjust_type");
                oaUserName = dr.GetString("oa_user_name");
            }
            // Unlike the waste review query, the detail rows are keyed directly by the same
            // invalidation id, with no status filter.
            var detailTable = OraHelper.ExecuteDataTable(@"select b.supplier_code,b.supplier_name,b.primary_contacter,b.contacter_mobile,a.detail_desc
from buz_online_sup_invalid_detail a
left join buz_online_pri_pro_sup b on a.online_pri_pro_sup_id=b.online_pri_pro_sup_id
where online_sup_invalid_id=:OnlineSupInvalidId", OraHelper.EPSConnString, new OracleParameter(":OnlineSupInvalidId", supInvalidAdjustId));
            var rows = detailTable.AsEnumerable().Select(o1 => new
            {
                SupplierCode = o1.GetString("supplier_code"),
                SupplierName = o1.GetString("supplier_name"),
                PrimaryContacter = o1.GetString("primary_contacter"),
                ContacterMobile = o1.GetString("contacter_mobile"),
                DetailDesc = o1.GetString("detail_desc"),
            });
            // The list is stored as SupDetailList, while the waste review model uses
            // ReviewSupDetailList, so code reading the model must use the name for its flow.
            adjustModel.SupDetailList = rows;
            return adjustModel;
        }

        #endregion
    }
}
