/*
 * Builds the data objects that describe two kinds of business document, a price adjustment and an
 * advance payment request, keyed by the document's id. Each method runs two parameterised queries
 * on the EPS connection: one for the header row and one for its detail rows. Header fields are
 * copied onto a DynamicModel, and the creator's OA user name is passed back through the ref
 * parameter. The detail rows are attached as a sequence of anonymous objects. The two methods
 * share no state and can be called in any order.
 */
using Eps.WebService.Helper;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using WonderFramework.Common;

namespace Eps.WebService.Dao.SqlDao
{
    public partial class OaDao : IOaDao
    {
        #region 企业价格调整
        /// <summary>
        /// Returns a dynamic object with the adjustment header fields plus AdjustDetailList.
        /// oaUserName is assigned only when the header row exists; otherwise the caller's value is
        /// left unchanged.
        /// </summary>
        protected override dynamic GetCatalogPriceAdjustAuditObj(int validPriceAdjustId, ref string oaUserName)
        {
            dynamic obj = new DynamicModel();
            // Both joins are left joins, so a creator with no user or employee record still
            // returns the header row, with null name columns.
            DataTable priceAdjustHead = SQLServerHelper.ExecuteDataTable(@"select a.adjust_code,a.adjust_desc,a.create_date,b.oa_user_name,c.employee_name
from buz_valid_price_adjust a
left join base_user b on a.create_by=b.user_id
left join base_employee c on a.create_by=c.employee_id
where a.valid_price_adjust_id=@ValidPriceAdjustId", SQLServerHelper.EPSConnString,
                new SqlParameter("@ValidPriceAdjustId", validPriceAdjustId));
            // If the id matches no adjustment, the header properties are never set on obj. The
            // detail query still runs, and its list is attached either way.
            if (priceAdjustHead.Rows.Count > 0)
            {
                // Only the first row is used; valid_price_adjust_id is expected to identify a
                // single adjustment.
                var row = priceAdjustHead.Rows[0];
                obj.AdjustCode = row.GetString("adjust_code");
                obj.AdjustDesc = row.GetString("adjust_desc");
                obj.CreateDate = row.GetDateTime("create_date");
                obj.EmployeeName = row.GetString("employee_name");
                oaUserName = row.GetString("oa_user_name");
            }
            // The CASE expressions turn stored type and source codes into Chinese display labels.
            // Any code not listed gives NULL, because there is no ELSE branch. Rows are ordered by
            // detail id so the list keeps its entry order.
            DataTable priceAdjustDetail = SQLServerHelper.ExecuteDataTable(@"select new_contract_price,new_invalid_date,
case when new_valid_price_type=0 then '价格定价' when new_valid_price_type=1 then '折扣定价' end new_valid_price_type,
material_code,material_name,material_specification,material_units_name,contract_price,PRICE_DISCOUNT,b.currency_name,a.supplier_name,
c.contract_code,a.EFFECTIVE_DATE,a.invalid_date,a.organization_name,a.contract_count,
case when a.data_source=0 then '物料库' when a.data_source=4 then '授标台账' when a.data_source=16 then '手动添加' end data_source,
case when valid_price_type=0 then '价格定价' when valid_price_type=1 then '折扣定价' end valid_price_type
from buz_valid_pri_ad_detail a
left join base_currency b on a.currency_id=b.currency_id
left join buz_contract c on a.contract_id=c.contract_id
where a.valid_price_adjust_id=@ValidPriceAdjustId order by valid_pri_ad_detail_id", SQLServerHelper.EPSConnString,
                new SqlParameter("@ValidPriceAdjustId", validPriceAdjustId));
            // Select is deferred: these objects are built only when the caller enumerates
            // AdjustDetailList, and the captured DataTable is read again on each enumeration.
            var priceAdjustDetailList = priceAdjustDetail.AsEnumerable().Select(o1 => new
            {
                NewContractPrice = o1.GetDouble("new_contract_price"),
                NewInvalidDate = o1.GetDateTime("new_invalid_date"),
                NewValidPriceType = o1.GetString("new_valid_price_type"),
                MaterialCode = o1.GetString("material_code"),
                MaterialName = o1.GetString("material_name"),
                MaterialSpecification = o1.GetString("material_specification"),
                MaterialUnitsName = o1.GetString("material_units_name"),
                ContractPrice = o1.GetDouble("contract_price"),
                PriceDiscount = o1.GetDouble("price_discount"),
                CurrencyName = o1.GetString("currency_name"),
                SupplierName = o1.GetString("supplier_name"),
                ContractCode = o1.GetString("contract_code"),
                EffectiveDate = o1.GetDateTime("effective_date"),
                InvalidDate = o1.GetDateTime("invalid_date"),
                OrganizationName = o1.GetString("organization_name"),
                ContractCount = o1.GetDouble("contract_count"),
                DataSource = o1.GetString("data_source"),
                ValidPriceType = o1.GetString("valid_price_type"),
            });
            // Anonymous types are internal to this assembly, so code outside it can read these
            // members only through dynamic binding or reflection.
            obj.AdjustDetailList = priceAdjustDetailList;
            return obj;
        }
        #endregion

