/*
 * Builds the data sent for OA approval of two kinds of supplier change: a supply-relation
 * adjustment and a supplier status change. Each builder runs a header query by its id and copies
 * the first row's fields onto a dynamic object. It returns the creator's OA user name through the
 * ref parameter. It then runs a detail query with the same id and attaches those rows as a list of
 * anonymous objects. Numeric codes become display labels inside the SQL, so callers receive text
 * rather than codes.
 */
using Eps.Interface.Domain;
using Eps.WebService.Helper;
using System.Data;
using System.Data.SqlClient;
using WonderFramework.Common;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Header fields come from base_supply_relation_adjust, joined to the creator's user and
        /// employee rows and to the initiating organization. SupplyRelaAdjustDetailList holds one
        /// entry per detail row. oaUserName is written only when the header row exists; otherwise
        /// the caller's value stays as passed.
        /// </summary>
        protected override dynamic GetSupplierSupplyRelationRateAuditObj(int supplyRelationAdjustId, ref string oaUserName)
        {
            dynamic resObj = new DynamicModel();

            // The left joins keep the header row even when the creator or organization has no
            // match, so those columns may come back null. The CASE maps adjust_type 0 to 4 to
            // labels; with no ELSE, any other value yields null.
            var mstDt = SQLServerHelper.ExecuteDataTable(@"select b.oa_user_name,a.adjust_code,a.adjust_name,c.employee_name,initiator_phone,d.organization_name,a.create_date,a.adjust_desc,
case when adjust_type=0 then '供应关系评级调整' when adjust_Type=1 then '供应关系冻结' when adjust_type=2 then '供应关系启用' when adjust_type=3 then '供应关系新增' when adjust_type=4 then '供应关系关闭' end adjust_type
from base_supply_relation_adjust a 
left join base_user b on a.create_by=b.user_id
left join base_employee c on c.employee_id=a.create_by
left join base_organization d on d.organization_id=a.initiator_organization
where supply_relation_adjust_id=@SupplyRelationAdjustId", SQLServerHelper.EPSConnString, new SqlParameter("@SupplyRelationAdjustId",
                    supplyRelationAdjustId));
            // An unknown id returns no row. The header properties are then never set, but the
            // detail query still runs and the list is still assigned, empty in that case.
            if(mstDt.Rows.Count > 0)
            {
                // Only the first row is read; any further rows are ignored.
                var mstRow = mstDt.Rows[0];
                resObj.EmployeeName = mstRow.GetString("employee_name");
                resObj.AdjustCode = mstRow.GetString("adjust_code");
                resObj.AdjustName = mstRow.GetString("adjust_name");
                resObj.InitiatorPhone = mstRow.GetString("initiator_phone");
                resObj.OrganizationName = mstRow.GetString("organization_name");
                resObj.CreateDate = mstRow.GetDateTime("create_date");
                resObj.AdjustDesc = mstRow.GetString("adjust_desc");
                resObj.AdjustType = mstRow.GetString("adjust_type");
                oaUserName = mstRow.GetString("oa_user_name");
            }
            // supply_relation_name is the organization name, then the parent category and the
            // category, each written as (code)name. For example, organization Plant A, parent
            // (01)Metals and category (0102)Steel give Plant A((01)Metals > (0102)Steel). Under
            // SQL Server's default concatenation setting, a null in any part makes the whole name
            // null. Rates, grades and statuses are mapped by CASE with no ELSE, so unmapped codes
            // give null. source is the same literal on every row.
            var detailDt = SQLServerHelper.ExecuteDataTable(@"select b.supplier_code,b.supplier_name,c.organization_name+'(('+e.material_category_code+')'+e.material_category_name+' > ('+d.material_category_code+')'+d.material_category_name+')' supply_relation_name,
case when origin_rate=0 then '不合格' when a.origin_rate=1 then '潜在' when a.origin_rate=2 then '试用' when a.origin_rate=3 then '合格' end origin_rate,
case when target_rate=0 then '不合格' when a.target_rate=1 then '潜在' when a.target_rate=2 then '试用' when a.target_rate=3 then '合格' end target_rate,
case when a.evaluation_old_grade=1 then 'A+' when a.evaluation_old_grade=2 then 'A' when a.evaluation_old_grade=3 then 'A-' 
when a.evaluation_old_grade=4 then 'B+' when a.evaluation_old_grade=5 then 'B' when a.evaluation_old_grade='6' then 'B-' when a.evaluation_old_grade=7 then 'C'
when a.evaluation_old_grade=8 then 'D' when a.evaluation_old_grade=9 then 'F' when a.evaluation_old_grade=0 then 'E' when a.evaluation_old_grade=10 then 'G' end evaluation_old_grade,
case when a.evaluation_grade=1 then 'A+' when a.evaluation_grade=2 then 'A' when a.evaluation_grade=3 then 'A-' 
when a.evaluation_grade=4 then 'B+' when a.evaluation_grade=5 then 'B' when a.evaluation_grade='6' then 'B-' when a.evaluation_grade=7 then 'C'
when a.evaluation_grade=8 then 'D' when a.evaluation_grade=9 then 'F' when a.evaluation_grade=0 then 'E' when a.evaluation_grade=10 then 'G' end evaluation_grade,
adjust_desc,'采购方添加' source,a.freeze_end_date,
case when a.ORIGIN_STATUS=0 then '冻结' when a.origin_status=1 then '正常' when a.origin_status=2 then '关闭' end origin_status,
case when a.TARGET_STATUS=0 then '冻结' when a.TARGET_STATUS=1 then '正常' when a.TARGET_STATUS=2 then '关闭' end TARGET_STATUS
 from base_supply_rela_adjust_detail a
left join base_supplier b on a.supplier_id=b.supplier_id
left join base_organization c on c.organization_id=a.organization_id
left join base_material_category d on d.material_category_id=a.material_category_id
left join base_material_category e on e.material_category_id=d.parent_id
where supply_relation_adjust_id=@SupplyRelationAdjustId order by supply_rela_adjust_detail_id ", SQLServerHelper.EPSConnString, new SqlParameter("@SupplyRelationAdjustId",
                     supplyRelationAdjustId));
            // Select is deferred, so the projection runs again each time the list is enumerated,
            // reading from detailDt. Rows keep the detail-id order set in the query.
            resObj.SupplyRelaAdjustDetailList = detailDt.AsEnumerable().Select(o1 => new {
                SupplierCode = o1.GetString("supplier_code"),
                SupplierName = o1.GetString("supplier_name"),
                SupplyRelaName = o1.GetString("supply_relation_name"),
                OriginRate = o1.GetString("origin_rate"),
                TargetRate = o1.GetString("target_rate"),
                EvaluationOldGrade = o1.GetString("evaluation_old_grade"),
                EvaluationGrade = o1.GetString("evaluation_grade"),
                AdjustDesc = o1.GetString("adjust_desc"),
                FreezeEndDate = o1.GetDateTime("freeze_end_date"),
                OriginStatus =o1.GetString("origin_status"),
                TargetStatus  = o1.GetString("target_status"),
                Source = o1.GetString("source")
            });
            return resObj;
        }

        protected override dynamic GetSupSupRelaApplyDealAuditObj(int supSupRelaApplyDealId, ref string oaUserName)
        {
            return null;
        }

        /// <summary>
        /// Follows the same pattern as the adjustment builder, for a supplier status change. The
        /// header comes from base_supplier_status_manage and SupStatusManageDetailList from its
        /// detail rows. oaUserName is set only when the header row exists.
        /// </summary>
        protected override dynamic GetSupplierStatusManageAuditObj(int supplierStatusManageId, ref string oaUserName)
        {
            dynamic resObj = new DynamicModel();

            // manage_type codes 0, 1 and 2 map to labels; any other value yields null.
            var mstDt = SQLServerHelper.ExecuteDataTable(@"select b.oa_user_name,c.employee_name,d.organization_name,c.employee_mobile,a.manage_code,a.manage_name,create_date,manage_desc,
case when a.manage_type=0 then '冻结' when a.manage_type=1 then '启用' when a.manage_type=2 then '淘汰' end manage_type
from base_supplier_status_manage a 
left join base_user b on b.user_id=a.create_by
left join base_employee c on c.employee_id=a.create_by
left join base_organization d on d.organization_id=a.initiator_organization
where supplier_status_manage_id=@SupplierStatusManageId", SQLServerHelper.EPSConnString, new SqlParameter("@SupplierStatusManageId",
                    supplierStatusManageId));
            if (mstDt.Rows.Count > 0)
            {
                var mstRow = mstDt.Rows[0];
                resObj.EmployeeName = mstRow.GetString("employee_name");
                resObj.OrganizationName = mstRow.GetString("organization_name");
                resObj.EmployeeMobile = mstRow.GetString("employee_mobile");
                resObj.ManageCode = mstRow.GetString("manage_code");
                resObj.ManageName = mstRow.GetString("manage_name");
                resObj.CreateDate = mstRow.GetDateTime("create_date");
                resObj.ManageDesc = mstRow.GetString("manage_desc");
                resObj.ManageType = mstRow.GetString("manage_type");
                oaUserName = mstRow.GetString("oa_user_name");
            }

            // Detail statuses use their own code set, including -1, which differs from the
            // adjustment statuses above. A new code needs its own WHEN branch, or it reads as
            // null.
            var detailDt = SQLServerHelper.ExecuteDataTable(@"select b.supplier_code,b.supplier_name,
case when a.origin_status=0 then '待定' when a.origin_status=1 then '正常' when a.origin_status=2 then '冻结' when a.origin_status=-1 then '淘汰' end origin_status,
case when a.target_status=0 then '待定' when a.target_status=1 then '正常' when a.target_status=2 then '冻结' when a.target_status=-1 then '淘汰' end target_status,
a.freeze_start_date,a.freeze_end_date,a.manage_desc
from base_sup_status_manage_Detail a
left join base_supplier b on a.supplier_id=b.supplier_id
where supplier_status_manage_id=@SupplierStatusManageId order by a.sup_status_manage_detail_id", SQLServerHelper.EPSConnString, new SqlParameter("@SupplierStatusManageId",
                    supplierStatusManageId));
            // The freeze dates are read with GetDateTime straight from the detail row. Like the
            // adjustment list, this projection is deferred and ordered by detail id.
            resObj.SupStatusManageDetailList = detailDt.AsEnumerable().Select(o1 => new
            {
                SupplierCode = o1.GetString("supplier_code"),
                SupplierName = o1.GetString("supplier_name"),
                OriginStatus = o1.GetString("origin_status"),
                TargetStatus = o1.GetString("target_status"),
                FreezeStartDate = o1.GetDateTime("freeze_start_date"),
                FreezeEndDate = o1.GetDateTime("freeze_end_date"),
                ManageDesc = o1.GetString("manage_desc"),
            });
            return resObj;
        }
    }
}
