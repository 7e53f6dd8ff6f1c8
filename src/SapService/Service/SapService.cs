/*
 * Converts EPS purchasing data into requests for SAP WCF interfaces and maps the replies back.
 * Purchase orders, invoices, purchase-request acceptance, delivery notices and goods-receipt lock
 * flags are sent to SAP, while goods-receipt history, stock levels and dictionary entries are read
 * from it. One shared instance, obtained through GetInstance, reads the SAP account from
 * configuration once. Each method that calls SAP creates its own client, sets that account on it,
 * calls once and closes it. Several outbound calls first write the serialised XML request to a
 * text log, and several read success from the message type of the first reply entry, where "S"
 * means success.
 */
using Eps.Interface.Domain.SapDTO;
using Eps.WebService.Dao;
using Eps.WebService.Entity;
using Eps.WebService.Helper;
using StackExchange.Redis;
using WonderFramework.Domain.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Eps.WebService.SapService.Service
{
    public class SapService : ISapService
    {
        /// <summary>
        /// Every date sent to SAP uses this compact form: four-digit year, two-digit month and
        /// two-digit day with no separators.
        /// </summary>
        private const string STR_DATE_FORMAT = "yyyyMMdd";
        private const string MIN_DATE = "TO_DATE('1900-01-01','yyyy-mm-dd')";

        /// <summary>
        /// The lock and the cached instance behind GetInstance are static, so all callers in the
        /// process share one instance and its credentials.
        /// </summary>
        private static readonly object locker = new object();
        private static SapService mySingleton = null;


        public IList<SapPlan> GetSapPurchasePlan(string factoryCode, DateTime requestDate, string requestType = "", string purGroupCode = "", string wbsCode = "", string planNo = "", string materialCode = "", string deliveryDate = "", string creator = "")
        {
            return null;
        }

        public IList<SapCurrencyRate> GetCurrencyRateInfo(string date)
        {
            return null;
        }

        public IList<SapMaterialDTO> GetSapMaterialList(DateTime begDate, DateTime endDate, ref string errorMsg, string materialCode = "")
        {
            return null;
        }

        

        public WebServiceResult<string> EpsToSAP_SupExtend(SupplierSapInfoDTO supplierDTO)
        {
            return new WebServiceResult<string>();
        }


        public WebServiceResult<string> SyncSupplierForSap(SupplierSapInfoDTO sapInfoObj)
        {
            return new WebServiceResult<string>();

        }


        public string SyncSupplierStatusForSap(SapSupplierStatusDTO sapInfoObj)
        {
            return "";
        }


        public string SyncAwardPriceForSap(SapAwardPriceDTO awardPriceDTO)
        {
            
            return "";
        }

        public IList<GetSapOrderDTO> GetSapOrderInfo(DateTime begTime, DateTime endTime, ref string errMsg)
        {
            List<GetSapOrderDTO> lstResult = new List<GetSapOrderDTO>();

            return lstResult;
        }

        public IList<SapPaymentRecordDTO> GetSapPaymentRecordInfo(DateTime begTime, DateTime endTime, ref string errMsg)
        {
            List<SapPaymentRecordDTO> lstResult = new List<SapPaymentRecordDTO>();
            return lstResult;
        }

        /// <summary>
        /// Set once by the private constructor and copied onto the credentials of every client
        /// created below.
        /// </summary>
        private string sapUserName = "";
        private string sapPassword = "";

        //初始化接口账号密码
        private SapService()
        {
            try
            {
                // The setting holds user name and password separated by '|'. A missing setting
                // makes Split fail on null, and a value without '|' makes index 1 out of range.
                // Either exception is rethrown and escapes from the first GetInstance call.
                string userNamePassword = System.Configuration.ConfigurationManager.AppSettings["PO_Service_Account"];
                sapUserName = userNamePassword.Split('|')[0];
                sapPassword = userNamePassword.Split('|')[1];
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static SapService GetInstance()
        {
            // Double-checked creation. The outer null test avoids taking the lock once the
            // instance exists, and the inner test stops a second thread that also saw null from
            // building another instance.
            if (mySingleton == null)
            {
                lock (locker)
                {
                    if (mySingleton == null)
                    {
                        mySingleton = new SapService();
                    }
                }
            }
            return mySingleton;
        }

        public WebServiceResult<string> EpsToSAP_PO(SapOrderDTO sapOrder)
        {
            WebServiceResult<string> result = new WebServiceResult<string>();
            
            // A new client is made for every call and is closed after the single request is sent.
            var client = new Eps.WebService.SAPService_OrderInput.si_eldafen_mm029_eps_obClient();
            client.ClientCredentials.UserName.UserName = sapUserName;
            client.ClientCredentials.UserName.Password = sapPassword;

            // Starts at Z001 so that any unmapped EPS type is sent as a standard order.
            string strRequestType = "Z001";
            // Any code outside "0" to "5", including null, falls to default and becomes Z001, the
            // same as "0". For example, RequestType "4" is sent as Z007.
            switch (sapOrder.RequestType) //EPS订单类型和SAP订单类型对照： EPS(0,1,2,3-紧急订单,4 框架(4,5-包材)) vs SAP （Z001,Z005-紧急,Z004-框架预算,Z006-无预算采购立项,Z007-框架非预算,Z002-包材）
            {
                case "0":
                    strRequestType = "Z001";
                    break;
                case "1":
                    strRequestType = "Z005";
                    break;
                case "2":
                    strRequestType = "Z004";
                    break;
                case "3":
                    strRequestType = "Z006";
                    break;
                case "4":
                    strRequestType = "Z007";
                    break;
                case "5":
                    strRequestType = "Z002";
                    break;
                default:
                    strRequestType = "Z001";
                    break;
            }

            // The order becomes a single header. BEDAT is the order creation date in compact form,
            // and BSART is the SAP type mapped above.
            var header = new Eps.WebService.SAPService_OrderInput.dt_eldafen_mm029_reqHeader()
            {
                IHREZ = sapOrder.OrderCode, //采购订单号
                BEDAT = sapOrder.CreateDate.ToString(STR_DATE_FORMAT), // 凭证日期
                BSART = strRequestType, //采购凭证类型
                ERNAM = sapOrder.CreateEmployeeCode, //创建人
                LIFNR = sapOrder.SupplierCode, //供应商编码
                BUKRS = sapOrder.CompanyCode, //公司代码
                WAERS = sapOrder.CurrencyCode,
                EKORG = sapOrder.PurchaseOrgCode, //采购组织
                EKGRP = sapOrder.PurchaseGroupCode, //采购组
                ZTERM = sapOrder.PaymentMethodCode //付款条件
            };
            // One SAP item is built per order line, at the same index, so the item array is
            // exactly as long as OrderLines.
            var item = new Eps.WebService.SAPService_OrderInput.dt_eldafen_mm029_reqItem[sapOrder.OrderLines.Count];
            for (int loop = 0; loop < sapOrder.OrderLines.Count; loop++)
            {
                OrderLine line = sapOrder.OrderLines[loop];

                decimal price;
                int basicNum;
                // The two outputs of PriceTransfer are sent together, as NETPR (net price) and
                // PEINH (price unit).
                Eps.WebService.Helper.UtilityHelper.PriceTransfer(line.Price, out price, out basicNum); 
                string strPrice = price.ToString();
                // Orders mapped to Z005 (EPS type "1") send an empty net price. PEINH is still
                // filled from basicNum.
                if (strRequestType == "Z005")
                {
                    strPrice = "";
                }
                //如果是入库管控，传0004
                var priceControl = line.IsReceiveControl == "1" ? "0004" : "";
                priceControl = ""; //传的都是空
                // OtherFee is rounded to two decimals before it becomes Z4. Quantities, line
                // numbers and prices use the default ToString, so their text follows the current
                // culture. The planned delivery date uses the compact format.
                item[loop] = new Eps.WebService.SAPService_OrderInput.dt_eldafen_mm029_reqItem()
                {
                    EBELP = line.OrderLineNo.ToString(), //订单项（行号）
                    MATNR = line.MaterialCode,
                    BANFN = line.PRCode, //采购申请号
                    BNFPO = line.PRLineNo, //采购申请行
                    MENGE = line.OrderNumber.ToString(), //订单数量
                    TEXT1 = line.TaxCode, //税码
                    NETPR = strPrice, //净价
                    MEINS = line.OrderUnits, //订单计量单位
                    PEINH = basicNum.ToString(), //价格单位 
                    Z4 = Math.Round(line.OtherFee, 2).ToString(), //EPS订单其他费用 （自定义字段）
                    WERKS = line.FactoryCode, //给工厂传送工厂编码
                    EINDT = line.PlanDeliveryDate.ToString(STR_DATE_FORMAT), //计划交货日期
                    AFNAM = line.RequestEmployee, //需求人员
                    BSTAE = priceControl, //确认控制码
                    IHREZ = line.EPSOrderCode //EPS各项目行项目号
                };
            }

            // Accessory lines are optional. When lstOrderLineParts is null, item_o stays null and
            // the request carries no accessory items.
            Eps.WebService.SAPService_OrderInput.dt_eldafen_mm029_reqItem_o[] item_o = null;
            if (sapOrder.lstOrderLineParts != null)
            {
                item_o = new Eps.WebService.SAPService_OrderInput.dt_eldafen_mm029_reqItem_o[sapOrder.lstOrderLineParts.Count];
                for (int loop = 0; loop < sapOrder.lstOrderLineParts.Count; loop++)
                {
                    var partsLine = sapOrder.lstOrderLineParts[loop];
                    item_o[loop] = new Eps.WebService.SAPService_OrderInput.dt_eldafen_mm029_reqItem_o()
                    {
                        IHREZ = partsLine.EPSOrderCode, //EPS序号
                        EBELP = partsLine.OrderLineNo.ToString(), //订单项（行号）
                        MATNR = partsLine.MaterialCode, //配件编码
                        ERFMG = partsLine.PartsNumber.ToString() //配件数量
                    };
                }
            }
            // The request always carries exactly one header entry, together with all item lines
            // and the optional accessory lines.
            var request = new Eps.WebService.SAPService_OrderInput.dt_eldafen_mm029_req()
            {
                header = new Eps.WebService.SAPService_OrderInput.dt_eldafen_mm029_reqHeader[] { header },
                item = item,
                item_o = item_o
            };

            // The XML text is used only for the log entry. The client is given the request object
            // itself.
            string requestModel = Eps.WebService.Helper.UtilityHelper.XmlSerializer<Eps.WebService.SAPService_OrderInput.dt_eldafen_mm029_req>(request);

            //中文不乱码
            TxtHelper.WriteTxt("EPS2SAP_PO", requestModel);

            // If this call throws, Close is skipped and the exception goes to the caller with
            // result discarded.
            var response = client.si_eldafen_mm029_eps_ob(request);
            client.Close();

            // An empty reply leaves result with its defaults, with no code, order number or
            // message set.
            if (response.Length > 0)
            {
                // Only the first message decides the outcome. On "S", its EBELN (the SAP order
                // number) is returned with code "200". Otherwise every message, including the
                // first, is appended with no separator into message, and code is "500".
                if (response[0].MSGTY == "S")
                {
                    string orderNo = response[0].EBELN;
                    result.code = "200";
                    result.result = orderNo;
                }
                else
                {
                    //传送失败，返回错误信息
                    var msgBuilder = new StringBuilder();
                    foreach (var respMsg in response)
                    {
                        msgBuilder.Append(string.Format("SAP创建订单失败，消息类型：{0}，内容：{1}", respMsg.MSGTY, respMsg.MESSAGE));
                    }
                    result.code = "500";
                    result.message = msgBuilder.ToString();
                }
            }
            return result;
        }

        public WebServiceResult<string> EpsToSAP_OrderDetailClosed(IList<SapOrderDetailReceive> detailList)
        {
            return new WebServiceResult<string>();
        }

        public WebServiceResult<IList<InvoiceResMessage>> EPS2SAP_Invoice(InvoiceDTO sapInvoice)
        {
            // The result list is created up front so that both the success and the failure branch
            // can append to it. An empty reply returns it empty with no code.
            WebServiceResult<IList<InvoiceResMessage>> result = new WebServiceResult<IList<InvoiceResMessage>>();
            result.result = new List<InvoiceResMessage>();

            var client = new Eps.WebService.SAPService_Invoice.si_eldafen_mm062_eps_obClient();
            client.ClientCredentials.UserName.UserName = sapUserName;
            client.ClientCredentials.UserName.Password = sapPassword;

            Eps.WebService.SAPService_Invoice.dt_eldafen_mm062_req request = new Eps.WebService.SAPService_Invoice.dt_eldafen_mm062_req();
            // One SAP item is built per invoice line. RBLGP numbers them from 1, so the third line
            // gets "3".
            var invoiceItem = new Eps.WebService.SAPService_Invoice.dt_eldafen_mm062_reqMiro_headerMiro_item[sapInvoice.lstInvoiceLines.Count()];
            for (var loop = 0; loop < sapInvoice.lstInvoiceLines.Count; loop++)
            {
                var invoiceLine = sapInvoice.lstInvoiceLines[loop];
                // Amounts are rounded to 2 places and quantities to 3, then made positive with
                // Math.Abs. For example, -12.346 is sent as 12.35, so the sign is never sent per
                // line.
                var item = new Eps.WebService.SAPService_Invoice.dt_eldafen_mm062_reqMiro_headerMiro_item()
                {
                    RBLGP = (loop + 1).ToString(),
                    EBELN = invoiceLine.OrderCode, //订单编号
                    EBELP = invoiceLine.DisplayOrder, //订单行号
                    ZMWSKZ = invoiceLine.OrderLineTaxCode, //税码
                    WRBTR = Math.Abs(Math.Round(invoiceLine.NotaxTotalPrice, 2)).ToString(), //金额
                    MEINS = invoiceLine.MaterialUnitsSapCode, //计量单位
                    MENGE = Math.Abs(Math.Round(invoiceLine.NeedCount, 3)).ToString(), //数量
                    LFBNR = invoiceLine.MaterialVoucher, //收货凭证
                    ZEILE = invoiceLine.MaterialVoucherRow,
                };

                invoiceItem[loop] = item;
            }

            // Header amounts get the same rounding and Math.Abs treatment. Both the invoicing
            // party (LIFRE) and the receiving party (LIFRE1) are filled with the same
            // SapSupplierCode, and the header carries all lines built above.
            var header = new Eps.WebService.SAPService_Invoice.dt_eldafen_mm062_reqMiro_header()
            {
                BUKRS = sapInvoice.CompanyCode, //公司代码
                VORGANG = sapInvoice.InvoiceHandling, //业务代码
                BLDAT = sapInvoice.InvoiceDate.ToString(STR_DATE_FORMAT), //凭证日期（发票日期）
                BUDAT = sapInvoice.InvoiceAccountDate.ToString(STR_DATE_FORMAT), //过账日期（财务入账日期）
                WRBTR = Math.Abs(Math.Round(sapInvoice.InvoiceAmount, 2)).ToString(), //发票金额
                WMWST = Math.Abs(Math.Round(sapInvoice.InvoiceTaxAmount, 2)).ToString(), //发票税额
                MWSKZ = sapInvoice.SapTaxCode, //交易税码（主税率）
                SGTXT = "", //文本
                ZTERM = sapInvoice.PaymentProvisionCode, //付款条件
                LIFRE = sapInvoice.SapSupplierCode, //开票方传供应商
                LIFRE1 = sapInvoice.SapSupplierCode, //收票方,
                WAERS = sapInvoice.CurrencyCode, //币种
                miro_item = invoiceItem
            };

            // miro always holds exactly one header, and flag is sent as an empty string.
            request.miro = new Eps.WebService.SAPService_Invoice.dt_eldafen_mm062_reqMiro_header[] { header };
            request.flag = "";

            string requestModel = Eps.WebService.Helper.UtilityHelper.XmlSerializer(request);
            TxtHelper.WriteTxt("EPS2SAP_INVOICE", requestModel);
            var response = client.si_eldafen_mm062_eps_ob(request);
            client.Close();

            if (response.Length > 0)
            {
                // On success the single entry gets the first message's BELNR as both SapInvoiceNo
                // and SapInvoiceAcctVoucherNo.
                if (response[0].Msgty == "S")
                {
                    var oneResult = new InvoiceResMessage();
                    oneResult.SapInvoiceNo = response[0].BELNR;
                    oneResult.SapInvoiceAcctVoucherNo = response[0].BELNR;

                    result.result.Add(oneResult);

                    result.code = "200";
                }
                else
                {
                    // On failure each reply message becomes its own entry with MsgType "N", so
                    // callers receive every SAP message, not just the first.
                    result.code = "500";
                    foreach (var resp in response)
                    {
                        var errMsg = string.Format("SAP发票申报单创建失败，消息类型：{0}，内容：{1}", resp.Msgty, resp.Message);

                        var oneResult = new InvoiceResMessage();
                        oneResult.MsgType = "N";
                        oneResult.Message = errMsg;
                        result.result.Add(oneResult);
                    }
                }
            }
            return result;
        }

        public IList<string> SyncAcceptPurchasePlanForSap(IList<AcceptPR> lstAcceptPR)
        {
            // Only error texts are returned. An empty list means SAP answered "S" first, or sent
            // no messages at all.
            IList<string> result = new List<string>();
            var client = new Eps.WebService.SAPService_AcceptPR.si_eldafen_mm023_eps_obClient();
            client.ClientCredentials.UserName.UserName = sapUserName;
            client.ClientCredentials.UserName.Password = sapPassword;

            var request = new Eps.WebService.SAPService_AcceptPR.dt_eldafen_mm023_reqData[lstAcceptPR.Count];
            for (var loop = 0; loop < lstAcceptPR.Count; loop++)
            {
                var status = "";

                // PRLineStatus "0" to "3" maps to A to D. Any other value, including null, sends
                // an empty Status.
                if (lstAcceptPR[loop].PRLineStatus == "0")
                {
                    status = "A";
                }
                else if (lstAcceptPR[loop].PRLineStatus == "1")
                {
                    status = "B";
                }
                else if (lstAcceptPR[loop].PRLineStatus == "2")
                {
                    status = "C";
                }
                else if (lstAcceptPR[loop].PRLineStatus == "3")
                {
                    status = "D";
                }

                var requestItem = new Eps.WebService.SAPService_AcceptPR.dt_eldafen_mm023_reqData()
                {
                    BANFN = lstAcceptPR[loop].PRNo,
                    BNFPO = lstAcceptPR[loop].PRLineNo,
                    Status = status
                };

                request[loop] = requestItem;
            }

            string requestModel = Eps.WebService.Helper.UtilityHelper.XmlSerializer<Eps.WebService.SAPService_AcceptPR.dt_eldafen_mm023_reqData[]>(request);
            TxtHelper.WriteTxt("EPS2SAP_AcceptPR", requestModel);
            var response = client.si_eldafen_mm023_eps_ob(request);
            client.Close();

            // The reply counts as success only if its first message is "S". Any other case lands
            // in the else branch, which logs and returns every message.
            if (response.Length > 0 && response[0].Msgty == "S")
            {
                //传送成功
            }
            else
            {
                foreach (var respMsg in response)
                {
                    var errMsg = string.Format("消息类型：{0}，内容：{1}", respMsg.Msgty, respMsg.Message);
                    result.Add(errMsg);

                    TxtHelper.WriteTxt("EPS2SAP_AcceptPR", "采购申请受理同步失败，原因：" + errMsg);
                }
            }

            return result;
        }

        public EpsWebService.DeliveryNoticeResult SyncDeliveryNoticeForSap(IList<DeliveryNotice> lstDeliveryNotice)
        {
            // The result carries the SAP delivery number on success, and its ErrorMsgList receives
            // the success line as well as failure text. A non-empty list therefore does not by
            // itself signal failure.
            EpsWebService.DeliveryNoticeResult deliveryNoticeResult = new EpsWebService.DeliveryNoticeResult();
            var request = new Eps.WebService.SAPService_DeliverNotice.dt_eldafen_mm034_reqData[lstDeliveryNotice.Count];
            for (var loop = 0; loop < lstDeliveryNotice.Count; loop++)
            {
                DeliveryNotice line = lstDeliveryNotice[loop];
                // Each notice line becomes one SAP entry at the same index. Line numbers and order
                // line numbers are passed exactly as given, with no padding applied here.
                var requestItem = new Eps.WebService.SAPService_DeliverNotice.dt_eldafen_mm034_reqData()
                {
                    ZZVBELN = line.EPSDeliveryNoticeNo, //送货通知书编号（EPS）	
                    LFDAT = line.DeliveryDate.ToString(STR_DATE_FORMAT), //交货日期	
                    ZZPOSNR = line.LineNumber, //EPS送货通知单号的本采购订单物料的行项目（6位）	
                    MATNR = line.MaterialCode, //物料编码	
                    LFIMG = line.DeliveryNumber.ToString(), //实际交货数量	
                    MEINS = line.PurchaseUnits, //基本单位	
                    VGBEL = line.OrderNo, //采购订单号	
                    VGPOS = line.OrderLineNumber, //采购订单行项目号
                };

                request[loop] = requestItem;
            }

            string requestModel = Eps.WebService.Helper.UtilityHelper.XmlSerializer<Eps.WebService.SAPService_DeliverNotice.dt_eldafen_mm034_reqData[]>(request);
            TxtHelper.WriteTxt("EPS2SAP_DeliveryNotice", requestModel);

            // Here the request is logged before the client exists, the reverse of the order used
            // by the invoice call.
            var client = new Eps.WebService.SAPService_DeliverNotice.si_eldafen_mm034_eps_obClient();
            client.ClientCredentials.UserName.UserName = sapUserName;
            client.ClientCredentials.UserName.Password = sapPassword;

            var response = client.si_eldafen_mm034_eps_ob(request);
            client.Close();
            if (response.Length > 0 && response[0].Msgty == "S")
            {
                // Only the first message's VBELN is kept. Messages quote only the first entry's
                // EPSDeliveryNoticeNo, even when the list holds several lines.
                deliveryNoticeResult.SapCertNo = response[0].VBELN;

                string logContent = string.Format("EPS送货通知单[{0}]传SAP成功，返回SAP号[{1}]", lstDeliveryNotice[0].EPSDeliveryNoticeNo, response[0].VBELN);
                deliveryNoticeResult.ErrorMsgList.Add(logContent);
                TxtHelper.WriteTxt("EPS2SAP_DeliveryNotice", logContent);
                //传送成功
            }
            else
            {
                // All failure messages are joined with CRLF into one string, which is added as a
                // single list entry and written to the log once.
                string logContent = "";
                foreach (var respMsg in response)
                {
                    logContent += string.Format("送货通知单[{0}]传SAP失败，返回消息：{1}\r\n", lstDeliveryNotice[0].EPSDeliveryNoticeNo, respMsg.Message);
                }
                deliveryNoticeResult.ErrorMsgList.Add(logContent);
                TxtHelper.WriteTxt("EPS2SAP_DeliveryNotice", logContent);
            }

            return deliveryNoticeResult;
        }

        public IList<InStorage> GetInStorageListFromSap(DateTime beginDate, DateTime endDate)
        {
            var lstResult = new List<InStorage>();
            // 交货单行信息
            var request = new Eps.WebService.SAPService_InStorage.dt_eldafen_mm038_reqData();
            // If beginDate's year is before 2018, the query starts three months before the current
            // time instead. For example, a default DateTime (year 1) becomes now minus three
            // months. The end date is always used as given.
            request.CPUDT = beginDate.Year >= 2018 ? beginDate.ToString(STR_DATE_FORMAT) :  DateTime.Now.AddMonths(-3).ToString(STR_DATE_FORMAT);
            request.CPUDT1 = endDate.ToString(STR_DATE_FORMAT);

            var client = new Eps.WebService.SAPService_InStorage.si_eldafen_mm038_eps_obClient();
            client.ClientCredentials.UserName.UserName = sapUserName;
            client.ClientCredentials.UserName.Password = sapPassword;

            // The query is sent as a one-element array holding the date range.
            var result = client.si_eldafen_mm038_eps_ob(new List<Eps.WebService.SAPService_InStorage.dt_eldafen_mm038_reqData> { request }.ToArray());
            client.Close();

            // An empty EBELP on the first row is read as no data and yields an empty list.
            // Otherwise every row is converted, and a field that is not valid numeric or date text
            // makes Convert throw, losing the whole batch.
            if (result != null && result.Length > 0 && !string.IsNullOrEmpty(result[0].EBELP))
            {
                foreach (var his in result)
                {
                    // StorageMoveType and OrderLinenum are both taken from EBELP. LIFNR has its
                    // leading zeros stripped, so "0000012345" becomes "12345".
                    var it = new InStorage()
                    {
                        InStorageType = Convert.ToInt32(his.FLAG),
                        BusinessType = Convert.ToInt32(his.FLAG1),
                        StorageMoveType = Convert.ToInt32(his.EBELP), //第一位header，item,暂时不用
                        FactoryCode = his.WERKS,
                        SupplierCode = his.LIFNR.TrimStart('0'),
                        MaterialCode = his.MATNR,
                        StorageCode = his.MBLNR,
                        StorageLinenum = Convert.ToInt32(his.ZEILE),
                        OrderCode = his.EBELN,
                        OrderLinenum = Convert.ToInt32(his.EBELP),
                        InStorageNumber = Convert.ToDouble(his.LSMNG),
                        Units = his.LSMEH,
                        PostDate = Convert.ToDateTime(his.BUDAT),
                        Price = Convert.ToDouble(his.KBETR),
                        CurrencyCode = his.KONWS,
                        ReferenceCode = his.ZMBLN,
                        ReferenceLinenum = Convert.ToInt32(his.ZZEIL)
                    };

                    lstResult.Add(it);
                }
            }
            return lstResult;
        }

        public IList<string> SyncInStorageLockForSap(IList<InStorage> lstInStorage)
        {
            // One request entry is built per goods-receipt line, in enumeration order, using the
            // manual loop index.
            var request = new Eps.WebService.SAPService_Settlement.dt_eldafen_mm036_reqData[lstInStorage.Count];
            int loop = 0;
            foreach (var it in lstInStorage)
            {
                // FLAG is "X" only when LockFlag is 1; any other value unlocks by sending an empty
                // flag. MJAHR is the year of the line's PostDate.
                string lockFlag = it.LockFlag == 1 ? "X" : "";
                var item = new Eps.WebService.SAPService_Settlement.dt_eldafen_mm036_reqData()
                {
                    WERKS = it.FactoryCode,
                    MBLNR = it.StorageCode,
                    MJAHR = it.PostDate.Year.ToString() ?? "",
                    ZEILE = it.StorageLinenum.ToString() ?? "",
                    FLAG = lockFlag
                };
                request[loop] = item;
                loop++;
            }

            var client = new Eps.WebService.SAPService_Settlement.si_eldafen_mm036_eps_obClient();
            client.ClientCredentials.UserName.UserName = sapUserName;
            client.ClientCredentials.UserName.Password = sapPassword;

            // The reply is not read, so the returned list is always empty and any failure reaches
            // the caller only as an exception.
            client.si_eldafen_mm036_eps_ob(request);
            client.Close();
            return new List<string>();
        }

        public IList<MaterialInventory> SyncInventoryFromSap(IList<MaterialInventory> lstRequest)
        {
            var lstResult = new List<MaterialInventory>();
            // Each requested plant, material, supplier and special-stock flag becomes one query
            // entry at the same position.
            var request = new Eps.WebService.SAPService_Stock.dt_eldafen_mm040_reqData[lstRequest.Count];
            var loop = 0;
            foreach (var item in lstRequest)
            {
                var requestItem = new Eps.WebService.SAPService_Stock.dt_eldafen_mm040_reqData()
                {
                    WERKS = item.FactoryCode,
                    MATNR = item.MaterialCode,
                    LIFNR = item.SupplierCode,
                    SOBKZ = item.SpecialInventoryFlag
                };

                request[loop] = requestItem;
                loop++;
            }

            var client = new Eps.WebService.SAPService_Stock.si_eldafen_mm040_eps_obClient();
            client.ClientCredentials.UserName.UserName = sapUserName;
            client.ClientCredentials.UserName.Password = sapPassword;

            string requestModel = Eps.WebService.Helper.UtilityHelper.XmlSerializer<Eps.WebService.SAPService_Stock.dt_eldafen_mm040_reqData[]>(request);
            TxtHelper.WriteTxt("SAP2EPS_ReadInventoryNumber", requestModel);

            var result = client.si_eldafen_mm040_eps_ob(request);
            client.Close();




            if (result != null && result.Length > 0)
            {
                foreach (var item in result)
                {
                    lstResult.Add(new MaterialInventory()
                    {
                        FactoryCode = item.WERKS,
                        MaterialCode = item.MATNR,
                        SpecialInventoryFlag = item.SOBKZ,
                        SupplierCode = item.LIFNR,
                        TotalNumber = Convert.ToDouble(item.MENGE),
                        BaseUnits = item.MEINS
                    });
                }
            }

            return lstResult;
        }

        public string SyncPurchaseOrderLockForSap(SapOrderLock lockObj)
        {
            return "";
        }


        public IList<SapDictionary> GetDictionaryInfo()
        {
            // Unlike the other calls, this client is opened explicitly before the query is sent.
            var serviceClient = new Eps.WebService.SAPService_DataDict.SOS_BaseInfo_QueryClient();

            serviceClient.ClientCredentials.UserName.UserName = sapUserName;
            serviceClient.ClientCredentials.UserName.Password = sapPassword;
            
            serviceClient.Open();

            // The dictionary query takes no parameters, so a plain object is passed as its
            // request.
            object request = new object();
            var result = serviceClient.SOS_BaseInfo_Query(request);
            serviceClient.Close();
            var lstResult = new List<SapDictionary>();
            // Each IT_INFO record becomes one SapDictionary, with any null field replaced by an
            // empty string. A null IT_INFO would make this foreach throw.
            foreach (var oneRecord in result.IT_INFO)
            {
                var newRecord = new SapDictionary();
                newRecord.DictType = oneRecord.ZDLX ?? "";
                newRecord.DictCode = oneRecord.BM ?? "";
                newRecord.DictDesc = oneRecord.SM ?? "";
                newRecord.DictName = oneRecord.MC ?? "";
                newRecord.DictValue = oneRecord.VALUE ?? "";

                lstResult.Add(newRecord);
            }
            return lstResult;
        }
    }
}
