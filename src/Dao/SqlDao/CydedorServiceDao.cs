/*
 * Reads and writes the database rows behind online pricing projects that are tied to an external
 * inquiry: the project, its suppliers, their quote headers, per-item quotes and tax rates, plus
 * the contract details that receive order numbers. Every read goes through GetList, which runs a
 * parameterized query and fills one new entity per row through UtilityHelper. Writes build two
 * lists in step, where each statement sits at the same index as its parameter array, and send them
 * to ExecuteBatchSqlWithTran with the transaction flag set. AddInsert builds most of the inserts,
 * taking each key from a per-table sequence. Quote totals are read back by undoing the
 * prefix-plus-offset encoding in DecryptQuotePrice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Eps.Interface.Domain.Cydedor;
using Eps.WebService.Entity;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.SqlDao
{
    /// <summary>
    /// 固买报价及订单数据库访问接口实现
    /// </summary>
    public class CydedorServiceDao : ICydedorServiceDao
    {
        /// <summary>
        /// 根据固买询价单获取网上竞价项目
        /// </summary>
        public OnlinePricingProject GetOnlinePricingProject(string ClientInquiryId, int InquiryId)
        {
            string sql = @"select online_pricing_project_id,buz_status,bid_end_date,quote_type,project_currency,part_quote_allow,organization_id,material_category_id,client_inquiry_id,inquiry_id
from buz_online_pricing_project where client_inquiry_id=@clientInquiryId and inquiry_id=@inquiryId";
            // A null ClientInquiryId is sent as DBNull, and under SQL Server's default ANSI_NULLS
            // an "=" comparison with NULL matches nothing, so the result is null. FirstOrDefault
            // also returns null when no project matches, and when several match it keeps the first
            // row in unspecified order.
            return GetList<OnlinePricingProject>(sql, new SqlParameter("@clientInquiryId", (object)ClientInquiryId ?? DBNull.Value), new SqlParameter("@inquiryId", InquiryId)).FirstOrDefault();
        }
        /// <summary>
        /// 获取项目的供应商
        /// </summary>
        public IList<OnlinePriProSup> GetOnlinePriProSupList(int projectId)
        {
            string sql = "select online_pri_pro_sup_id,online_pricing_project_id,supplier_id,supplier_name from buz_online_pri_pro_sup where online_pricing_project_id=@projectId";
            return GetList<OnlinePriProSup>(sql, new SqlParameter("@projectId", projectId));
        }
        /// <summary>
        /// 获取某来源供应商的报价单
        /// </summary>
        public IList<BidQuoteDto> GetBidQuoteDTOList(int projectId, int supplierSource)
        {
            // The join through buz_online_pri_pro_sup keeps only quotes whose supplier has the
            // given supplier_source. Each row pairs the quote id with that supplier's row id and
            // supplier_id.
            string sql = @"select q.online_sup_quote_id,s.online_pri_pro_sup_id,s.supplier_id from buz_online_sup_quote q
join buz_online_pri_pro_sup s on s.online_pri_pro_sup_id=q.online_pri_pro_sup_id where q.online_pricing_project_id=@projectId and s.supplier_source=@supplierSource";
            return GetList<BidQuoteDto>(sql, new SqlParameter("@projectId", projectId), new SqlParameter("@supplierSource", supplierSource));
        }
        /// <summary>
        /// 获取项目明细清单
        /// </summary>
        public IList<OnlinePriProBid> GetBidList(int projectId)
        {
            // Lists every line item of the project, with the client-side and internal inquiry
            // goods ids that callers use to match items.
            string sql = "select online_pri_pro_bid_id,online_pricing_project_id,client_inquiry_goods_id,inquiry_goods_id,material_count,delivery_date from buz_online_pri_pro_bid where online_pricing_project_id=@projectId";
            return GetList<OnlinePriProBid>(sql, new SqlParameter("@projectId", projectId));
        }
        /// <summary>
        /// 获取项目明细数量
        /// </summary>
        public int GetOnlineBidCount(int projectId)
        {
            string sql = "select count(1) from buz_online_pri_pro_bid where online_pricing_project_id=@projectId";
            // count(1) always returns one value, so Convert.ToInt32 receives a number, and a
            // project with no items gives 0.
            return Convert.ToInt32(SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, sql, new SqlParameter("@projectId", projectId)));
        }
        /// <summary>
        /// 获取某来源尚无报价单的供应商ID
        /// </summary>
        public List<int> GetOnlineQuoteCount(int projectId, int suppliersource)
        {
            // The NOT EXISTS filter keeps the project's suppliers of the given source that have no
            // buz_online_sup_quote row. It returns their online_pri_pro_sup_id values, not a
            // count.
            string sql = @"select s.online_pri_pro_sup_id from buz_online_pri_pro_sup s where s.online_pricing_project_id=@projectId and s.supplier_source=@supplierSource
and not exists (select 1 from buz_online_sup_quote q where q.online_pri_pro_sup_id=s.online_pri_pro_sup_id)";
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql, SQLServerHelper.EPSConnString, new SqlParameter("@projectId", projectId), new SqlParameter("@supplierSource", suppliersource));
            // Reads column 0 of each row, and an empty result gives an empty list.
            return dt.AsEnumerable().Select(o => Convert.ToInt32(o[0])).ToList();
        }
        /// <summary>
        /// 获取某来源供应商的报价单
        /// </summary>
        public IList<OnlineSupQuote> GetOnlineSupQuoteList(int projectId, int supplierSource)
        {
            string sql = @"select q.online_sup_quote_id,q.online_pricing_project_id,q.online_pri_pro_sup_id from buz_online_sup_quote q
join buz_online_pri_pro_sup s on s.online_pri_pro_sup_id=q.online_pri_pro_sup_id where q.online_pricing_project_id=@projectId and s.supplier_source=@supplierSource";
            return GetList<OnlineSupQuote>(sql, new SqlParameter("@projectId", projectId), new SqlParameter("@supplierSource", supplierSource));
        }
        /// <summary>
        /// 获取某来源供应商的明细报价
        /// </summary>
        public IList<OnlinePriProSBidDTO> GetOnlineBidData(int projectId, int suppliersource)
        {
            // Joins each per-item quote to its line item, which supplies the goods ids, and to its
            // supplier row, which supplies supplier_id and the supplier_source filter.
            string sql = @"select b.online_pri_pro_s_bid_quote_id,b.online_pricing_project_id,b.quote_count,d.client_inquiry_goods_id,d.inquiry_goods_id,s.supplier_id
from buz_online_pri_pro_s_bid_quote b join buz_online_pri_pro_bid d on d.online_pri_pro_bid_id=b.online_pri_pro_bid_id
join buz_online_pri_pro_sup s on s.online_pri_pro_sup_id=b.online_pri_pro_sup_id where b.online_pricing_project_id=@projectId and s.supplier_source=@supplierSource";
            return GetList<OnlinePriProSBidDTO>(sql, new SqlParameter("@projectId", projectId), new SqlParameter("@supplierSource", suppliersource));
        }
        /// <summary>
        /// 获取税率
        /// </summary>
        public IList<TaxRate> GetTaxValueList()
        {
            // Reads every tax rate with no filter.
            return GetList<TaxRate>("select tax_id,tax_value from base_tax_rate");
        }
        /// <summary>
        /// 报价单含税总价（解密明细含税总额）及已报明细数
        /// </summary>
        public double GetQuoteTotalPrice(int projectId, int onlinesupquoteid, out int bidcount)
        {
            // Selects one quote's per-item rows along with the bid id and supplier row id, because
            // both are needed to decrypt tax_total_price_en.
            string sql = "select online_pri_pro_bid_id,online_pri_pro_sup_id,tax_total_price_en from buz_online_pri_pro_s_bid_quote where online_pricing_project_id=@projectId and online_sup_quote_id=@quoteId";
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql, SQLServerHelper.EPSConnString, new SqlParameter("@projectId", projectId), new SqlParameter("@quoteId", onlinesupquoteid));
            // bidcount is the number of items this quote has priced, one row per item.
            bidcount = dt.Rows.Count;
            // Sums the decrypted tax-inclusive totals. For example, rows that decrypt to 1000 and
            // 250 give 1250 with bidcount 2, and rows with an empty encrypted value add 0.
            return dt.AsEnumerable().Sum(o => DecryptQuotePrice(o.GetString("tax_total_price_en"), o.GetInt32("online_pri_pro_bid_id").ToString(), o.GetInt32("online_pri_pro_sup_id")));
        }
        /// <summary>
        /// 批量插入供应商
        /// </summary>
        public void InsertOnlinePriProSup(List<OnlinePriProSup> list)
        {
            List<string> sqlList = new List<string>();
            List<SqlParameter[]> paramList = new List<SqlParameter[]>();
            foreach (OnlinePriProSup o in list)
            {
                // AddInsert pairs column names with values by position, so this list and the value
                // list must stay in the same order and have the same length.
                AddInsert(sqlList, paramList, "online_pri_pro_sup", "online_pricing_project_id,supplier_id,is_temporary,supplier_name,primary_employeeid,primary_contacter,contacter_mobile,contacter_email,supply_relation_id,organization_id,material_category_id,supply_relation_rate,sup_buz_status,referrer_by,referrer_business_role,supplier_source,is_use,attend_type,bid_weights_num,default_currency_id,bid_default_rate,bid_warn_step,bid_warn_step_units,delay_quote_num,is_allow_award",
                    o.OnlinePricingProjectId, o.SupplierId, o.IsTemporary, o.SupplierName, o.PrimaryEmployeeid, o.PrimaryContacter, o.ContacterMobile, o.ContacterEmail, o.SupplyRelationId, o.OrganizationId, o.MaterialCategoryId, o.SupplyRelationRate, o.SupBuzStatus, o.ReferrerBy, o.ReferrerBusinessRole, o.SupplierSource, o.IsUse, o.AttendType, o.BidWeightsNum, o.DefaultCurrencyId, o.BidDefaultRate, o.BidWarnStep, o.BidWarnStepUnits, o.DelayQuoteNum, o.IsAllowAward);
            }
            // Sends all supplier inserts in one call with the transaction flag set.
            SQLServerHelper.ExecuteBatchSqlWithTran(SQLServerHelper.EPSConnString, sqlList, paramList, true);
        }
        /// <summary>
        /// 插入供应商参与记录并创建报价单
        /// </summary>
        public void InsertSupAttendAndQuote(List<OnlinePriProSupAttend> list, int projectid, int QuoteType, int projectCurrencyId, int bidcount)
        {
            List<string> sqlList = new List<string>();
            List<SqlParameter[]> paramList = new List<SqlParameter[]>();
            foreach (OnlinePriProSupAttend o in list)
            {
                // Every attendance row uses the projectid argument, whatever project the entity
                // carries.
                AddInsert(sqlList, paramList, "online_pri_pro_sup_attend", "online_pricing_project_id,online_pri_pro_sup_id,attend_type,attend_status,invite_times,can_view_bid,can_quote_bid,bid_file_fee,margin_fee,is_enter_detail,is_sign_in,sign_in_date,qualify_audit_result,invial_by,invial_date,client_response_msec,client_response_time,client_online_status,sign_up_date,quote_date,is_allow_quote",
                    projectid, o.OnlinePriProSupId, o.AttendType, o.AttendStatus, o.InviteTimes, o.CanViewBid, o.CanQuoteBid, o.BidFileFee, o.MarginFee, o.IsEnterDetail, o.IsSignIn, o.SignInDate, o.QualifyAuditResult, o.InvialBy, o.InvialDate, o.ClientResponseMsec, o.ClientResponseTime, o.ClientOnlineStatus, o.SignUpDate, o.QuoteDate, o.IsAllowQuote);
                // Each supplier gets a quote header right after its attendance row, with a zero
                // total, buz_status 0 and a progress text of zero items out of bidcount. For
                // example, bidcount 5 gives "<font color='red'>0/5</font>".
                AddInsert(sqlList, paramList, "online_sup_quote", "online_pricing_project_id,online_pri_pro_sup_id,quote_type,quote_currency_id,quote_price_sum,quote_date,quote_state_desc,buz_status,create_date",
                    projectid, o.OnlinePriProSupId, QuoteType, projectCurrencyId, 0, DateTime.Now, "<font color='red'>0/" + bidcount + "</font>", 0, DateTime.Now);
            }
            // Attendance rows and quote headers are sent in one batch with the transaction flag
            // set.
            SQLServerHelper.ExecuteBatchSqlWithTran(SQLServerHelper.EPSConnString, sqlList, paramList, true);
        }
        /// <summary>
        /// 插入新报价明细，更新已有报价明细
        /// </summary>
        public void InsertOnlinePriProSBidQuote(List<OnlinePriProSBidQuote> list, List<OnlinePriProSBidDTO> updatelist)
        {
            List<string> sqlList = new List<string>();
            List<SqlParameter[]> paramList = new List<SqlParameter[]>();
            foreach (OnlinePriProSBidQuote o in list)
            {
                // Adds one insert per new item quote, keyed from sq_online_pri_pro_s_bid_quote.
                AddInsert(sqlList, paramList, "online_pri_pro_s_bid_quote", "online_pricing_project_id,online_sup_quote_id,online_sup_bid_tenders_id,online_pri_pro_tenders_id,online_pri_pro_bid_id,online_pri_pro_sup_id,quote_count,tax_rate,quote_price,quote_price_encrypt,exchange_quote_price,tax_unit_price,tax_unit_price_en,notax_unit_price,exchange_tax_unit_price,exchange_notax_unit_price,tax_total_price,tax_total_price_en,notax_total_price,exchange_tax_total_price,exchange_notax_total_price,delivery_date,quote_status,consult_flag,quote_price_sort,tax_total_price_sort,notax_total_price_sort,award_price,award_amount,award_percent,award_price_sum,saving_price_sum,is_award,quote_date,quote_form,is_quote_form,quotation_goods_id",
                    o.OnlinePricingProjectId, o.OnlineSupQuoteId, o.OnlineSupBidTendersId, o.OnlinePriProTendersId, o.OnlinePriProBidId, o.OnlinePriProSupId, o.QuoteCount, o.TaxRate, o.QuotePrice, o.QuotePriceEncrypt, o.ExchangeQuotePrice, o.TaxUnitPrice, o.TaxUnitPriceEn, o.NotaxUnitPrice, o.ExchangeTaxUnitPrice, o.ExchangeNotaxUnitPrice, o.TaxTotalPrice, o.TaxTotalPriceEn, o.NotaxTotalPrice, o.ExchangeTaxTotalPrice, o.ExchangeNotaxTotalPrice, o.DeliveryDate, o.QuoteStatus, o.ConsultFlag, o.QuotePriceSort, o.TaxTotalPriceSort, o.NotaxTotalPriceSort, o.AwardPrice, o.AwardAmount, o.AwardPercent, o.AwardPriceSum, o.SavingPriceSum, o.IsAward, o.QuoteDate, o.QuoteForm, o.IsQuoteForm, o.QuotationGoodsId);
            }
            foreach (OnlinePriProSBidDTO o in updatelist)
            {
                // Rewrites only the price, tax and exchange fields of an existing item quote,
                // found by its id. quote_count, delivery_date and status fields keep their stored
                // values, and quote_date becomes the server's current time.
                sqlList.Add(@"update buz_online_pri_pro_s_bid_quote set quote_price=@quotePrice,quote_price_encrypt=@quotePriceEncrypt,exchange_quote_price=@exchangeQuotePrice,tax_rate=@taxRate,tax_unit_price=@taxUnitPrice,tax_unit_price_en=@taxUnitPriceEn,notax_unit_price=@notaxUnitPrice,exchange_tax_unit_price=@exchangeTaxUnitPrice,
exchange_notax_unit_price=@exchangeNotaxUnitPrice,tax_total_price=@taxTotalPrice,tax_total_price_en=@taxTotalPriceEn,notax_total_price=@notaxTotalPrice,exchange_tax_total_price=@exchangeTaxTotalPrice,exchange_notax_total_price=@exchangeNotaxTotalPrice,quote_date=@quoteDate where online_pri_pro_s_bid_quote_id=@id");
                paramList.Add(new SqlParameter[] { new SqlParameter("@quotePrice", o.QuotePrice), new SqlParameter("@quotePriceEncrypt", o.QuotePriceEncrypt), new SqlParameter("@exchangeQuotePrice", o.ExchangeQuotePrice), new SqlParameter("@taxRate", o.TaxRate), new SqlParameter("@taxUnitPrice", o.TaxUnitPrice), new SqlParameter("@taxUnitPriceEn", o.TaxUnitPriceEn), new SqlParameter("@notaxUnitPrice", o.NotaxUnitPrice), new SqlParameter("@exchangeTaxUnitPrice", o.ExchangeTaxUnitPrice),
                    new SqlParameter("@exchangeNotaxUnitPrice", o.ExchangeNotaxUnitPrice), new SqlParameter("@taxTotalPrice", o.TaxTotalPrice), new SqlParameter("@taxTotalPriceEn", o.TaxTotalPriceEn), new SqlParameter("@notaxTotalPrice", o.NotaxTotalPrice), new SqlParameter("@exchangeTaxTotalPrice", o.ExchangeTaxTotalPrice), new SqlParameter("@exchangeNotaxTotalPrice", o.ExchangeNotaxTotalPrice), new SqlParameter("@quoteDate", DateTime.Now), new SqlParameter("@id", o.OnlinePriProSBidQuoteId) });
            }
            // When both lists are empty there is nothing to run, so no database call is made.
            if (sqlList.Count > 0)
            {
                SQLServerHelper.ExecuteBatchSqlWithTran(SQLServerHelper.EPSConnString, sqlList, paramList, true);
            }
        }
        /// <summary>
        /// 更新报价单总价及状态（QuoteStateDesc调用方已转义单引号）
        /// </summary>
        public void UpdateOnlineSupQuote(OnlineSupQuote onlineSupQuote)
        {
            string sql = "update buz_online_sup_quote set quote_price_sum_encrypt=@encrypt,quote_state_desc='" + onlineSupQuote.QuoteStateDesc + "',buz_status=" + onlineSupQuote.BuzStatus + " where online_sup_quote_id=" + onlineSupQuote.OnlineSupQuoteId;
            // A null encrypted total is written as NULL.
            SQLServerHelper.ExecuteNonQuery(SQLServerHelper.EPSConnString, CommandType.Text, sql, new SqlParameter("@encrypt", (object)onlineSupQuote.QuotePriceSumEncrypt ?? DBNull.Value));
        }
        /// <summary>
        /// 回写固买订单号到合同明细
        /// </summary>
        public void UpdateOrder(OrderInfo oi, int orderid)
        {
            // A null order or a null detail list makes this a no-op.
            if (oi == null || oi.orderDetails == null)
            {
                return;
            }
            List<string> sqlList = new List<string>();
            List<SqlParameter[]> paramList = new List<SqlParameter[]>();
            foreach (OrderDetailInfo o in oi.orderDetails)
            {
                // The contract row is found by orderid used as contract_id plus the client's
                // detail id. A detail with no matching row changes nothing and raises no error.
                sqlList.Add("update buz_contract_detail set qct_order_detail_id=@orderDetailId,jd_sub_order_number=@subOrderNumber where contract_id=@contractId and contract_detail_id=@contractDetailId");
                // A null order detail id or sub-order number is written as NULL.
                paramList.Add(new SqlParameter[] { new SqlParameter("@orderDetailId", (object)o.orderDetailId ?? DBNull.Value), new SqlParameter("@subOrderNumber", (object)o.subOrderNumber ?? DBNull.Value), new SqlParameter("@contractId", orderid), new SqlParameter("@contractDetailId", o.clientOrderDetailId) });
            }
            if (sqlList.Count > 0)
            {
                SQLServerHelper.ExecuteBatchSqlWithTran(SQLServerHelper.EPSConnString, sqlList, paramList, true);
            }
        }

        /// <summary>
        /// Requires a parameterless constructor for T. An empty result gives an empty list.
        /// </summary>
        private static IList<T> GetList<T>(string sql, params SqlParameter[] parms) where T : new()
        {
            IList<T> list = new List<T>();
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql, SQLServerHelper.EPSConnString, parms);
            foreach (DataRow dr in dt.Rows)
            {
                // A fresh object is made for each row so that no entity is shared between rows.
                T obj = new T();
                UtilityHelper.GetEntityObjectByDataRow(obj, dr);
                list.Add(obj);
            }
            return list;
        }
        /// <summary>
        /// 按列名生成插入语句（主键取序列sq_表名去buz_）
        /// </summary>
        private static void AddInsert(List<string> sqlList, List<SqlParameter[]> paramList, string table, string columns, params object[] values)
        {
            // Splits the column names on commas with no trimming, so the columns string must not
            // contain spaces.
            string[] cols = columns.Split(',');
            // Prefixes the table with buz_ and adds a key column and a sequence named from the
            // bare table name. For example, table "online_sup_quote" with columns "a,b" gives
            // "insert into buz_online_sup_quote (online_sup_quote_id,a,b) values (next value for
            // sq_online_sup_quote,@a,@b)".
            sqlList.Add(string.Format("insert into buz_{0} ({0}_id,{1}) values (next value for sq_{0},@{2})", table, columns, string.Join(",@", cols)));
            // Parameter i takes values[i], with null sent as DBNull. Fewer values than columns
            // throws IndexOutOfRangeException.
            paramList.Add(cols.Select((c, i) => new SqlParameter("@" + c, values[i] ?? DBNull.Value)).ToArray());
        }
        /// <summary>
        /// 解密报价（CydedorService.EncryptQuotePrice的逆运算：bidID前缀+(价格+供应商ID)）
        /// </summary>
        private static double DecryptQuotePrice(string encryptPrice, string preix, int addArgs)
        {
            return string.IsNullOrEmpty(encryptPrice) ? 0 : Convert.ToDouble(encryptPrice.Substring(preix.Length)) - addArgs;
        }
    }
}
