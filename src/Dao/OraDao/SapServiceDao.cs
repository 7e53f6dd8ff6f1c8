/*
 * Stores data from SAP-side DTOs into EPS Oracle tables and answers status changes with per-item
 * result messages. Most Write methods turn each DTO into a column-to-value dictionary and pass the
 * batch to Upsert. Upsert updates the rows that match the given key columns and inserts those not
 * yet present, in one OraHelper batch call. The status methods run one parameterised update per
 * item and report success when at least one row changed. The four ERP supplier and material
 * writers throw NotSupportedException, and GetSyncTime and SetSyncTime keep a per-table last sync
 * time in buz_sync_time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using Eps.Interface.Domain.SapDTO;
using Eps.WebService.Entity;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.OraDao
{
    public class SapServiceDao : ISapServiceDao
    {
        #region 写入ERP供应商、物料库
        /// <summary>
        /// All four members in this region throw NotSupportedException before touching the
        /// database.
        /// </summary>
        public string SyncWriteERPSupplier()
        {
            throw new NotSupportedException("未接入ERP供应商库");
        }

        public string SyncWriteERPMaterial()
        {
            throw new NotSupportedException("未接入ERP物料库");
        }

        public string WriteERPSupplier(ERPSupplierDTO supplierDTO)
        {
            throw new NotSupportedException("未接入ERP供应商库");
        }

        public string WriteERPMaterial(ERPMaterialDTO materialDTO)
        {
            throw new NotSupportedException("未接入ERP物料库");
        }
        #endregion

        #region 写入ERP数据库写入寻源数据库方法
        public void WriteSapCurrencyRateInfo(IList<SapCurrencyRate> list)
        {
            // Rates are matched on from currency, to currency and valid date. A new valid_date
            // adds a row, while a repeat of all three only overwrites exchange_rate.
            Upsert("base_currency_rate", "currency_rate_id", "SQ_CURRENCY_RATE", list.Select(o => new Dictionary<string, object>
            {
                { "from_currency", o.FromCurrency }, { "to_currency", o.ToCurrency }, { "valid_date", o.ValidDate }, { "exchange_rate", o.ExchangeRate }
            }), "from_currency", "to_currency", "valid_date");
        }

        public void WriteSapDictionaryInfo(IList<SapDictionary> list)
        {
            // Entries are keyed by type and code. Name, value and description are overwritten when
            // the same pair is sent again.
            Upsert("base_sap_dictionary", "sap_dictionary_id", "SQ_SAP_DICTIONARY", list.Select(o => new Dictionary<string, object>
            {
                { "dict_type", o.DictType }, { "dict_code", o.DictCode }, { "dict_name", o.DictName }, { "dict_value", o.DictValue }, { "dict_desc", o.DictDesc }
            }), "dict_type", "dict_code");
        }

        public void WriteSapPurchasePlan(IList<SapPlan> list)
        {
            // active_status is forced to 1 and is not a key. A purchase line that
            // RevokeSapPurchasePlan set to 0 becomes active again when it is sent here again.
            Upsert("buz_purchase_request_material", "purchase_request_material_id", "SQ_PURCHASE_REQUEST_MATERIAL", list.Select(o => new Dictionary<string, object>
            {
                { "pr_no", o.PRNo }, { "pr_line_no", o.PRLineNo }, { "factory_code", o.FactoryCode }, { "material_code", o.MaterialCode },
                { "material_name", o.MaterialName }, { "material_count", o.MaterialCount }, { "material_units_name", o.MaterialUnits },
                { "delivery_date", o.DeliveryDate }, { "request_type", o.RequestType }, { "purchase_group_code", o.PurchaseGroupCode },
                { "request_employee", o.RequestEmployee }, { "request_date", o.RequestDate }, { "active_status", 1 }
            }), "pr_no", "pr_line_no");
        }

        public void WriteSapOrderList(IList<GetSapOrderDTO> orderDtoList)
        {
            // Order lines are keyed by order code and line number. receive_status is not in this
            // dictionary, so an upsert keeps any status written by
            // WriteSapOrderDetailReceiveStatus.
            Upsert("buz_sap_order", "sap_order_id", "SQ_SAP_ORDER", orderDtoList.Select(o => new Dictionary<string, object>
            {
                { "order_code", o.OrderCode }, { "order_line_no", o.OrderLineNo }, { "eps_order_code", o.EPSOrderCode }, { "supplier_code", o.SupplierCode },
                { "material_code", o.MaterialCode }, { "material_name", o.MaterialName }, { "order_number", o.OrderNumber },
                { "material_units_name", o.OrderUnits }, { "order_price", o.Price }, { "currency_code", o.CurrencyCode },
                { "factory_code", o.FactoryCode }, { "delivery_date", o.DeliveryDate }, { "order_date", o.OrderDate }
            }), "order_code", "order_line_no");
        }

        public void WriteSapPaymentRecordList(IList<SapPaymentRecordDTO> recordList)
        {
            // Keyed by voucher number and fiscal year, so the same voucher number in another year
            // is a separate row.
            Upsert("buz_sap_payment_record", "sap_payment_record_id", "SQ_SAP_PAYMENT_RECORD", recordList.Select(o => new Dictionary<string, object>
            {
                { "payment_voucher_no", o.PaymentVoucherNo }, { "fiscal_year", o.FiscalYear }, { "company_code", o.CompanyCode },
                { "supplier_code", o.SupplierCode }, { "invoice_no", o.InvoiceNo }, { "pay_amount", o.PayAmount },
                { "currency_code", o.CurrencyCode }, { "pay_date", o.PayDate }
            }), "payment_voucher_no", "fiscal_year");
        }

        public void WriteSapOrderDetailReceiveStatus(IList<SapOrderDetailReceive> list)
        {
            List<string> sqlList = new List<string>();
            List<OracleParameter[]> paramList = new List<OracleParameter[]>();
            foreach (var item in list)
            {
                // Receive status is only updated, never inserted. An item whose order line is not
                // already in buz_sap_order changes nothing and is not reported.
                sqlList.Add("update buz_sap_order set receive_status=:receive_status where order_code=:order_code and order_line_no=:order_line_no");
                paramList.Add(Params(new Dictionary<string, object> { { "receive_status", item.ReceiveStatus }, { "order_code", item.OrderCode }, { "order_line_no", item.OrderLineNo } }));
            }
            OraHelper.ExecuteBatchSqlWithTran(OraHelper.EPSConnString, sqlList, paramList, true);
        }

        public void WriteSapInstorageList(IList<InStorage> list)
        {
            // In-storage lines are keyed by storage code and line number.
            Upsert("buz_in_storage", "in_storage_id", "SQ_IN_STORAGE", list.Select(o => new Dictionary<string, object>
            {
                { "storage_code", o.StorageCode }, { "storage_linenum", o.StorageLinenum }, { "in_storage_type", o.InStorageType },
                { "business_type", o.BusinessType }, { "storage_move_type", o.StorageMoveType }, { "factory_code", o.FactoryCode },
                { "supplier_code", o.SupplierCode }, { "material_code", o.MaterialCode }, { "order_code", o.OrderCode },
                { "order_linenum", o.OrderLinenum }, { "in_storage_number", o.InStorageNumber }, { "material_units_name", o.Units },
                { "post_date", o.PostDate }, { "price", o.Price }, { "currency_code", o.CurrencyCode },
                { "reference_code", o.ReferenceCode }, { "reference_linenum", o.ReferenceLinenum }
            }), "storage_code", "storage_linenum");
        }

        public IList<PRMessage> RevokeSapPurchasePlan(IList<RevokePR> prList)
        {
            IList<PRMessage> result = new List<PRMessage>();
            foreach (var item in prList)
            {
                // Each line runs as its own statement, not one batch, so lines already revoked
                // stay revoked if a later one throws. The active_status=1 condition makes a
                // repeated revoke match no row.
                int count = OraHelper.ExecuteNonQuery(OraHelper.EPSConnString, CommandType.Text,
                    "update buz_purchase_request_material set active_status=0 where pr_no=:pr_no and pr_line_no=:pr_line_no and active_status=1",
                    Params(new Dictionary<string, object> { { "pr_no", item.PRNo }, { "pr_line_no", item.PRLineNo } }));
                // S when a row changed. E covers both a line that does not exist and one already
                // revoked.
                result.Add(new PRMessage { PRNo = item.PRNo, PRLineNo = item.PRLineNo, MsgType = count > 0 ? "S" : "E", Message = count > 0 ? "撤回成功" : "采购申请不存在或已撤回" });
            }
            return result;
        }

        public IList<InvoiceResMessage> SyncInvoiceReversalForSap(InvoiceReversal invoiceReversal)
        {
            // Every declaration with this SAP invoice number gets the reversal voucher and date.
            int count = OraHelper.ExecuteNonQuery(OraHelper.EPSConnString, CommandType.Text,
                "update buz_invoice_declare set reversal_voucher_no=:reversal_voucher_no,reversal_date=:reversal_date where sap_invoice_no=:sap_invoice_no",
                Params(new Dictionary<string, object> { { "reversal_voucher_no", invoiceReversal.ReversalVoucherNo }, { "reversal_date", invoiceReversal.ReversalDate }, { "sap_invoice_no", invoiceReversal.SapInvoiceNo } }));
            // Failure is reported here as N, unlike the E used by the other status methods.
            // SapInvoiceAcctVoucherNo echoes the reversal voucher number.
            return new List<InvoiceResMessage> { new InvoiceResMessage { SapInvoiceNo = invoiceReversal.SapInvoiceNo, SapInvoiceAcctVoucherNo = invoiceReversal.ReversalVoucherNo, MsgType = count > 0 ? "S" : "N", Message = count > 0 ? "冲销成功" : "发票申报单不存在" } };
        }

        public IList<PaymentMessage> SyncPaymentForSap(IList<Payment> paymentList)
        {
            IList<PaymentMessage> result = new List<PaymentMessage>();
            foreach (var item in paymentList)
            {
                // payed_total is replaced by the sent amount, not added to, on every invoice row
                // with that number.
                int count = OraHelper.ExecuteNonQuery(OraHelper.EPSConnString, CommandType.Text,
                    "update buz_payment_invoice set payed_total=:payed_total,invoice_pay_date=:invoice_pay_date where invoice_no=:invoice_no",
                    Params(new Dictionary<string, object> { { "payed_total", item.PayedTotal }, { "invoice_pay_date", item.PayDate }, { "invoice_no", item.InvoiceNo } }));
                result.Add(new PaymentMessage { InvoiceNo = item.InvoiceNo, MsgType = count > 0 ? "S" : "E", Message = count > 0 ? "付款信息已更新" : "发票不存在" });
            }
            return result;
        }

        public void WriteSapMaterialList(IList<SapMaterialDTO> materialList)
        {
            // Materials are keyed by material_code alone.
            Upsert("base_material", "material_id", "SQ_MATERIAL", materialList.Select(o => new Dictionary<string, object>
            {
                { "material_code", o.MaterialCode }, { "material_name", o.MaterialName }, { "material_specification", o.MaterialSpecification },
                { "material_units_name", o.MaterialUnits }, { "material_category_code", o.MaterialCategoryCode }, { "material_desc", o.MaterialDesc }
            }), "material_code");
        }

        public DateTime GetSyncTime(string tableName)
        {
            object obj = OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, "select last_sync_time from buz_sync_time where table_name=:table_name", new OracleParameter(":table_name", tableName));
            // A table with no row, or with a NULL time, yields today at midnight, so a first sync
            // starts from the beginning of the current day.
            return obj == null || obj == DBNull.Value ? DateTime.Today : Convert.ToDateTime(obj);
        }

        public void SetSyncTime(string tableName, DateTime syncTime, bool updateDate = false)
        {
            // Keyed on table_name: the first call for a table inserts its row, and later calls
            // overwrite last_sync_time.
            Upsert("buz_sync_time", "sync_time_id", "SQ_SYNC_TIME", new[] { new Dictionary<string, object> { { "table_name", tableName }, { "last_sync_time", syncTime } } }, "table_name");
        }
        #endregion

        /// <summary>
        /// 按键列先更新，无记录则新增，整批一个事务
        /// </summary>
        private static void Upsert(string table, string idColumn, string sequence, IEnumerable<Dictionary<string, object>> rows, params string[] keys)
        {
            List<string> sqlList = new List<string>();
            List<OracleParameter[]> paramList = new List<OracleParameter[]>();
            // For keys pr_no and pr_line_no the condition is pr_no=:pr_no and
            // pr_line_no=:pr_line_no. Every row dictionary must also contain each key, because the
            // bind values come from the row.
            string where = string.Join(" and ", keys.Select(k => k + "=:" + k));
            foreach (var row in rows)
            {
                // The update sets only non-key columns, so each row needs at least one. It runs
                // first so an existing row takes the new values, and the insert after it then
                // finds that row and adds nothing.
                sqlList.Add("update " + table + " set " + string.Join(",", row.Keys.Where(k => !keys.Contains(k)).Select(k => k + "=:" + k)) + " where " + where);
                paramList.Add(Params(row));
                // For an absent row, the insert takes the next sequence value for idColumn plus
                // all row values, selected from dual only when no row with the same keys exists.
                sqlList.Add("insert into " + table + " (" + idColumn + "," + string.Join(",", row.Keys) + ") select " + sequence + ".NEXTVAL,:" + string.Join(",:", row.Keys)
                    + " from dual where not exists (select 1 from " + table + " where " + where + ")");
                // Params is called again so the insert gets its own parameter objects. Both arrays
                // carry every column, key columns included.
                paramList.Add(Params(row));
            }
            // Update and insert statements for all rows reach the helper in one call, in row
            // order.
            OraHelper.ExecuteBatchSqlWithTran(OraHelper.EPSConnString, sqlList, paramList, true);
        }

        private static OracleParameter[] Params(Dictionary<string, object> row)
        {
            // Each dictionary key becomes a bind name with a leading colon, and null values are
            // bound as DBNull.
            return row.Select(o => new OracleParameter(":" + o.Key, o.Value ?? DBNull.Value)).ToArray();
        }
    }
}
