/*
 * Builds the audit payload for one payment request order by running four parameterized queries
 * against the EPS database and copying their rows into a dynamic object. The order header query
 * also sets the OA user name through a ref parameter. The invoice, advance and contract queries
 * each become a deferred LINQ projection over their DataTable. All four queries key on the same
 * order id and are independent of one another.
 */
using Eps.WebService.Helper;
using System.Data;
using System.Data.SqlClient;
using WonderFramework.Common;


namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao
    {
        /// <summary>
        /// Returns a DynamicModel with header fields plus three detail lists; oaUserName keeps the
        /// caller's value when no header row is found, because it is only assigned inside the row
        /// check.
        /// </summary>
        protected override object GetPaymentReqOrderAuditObj(int paymentReqOrderId, ref string oaUserName)
        {
            // Declared dynamic so properties can be attached by name below without a fixed class.
            dynamic result = new DynamicModel();

            // Left joins keep the order row even when the creator, supplier, organization or
            // currency lookup has no match; those columns then come back NULL. The CASE
            // expressions turn numeric codes into display labels, and any code outside the listed
            // values yields NULL.
            var orderDataTable = SQLServerHelper.ExecuteDataTable(@"
            select o2.oa_user_name,o3.employee_name as create_by,o1.order_code,o1.order_date,o4.supplier_name,o5.organization_name,o6.currency_name,
			case when o1.ORDER_TYPE=0 then '标准付款申请'when o1.ORDER_TYPE=1 then '紧急付款申请' end ORDER_TYPE,
			case when o1.PAYMENT_MODE=0 then '电汇' when o1.PAYMENT_MODE=1 then '承汇' end PAYMENT_MODE,o1.pay_date,
			case when o1.PAY_RULE=0 then '签收月末后30天'
			     when o1.PAY_RULE=1 then '80天货到付款'
				 when o1.PAY_RULE=2 then '款到发货'
				 when o1.PAY_RULE=3 then '预付30%余款款到发货' end PAY_RULE,
            o1.pay_total,o1.del_total,o1.real_pay_total,o1.pay_content,o1.payment_desc
            from Buz_Payment_Req_Order o1
            left join base_user o2 on o1.create_by = o2.user_id
            left join base_employee o3 on o1.create_by = o3.employee_id
            left join base_supplier o4 on o1.supplier_id = o4.supplier_id
            left join base_organization o5 on o1.organization_id = o5.organization_id
            left join base_currency o6 on o1.currency_id = o6.currency_id
            where payment_req_order_id=@PaymentReqOrderId",
                    SQLServerHelper.EPSConnString,
                    new SqlParameter("@PaymentReqOrderId", paymentReqOrderId));
            // When the id matches no order, none of the header properties are set, yet the detail
            // queries below still run and may return empty lists.
            if (orderDataTable.Rows.Count > 0)
            {
                // Only the first row is read; a second row, for example from a join matching
                // several users, is ignored.
                var row = orderDataTable.Rows[0];
                result.CreateBy = row.GetString("create_by");
                result.OrderCode = row.GetString("order_code");
                result.OrderDate = row.GetString("order_date");
                result.OrderType = row.GetString("ORDER_TYPE");
                result.SupplierName = row.GetString("supplier_name");
                result.OrganizationName = row.GetString("organization_name");
                result.CurrencyName = row.GetString("currency_name");
                result.PaymentMode = row.GetString("PAYMENT_MODE");
                result.PayDate = row.GetString("pay_date");
                result.PayRule = row.GetString("PAY_RULE");
                result.PayTotal = row.GetString("pay_total");
                result.DelTotal = row.GetString("del_total");
                result.RealPayTotal = row.GetString("real_pay_total");
                result.PayContent = row.GetString("pay_content");
                result.PaymentDesc = row.GetString("payment_desc");
                // Written into the caller's variable, since the query's returned row is the only
                // source for it.
                oaUserName = row.GetString("oa_user_name");
            }

            // Invoice rows are fetched independently of the header, so invoices are returned even
            // if the header query found nothing.
            var invoiceDataTable = SQLServerHelper.ExecuteDataTable(@"
             select o1.invoice_code,o1.invoice_no,o1.invoice_date,
              case when o1.invoice_type=0 then '标准发票' when  o1.invoice_type=1 then '寄售发票' end invoice_type,
		      case when o1.INVOICE_PAY_RULE=0 then '签收月末后30天'
			     when o1.INVOICE_PAY_RULE=1 then '80天货到付款'
				 when o1.INVOICE_PAY_RULE=2 then '款到发货'
				 when o1.INVOICE_PAY_RULE=3 then '预付30%余款款到发货' end INVOICE_PAY_RULE,
             o1.invoice_pay_date,o1.invoice_total,o1.payed_total,o1.PAY_TOTAL_INVOICE,o1.adjust_desc from Buz_Payment_Invoice o1
             where payment_req_order_id=@PaymentReqOrderId",
                    SQLServerHelper.EPSConnString,
                    new SqlParameter("@PaymentReqOrderId", paymentReqOrderId));
            // The column is aliased INVOICE_PAY_RULE but read as invoice_pay_rule; DataRow lookup
            // by name falls back to a case-insensitive match, so both spellings resolve to the
            // same column.
            result.PaymentInvoiceList = invoiceDataTable.AsEnumerable()
                .Select(o1 => new
                {
                    invoiceCode = o1.GetString("invoice_code"),
                    invoiceType = o1.GetString("invoice_type"),
                    invoiceNo = o1.GetString("invoice_no"),
                    invoiceDate = o1.GetString("invoice_date"),
                    invoicePayRule = o1.GetString("invoice_pay_rule"),
                    invoicePayDate = o1.GetString("invoice_pay_date"),
                    invoiceTotal = o1.GetString("invoice_total"),
                    payedTotal = o1.GetString("payed_total"),
                    payTotalInvoice = o1.GetString("PAY_TOTAL_INVOICE"),
                    adjustDesc = o1.GetString("adjust_desc"),
                });

            // Only advance type 2 has a label; every other type value produces NULL in
            // ADVANCES_TYPE.
            var advanceDataTable = SQLServerHelper.ExecuteDataTable(@"
             select case when o1.ADVANCES_TYPE=2 then '预付付款申请' end  ADVANCES_TYPE,o1.advances_req_code,o1.pay_amount,o1.cancellarion_amount,o1.adjust_desc from Buz_Payment_Advance o1
             where payment_req_order_id=@PaymentReqOrderId",
                    SQLServerHelper.EPSConnString,
                    new SqlParameter("@PaymentReqOrderId", paymentReqOrderId));
            // Select is deferred, so rows are projected only when the list is enumerated, for
            // example when the payload is serialized.
            result.PaymentAdvanceList = advanceDataTable.AsEnumerable()
                .Select(o1 => new
                {
                    AdvancesType = o1.GetString("ADVANCES_TYPE"),
                    advancesReqCode = o1.GetString("advances_req_code"),
                    payAmount = o1.GetString("pay_amount"),
                    cancellarionAmount = o1.GetString("cancellarion_amount"),
                    adjustDesc = o1.GetString("adjust_desc"),
                });

            // The material category join is a left join, so contracts without a category still
            // appear with a NULL category name.
            var contractDataTable = SQLServerHelper.ExecuteDataTable(@"
             select o1.contract_code,o1.contract_name,case when o1.CONTRACT_TYPE=1 then '框架合同' when o1.CONTRACT_TYPE=2 then '批次合同' end  CONTRACT_TYPE,
             o2.material_category_name,o1.contract_creater_name,o1.contract_date,o1.CONTRACT_ATTACHMENT from Buz_Payment_Contract o1
             left join base_material_category o2 on o1.material_category_id = o2.material_category_id
             where payment_req_order_id=@PaymentReqOrderId ",
                    SQLServerHelper.EPSConnString,
                    new SqlParameter("@PaymentReqOrderId", paymentReqOrderId));
            // Contract types 1 and 2 map to labels and anything else becomes NULL, following the
            // same pattern as the other CASE columns.
            result.PaymentContractList = contractDataTable.AsEnumerable()
                .Select(o1 => new
                {
                    contractCode = o1.GetString("contract_code"),
                    contractName = o1.GetString("contract_name"),
                    contractType = o1.GetString("CONTRACT_TYPE"),
                    materialCategoryName = o1.GetString("material_category_name"),
                    contractCreaterName = o1.GetString("contract_creater_name"),
                    contractDate = o1.GetString("contract_date"),
                    contractAttachment = o1.GetString("CONTRACT_ATTACHMENT"),
                });

            // Each list property still holds an unevaluated query bound to its DataTable, so the
            // tables stay in memory until the result is consumed.
            return result;
        }
    }
}
