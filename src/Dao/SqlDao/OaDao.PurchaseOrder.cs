/*
 * Builds the data for a purchase-order approval request by reading one order's header from
 * buz_order and its lines from buz_order_detail, then packing both into one dynamic object. The
 * header query joins supplier, order type, currency, organization, employee, business role and
 * user tables. Header columns become named properties and the lines become a list property. The
 * creator's OA account name is passed back through a ref parameter. Both queries use the same
 * connection string and filter on the same order id, passed as a SQL parameter.
 */
using System.Data;
using System.Linq;
using WonderFramework.Common;
using System.Data.Common;
using System.Data.SqlClient;
using Eps.WebService.Helper;
using System.Transactions;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Header properties are set only when the order row exists, and oaUserName keeps the
        /// caller's value when no row is found. The detail list is attached in every case and is
        /// empty when the order has no lines.
        /// </summary>
        protected override object GetPurchaseOrderAuditObj(int orderid, ref string oaUserName)
        {
            dynamic auditObj = new DynamicModel();
            // Every join is a left join, so a missing supplier, type, currency or other lookup
            // still returns the order row, with nulls in those columns. The CASE expressions turn
            // the payment_provision_id, confirm_type and delivery_rule codes into fixed text
            // labels, and a code outside the listed values yields NULL. The creator's department
            // comes from the business role rather than the employee, through create_business_Role
            // to base_R_business_role to base_organization.
            var orderTable = SQLServerHelper.ExecuteDataTable("select i.oa_user_name,a.order_name,a.order_code,a.order_date,b.supplier_code,b.supplier_name,c.order_type_name,d.currency_name,a.order_amount,e.organization_name,\r\nf.employee_name,f.employee_mobile,g.organization_name create_by_organization_name,b.primary_contacter,b.contacter_telephone,\r\ncase when a.payment_provision_id=0 then '签收月末后30天' when a.payment_provision_id=1 then '80天货到付款' when a.payment_provision_id=2 then '款到发货' when a.payment_provision_id=3 then '预付30%余款款到发货' end payment_provision_id,\r\na.delivery_place,\r\ncase when a.confirm_type=1 then '供应商线下确认' when a.confirm_type=0 then '供应商线上确认' end confirm_type,\r\ncase when a.delivery_rule=0 then '根据订单发货协同' when a.delivery_rule=1 then '根据要货计划发货' when a.delivery_rule=2 then '线下发货协同' end delivery_rule,\r\na.order_clause_desc,a.order_desc\r\nfrom buz_order a \r\nleft join base_supplier b on a.supplier_id=b.supplier_id\r\nleft join buz_order_type c on a.order_buz_type=c.order_type_id\r\nleft join base_currency d on d.currency_id=a.currency_id\r\nleft join base_organization e on e.organization_id=a.organization_id\r\nleft join base_employee f on f.employee_id=a.create_by\r\nleft join base_R_business_role h on h.business_role_id=a.create_business_Role\r\nleft join base_organization g on g.organization_id=h.organization_id\r\nleft join base_user i on i.user_id=a.create_by\r\nwhere a.order_id=@OrderId", SQLServerHelper.EPSConnString, new SqlParameter("@OrderId", orderid));
            if (orderTable.Rows.Count > 0)
            {
                // Only the first row is read, and any further rows are ignored.
                var orderRow = orderTable.Rows[0];
                auditObj.OrderCode = orderRow.GetString("order_code");
                auditObj.OrderName = orderRow.GetString("order_name");
                auditObj.OrderDate = orderRow.GetDateTime("order_date");
                auditObj.SupplierCode = orderRow.GetString("supplier_code");
                auditObj.SupplierName = orderRow.GetString("supplier_name");
                auditObj.OrderTypeName = orderRow.GetString("order_type_name");
                auditObj.CurrencyName = orderRow.GetString("currency_name");
                auditObj.OrderAmount = orderRow.GetDouble("order_amount");
                auditObj.OrganizationName = orderRow.GetString("organization_name");
                auditObj.EmployeeName = orderRow.GetString("employee_name");
                auditObj.EmployeeMobile = orderRow.GetString("employee_mobile");
                auditObj.CreateByOrganizationName = orderRow.GetString("create_by_organization_name");
                auditObj.PrimaryContacter = orderRow.GetString("primary_contacter");
                auditObj.ContacterTelephone = orderRow.GetString("contacter_telephone");
                // Read as a string because the query returns the CASE label text here, not the
                // numeric code.
                auditObj.PaymentProvisionId = orderRow.GetString("payment_provision_id");
                auditObj.DeliveryPlace = orderRow.GetString("delivery_place");
                auditObj.ConfirmType = orderRow.GetString("confirm_type");
                auditObj.DeliveryRule = orderRow.GetString("delivery_rule");
                auditObj.OrderClauseDesc = orderRow.GetString("order_clause_desc");
                auditObj.OrderDesc = orderRow.GetString("order_desc");
                // Assigned only inside this branch, so with no matching order the caller's
                // previous value stays in place.
                oaUserName = orderRow.GetString("oa_user_name");
            }
            // Runs whether or not the header was found. Lines come back sorted by display_order.
            // tax_rate is the display value from base_tax_rate, joined on the line's tax id.
            // data_source is mapped to a text label the same way as the header codes.
            var detailTable = SQLServerHelper.ExecuteDataTable(@"select a.display_order,a.material_code,a.material_name,a.material_specification,b.units_name sub_material_units_name,c.units_name material_units_name,a.sub_material_count,
a.need_count,a.delivery_date,a.order_price,d.tax_show_value tax_rate,a.notax_unit_price,a.tax_unit_price,a.tax_total_price,a.notax_total_price,
case when a.data_source=0 then '物料库' when a.data_source=1 then '采购申请' when a.data_source=2 then '合同' when a.data_source=3 then '入库明细' when a.data_source=4 then '手工添加' end data_source,
a.order_detail_desc,a.delivery_address_name
from buz_order_detail a
left join base_units b on b.units_id=a.sub_material_units_id
left join base_units c on c.units_id=a.material_units_id
left join base_tax_rate d on d.tax_id=a.tax_rate
where a.order_id=@OrderId order by a.display_order", SQLServerHelper.EPSConnString, new SqlParameter("@OrderId", orderid));
            // Select is deferred, so rows are projected into anonymous objects only when the
            // sequence is enumerated. It reads from the already-filled detailTable and does not
            // query the database again.
            var detailList = detailTable.AsEnumerable().Select(o1 => new
            {
                DisplayOrder = o1.GetInt32("display_order"),
                MaterialCode = o1.GetString("material_code"),
                MaterialName = o1.GetString("material_name"),
                MaterialSpecification = o1.GetString("material_specification"),
                SubMaterialUnitsName = o1.GetString("sub_material_units_name"),
                MaterialUnitsName = o1.GetString("material_units_name"),
                SubMaterialCount = o1.GetDouble("sub_material_count"),
                NeedCount = o1.GetDouble("need_count"),
                DeliveryDate = o1.GetDateTime("delivery_date"),
                OrderPrice = o1.GetDouble("order_price"),
                TaxRate = o1.GetString("tax_rate"),
                NotaxUnitPrice = o1.GetDouble("notax_unit_price"),
                TaxUnitPrice = o1.GetDouble("tax_unit_price"),
                TaxTotalPrice = o1.GetDouble("tax_total_price"),
                NotaxTotalPrice = o1.GetDouble("notax_total_price"),
                DataSource = o1.GetString("data_source"),
                OrderDetailDesc = o1.GetString("order_detail_desc"),
                DeliveryAddressName = o1.GetString("delivery_address_name")
            });
            // The property holds the lazy sequence itself, not a materialized list.
            auditObj.OrderDetailList = detailList;
            return auditObj;
        }
    }
}
