/*
 * Bridges local bidding tables and a remote SOAP sourcing/order service. Outbound methods
 * deserialize the incoming JSON, open the matching per-thread SOAP client, call the remote method,
 * and close the client in a finally block. The reply counts only if it contains "code"; remote
 * code 0 maps to "200" and anything else to "500". Local database updates run only after a
 * successful reply. InsertCydedorBidData runs the other way, storing remote supplier bids through
 * the DAO. Shared state is the thread-static clients, the static DAOs and the lazily created
 * singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using WonderFramework.Common;
using WonderFramework.Common.Utility;
using Eps.WebService.Helper;
using Eps.WebService.Dao;
using WonderFramework.Domain.DTO;
using System.ServiceModel.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.ServiceModel.Description;
using System.Data.OracleClient;
using Eps.WebService.CydedorSouring;
using Eps.Interface.Domain.Cydedor;
using Eps.WebService.Entity;
using Newtonsoft.Json;
using Eps.WebService.CydedorOrder;

namespace Eps.WebService.CydedorService.Service
{
    /// <summary>
    /// 固买报价服务，主供应商端
    /// </summary>
    public class CydedorService : ICydedorService
    {
        /// <summary>
        /// Each thread has its own client slot, so concurrent requests on different threads never
        /// share a channel. OpenService overwrites the slot on every call, so a client lives only
        /// from OpenService to the matching CloseService.
        /// </summary>
        [ThreadStatic]
        private static Eps.WebService.CydedorSouring.ZENDENIXSouringSoapClient cydedorService;//单例共用，每个请求线程各用各的客户端
        /// <summary>
        /// Per-thread slot for the order endpoint, filled by OpenService(1) and released by
        /// CloseService(1).
        /// </summary>
        [ThreadStatic]
        private static Eps.WebService.CydedorOrder.ZENDENIXOrderSoapClient cydedorOrderService;
        /// <summary>
        /// Tags the supplier, attendance and quote rows created here. The source-filtered DAO
        /// queries in InsertCydedorBidData use it to read back and re-total only these rows.
        /// </summary>
        private const int supplierSource = 10;//供应商数据来源10：固买
        /// <summary>
        /// Holds the one instance handed out by GetInstance; the private constructor leaves no
        /// other way to create one.
        /// </summary>
        private static CydedorService mySingleton;

        /// <summary>
        /// Builds a new SOAP client and stores it in the thread-static slot: datatype 0 is the
        /// sourcing endpoint, 1 the order endpoint, and any other value leaves both slots
        /// untouched. The base URL is read from config on every call, so a config change applies to
        /// the next request. Callers must pair each call with CloseService using the same datatype.
        /// </summary>
        private void OpenService(int datatype=0)
        {
            if (datatype == 0)
            {
                // The config value is concatenated directly with the relative path, so it must end
                // with its own slash for the URL to resolve.
                string shopInterfaceurl = schemaTaskDao.GetSysConfigValue("ShopInterfaceUrl") + "ZENDENIX/ZENDENIXSouring.asmx";
                var myBinding = new BasicHttpBinding();
                var myEndpoint = new EndpointAddress(shopInterfaceurl);
                // The settings that follow raise the message and buffer caps to int.MaxValue and
                // lengthen the timeouts (send up to fifty minutes). Large inquiry and bid payloads
                // are then not rejected or cut off by the binding defaults. They are applied
                // through the client's own binding instance after construction.
                cydedorService = new Eps.WebService.CydedorSouring.ZENDENIXSouringSoapClient(myBinding, myEndpoint);
                (cydedorService.Endpoint.Binding as BasicHttpBinding).MaxReceivedMessageSize = int.MaxValue;
                (cydedorService.Endpoint.Binding as BasicHttpBinding).MaxBufferPoolSize = int.MaxValue;
                (cydedorService.Endpoint.Binding as BasicHttpBinding).MaxBufferSize = int.MaxValue;
                (cydedorService.Endpoint.Binding as BasicHttpBinding).CloseTimeout = TimeSpan.Parse("00:10:00");
                (cydedorService.Endpoint.Binding as BasicHttpBinding).SendTimeout = TimeSpan.Parse("00:50:00");
                (cydedorService.Endpoint.Binding as BasicHttpBinding).OpenTimeout = TimeSpan.Parse("00:10:00");
            }
            else if (datatype == 1)
            {
                // Order endpoint; it gets the same size caps and timeouts as the sourcing client.
                string shopInterfaceurl = schemaTaskDao.GetSysConfigValue("ShopInterfaceUrl") + "ZENDENIX/ZENDENIXOrder.asmx";
                var myBinding = new BasicHttpBinding();
                var myEndpoint = new EndpointAddress(shopInterfaceurl);
                cydedorOrderService = new Eps.WebService.CydedorOrder.ZENDENIXOrderSoapClient(myBinding, myEndpoint);
                (cydedorOrderService.Endpoint.Binding as BasicHttpBinding).MaxReceivedMessageSize = int.MaxValue;
                (cydedorOrderService.Endpoint.Binding as BasicHttpBinding).MaxBufferPoolSize = int.MaxValue;
                (cydedorOrderService.Endpoint.Binding as BasicHttpBinding).MaxBufferSize = int.MaxValue;
                (cydedorOrderService.Endpoint.Binding as BasicHttpBinding).CloseTimeout = TimeSpan.Parse("00:10:00");
                (cydedorOrderService.Endpoint.Binding as BasicHttpBinding).SendTimeout = TimeSpan.Parse("00:50:00");
                (cydedorOrderService.Endpoint.Binding as BasicHttpBinding).OpenTimeout = TimeSpan.Parse("00:10:00");
            }
        }
        /// <summary>
        /// Releases the sourcing client for datatype 0 and the order client for any other value. A
        /// faulted channel cannot close gracefully and Close would throw, so it is aborted; a
        /// healthy one is closed normally. Callers run this in finally so the channel is released
        /// even when the remote call throws.
        /// </summary>
        private void CloseService(int datatype = 0)
        {
            ICommunicationObject client = datatype == 0 ? (ICommunicationObject)cydedorService : cydedorOrderService;
            if (client.State == CommunicationState.Faulted)
                client.Abort();
            else
                client.Close();
        }
        /// <summary>
        /// 采购商id
        /// </summary>
        public static int PurchaseCustomerId { get { return Convert.ToInt32(schemaTaskDao.GetSysConfigValue("PurchaseCustomerId")); } }
        /// <summary>
        /// 采购商密钥
        /// </summary>
        public static string PurchaseInterfaceKey { get { return schemaTaskDao.GetSysConfigValue("PurchaseInterfaceKey"); } }

        /// <summary>
        /// 固买分配商城密钥
        /// 对接前由固买通过邮件的形式发送指定密钥
        /// </summary>
        public static string MallKey { get { return schemaTaskDao.GetSysConfigValue("ShopInterfaceToken"); } }
        /// <summary>
        /// 获取身份识别码key
        /// </summary>
        /// <param name="functionName"></param>
        /// <returns></returns>
        public string GetKey(string functionName)
        {
            // Hashes the function name, purchaser id, purchaser key, mall key and today's local
            // date (yyyyMMdd) as one concatenated string, then uppercases the hex digest. Because
            // the date is part of the input, the key for the same function changes at local
            // midnight, and both sides must agree on the day. Each call reads three config values
            // afresh through the static properties.
            return ToMd5(functionName + PurchaseCustomerId.ToString() + PurchaseInterfaceKey + MallKey + System.DateTime.Now.ToString("yyyyMMdd")).ToUpper();
        }
        /// <summary>
        /// md5加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string ToMd5(string str)
        {
            // Null or empty input returns an empty string instead of a hash.
            if (str == "" || str == null)
            {
                return "";
            }
            else
            {
                // FormsAuthentication returns the MD5 digest as a hexadecimal string; GetKey
                // uppercases it afterwards.
                string pwdMd5 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5");
                return pwdMd5;
            }
        }

        /// <summary>
        /// 获取xml转换字符串
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static string GetXmlValue(string xml,string nodeName="string")
        {
            // Parses the whole string as an XML document; malformed input throws XmlException.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // The document indexer only matches direct children of the document, which means the
            // root element. If the root is not named nodeName it returns null and InnerText throws
            // NullReferenceException. With the default name, <string>abc</string> yields "abc".
            return doc[nodeName].InnerText;
        }

        /// <summary>
        /// 转义sql文本中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlText(object value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
            // becomes O''Neil. Null becomes an empty string, and any other object goes through
            // ToString first.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 将逗号分隔的值转换为in参数列表
        /// </summary>
        /// <param name="values"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private static string BuildInParameters(string values, List<OracleParameter> parameters)
        {
            // Turns a comma-separated list into bind parameters appended to the shared list. It
            // returns their placeholder names joined by commas, ready to drop into an IN clause.
            List<string> names = new List<string>();
            foreach (string value in (values ?? "").Split(','))
            {
                // Names come from the list's current count, so several calls sharing one list keep
                // producing unique names (p0, p1, p2 ...).
                string name = "p" + parameters.Count.ToString();
                // Spaces and single quotes are trimmed from both ends of each item, so input 'a',
                // 'b' binds a and b. Empty items are kept: a null or empty string still yields one
                // parameter holding an empty string, and duplicates each get their own parameter.
                parameters.Add(new OracleParameter(name, value.Trim(' ', '\'')));
                names.Add(":" + name);
            }
            // For "x,y" on an empty list this returns ":p0,:p1" and adds p0=x and p1=y.
            return string.Join(",", names);
        }

        /// <summary>
        /// 固买报价项目推送方法
        /// </summary>
        /// <param name="json"></param>
        /// <returns>querystatus表data有为null的情况，如：result={"status":200,"message":"","data":null}</returns>
        public WebServiceResult<ReMsg> CreateInquiry(string json)
        {
            // Sends the project's inquiry info to the sourcing endpoint. On success it records the
            // remote inquiry id and goods ids on the local project and bid rows, which
            // InsertCydedorBidData later uses to match incoming bids.
            WebServiceResult<ReMsg> result = new WebServiceResult<ReMsg>();
            // The header is sent as newly constructed; no fields are filled in here.
            var header = new Eps.WebService.CydedorSouring.MySoapHeader();
            CydedorProjectDTO pDto = Formatter.JsonToObject<CydedorProjectDTO>(json);
            //获取询价项目信息
            string datajson = Formatter.ObjectToJson(pDto.projectinfo);
            OpenService(0);
            string reJson;
            // Closing in finally releases the channel when the remote call throws; the exception
            // then propagates with no result built.
            try { reJson = cydedorService.CreateInquiry(header, datajson); }
            finally { CloseService(0); }
            List<string> sqllist = new List<string>();
            // A reply that is empty or lacks the text "code" is treated as a format or transport
            // failure, and the raw reply goes into the message.
            if (reJson != "" && reJson.Contains("code"))
            {
                ReMsg retjdata = Formatter.JsonToObject<ReMsg>(reJson);
                // Remote code 0 means success; any other code is reported as 500 with the remote
                // message.
                if (retjdata.code == 0)
                {
                    result.code = "200";
                    result.message = retjdata.msg;
                    if (retjdata.data != null)
                    {
                        // The client inquiry id is embedded inside quotes, so it passes through
                        // EscapeSqlText; the numeric ids are formatted as they come.
                        string updatesql = string.Format("update buz_online_pricing_project set client_Inquiry_Id='{1}',inquiry_Id={2} where online_pricing_project_id={0}", pDto.ProjectId, EscapeSqlText(retjdata.data.clientInquiryId), retjdata.data.inquiryId);
                        sqllist.Add(updatesql);
                        if (retjdata.data.inquiryGoods != null && retjdata.data.inquiryGoods.Count > 0)
                        {
                            foreach (ReInquiryGoods rgdata in retjdata.data.inquiryGoods)
                            {
                                // Each returned goods row is matched by its sku, which is used as
                                // the local bid row id. The remote side therefore has to echo the
                                // local bid id in sku.
                                updatesql = string.Format("update buz_online_pri_pro_bid set client_Inquiry_Goods_Id='{2}',inquiry_Goods_Id={3} where online_pricing_project_id={0} and online_pri_pro_bid_id={1}", pDto.ProjectId, rgdata.sku, EscapeSqlText(rgdata.clientInquiryGoodsId), rgdata.inquiryGoodsId);
                                sqllist.Add(updatesql);
                            }
                        }
                        else
                        {
                            // An empty goods list marks the call as failed, but the project-level
                            // update collected above is still executed below.
                            result.code = "500";
                            result.message = "商品明细返回空";
                        }
                        // All collected updates run in one transaction, so the project row and its
                        // bid rows change together or not at all.
                        OraHelper.ExecuteBatchSqlWithTran(OraHelper.EPSConnString, sqllist, null, true);
                    }
                    else
                    {
                        // Without returned data nothing is written locally.
                        result.code = "500";
                        result.message = "商品询价单id未返回";
                    }
                    // The parsed reply is attached only when the remote code was 0.
                    result.result = retjdata;
                }
                else
                {
                    result.code = "500";
                    result.message = retjdata.msg;
                }
            }
            else
            {
                result.code = "500";
                result.message = "数据返回异常 rejson：" + reJson;
            }
            // Every outcome, success included, gets the project id appended to its message for
            // tracing.
            result.message = result.message + " 询价项目id：" + pDto.ProjectId;
            return result;
        }


        /// <summary>
        /// 创建报价统一方法
        /// </summary>
        /// <param name="gomrosupbidlist"></param>
        /// <returns></returns>
        public List<ResultBidMsg> GetResultBidMsgList(List<CydedorSupplierBidData> gomrosupbidlist)
        {
            return null;
         }
        /// <summary>
        /// 创建报价统一方法
        /// </summary>
        /// <param name="gomrosupbidlist"></param>
        /// <returns></returns>
        public List<ResultBidMsg> GetResultBidMsgList(List<BidInquiryGoods> gomrosupbidlist, string str)
        {
            // Builds one failed ResultBidMsg per goods line, all carrying the same message. It is
            // used when a whole inquiry is rejected before any bid is stored. A null or empty
            // input returns an empty list, so nothing is reported for that item.
            List<ResultBidMsg> resultlist = new List<ResultBidMsg>();
            if (gomrosupbidlist != null && gomrosupbidlist.Count > 0)
            {
                foreach (var item in gomrosupbidlist)
                {
                    ResultBidMsg msgdata = new ResultBidMsg();
                    msgdata.quotationGoodsId = item.quotationGoodsId;
                    msgdata.success = false;
                    msgdata.resultMessage = str;
                    resultlist.Add(msgdata);
                }
            }
            return resultlist;
        }
        /// <summary>
        /// 插入固买供应商报价信息
        /// </summary>
        /// <param name="gomrosupbiddata"></param>
        /// <returns></returns>
        public List<ResultBidMsg> InsertCydedorBidData(List<CydedorSupplierBidData> gomrosupbiddata)
        {
            // Stores bids pushed back by remote suppliers; each item is one inquiry whose goods
            // lines may come from several vendors. For each item it finds the local project and
            // checks that bidding is open. It registers unknown vendors, creates attendance and
            // quote headers, inserts or updates one bid-quote row per goods line, then re-totals
            // the quote headers. Each goods line yields at most one ResultBidMsg keyed by
            // quotationGoodsId, and items are handled independently.
            List<ResultBidMsg> bidresultlist = new List<ResultBidMsg>();
            List<ResultBidMsg> resultlist;
            resultResult result = new resultResult();
            foreach (var item in gomrosupbiddata)
            {
                // The try covers a single item, so an exception fails only that inquiry's goods.
                // DAO writes already done for it are not rolled back here.
                try
                {
                    resultlist = new List<ResultBidMsg>();
                    result = new resultResult();
                    result.success = false;
                    result.resultCode = "002";
                    result.resultMessage = "服务器异常！";

                    //根据询价项目查询项目信息及BID
                    OnlinePricingProject projectobj = cydedorServiceDao.GetOnlinePricingProject(item.clientInquiryId, item.inquiryId);
                    // Collapses the goods lines to one entry per distinct vendor. A null goods
                    // list throws inside LINQ here, and the catch below then adds no result lines
                    // for the item.
                    List<BidInquiryGoods> groupsupdatalist = GetInquiryGoodsList(item.inquiryGoods);
                    OnlinePriProSup suppobj = new OnlinePriProSup();
                    List<OnlinePriProSup> upsuplist = new List<OnlinePriProSup>();
                    OnlinePriProSupAttend uppsobj = new OnlinePriProSupAttend();
                    List<OnlinePriProSupAttend> upssobjlist = new List<OnlinePriProSupAttend>();
                    OnlinePriProSupAttend inpsobj = new OnlinePriProSupAttend();
                    List<OnlinePriProSupAttend> inpssobjlist = new List<OnlinePriProSupAttend>();
                    OnlinePriProSBidQuote upbidsobj = new OnlinePriProSBidQuote();
                    if (projectobj != null)
                    {
                        //项目对应报价
                        IList<OnlinePriProBid> bidlist = cydedorServiceDao.GetBidList(projectobj.OnlinePricingProjectId);

                        // Bids are accepted only while the project has status 30 and its bid end
                        // date is still in the future. Otherwise every goods line fails with the
                        // same message.
                        if (projectobj.BuzStatus == 30)
                        {
                            if (projectobj.BidEndDate < System.DateTime.Now)
                            {
                                resultlist = GetResultBidMsgList(item.inquiryGoods, "当前项目报价时间已过！");
                            }
                            else
                            {
                                if (item.inquiryGoods != null)
                                {
                                    //验证供应商是否已发送报价请求
                                    IList<OnlinePriProSup> suplist = cydedorServiceDao.GetOnlinePriProSupList(projectobj.OnlinePricingProjectId);
                                    //查询数组是否包含所有供应商信息，如果不包含补充供应商。    
                                    IEnumerable<BidInquiryGoods> foreignQuery = groupsupdatalist.Where(o => !suplist.Any(g => -o.vendorId == g.SupplierId));
                                    // foreignQuery is lazy, so Count() and the loop below each
                                    // re-run it against suplist.
                                    if (foreignQuery != null && foreignQuery.Count() > 0)
                                    {
                                        //如果存在供应商不包含在OnlinePriProSup
                                        foreach (var thissupobj in foreignQuery)
                                        {
                                            suppobj = new OnlinePriProSup();
                                            suppobj.OnlinePricingProjectId = projectobj.OnlinePricingProjectId;
                                            suppobj.SupplierId = -thissupobj.vendorId;
                                            suppobj.IsTemporary = 0;
                                            suppobj.SupplierName = "固买-" + thissupobj.vendorName;
                                            suppobj.PrimaryEmployeeid = 0;
                                            suppobj.PrimaryContacter = thissupobj.contacts;
                                            suppobj.ContacterMobile = thissupobj.vendorMobile;
                                            suppobj.ContacterEmail = thissupobj.vendorEmail;
                                            suppobj.SupplyRelationId = 0;
                                            suppobj.OrganizationId = projectobj.OrganizationId;
                                            suppobj.MaterialCategoryId = projectobj.MaterialCategoryId;
                                            suppobj.SupplyRelationRate = 0;
                                            suppobj.SupBuzStatus = 0;
                                            suppobj.ReferrerBy = 0;
                                            suppobj.ReferrerBusinessRole = 0;
                                            // This source tag is what lets the source-filtered DAO
                                            // queries below find the rows created here.
                                            suppobj.SupplierSource = supplierSource;
                                            suppobj.IsUse = 1;
                                            suppobj.AttendType = 0;
                                            suppobj.BidWeightsNum = 1;
                                            suppobj.DefaultCurrencyId = 0;
                                            suppobj.BidDefaultRate = 0;
                                            suppobj.BidWarnStep = 0;
                                            suppobj.BidWarnStepUnits = 0;
                                            suppobj.DelayQuoteNum = 0;
                                            suppobj.IsAllowAward = 1;
                                            upsuplist.Add(suppobj);
                                        }
                                        // Only vendors not yet registered for the project are
                                        // inserted, so repeat bids from the same vendor do not add
                                        // duplicate supplier rows.
                                        cydedorServiceDao.InsertOnlinePriProSup(upsuplist);
                                    }
                                    //检测供应商参与明细是否全部插入    
                                    IList<int> attendidlist = cydedorServiceDao.GetOnlineQuoteCount(projectobj.OnlinePricingProjectId, supplierSource);
                                    if (attendidlist != null && attendidlist.Count() > 0)
                                    {
                                        foreach (int thisid in attendidlist)
                                        {
                                            inpsobj = new OnlinePriProSupAttend();
                                            inpsobj.OnlinePriProSupId = thisid;
                                            inpsobj.AttendType = 0;
                                            inpsobj.AttendStatus = 20;
                                            inpsobj.InviteTimes = 1;
                                            inpsobj.CanViewBid = 1;
                                            inpsobj.CanQuoteBid = 1;
                                            inpsobj.BidFileFee = 1;
                                            inpsobj.MarginFee = 1;
                                            inpsobj.IsEnterDetail = 0;
                                            inpsobj.IsSignIn = 0;
                                            inpsobj.SignInDate = Convert.ToDateTime("1900-01-01");
                                            inpsobj.QualifyAuditResult = 1;
                                            inpsobj.InvialBy = 0;
                                            inpsobj.InvialDate = Convert.ToDateTime("1900-01-01");
                                            inpsobj.ClientResponseMsec = 0;
                                            inpsobj.ClientResponseTime = Convert.ToDateTime("1900-01-01");
                                            inpsobj.ClientOnlineStatus = 0;
                                            inpsobj.SignUpDate = Convert.ToDateTime("1900-01-01");
                                            inpsobj.QuoteDate = System.DateTime.Now;
                                            inpsobj.IsAllowQuote = 1;
                                            inpssobjlist.Add(inpsobj);
                                        }
                                        //掺入供应商参与表并创建报价单
                                       int supCount = cydedorServiceDao.GetOnlineBidCount(projectobj.OnlinePricingProjectId);
                                        // The attendance rows go to the DAO together with the
                                        // project's quote type, currency and bid count, in one
                                        // call that the comment above describes as also creating
                                        // the quote headers.
                                        cydedorServiceDao.InsertSupAttendAndQuote(inpssobjlist,
                                            projectobj.OnlinePricingProjectId,
                                            projectobj.QuoteType,
                                            projectobj.ProjectCurrency,
                                            supCount);
                                    }
                                    #region
                                    // Both lists are read after the inserts above, so they include
                                    // suppliers and quote headers created in this same call.
                                    IList<BidQuoteDto> bqdtolist = cydedorServiceDao.GetBidQuoteDTOList(projectobj.OnlinePricingProjectId, supplierSource);
                                    IList<OnlinePriProSBidDTO> qbdtoList = cydedorServiceDao.GetOnlineBidData(projectobj.OnlinePricingProjectId, supplierSource);
                                    List<OnlinePriProSBidQuote> inbidsobjlist = new List<OnlinePriProSBidQuote>();
                                    List<OnlinePriProSBidDTO> upbidsobjlist = new List<OnlinePriProSBidDTO>();
                                    // Keeps only the quote headers of vendors present in this
                                    // submission.
                                    List<BidQuoteDto> onlineSupQuoteNotNullPriceList = bqdtolist.Where(o => groupsupdatalist.Any(g => o.SupplierId == -g.vendorId)).ToList();
                                    // Set to false by any tax-rate mismatch. If it ends false, the
                                    // quote-total refresh after the loop is skipped for the whole
                                    // project.
                                    bool success = true;
                                    //循环供应商报价单json
                                    foreach (var igoods in item.inquiryGoods)
                                    {
                                        //判断是否存在项目报价
                                        BidQuoteDto thisdtoobj = onlineSupQuoteNotNullPriceList.Where(o => o.SupplierId == -igoods.vendorId).FirstOrDefault();

                                        // The local bid row is matched on project plus both goods
                                        // ids. It supplies the bid id used for encoding, and for
                                        // new rows the quantity and delivery date.
                                        var thisquoteobj = bidlist.Where(o => o.OnlinePricingProjectId == projectobj.OnlinePricingProjectId && o.ClientInquiryGoodsId == igoods.clientInquiryGoodsId && o.InquiryGoodsId == igoods.inquiryGoodsId).FirstOrDefault();
                                        if (thisdtoobj != null)
                                        {
                                            //报价已存在
                                            IList<TaxRate> thistaxlist = cydedorServiceDao.GetTaxValueList();
                                            // An existing bid-quote row for the same supplier and
                                            // goods marks a re-quote, so that row is updated
                                            // instead of a new one being inserted.
                                            var thisqbobj = qbdtoList.Where(o => o.SupplierId == -igoods.vendorId && o.ClientInquiryGoodsId == igoods.clientInquiryGoodsId && o.InquiryGoodsId == igoods.inquiryGoodsId).FirstOrDefault();
                                            if (thisqbobj != null)
                                            {
                                                //更新报价数据
                                                {
                                                    // The plain price column is zeroed and the price is
                                                    // kept only in encoded form. EncryptQuotePrice keys
                                                    // it by bid id and supplier row id.
                                                    thisqbobj.QuotePrice = 0;
                                                    thisqbobj.QuotePriceEncrypt = EncryptQuotePrice(igoods.price, thisquoteobj.OnlinePriProBidId, thisdtoobj.OnlinePriProSupId);
                                                    thisqbobj.ExchangeQuotePrice = 0;

                                                    #region
                                                    // The remote rate is multiplied by 100 before
                                                    // comparing with TaxValue, so the two are on scales
                                                    // a factor of 100 apart. No match fails this line
                                                    // and clears success.
                                                    var taxrateobj = thistaxlist.Where(o => o.TaxValue == igoods.taxRate * 100).FirstOrDefault();
                                                    if (taxrateobj == null)
                                                    {
                                                        success = false;
                                                        resultlist.Add(new ResultBidMsg() { quotationGoodsId = igoods.quotationGoodsId, success = false, resultMessage = "税率错误!" });
                                                    }
                                                    else
                                                    {
                                                        thisqbobj.TaxRate = taxrateobj.TaxId;
                                                        thisqbobj.TaxUnitPrice = igoods.price;
                                                        thisqbobj.TaxUnitPriceEn = EncryptQuotePrice(thisqbobj.TaxUnitPrice, thisquoteobj.OnlinePriProBidId, thisdtoobj.OnlinePriProSupId);
                                                        thisqbobj.NotaxUnitPrice = 0;
                                                        thisqbobj.ExchangeTaxUnitPrice = 0;
                                                        thisqbobj.ExchangeNotaxUnitPrice = 0;
                                                        // The total is unit price times quote count, rounded
                                                        // to 4 places with halves away from zero; price 2.5
                                                        // and count 3 give 7.5.
                                                        thisqbobj.TaxTotalPrice = Math.Round((thisqbobj.TaxUnitPrice * thisqbobj.QuoteCount), 4, System.MidpointRounding.AwayFromZero);
                                                        thisqbobj.TaxTotalPriceEn = EncryptQuotePrice(thisqbobj.TaxTotalPrice, thisquoteobj.OnlinePriProBidId, thisdtoobj.OnlinePriProSupId);
                                                        thisqbobj.NotaxTotalPrice = 0;
                                                        thisqbobj.ExchangeTaxTotalPrice = 0;
                                                        thisqbobj.ExchangeNotaxTotalPrice = 0;

                                                        // The plain unit and total prices are cleared only
                                                        // after their encoded forms are computed from them,
                                                        // so only the encoded forms are saved.
                                                        thisqbobj.TaxUnitPrice = 0;
                                                        thisqbobj.TaxTotalPrice = 0;
                                                        upbidsobjlist.Add(thisqbobj);
                                                        resultlist.Add(new ResultBidMsg() { quotationGoodsId = igoods.quotationGoodsId, success = true, resultMessage = "报价成功!" });
                                                    }
                                                    #endregion
                                                }
                                            }
                                            else
                                            {
                                                //新增报价数据
                                                upbidsobj = new OnlinePriProSBidQuote();
                                                // A supplier with a quote header but no row for this
                                                // goods line gets a new row linked to that header.
                                                upbidsobj.OnlinePricingProjectId = projectobj.OnlinePricingProjectId;
                                                upbidsobj.OnlineSupQuoteId = thisdtoobj.OnlineSupQuoteId;
                                                upbidsobj.OnlineSupBidTendersId = 0;
                                                upbidsobj.OnlinePriProTendersId = 0;//固买报价无存在标的ID，全部填0
                                                upbidsobj.OnlinePriProBidId = thisquoteobj.OnlinePriProBidId;
                                                upbidsobj.OnlinePriProSupId = thisdtoobj.OnlinePriProSupId;

                                                // The quantity comes from the local bid row, not
                                                // from the incoming goods line.
                                                upbidsobj.QuoteCount = thisquoteobj.MaterialCount;

                                                var taxrateobj = thistaxlist.Where(o => o.TaxValue == igoods.taxRate * 100).FirstOrDefault();
                                                if (taxrateobj == null)
                                                {
                                                    success = false;
                                                    resultlist.Add(new ResultBidMsg() { quotationGoodsId = igoods.quotationGoodsId, success = false, resultMessage = "税率错误!" });
                                                    // Moves to the next goods line so no half-filled row
                                                    // is queued.
                                                    continue;
                                                }
                                                else
                                                {
                                                    upbidsobj.TaxRate = taxrateobj.TaxId;
                                                    upbidsobj.QuotePrice = 0;
                                                    upbidsobj.QuotePriceEncrypt = EncryptQuotePrice(igoods.price, thisquoteobj.OnlinePriProBidId, thisdtoobj.OnlinePriProSupId);
                                                    upbidsobj.ExchangeQuotePrice = 0;
                                                    upbidsobj.TaxUnitPrice = igoods.price;
                                                    upbidsobj.TaxUnitPriceEn = EncryptQuotePrice(upbidsobj.TaxUnitPrice, thisquoteobj.OnlinePriProBidId, thisdtoobj.OnlinePriProSupId);
                                                    upbidsobj.NotaxUnitPrice = 0;
                                                    upbidsobj.ExchangeTaxUnitPrice = 0;
                                                    upbidsobj.ExchangeNotaxUnitPrice = 0;
                                                    upbidsobj.TaxTotalPrice = Math.Round((upbidsobj.TaxUnitPrice * upbidsobj.QuoteCount), 4, System.MidpointRounding.AwayFromZero);
                                                    upbidsobj.TaxTotalPriceEn = EncryptQuotePrice(upbidsobj.TaxTotalPrice, thisquoteobj.OnlinePriProBidId, thisdtoobj.OnlinePriProSupId);
                                                    upbidsobj.NotaxTotalPrice = 0;
                                                    upbidsobj.ExchangeTaxTotalPrice = 0;
                                                    upbidsobj.ExchangeNotaxTotalPrice = 0;
                                                    upbidsobj.DeliveryDate = thisquoteobj.DeliveryDate;
                                                    upbidsobj.QuoteStatus = 1;
                                                    upbidsobj.ConsultFlag = 0;
                                                    upbidsobj.QuotePriceSort = 0;
                                                    upbidsobj.TaxTotalPriceSort = 0;
                                                    upbidsobj.NotaxTotalPriceSort = 0;
                                                    upbidsobj.AwardPrice = 0;
                                                    upbidsobj.AwardAmount = 0;
                                                    upbidsobj.AwardPercent = 0;
                                                    upbidsobj.AwardPriceSum = 0;
                                                    upbidsobj.SavingPriceSum = 0;
                                                    upbidsobj.IsAward = 0;
                                                    upbidsobj.QuoteDate = System.DateTime.Now;
                                                    upbidsobj.QuoteForm = 0;
                                                    upbidsobj.IsQuoteForm = 0;

                                                    upbidsobj.TaxUnitPrice = 0;
                                                    upbidsobj.TaxTotalPrice = 0;
                                                    // The remote quotationGoodsId is stored on the new
                                                    // row; PricingCalibration later matches rows on this
                                                    // column.
                                                    upbidsobj.QuotationGoodsId = igoods.quotationGoodsId;
                                                    inbidsobjlist.Add(upbidsobj);
                                                    resultlist.Add(new ResultBidMsg() { quotationGoodsId = igoods.quotationGoodsId, success = true, resultMessage = "报价成功!" });

                                                }




                                            }
                                        }


                                    }
                                    // Inserts and updates collected in the loop are written in one
                                    // DAO call, even when some lines failed.
                                    cydedorServiceDao.InsertOnlinePriProSBidQuote(inbidsobjlist, upbidsobjlist);

                                    #endregion


                                    #region
                                    //更新报价单总价
                                    IList<OnlineSupQuote> uquotelist = cydedorServiceDao.GetOnlineSupQuoteList(projectobj.OnlinePricingProjectId, supplierSource);
                                    // Totals are refreshed for every quote header of this source
                                    // in the project, not only for vendors in this submission.
                                    if (uquotelist.Count > 0 && success)
                                    {
                                        foreach (OnlineSupQuote thisquote in uquotelist)
                                        {
                                            int count = 0;
                                            // The DAO returns the sum and, through count, how many
                                            // goods lines that quote covers.
                                            thisquote.QuotePriceSum = cydedorServiceDao.GetQuoteTotalPrice(projectobj.OnlinePricingProjectId, thisquote.OnlineSupQuoteId, out count);
                                            // The total is encoded with the project id and quote
                                            // id, not the bid and supplier ids used for line
                                            // prices.
                                            thisquote.QuotePriceSumEncrypt = EncryptQuotePrice(thisquote.QuotePriceSum, projectobj.OnlinePricingProjectId, thisquote.OnlineSupQuoteId);
                                            // With 5 bid rows, count 5 gives "5/5" and status 1.
                                            // Count 3 gives "3/5" in a red font tag, with status 1
                                            // only if the project allows partial quotes and 0
                                            // otherwise. Count 0 always gives status 0.
                                            if (bidlist.Count == count)
                                            {
                                                thisquote.QuoteStateDesc = count.ToString() + "/" + count.ToString();
                                                thisquote.BuzStatus = 1;
                                            }
                                            else
                                            {
                                                thisquote.QuoteStateDesc = "<font color=''red''>" + count.ToString() + "/" + bidlist.Count.ToString() + "</font>";
                                                if (projectobj.PartQuoteAllow == 1 && count != 0)
                                                {
                                                    thisquote.BuzStatus = 1;
                                                }
                                                else
                                                    thisquote.BuzStatus = 0;
                                            }

                                            // Each header is saved with its own DAO call.
                                            cydedorServiceDao.UpdateOnlineSupQuote(thisquote);
                                        }
                                    }
                                    #endregion
                                }
                                else
                                {
                                    resultlist = GetResultBidMsgList(item.inquiryGoods, "商品报价数据不能为空！");
                                }
                            }
                        }
                        else
                        {
                            resultlist = GetResultBidMsgList(item.inquiryGoods, "当前项目状态不能报价！");
                        }
                    }
                    else
                    {
                        resultlist = GetResultBidMsgList(item.inquiryGoods,"当前询价项目不存在！");
                    }
                    if (resultlist != null)
                    {
                        foreach (var itemobj in resultlist)
                        {
                            bidresultlist.Add(itemobj);
                        }
                    }
                }
                catch (Exception ee)
                {
                    // On failure, each goods line of the item gets the exception message, cut to
                    // its first 50 characters. Messages collected earlier for this item are
                    // discarded, and a null goods list adds nothing.
                    foreach (var goods in item.inquiryGoods ?? new List<BidInquiryGoods>())
                    {
                        ResultBidMsg msgdata = new ResultBidMsg();
                        msgdata.quotationGoodsId = goods.quotationGoodsId;
                        msgdata.success = false;
                        msgdata.resultMessage = ee.Message.Length > 50 ? ee.Message.Substring(0, 50) : ee.Message;

                        bidresultlist.Add(msgdata);
                    }
                }
            }
            return bidresultlist;
        }

        /// <summary>
        /// 修正市场最低价（修正市场最低价）
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public WebServiceResult<string> PricingCalibration(string json)
        {
            // Forwards the original JSON unchanged to the sourcing endpoint once it names goods.
            // On success it flags the bid-quote rows of the returned goods ids as calibrated.
            WebServiceResult<string> result = new WebServiceResult<string>();
            PricingCalibration pcdata = Formatter.JsonToObject<PricingCalibration>(json);
            var header = new Eps.WebService.CydedorSouring.MySoapHeader();
            // An empty quotationGoodsId is rejected locally, with no remote call.
            if (string.IsNullOrEmpty(pcdata.quotationGoodsId))
            {
                result.code = "500";
                result.message = "询价商品id不能为空";
            }
            else
            {
                OpenService(0);
                string pcret;
                try { pcret = cydedorService.PricingCalibration(header, json); }
                finally { CloseService(0); }
                if (!string.IsNullOrEmpty(pcret) && pcret.Contains("code"))
                {
                    RePcMsg retjdata = Formatter.JsonToObject<RePcMsg>(pcret);
                    if (retjdata.code == 0)
                    {
                        result.code = "200";
                        result.message = retjdata.msg;
                        List<OracleParameter> upparams = new List<OracleParameter>();
                        // The returned ids are joined with commas and turned into bind parameters;
                        // ids 11 and 12 give IN(:p0,:p1).
                        string upsql = string.Format("update buz_online_pri_pro_s_bid_quote set Is_Pricing_Cali=1 where QUOTATION_GOODS_ID in({0})", BuildInParameters(string.Join(",", retjdata.data), upparams));
                        OraHelper.ExecuteNonQuery(OraHelper.EPSConnString, System.Data.CommandType.Text, upsql, upparams.ToArray());
                    }
                    else
                    {
                        result.code = "500";
                        result.message = retjdata.msg;
                        result.result = pcret;
                    }
                }
                else
                {
                    result.code = "500";
                    result.message = "接口返回数据错误";
                    result.result = pcret;
                }
            }
            return result;
        }

        /// <summary>
        /// 提交订单
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public WebServiceResult<string> SubmitOrder(string json)
        {
            // Sends only the order-info part of the payload to the order endpoint, with no SOAP
            // header. On success it stores the reply data on the local order through the DAO.
            WebServiceResult<string> result = new WebServiceResult<string>();
            Eps.Interface.Domain.Cydedor.CydedorOrder orderdata = Formatter.JsonToObject<Eps.Interface.Domain.Cydedor.CydedorOrder>(json);
            string datajson = Formatter.ObjectToJson(orderdata.CydedorOrderInfo);
            OpenService(1);
            string pcret;
            try { pcret = cydedorOrderService.SubmitOrder(datajson); }
            finally { CloseService(1); }
            if (!string.IsNullOrEmpty(pcret) && pcret.Contains("code"))
            {
                ReOrderMsg retjdata = Formatter.JsonToObject<ReOrderMsg>(pcret);
                // This reply type carries code as a string, so success is the text "0".
                if (retjdata != null && retjdata.code == "0")
                {
                    result.code = "200";
                    result.message = retjdata.msg;
                    result.result = pcret;
                    // Runs only after the remote side accepted the order, so a rejection leaves
                    // the local order unchanged.
                    cydedorServiceDao.UpdateOrder(retjdata.data, orderdata.orderId);
                }
                else
                {
                    result.code = "500";
                    result.message = retjdata.msg;
                    result.result = pcret;
                }
            }
            else
            {
                result.code = "500";
                result.message = "接口返回数据错误";
                result.result = pcret;
            }
            return result;
        }

        /// <summary>
        /// 备货完成通知
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public WebServiceResult<string> OrderGoodsReceive(string json)
        {
            // Forwards the original JSON to the order endpoint once an order detail id is present.
            // It writes nothing locally and only maps the reply into the result.
            WebServiceResult<string> result = new WebServiceResult<string>();
            OrderGoodsReceive orderdata = Formatter.JsonToObject<OrderGoodsReceive>(json);
            // An empty OrderDetailId is rejected locally, with no remote call.
            if (string.IsNullOrEmpty(orderdata.OrderDetailId))
            {
                result.code = "500";
                result.message = "订单明细id不能为空";
            }
            else
            {
                OpenService(1);
                string pcret;
                try { pcret = cydedorOrderService.OrderGoodsReceive(json); }
                finally { CloseService(1); }
                if (!string.IsNullOrEmpty(pcret) && pcret.Contains("code"))
                {
                    RePcMsg retjdata = Formatter.JsonToObject<RePcMsg>(pcret);
                    if (retjdata.code == 0)
                    {
                        result.code = "200";
                        result.message = retjdata.msg;
                        result.result = pcret;
                    }
                    else
                    {
                        result.code = "500";
                        result.message = retjdata.msg;
                        result.result = pcret;
                    }
                }
                else
                {
                    result.code = "500";
                    result.message = "接口返回数据错误";
                    result.result = pcret;
                }
            }
            return result;
        }

        /// <summary>
        /// 提前截标
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public WebServiceResult<string> EarlyStopInquiry(string json)
        {
            // Same pattern as OrderGoodsReceive, but on the sourcing endpoint with a header. The
            // ids field must be non-empty before any remote call is made.
            WebServiceResult<string> result = new WebServiceResult<string>();
            EarlyStopInquiry pcdata = Formatter.JsonToObject<EarlyStopInquiry>(json);
            var header = new Eps.WebService.CydedorSouring.MySoapHeader();
            if (string.IsNullOrEmpty(pcdata.ids))
            {
                result.code = "500";
                result.message = "商品id不能为空";
            }
            else
            {
                OpenService(0);
                string pcret;
                try { pcret = cydedorService.EarlyStopInquiry(header, json); }
                finally { CloseService(0); }
                if (!string.IsNullOrEmpty(pcret) && pcret.Contains("code"))
                {
                    RePcMsg retjdata = Formatter.JsonToObject<RePcMsg>(pcret);
                    if (retjdata.code == 0)
                    {
                        result.code = "200";
                        result.message = retjdata.msg;
                        result.result = pcret;
                    }
                    else
                    {
                        result.code = "500";
                        result.message = retjdata.msg;
                        result.result = pcret;
                    }
                }
                else
                {
                    result.code = "500";
                    result.message = "接口返回数据错误";
                    result.result = pcret;
                }
            }
            return result;
        }

        /// <summary>
        /// 从报价json里提取供应商列表，排重
        /// </summary>
        /// <param name="biglist">报价json</param>
        public List<BidInquiryGoods> GetInquiryGoodsList(List<BidInquiryGoods> biglist)
        {
            // Groups by all five vendor fields, not by id alone, so the same vendorId with a
            // different contact, mobile or email gives two entries. Each entry is a new object
            // carrying only those vendor fields; goods and price fields stay at their defaults.
            return biglist.GroupBy(c => new { c.vendorId, c.vendorName, c.contacts, c.vendorMobile, c.vendorEmail })
                          .Select(g => new BidInquiryGoods() { vendorId = g.Key.vendorId, vendorName = g.Key.vendorName, contacts = g.Key.contacts, vendorMobile = g.Key.vendorMobile, vendorEmail = g.Key.vendorEmail })
                          .ToList();
        }

        /// <summary>
        /// 加密报价
        /// </summary>
        /// <param name="encryQuotePrice">报价</param>
        /// <param name="prefix">bidID/固定不变</param>
        /// <param name="addArgs">供应商id/固定不变</param>
        /// <returns></returns>
        public string EncryptQuotePrice(double encryQuotePrice, int prefix, int addArgs)
        {
            // Adds addArgs to the price, formats the sum with double.ToString under the current
            // culture, and puts the prefix digits in front. Price 12.5, prefix 100 and addArgs 7
            // give "100" + "19.5" = "10019.5".
            return prefix.ToString() + (encryQuotePrice + addArgs).ToString();
        }
        /// <summary>
        /// 取消订单
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public WebServiceResult<string> CancelOrder(string json)
        {
            // Forwards the original JSON to the order endpoint's RefundOrder and writes the raw
            // reply through TxtHelper. On success it sets status 106 on contract details whose
            // sub-order number appears in orderIds.
            WebServiceResult<string> result = new WebServiceResult<string>();
            CancelOrder orderdata = Formatter.JsonToObject<CancelOrder>(json);
            // Only JSON that deserializes to null is rejected; an empty orderIds still reaches the
            // remote call.
            if (orderdata == null)
            {
                result.code = "500";
                result.message = "订单数据不能为空";
            }
            else
            {
                OpenService(1);
                string pcret;
                try { pcret = cydedorOrderService.RefundOrder(json); }
                finally { CloseService(1); }
                // The raw reply is written out before it is checked, so failed replies are
                // recorded too.
                TxtHelper.WriteTxt("", pcret);
                if (!string.IsNullOrEmpty(pcret) && pcret.Contains("code"))
                {
                    ReCOMsg retjdata = Formatter.JsonToObject<ReCOMsg>(pcret);
                    if (retjdata != null && retjdata.code == 0)
                    {
                        result.code = "200";
                        result.message = retjdata.msg;
                        result.result = pcret;
                        List<OracleParameter> sqlparams = new List<OracleParameter>();
                        // orderIds is converted with Convert.ToString before splitting, so a null
                        // value becomes a single empty parameter.
                        string sql = string.Format("update buz_contract_detail set QCT_ORDER_DETAIL_STATUS=106 where JD_SUB_ORDER_NUMBER in({0})", BuildInParameters(Convert.ToString(orderdata.orderIds), sqlparams));
                        OraHelper.ExecuteNonQuery(OraHelper.EPSConnString, System.Data.CommandType.Text, sql, sqlparams.ToArray());
                    }
                    else
                    {
                        result.code = "500";
                        result.message = retjdata.msg;
                        result.result = pcret;
                    }
                }
                else
                {
                    result.code = "500";
                    result.message = "接口返回数据错误";
                    result.result = pcret;
                }
            }
            return result;
        }

        /// <summary>
        /// 同意取消
        /// </summary>
        /// <param name="orderDetailId"></param>
        /// <returns></returns>
        public resultResult AgreeCancelOrder(string orderDetailId)
        {
            // Makes no remote call: it sets status 7 on the listed contract details and reports
            // success. The defaults set here form the failure reply and are overwritten only when
            // ids are given.
            resultResult result = new resultResult();
            result.success = false;
            result.resultCode = "002";
            result.resultMessage = "服务器异常！";
            if (!string.IsNullOrEmpty(orderDetailId))
            {
                List<OracleParameter> sqlparams = new List<OracleParameter>();
                string sql = string.Format("update buz_contract_detail set QCT_ORDER_DETAIL_STATUS=7 where QCT_ORDER_DETAIL_ID in({0})", BuildInParameters(orderDetailId, sqlparams));
                OraHelper.ExecuteNonQuery(OraHelper.EPSConnString, System.Data.CommandType.Text, sql, sqlparams.ToArray());

                // Success is reported once the update returns, whether or not any row matched.
                result.success = true;
                result.resultCode = "";
                result.resultMessage = "取消成功!";
            }
            else
            {
                result.resultCode = "002";
                result.resultMessage = "接收信息不能为空";
            }
            return result;

        }

        private string sapUserName = "";
        private string sapPassword = "";

        private CydedorService()
        {
        }

        /// <summary>
        /// Double-checked locking. The outer check skips the lock once the instance exists; the
        /// inner check stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static CydedorService GetInstance()
        {
            if (mySingleton == null)
            {
                lock (locker)
                {
                    if (mySingleton == null)
                    {
                        mySingleton = new CydedorService();
                    }
                }
            }
            return mySingleton;
        }

        /// <summary>
        /// The DAOs are created once at type initialization and are shared by every thread, every
        /// instance method and the static config properties.
        /// </summary>
        public static ICydedorServiceDao cydedorServiceDao = DaoFactory.GetDao<ICydedorServiceDao>("CydedorServiceDao");
        public static ISchemaTaskDao schemaTaskDao = DaoFactory.GetDao<ISchemaTaskDao>("SchemaTaskDao");
        /// <summary>
        /// Lock object used only by GetInstance. As a static readonly field it exists before the
        /// first GetInstance call.
        /// </summary>
        private static readonly object locker = new object();
    }
}
