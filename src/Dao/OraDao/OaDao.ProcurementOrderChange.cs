/*
 * Builds the audit payload for one procurement order change. A header query reads the change
 * record, the creator's user and employee names and the order code, and a detail query reads the
 * changed lines. Both results are packed into one dynamic object. The creator's user name is
 * handed back separately through a ref parameter rather than stored on the object.
 */
using System.Data;
using System.Data.OracleClient;
using WonderFramework.Common;
using Eps.WebService.Helper;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao: IOaDao
    {
        /// <summary>
        /// Both queries filter on the same orderChangeId, bound as a named Oracle parameter. The
        /// result mixes header fields and a nested detail list on a single DynamicModel.
        /// </summary>
        protected override object GetProcurementOrderChangeAuditObj(int orderChangeId,ref string oaUserName)
        {
            #region
            // The CASE expressions turn numeric codes into fixed text labels. Payment codes 0 to 3
            // and delivery codes 0 to 2 each have a label, and any other value comes back NULL.
            // All joins are left joins, so a missing user, employee or order yields NULL columns
            // instead of dropping the row.
            string sql = "select b.oa_user_name,a.order_change_no,a.create_date,c.employee_name,a.contacter_phone,d.order_code,\r\n"
                +"case when a.old_payment_provision_id=0 then '签收月末后30天' when a.old_payment_provision_id=1 then '80天货到付款' when a.old_payment_provision_id=2 then '款到发货' when a.old_payment_provision_id=3 then '预付30%余款款到发货' end old_payment_provision_id,\r\n"
                +"case when a.payment_provision_id=0 then '签收月末后30天' when a.payment_provision_id=1 then '80天货到付款' when a.payment_provision_id=2 then '款到发货' when a.payment_provision_id=3 then '预付30%余款款到发货' end payment_provision_id,\r\n"
                +"case when a.old_delivery_rule=0 then '根据订单发货协同' when a.old_delivery_rule=1 then '根据要货计划发货' when a.old_delivery_rule=2 then '线下发货协同' end old_delivery_rule,\r\n"
                +"case when a.delivery_rule=0 then '根据订单发货协同' when a.delivery_rule=1 then '根据要货计划发货' when a.delivery_rule=2 then '线下发货协同' end delivery_rule,\r\n"
                +"a.old_delivery_place,a.delivery_place,a.old_order_clause_desc,a.order_clause_desc,a.change_memo\r\n"
                +"from buz_order_change a \r\n"
                +"left join base_user b on a.create_by=b.user_id\r\n"
                +"left join base_employee c on c.employee_id=a.create_by\r\n"
                +"left join buz_order d on d.order_id=a.order_id\r\n"
                +"where order_change_id=:OrderChangeId";
            dynamic orderChangeObj = new DynamicModel();
            DataTable dtMain = OraHelper.ExecuteDataTable(sql, OraHelper.EPSConnString, new OracleParameter(":OrderChangeId", orderChangeId));
            // If no change row matches, the header properties are never set and oaUserName keeps
            // whatever value the caller passed in. The detail query still runs either way.
            if (dtMain.Rows.Count > 0)
            {
                // Only the first row is read, since the query matches on a single order_change_id.
                DataRow dr = dtMain.Rows[0];
                orderChangeObj.OrderChangeNo = dr.GetString("order_change_no");
                orderChangeObj.CreateDate = dr.GetDateTime("create_date");
                orderChangeObj.EmployeeName = dr.GetString("employee_name");
                orderChangeObj.ContacterPhone = dr.GetString("contacter_phone");
                orderChangeObj.OrderCode = dr.GetString("order_code");
                orderChangeObj.OldPaymentProvisionId = dr.GetString("old_payment_provision_id");
                orderChangeObj.PaymentProvisionId = dr.GetString("payment_provision_id");
                orderChangeObj.OldDeliveryRule = dr.GetString("old_delivery_rule");
                orderChangeObj.DeliveryRule = dr.GetString("delivery_rule");
                orderChangeObj.OldDeliveryPlace = dr.GetString("old_delivery_place");
                orderChangeObj.DeliveryPlace = dr.GetString("delivery_place");
                orderChangeObj.OldOrderClauseDesc = dr.GetString("old_order_clause_desc");
                orderChangeObj.OrderClauseDesc = dr.GetString("order_clause_desc");
                orderChangeObj.ChangeMemo = dr.GetString("change_memo");
                // This is the only value returned to the caller outside the object, through the
                // ref parameter.
                oaUserName = dr.GetString("oa_user_name");
            }
            #endregion
            #region
            // base_tax_rate is joined twice, as b for the old rate and c for the new one, so each
            // line shows both display values. The old totals are computed in SQL from the current
            // order-detail unit prices times old_need_count. For example, a tax unit price of 12.5
            // with an old need count of 4 gives an old_tax_total_price of 50. data_source codes 0
            // to 4 map to labels, and any other code gives NULL. Rows come back ordered by
            // order_change_detail_id.
            string sql2 = "select c.tax_show_value tax_rate,a.need_count,a.delivery_date,a.change_instructions,d.material_code,d.material_name,d.material_specification,\r\n"
                +"e.units_name sub_material_units_name,a.old_sub_material_count,f.units_name material_units_name,a.old_need_count,a.old_delivery_date,\r\n"
                +"d.order_price,b.tax_show_value old_tax_rate,d.notax_unit_price,d.tax_unit_price,d.tax_unit_price*a.old_need_count old_tax_total_price,\r\n"
                +"d.notax_unit_price*a.old_need_count old_notax_total_price,d.order_detail_desc,d.DELIVERY_ADDRESS_NAME,\r\n"
                +"case when d.data_source=0 then '物料库' when d.data_source=1 then '采购申请' when d.data_source=2 then '合同' when d.data_source=3 then '入库明细' when d.data_source=4 then '手工添加' end data_source\r\n"
                +"from buz_order_change_detail a\r\n"
                +"left join base_tax_rate b on a.old_tax_rate=b.tax_id\r\n"
                +"left join base_tax_rate c on a.tax_rate=c.tax_id\r\n"
                +"left join buz_order_detail d on d.order_detail_id=a.order_detail_id\r\n"
                +"left join base_units e on e.units_id=a.sub_material_units_id\r\n"
                +"left join base_units f on f.units_id=a.material_units_id\r\n"
                +"where order_change_id=:OrderChangeId order by order_change_detail_id";
            var dtSub = OraHelper.ExecuteDataTable(sql2, OraHelper.EPSConnString, new OracleParameter(":OrderChangeId", orderChangeId));
            // Select is deferred, so rows are projected into the anonymous type only when the list
            // is enumerated, and again on every enumeration. The projection keeps dtSub alive for
            // as long as the list is held.
            var orderChangeDetailList = dtSub.AsEnumerable().Select(o1 => new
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
                DataSource = o1.GetString("data_source"),
            });
            // The stored value is the unevaluated query, not a materialised list. It is empty, not
            // null, when the change has no detail lines.
            orderChangeObj.OrderChangeDetailList = orderChangeDetailList;
            #endregion
            // When the header row was missing, the returned object carries only
            // OrderChangeDetailList.
            return orderChangeObj;
        }
    }
}
