/*
 * Gathers everything needed to audit one invoice declaration from the Oracle database into a
 * single dynamic object. One header query fills scalar fields and the creator's OA user name.
 * Three detail queries, each keyed on the same declaration id, fill the material, deduction and
 * invoice lists. All values are read as strings, and coded columns are turned into display labels
 * inside the SQL.
 */
using System.Data;
using System.Data.OracleClient;
using WonderFramework.Common;
using Eps.WebService.Helper;
using System.Linq;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// Returns the assembled dynamic object and reports the creator's OA user name through the
        /// ref parameter; the caller's value of oaUserName stays unchanged when no header row
        /// exists.
        /// </summary>
        protected override object GetInvoiceDeclareAuditObj(int invoiceDeclareId, ref string oaUserName)
        {
            dynamic returnObj = new DynamicModel();
            // Left joins keep the header row even when a user, employee, supplier, organization or
            // currency lookup is missing; those columns then come back null. Each decode maps a
            // numeric code to a fixed label, and a code not listed yields null.
            DataTable dataTable = OraHelper.ExecuteDataTable(@"
             select o2.oa_user_name,o3.employee_name as create_by,o1.DECLARE_NO,
             decode(o1.ADJUST_STATUS,0,'草稿',1,'待确认审核',2,'待确认',3,'已退回',4,'确认审核',13,'已确认',14,'已冲销',15,'已过账',16,'关闭',20,'以关联付款') as ADJUST_STATUS,
             decode(o1.INVOICE_TYPE,0,'标准发票',1,'急售发票')as INVOICE_TYPE,
             o4.supplier_name,o5.organization_name,o1.INVOICE_DATE,o6.currency_name,o1.EXCHANGE_RATE,o1.INVOICE_AMOUNT,o1.INVOICE_TAX_AMOUNT,o1.INVOICE_TOTAL_AMOUNT,
             decode(o1.PAYMENT_PROVISION_ID,0,'签收月末后30天',1,'80天货到付款',2,'款到发货',3,'预付30%余款款到发货')as PAYMENT_PROVISION_ID,o1.INVOICE_ACCOUNT_DATE,
             o1.INVOICE_DURATION from buz_invoice_declare o1 
             left join base_user o2 on o1.create_by=o2.user_id
             left join base_employee o3 on o1.create_by = o3.employee_id
             left join base_supplier o4 on o1.supplier_id = o4.supplier_id
             left join base_organization o5 on o1.organization_id = o5.organization_id
             left join base_currency o6 on o1.currency_id = o6.currency_id
             where o1.invoice_declare_id = :InvoiceDeclareId ",
                OraHelper.EPSConnString,
                new OracleParameter(":InvoiceDeclareId", invoiceDeclareId));
            // With no matching declaration, no header fields are set on returnObj, but the detail
            // queries below still run and produce empty lists.
            if (dataTable.Rows.Count>0)
            {
                // Only the first row is read, so duplicate lookup rows produced by the joins would
                // be ignored.
                DataRow dr = dataTable.Rows[0];
                returnObj.CreateBy = dr.GetString("create_by");
                returnObj.DeclareNo = dr.GetString("DECLARE_NO");
                returnObj.AdjustStatus = dr.GetString("ADJUST_STATUS");
                returnObj.InvoiceType = dr.GetString("INVOICE_TYPE");
                returnObj.SupplierName = dr.GetString("supplier_name");
                returnObj.OrganizationName = dr.GetString("organization_name");
                returnObj.InvoiceDate = dr.GetString("INVOICE_DATE");
                returnObj.CurrencyName = dr.GetString("currency_name");
                returnObj.ExchangeRate= dr.GetString("EXCHANGE_RATE");
                returnObj.InvoiceAmount = dr.GetString("INVOICE_AMOUNT");
                returnObj.InvoiceTaxAmount = dr.GetString("INVOICE_TAX_AMOUNT");
                returnObj.InvoiceTotalAmount = dr.GetString("INVOICE_TOTAL_AMOUNT");
                returnObj.PaymentProvisionId = dr.GetString("PAYMENT_PROVISION_ID");
                returnObj.InvoiceAccountDate = dr.GetString("INVOICE_ACCOUNT_DATE");
                returnObj.InvoiceDuration = dr.GetString("INVOICE_DURATION");
                // The OA user name comes from base_user and the creator name from base_employee,
                // both matched on the same create_by id.
                oaUserName= dr.GetString("oa_user_name");
            }
            // invoiceAmount is computed in SQL as the tax-inclusive total minus the deduction, for
            // example 1130 - 30 = 1100. A null deduction_amount makes invoiceAmount null.
            DataTable materialTable = OraHelper.ExecuteDataTable(@"
             select o1.material_code,o1.material_name,o1.material_units_name,o1.notax_unit_price,o1.tax_unit_price,o2.tax_show_value,o1.invoice_count,
             o1.final_notax_total_price,o1.invoice_remind_value,o1.deduction_amount,o1.discount_deduction_amount,o1.quality_deduction_amount,o1.other_deduction_amount,
             (o1.tax_total_price-o1.deduction_amount) as invoiceAmount,o1.final_tax_rate_price,o1.tax_total_price,o1.storage_order_code,o1.order_code
             from Buz_Invoice_Declare_Material o1 
             left join base_tax_rate o2 on o1.tax_rate = o2.tax_id
             where invoice_declare_id=:InvoiceDeclareId",
                OraHelper.EPSConnString,
                new OracleParameter(":InvoiceDeclareId", invoiceDeclareId));
            // Select is deferred, so the projection of rows runs only when the list is enumerated,
            // for example during serialization. The DataTable is kept alive until then.
            returnObj.InvoiceDeclareMaterialList =materialTable.AsEnumerable().Select(o1 =>new
            {
                MaterialCode= o1.GetString("material_code"),
                MaterialName= o1.GetString("material_name"),
                MaterialUnitsName= o1.GetString("material_units_name"),
                NotaxUnitPrice= o1.GetString("notax_unit_price"),
                TaxUnitPrice= o1.GetString("tax_unit_price"),
                TaxShowValue= o1.GetString("tax_show_value"),
                InvoiceCount= o1.GetString("invoice_count"),
                FinalNotaxTotalPrice= o1.GetString("final_notax_total_price"),
                InvoiceRemindValue= o1.GetString("invoice_remind_value"),
                DeductionAmount= o1.GetString("deduction_amount"),
                DiscountDeduction= o1.GetString("discount_deduction_amount"),
                QualityDeduction= o1.GetString("quality_deduction_amount"),
                OtherDeduction= o1.GetString("other_deduction_amount"),
                InvoiceAmount= o1.GetString("invoiceAmount"),
                FinalTaxRatePrice= o1.GetString("final_tax_rate_price"),
                TaxTotalPrice= o1.GetString("tax_total_price"),
                StorageOrderCode= o1.GetString("storage_order_code"),
                OrderCode= o1.GetString("order_code"),
            });

            // The deduction details are filtered on INVOICE_ID and not on invoice_declare_id, yet
            // they are bound to the same declaration id. DEDUCTION_TYPE codes 0, 1 and 2 are
            // mapped to labels, and any other code becomes null.
            DataTable deductionTable = OraHelper.ExecuteDataTable(@"
            select o1.deduction_code,o1.unwritten_amount,o1.deduction_amount,o1.deduction_desc,
            decode(o1.DEDUCTION_TYPE ,0,'折扣扣款',1,'质量扣款',2,'其它扣款')as DEDUCTION_TYPE
            from Buz_Invoice_Deduction_Detail o1 where  INVOICE_ID=:InvoiceDeclareId ",
                OraHelper.EPSConnString,
                new OracleParameter(":InvoiceDeclareId", invoiceDeclareId));
            // DeductionCode, DeductionType, UnWrittenAmount, DeductionAmount and DeductionDesc are
            // the names the consumer of this object will see for each deduction row.
            returnObj.InvoiceDeductionDetailList = deductionTable.AsEnumerable().Select(o1 => new
            {
                DeductionCode = o1.GetString("deduction_code"),
                DeductionType = o1.GetString("DEDUCTION_TYPE"),
                UnWrittenAmount = o1.GetString("unwritten_amount"),
                DeductionAmount = o1.GetString("deduction_amount"),
                DeductionDesc = o1.GetString("deduction_desc"),
            });
            // Tax rates are shown through their display value from base_tax_rate, which is joined
            // the same way as in the material query.
            DataTable invoiceDetailTable = OraHelper.ExecuteDataTable(@"
              select  o1.invoice_no,o1.invoice_money,o2.tax_show_value,o1.invoice_tax_amount,o1.invoice_total,o1.invoice_date,o1.invoice_memo from Buz_Invoice_Detail o1
              left join base_tax_rate o2 on o1.tax_rate= o2.tax_id
              where o1.invoice_declare_id=:InvoiceDeclareId ",
                 OraHelper.EPSConnString,
                 new OracleParameter(":InvoiceDeclareId", invoiceDeclareId));
            // This list is deferred in the same way as the other two, and every column is kept as
            // a string.
            returnObj.InvoiceDetailList = invoiceDetailTable.AsEnumerable().Select(o1 => new
            {
                InvoiceNo = o1.GetString("invoice_no"),
                InvoiceMoney = o1.GetString("invoice_money"),
                TaxShowValue= o1.GetString("tax_show_value"),
                InvoiceTaxAmount = o1.GetString("invoice_tax_amount"),
                InvoiceTotal = o1.GetString("invoice_total"),
                InvoiceDate = o1.GetString("invoice_date"),
                InvoiceMemo = o1.GetString("invoice_memo"),
            });
            // The object always carries all three detail lists, which may be empty. It carries the
            // header properties only when the declaration row was found.
            return returnObj;
        }
    }
}
