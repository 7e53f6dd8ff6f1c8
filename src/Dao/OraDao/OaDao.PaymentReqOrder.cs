/*
 * Builds a dynamic audit view of one payment request order by running four Oracle queries against
 * the EPS connection, each keyed on the same order id. The header query fills scalar properties on
 * the result and returns the creator's OA user name through the ref parameter. The invoice,
 * advance and contract queries each become a sequence of anonymous objects stored on the result.
 * Coded columns are turned into Chinese text labels by decode in the SQL, so consumers receive
 * labels rather than numeric codes.
 */
using Eps.WebService.Helper;
using System.Data;
using System.Linq;
using System.Text;
using WonderFramework.Common;
using System.Data.OracleClient;
using System.Data.Common;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// oaUserName is written only when a header row is found; otherwise it keeps whatever value
        /// the caller passed in.
        /// </summary>
        protected override dynamic GetPaymentReqOrderAuditObj(int paymentReqOrderId,ref string oaUserName)
        {
            dynamic result = new DynamicModel();
            // Left joins keep the order row even when the creator, supplier, organization or
            // currency is missing, and those columns then come back null. The creator id is joined
            // to both the user and the employee tables. A code outside a decode list, such as
            // ORDER_TYPE 2, yields a null label.
            DataTable ResOrderAudit = OraHelper.ExecuteDataTable(@"
            select o2.oa_user_name,o3.employee_name as create_by,o1.order_code,o1.order_date,
            decode(o1.ORDER_TYPE,0,'标准付款申请',1,'紧急付款申请') as ORDER_TYPE,o4.supplier_name,o5.organization_name,o6.currency_name,
            decode(o1.PAYMENT_MODE ,0,'电汇',1,'承汇')as PAYMENT_MODE,o1.pay_date,
            decode(o1.PAY_RULE,0,'签收月末后30天',1,'80天货到付款',2,'款到发货',3,'预付30%余款款到发货')as PAY_RULE,
            o1.pay_total,o1.del_total,o1.real_pay_total,o1.pay_content,o1.payment_desc
            from Buz_Payment_Req_Order o1
            left join base_user o2 on o1.create_by = o2.user_id
            left join base_employee o3 on o1.create_by = o3.employee_id
            left join base_supplier o4 on o1.supplier_id = o4.supplier_id
            left join base_organization o5 on o1.organization_id = o5.organization_id
            left join base_currency o6 on o1.currency_id = o6.currency_id
            where payment_req_order_id=:PaymentReqOrderId", OraHelper.EPSConnString,
            new OracleParameter { ParameterName = ":PaymentReqOrderId", Value = paymentReqOrderId });
            // When no order matches, none of the header properties are set, but the three list
            // queries below still run and produce empty sequences.
            if (ResOrderAudit.Rows.Count > 0)
            {
                // Only the first row is read, so any further rows for the same id are ignored.
                DataRow data = ResOrderAudit.Rows[0];
                result.CreateBy = data.GetString("create_by");
                result.OrderCode = data.GetString("order_code");
                result.OrderDate = data.GetString("order_date");
                result.OrderType = data.GetString("ORDER_TYPE");
                result.SupplierName = data.GetString("supplier_name");
                result.OrganizationName = data.GetString("organization_name");
                result.CurrencyName = data.GetString("currency_name");
                result.PaymentMode = data.GetString("PAYMENT_MODE");
                result.PayDate = data.GetString("pay_date");
                result.PayRule = data.GetString("PAY_RULE");
                result.PayTotal = data.GetString("pay_total");
                result.DelTotal = data.GetString("del_total");
                result.RealPayTotal = data.GetString("real_pay_total");
                result.PayContent = data.GetString("pay_content");
                result.PaymentDesc = data.GetString("payment_desc");
                oaUserName = data.GetString("oa_user_name");
            }
            DataTable ResInvoiceAudit = OraHelper.ExecuteDataTable(@"
             select o1.invoice_code,decode(o1.invoice_type,0,'标准发票',1,'寄售发票')as invoice_type, o1.invoice_no,o1.invoice_date,
             decode(o1.INVOICE_PAY_RULE ,0,'签收月末后30天',1,'80天货到付款',2,'款到发货',3,'预付30%余款款到发货')as INVOICE_PAY_RULE,
             o1.invoice_pay_date,o1.invoice_total,o1.payed_total,o1.PAY_TOTAL_INVOICE,o1.adjust_desc from Buz_Payment_Invoice o1
             where payment_req_order_id=:PaymentReqOrderId", OraHelper.EPSConnString,
            new OracleParameter { ParameterName = ":PaymentReqOrderId", Value = paymentReqOrderId });
            // Select is deferred, so the rows are projected when the sequence is enumerated, not
            // here. The anonymous property names are lower snake case and mirror the column names.
            result.PaymentInvoiceList = ResInvoiceAudit.AsEnumerable().Select(o1 => new { invoice_code = o1.GetString("invoice_code"), invoice_type = o1.GetString("invoice_type"), invoice_no = o1.GetString("invoice_no"), invoice_date = o1.GetString("invoice_date"), invoice_pay_rule = o1.GetString("invoice_pay_rule"), invoice_pay_date = o1.GetString("invoice_pay_date"), invoice_total = o1.GetString("invoice_total"), payed_total = o1.GetString("payed_total"), pay_total_invoice = o1.GetString("PAY_TOTAL_INVOICE"), adjust_desc = o1.GetString("adjust_desc") });
            // The decode maps only ADVANCES_TYPE 2, so rows with any other type get a null
            // advances_type.
            DataTable ResAdvanceAudit = OraHelper.ExecuteDataTable(@"
             select  decode(o1.ADVANCES_TYPE,2,'预付付款申请') as ADVANCES_TYPE,o1.advances_req_code,o1.pay_amount,o1.cancellarion_amount,o1.adjust_desc from Buz_Payment_Advance o1
             where payment_req_order_id=:PaymentReqOrderId", OraHelper.EPSConnString,
            new OracleParameter { ParameterName = ":PaymentReqOrderId", Value = paymentReqOrderId });
            // Each advance row keeps the amounts as strings, including cancellarion_amount under
            // its name as spelled in the table.
            result.PaymentAdvanceList = ResAdvanceAudit.AsEnumerable().Select(o1 =>new { advances_type = o1.GetString("ADVANCES_TYPE"), advances_req_code = o1.GetString("advances_req_code"), pay_amount = o1.GetString("pay_amount"), cancellarion_amount = o1.GetString("cancellarion_amount"), adjust_desc = o1.GetString("adjust_desc") });
            // The material category is left-joined, so a contract with no matching category still
            // appears with a null category name.
            DataTable ResContractAudit = OraHelper.ExecuteDataTable(@"
             select o1.contract_code,o1.contract_name,decode(o1.CONTRACT_TYPE,1,'框架合同',2,'批次合同')as CONTRACT_TYPE,
             o2.material_category_name,o1.contract_creater_name,o1.contract_date,o1.CONTRACT_ATTACHMENT from Buz_Payment_Contract o1
             left join base_material_category o2 on o1.material_category_id = o2.material_category_id
             where payment_req_order_id=:PaymentReqOrderId ", OraHelper.EPSConnString,
            new OracleParameter { ParameterName = ":PaymentReqOrderId", Value = paymentReqOrderId });
            result.PaymentContractList = ResContractAudit.AsEnumerable().Select(o1 => new { contract_code = o1.GetString("contract_code"), contract_name = o1.GetString("contract_name"), contract_type = o1.GetString("CONTRACT_TYPE"), material_category_name = o1.GetString("material_category_name"), contract_creater_name = o1.GetString("contract_creater_name"), contract_date = o1.GetString("contract_date"), contract_attachment = o1.GetString("CONTRACT_ATTACHMENT") });
            // The result combines the header fields with the three sequences for invoices,
            // advances and contracts.
            return result;
        }
    }
}
