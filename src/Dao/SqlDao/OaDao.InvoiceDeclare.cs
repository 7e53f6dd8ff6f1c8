/*
 * Builds the audit payload for one invoice declaration by reading it from the EPS SQL Server
 * database with four parameterised queries, all keyed on the same declaration id. The header query
 * fills scalar properties on a dynamic object and hands the creator's OA user name back through
 * the ref parameter. The material, deduction and invoice-detail queries each become a list
 * attached to that same object. Each query is independent of the others, so the order of the steps
 * only decides the order in which properties are attached.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Eps.WebService.Helper;
using WonderFramework.Common;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        protected override object GetInvoiceDeclareAuditObj(int invoiceDeclareId, ref string oaUserName)
        {
            // Created empty; each property exists only once a later assignment adds it.
            dynamic auditObj = new DynamicModel();

            // The CASE branches turn numeric codes into display labels. Status and payment codes
            // with no branch give NULL, for example ADJUST_STATUS 5 or PAYMENT_PROVISION_ID 3.
            // INVOICE_TYPE has an ELSE, so any non-zero value gets the second label. Every lookup
            // is a LEFT JOIN, so a missing user, employee, supplier, organization or currency
            // still returns the row with NULL in that column. create_by is matched against both
            // user_id and employee_id.
            var declareTable = SQLServerHelper.ExecuteDataTable(
            @"
             select o2.oa_user_name,o3.employee_name as create_by,o1.DECLARE_NO,
			 case when o1.ADJUST_STATUS=0 then '草稿'
			      when o1.ADJUST_STATUS=1 then '待确认审核'
				  when o1.ADJUST_STATUS=2 then '待确认'
				  when o1.ADJUST_STATUS=3 then '已退回'
				  when o1.ADJUST_STATUS=4 then '确认审核'
				  when o1.ADJUST_STATUS=13 then '已确认'
				  when o1.ADJUST_STATUS=14 then '已冲销'
				  when o1.ADJUST_STATUS=15 then '已过账'
				  when o1.ADJUST_STATUS=16 then '关闭'
				  when o1.ADJUST_STATUS=20 then '以关联付款' end ADJUST_STATUS,
			 case when o1.INVOICE_TYPE=0 then '标准发票' else '急售发票' end INVOICE_TYPE,
			 case when o1.PAYMENT_PROVISION_ID=0 then '签收月末后30天'
			      when o1.PAYMENT_PROVISION_ID=1 then '80天货到付款'
				  when o1.PAYMENT_PROVISION_ID=2 then '款到发货'
				  when o1.PAYMENT_PROVISION_ID=4 then '预付30%余款款到发货' end PAYMENT_PROVISION_ID,
             o4.supplier_name,o5.organization_name,o1.INVOICE_DATE,o6.currency_name,o1.EXCHANGE_RATE,o1.INVOICE_AMOUNT,o1.INVOICE_TAX_AMOUNT,o1.INVOICE_TOTAL_AMOUNT,o1.INVOICE_ACCOUNT_DATE,
             o1.INVOICE_DURATION from buz_invoice_declare o1 
             left join base_user o2 on o1.create_by=o2.user_id
             left join base_employee o3 on o1.create_by = o3.employee_id
             left join base_supplier o4 on o1.supplier_id = o4.supplier_id
             left join base_organization o5 on o1.organization_id = o5.organization_id
             left join base_currency o6 on o1.currency_id = o6.currency_id
             where o1.invoice_declare_id = @InvoiceDeclareId ",
                SQLServerHelper.EPSConnString, new SqlParameter("@InvoiceDeclareId", invoiceDeclareId));

            // When no declaration matches, none of the header properties is set and oaUserName
            // keeps the caller's value. The three detail queries still run, and their lists are
            // still attached, possibly empty.
            if (declareTable.Rows.Count > 0)
            {
                // Only the first row is read; the lookup is by a single declaration id.
                DataRow dataRow = declareTable.Rows[0];
                auditObj.CreateBy = dataRow.GetString("create_by");
                auditObj.DeclareNo = dataRow.GetString("DECLARE_NO");
                auditObj.AdjustStatus = dataRow.GetString("ADJUST_STATUS");
                auditObj.InvoiceType = dataRow.GetString("INVOICE_TYPE");
                auditObj.SupplierName = dataRow.GetString("supplier_name");
                auditObj.OrganizationName = dataRow.GetString("organization_name");
                // Dates, rates and amounts are all passed on as strings rather than typed values.
                auditObj.InvoiceDate = dataRow.GetString("INVOICE_DATE");
                auditObj.CurrencyName = dataRow.GetString("currency_name");
                auditObj.ExchangeRate = dataRow.GetString("EXCHANGE_RATE");
                auditObj.InvoiceAmount = dataRow.GetString("INVOICE_AMOUNT");
                auditObj.InvoiceTaxAmount = dataRow.GetString("INVOICE_TAX_AMOUNT");
                auditObj.InvoiceTotalAmount = dataRow.GetString("INVOICE_TOTAL_AMOUNT");
                auditObj.PaymentProvisionId = dataRow.GetString("PAYMENT_PROVISION_ID");
                auditObj.InvoiceAccountDate = dataRow.GetString("INVOICE_ACCOUNT_DATE");
                auditObj.InvoiceDuration = dataRow.GetString("INVOICE_DURATION");
                // The creator's OA account name is returned through ref for the caller to use
                // alongside the payload.
                oaUserName = dataRow.GetString("oa_user_name");

            }
            //处理发票物料详情
            var materialTable = SQLServerHelper.ExecuteDataTable(
                @"
             select o1.material_code,o1.material_name,o1.material_units_name,o1.notax_unit_price,o1.tax_unit_price,o2.tax_show_value,o1.invoice_count,
             o1.final_notax_total_price,o1.invoice_remind_value,o1.deduction_amount,o1.discount_deduction_amount,o1.quality_deduction_amount,o1.other_deduction_amount,
             (o1.tax_total_price-o1.deduction_amount) as invoiceAmount,o1.final_tax_rate_price,o1.tax_total_price,o1.storage_order_code,o1.order_code
             from Buz_Invoice_Declare_Material o1 
             left join base_tax_rate o2 on o1.tax_rate = o2.tax_id
             where invoice_declare_id=@InvoiceDeclareId",
                SQLServerHelper.EPSConnString, new SqlParameter("@InvoiceDeclareId", invoiceDeclareId));

            // Select is deferred, so the rows are projected when the consumer enumerates the list,
            // not here. The DataTable is already loaded at that point. The property names here are
            // camelCase, unlike the PascalCase names of the other two lists, and consumers see
            // these names as written.
            var materialList = materialTable.AsEnumerable().Select(o1 => new
            {
                materialCode = o1.GetString("material_code"),
                materialName = o1.GetString("material_name"),
                materialUnitsName = o1.GetString("material_units_name"),
                notaxUnitPrice = o1.GetString("notax_unit_price"),
                taxUnitPrice = o1.GetString("tax_unit_price"),
                taxRate = o1.GetString("tax_show_value"),
                invoiceCount = o1.GetString("invoice_count"),
                finalNotaxTotalPrice = o1.GetString("final_notax_total_price"),
                invoiceRemindValue = o1.GetString("invoice_remind_value"),
                deductionAmount = o1.GetString("deduction_amount"),
                discountDeductionAmount = o1.GetString("discount_deduction_amount"),
                qualityDeductionAmount = o1.GetString("quality_deduction_amount"),
                otherDeductionAmount = o1.GetString("other_deduction_amount"),
                invoiceAmount = o1.GetString("invoiceAmount"),
                finalTaxRatePrice = o1.GetString("final_tax_rate_price"),
                taxTotalPrice = o1.GetString("tax_total_price"),
                storageOrderCode = o1.GetString("storage_order_code"),
                orderCode = o1.GetString("order_code"),
            });

            auditObj.InvoiceDeclareMaterialList = materialList;

            //处理发票扣款详情
            var deductionTable = SQLServerHelper.ExecuteDataTable(
            @"
            select o1.deduction_code,o1.unwritten_amount,o1.deduction_amount,o1.deduction_desc,
	        case when o1.DEDUCTION_TYPE=0 then '折扣扣款'
	        when o1.DEDUCTION_TYPE=1 then '质量扣款'
			when o1.DEDUCTION_TYPE=2 then '其它扣款' end DEDUCTION_TYPE
            from Buz_Invoice_Deduction_Detail o1 where  INVOICE_ID=@InvoiceDeclareId "
           , SQLServerHelper.EPSConnString, new SqlParameter("@InvoiceDeclareId", invoiceDeclareId));


            // Like the material list, this projection is deferred until enumeration.
            var deductionList = deductionTable.AsEnumerable().Select(o1 => new
            {
                DeductionCode = o1.GetString("deduction_code"),
                DeductionType = o1.GetString("DEDUCTION_TYPE"),
                UnwrittenAmount = o1.GetString("unwritten_amount"),
                DeductionAmount = o1.GetString("deduction_amount"),
                DeductionDesc = o1.GetString("deduction_desc"),
            });

            auditObj.InvoiceDeductionDetailList = deductionList;

            //处理发票发票详情
            var invoiceDetailTable = SQLServerHelper.ExecuteDataTable(
                @"
              select  o1.invoice_no,o1.invoice_money,o2.tax_show_value,o1.invoice_tax_amount,o1.invoice_total,o1.invoice_date,o1.invoice_memo from Buz_Invoice_Detail o1
              left join base_tax_rate o2 on o1.tax_rate= o2.tax_id
              where o1.invoice_declare_id=@InvoiceDeclareId ",
                SQLServerHelper.EPSConnString, new SqlParameter("@InvoiceDeclareId", invoiceDeclareId));

            var invoiceDetailList = invoiceDetailTable.AsEnumerable().Select(o1 => new
            {
                InvoiceNo = o1.GetString("invoice_no"),
                InvoiceMoney = o1.GetString("invoice_money"),
                TaxRate = o1.GetString("tax_show_value"),
                InvoiceTaxAmount = o1.GetString("invoice_tax_amount"),
                InvoiceTotal = o1.GetString("invoice_total"),
                InvoiceDate = o1.GetString("invoice_date"),
                InvoiceMemo = o1.GetString("invoice_memo"),
            });

            auditObj.InvoiceDetailList = invoiceDetailList;
            // The returned object carries the header fields, present only if a row was found, plus
            // the InvoiceDeclareMaterialList, InvoiceDeductionDetailList and InvoiceDetailList
            // properties.
            return auditObj;
        }
    }
}