        #region 预付款申请
        /// <summary>
        /// Same pattern as the price adjustment: the header goes onto obj, the creator's OA user
        /// name goes into oaUserName only when a header row is found, and the linked contracts are
        /// attached as PaymentContractList.
        /// </summary>
        protected override dynamic GetPaymentAdvancesReqAuditObj(int paymentAdvancesReqId, ref string oaUserName)
        {
            dynamic obj = new DynamicModel();
            // The CASE expressions map the request type, payment mode and contract source codes to
            // Chinese labels, and give NULL for any code not listed. create_by_organization_name
            // comes from the organization joined on create_by_organization_id, not on the creator.
            DataTable advancesReq = SQLServerHelper.ExecuteDataTable(@"select b.oa_user_name,c.employee_name,advances_req_code,req_date,
case when req_type=2 then '预付款申请' end req_type,d.organization_name create_by_organization_name,a.supplier_name,
case when a.PAYMENT_MODE=0 then '电汇' when payment_mode=1 then '承兑' when payment_mode=2 then '网银转账' when payment_mode=3 then '支付宝' when payment_mode=4 then '微信' end payment_mode,
pay_date,e.currency_name,a.Pay_Amount,
case when a.Contract_Source=0 then '线上' when a.contract_source=1 then '线下' end contract_source,
a.Pay_Content,a.payment_desc
from Buz_Payment_Advances_Req a
left join base_user b on a.create_by=b.user_id
left join base_employee c on a.create_by=c.employee_id
left join base_organization d on d.organization_id=a.create_by_organization_id
left join base_currency e on a.currency_id=e.currency_id
where payment_advances_req_id=@PaymentAdvancesReqId", SQLServerHelper.EPSConnString,
                new SqlParameter("@PaymentAdvancesReqId", paymentAdvancesReqId));
            // If the request id has no row, none of these header properties are set, but
            // PaymentContractList is still attached.
            if (advancesReq.Rows.Count > 0)
            {
                var row = advancesReq.Rows[0];
                obj.EmployeeName = row.GetString("employee_name");
                obj.AdvancesReqCode = row.GetString("advances_req_code");
                obj.ReqDate = row.GetDateTime("req_date");
                obj.ReqType = row.GetString("req_type");
                obj.CreateByOrganizationName = row.GetString("create_by_organization_name");
                obj.SupplierName = row.GetString("supplier_name");
                obj.PaymentMode = row.GetString("payment_mode");
                obj.PayDate = row.GetDateTime("pay_date");
                obj.CurrencyName = row.GetString("currency_name");
                obj.PayAmount = row.GetDouble("pay_amount");
                obj.ContractSource = row.GetString("contract_source");
                obj.PayContent = row.GetString("pay_content");
                obj.PaymentDesc = row.GetString("payment_desc");
                oaUserName = row.GetString("oa_user_name");
            }
            // The contract rows are linked through advances_req_id and ordered by their own id.
            // contract_class is labelled for 1 and 2 only; other values come back as NULL.
            DataTable advancesReqContract = SQLServerHelper.ExecuteDataTable(@"select contract_code,contract_name,contract_amount,payment_amount,
case when contract_class=1 then '框架合同' when contract_class=2 then '批次合同' end contract_class,
b.material_category_name,a.check_delivery_name,a.contract_date
from buz_payment_advances_con a
left join base_material_category b on a.material_category_id=b.material_category_id
where advances_req_id=@PaymentAdvancesReqId order by PAYMENT_ADVANCES_CON_ID", SQLServerHelper.EPSConnString,
                    new SqlParameter("@PaymentAdvancesReqId", paymentAdvancesReqId));
            // The mapping is deferred just like the adjustment details, so each enumeration of
            // PaymentContractList reads advancesReqContract again.
            var advancesReqList = advancesReqContract.AsEnumerable().Select(o1 => new
            {
                ContractCode = o1.GetString("contract_code"),
                ContractName = o1.GetString("contract_name"),
                ContractAmount = o1.GetDouble("contract_amount"),
                PaymentAmount = o1.GetDouble("payment_amount"),
                ContractClass =o1.GetString("contract_class"),
                MaterialCategoryName = o1.GetString("material_category_name"),
                CheckDeliveryName =o1.GetString("check_delivery_name"),
                ContractDate =o1.GetDateTime("contract_date"),
            });
            obj.PaymentContractList = advancesReqList;
            return obj;
        }
        #endregion
    }
}
