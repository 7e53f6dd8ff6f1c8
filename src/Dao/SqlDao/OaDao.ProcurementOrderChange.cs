/*
 * Builds the data for an OA audit of one procurement order change. It reads the change header and
 * its detail lines from the EPS SQL Server database, with the stored codes turned into Chinese
 * labels inside the SQL, and returns them as one dynamic object. The creator's OA user name goes
 * back to the caller through the ref parameter. The header query runs first and the detail query
 * second, both filtered by the same order change id.
 */
using Eps.WebService.Helper;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Linq;
using System.Security.Cryptography;

using System.Data;
using static Eps.WebService.Helper.DapperHelper;
using WonderFramework.Common;
using System.Text;

namespace Eps.WebService.Dao.SqlDao
{
    /// <summary>
    /// 关于OA接口的实现
    /// </summary>
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// oaUserName is assigned only when the header row is found; otherwise it keeps whatever
        /// value the caller passed in. The detail list is set in both cases.
        /// </summary>
        protected override dynamic GetProcurementOrderChangeAuditObj(int orderChangeId, ref string oaUserName)
        {
            dynamic info = new DynamicModel();
            // The CASE expressions turn payment provision codes 0 to 3 and delivery rule codes 0
            // to 2 into labels for both the old and the new value. Any other code yields NULL. The
            // left joins leave creator, employee or order columns null when no match exists, and
            // the employee row is matched on create_by.
            DataTable dtInfo = SQLServerHelper.ExecuteDataTable(@"select b.oa_user_name,a.order_change_no,a.create_date,c.employee_name,a.contacter_phone,d.order_code,
case when a.old_payment_provision_id=0 then '签收月末后30天' when a.old_payment_provision_id=1 then '80天货到付款' when a.old_payment_provision_id=2 then '款到发货' when a.old_payment_provision_id=3 then '预付30%余款款到发货' end old_payment_provision_id,
case when a.payment_provision_id=0 then '签收月末后30天' when a.payment_provision_id=1 then '80天货到付款' when a.payment_provision_id=2 then '款到发货' when a.payment_provision_id=3 then '预付30%余款款到发货' end payment_provision_id,
case when a.old_delivery_rule=0 then '根据订单发货协同' when a.old_delivery_rule=1 then '根据要货计划发货' when a.old_delivery_rule=2 then '线下发货协同' end old_delivery_rule,
case when a.delivery_rule=0 then '根据订单发货协同' when a.delivery_rule=1 then '根据要货计划发货' when a.delivery_rule=2 then '线下发货协同' end delivery_rule,
a.old_delivery_place,a.delivery_place,a.old_order_clause_desc,a.order_clause_desc,a.change_memo
from buz_order_change a 
left join base_user b on a.create_by=b.user_id
left join base_employee c on c.employee_id=a.create_by
left join buz_order d on d.order_id=a.order_id
where order_change_id=@OrderChangeId",
                SQLServerHelper.EPSConnString,
                new SqlParameter("@OrderChangeId", orderChangeId));
            // With no header row, info carries no header properties, and OrderChangeDetailList is
            // its only member.
            if (dtInfo.Rows.Count > 0)
            {
                // Only the first returned row is read, even if the query returns more.
                DataRow row = dtInfo.Rows[0];
                info.OrderChangeNo = row.GetString("order_change_no");
                info.CreateDate = row.GetDateTime("create_date");
                info.EmployeeName = row.GetString("employee_name");
                info.ContacterPhone = row.GetString("contacter_phone");
                info.OrderCode = row.GetString("order_code");
                info.OldPaymentProvisionId = row.GetString("old_payment_provision_id");
                info.PaymentProvisionId = row.GetString("payment_provision_id");
                info.OldDeliveryRule = row.GetString("old_delivery_rule");
                info.DeliveryRule = row.GetString("delivery_rule");
                info.OldDeliveryPlace = row.GetString("old_delivery_place");
                info.DeliveryPlace = row.GetString("delivery_place");
                info.OldOrderClauseDesc = row.GetString("old_order_clause_desc");
                info.OrderClauseDesc = row.GetString("order_clause_desc");
                info.ChangeMemo = row.GetString("change_memo");
                oaUserName = row.GetString("oa_user_name");
            }

            // Old totals are computed in SQL as unit price times old_need_count. For example,
            // tax_unit_price 12.5 and old_need_count 4 give old_tax_total_price 50. base_tax_rate
            // is joined twice, as b for the old rate and c for the new one, so each shows its own
            // display value. Ordering by order_change_detail_id keeps the lines in a stable order.
            DataTable listTable = SQLServerHelper.ExecuteDataTable(@"select c.tax_show_value tax_rate,a.need_count,a.delivery_date,a.change_instructions,d.material_code,d.material_name,d.material_specification,
e.units_name sub_material_units_name,a.old_sub_material_count,f.units_name material_units_name,a.old_need_count,a.old_delivery_date,
d.order_price,b.tax_show_value old_tax_rate,d.notax_unit_price,d.tax_unit_price,d.tax_unit_price*a.old_need_count old_tax_total_price,
d.notax_unit_price*a.old_need_count old_notax_total_price,d.order_detail_desc,d.DELIVERY_ADDRESS_NAME,
case when d.data_source=0 then '物料库' when d.data_source=1 then '采购申请' when d.data_source=2 then '合同' when d.data_source=3 then '入库明细' when d.data_source=4 then '手工添加' end data_source
from buz_order_change_detail a
left join base_tax_rate b on a.old_tax_rate=b.tax_id
left join base_tax_rate c on a.tax_rate=c.tax_id
left join buz_order_detail d on d.order_detail_id=a.order_detail_id
left join base_units e on e.units_id=a.sub_material_units_id
left join base_units f on f.units_id=a.material_units_id
where order_change_id=@OrderChangeId order by order_change_detail_id",
                SQLServerHelper.EPSConnString,
                new SqlParameter("@OrderChangeId", orderChangeId));
            // Select is deferred, so these anonymous objects are built from listTable each time
            // the list is enumerated, not here. Counts and prices are read as doubles, while
            // need_count and the tax rates are read as strings.
            info.OrderChangeDetailList = listTable.AsEnumerable().Select(o1 => new
            {
                TaxRate = o1.GetString("tax_rate"),
                NeedCount = o1.GetString("need_count"),
                DeliveryDate = o1.GetDateTime("delivery_date"),
                ChangeInstructions = o1.GetString("change_instructions"),
                MaterialCode = o1.GetString("material_code"),
                MaterialName = o1.GetString("material_name"),
                MaterialSpecification = o1.GetString("material_specification"),
                SubMaterialUnitsName = o1.GetString("sub_material_units_name"),
                OldSubMaterialCount = o1.GetDouble("old_sub_material_count"),
                MaterialUnitsName = o1.GetString("material_units_name"),
                OldNeedCount = o1.GetDouble("old_need_count"),
                OldDeliveryDate = o1.GetDateTime("old_delivery_date"),
                OrderPrice = o1.GetDouble("order_price"),
                OldTaxRate = o1.GetString("old_tax_rate"),
                NotaxUnitPrice = o1.GetDouble("notax_unit_price"),
                TaxUnitPrice = o1.GetDouble("tax_unit_price"),
                OldTaxTotalPrice = o1.GetDouble("old_tax_total_price"),
                OldNotaxTotalPrice = o1.GetDouble("old_notax_total_price"),
                OrderDetailDesc = o1.GetString("order_detail_desc"),
                DeliveryAddressName = o1.GetString("delivery_address_name"),
                DataSource = o1.GetString("data_source")
            });
            // The detail list is still an unevaluated query when the object is returned.
            return info;
        }
    }
}
