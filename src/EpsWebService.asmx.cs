/*
 * Exposes a set of web operations through which EPS exchanges materials, orders, invoices,
 * suppliers, purchase requests, tendering data and dashboard figures with outside systems. Most
 * operations follow one shape: build a WebServiceResult envelope, check the SOAP header token with
 * SecurityUtils.CheckTokenHeader(MyHeader), turn the JSON argument into DTOs with Formatter, hand
 * them to one of the static DAOs or services, map any exception to code "500", and in finally
 * serialize the envelope and write a call record through serviceRecordDao. The static fields are
 * created once and shared by every request. The pull-style sync methods read a stored checkpoint
 * per function id, walk forward one day at a time up to now, and store the checkpoint again after
 * each day, so an interrupted run resumes from the last day that finished.
 */
using Eps.Interface.Domain.SapDTO;
using Eps.WebService.Dao;
using Eps.WebService.CydedorService;
using Eps.WebService.Helper;
using Eps.WebService.OaService;
using Eps.WebService.SapService;
using Eps.WebService.SapService.Service;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
using WonderFramework.Common.Utility;
using WonderFramework.Domain.DTO;

namespace Eps.WebService
{
    /// <summary>
    /// EpsWebService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class EpsWebService : System.Web.Services.WebService
    {
        #region 定义变量

        /// <summary>
        /// Static, so these DAOs and services are built once when the class is first used and then
        /// shared by all requests on all threads; an exception thrown by any of these initializers
        /// surfaces as a TypeInitializationException and makes every operation of the class
        /// unusable.
        /// </summary>
        static IServiceSyncRecordDao serviceRecordDao = DaoFactory.GetDao<IServiceSyncRecordDao>("ServiceSyncRecordDao");
        static ISapServiceDao sapServiceDao = DaoFactory.GetDao<ISapServiceDao>("SapServiceDao");
        static IOaDao oaDao = DaoFactory.GetDao<IOaDao>("OaDao");
        static ITenderingDao tenderingDao = DaoFactory.GetDao<ITenderingDao>("TenderingDao");
        static IEchartsDao echartsDao = DaoFactory.GetDao<IEchartsDao>("EchartsDao");
        /// <summary>
        /// Every outbound call that goes through sapService in the methods below, and every pull of
        /// remote data in the day-by-day sync loops, uses this one instance obtained from
        /// SapDebugService.GetInstance().
        /// </summary>
        static ISapService sapService = SapDebugService.GetInstance();
        static IAZTSealCodeDao aZTSealCodeDao = DaoFactory.GetDao<IAZTSealCodeDao>("AZTSealCodeDao");
        /// <summary>
        /// Single shared instance for the cydedorService operations; it also supplies the
        /// per-method keys that SupplierBidDataToEPS and CydedorToAgreeCancelOrder compare against
        /// the caller's token.
        /// </summary>
        static ICydedorService cydedorService = CydedorService.Service.CydedorService.GetInstance();
        static IMeetingDao meetingDao = DaoFactory.GetDao<IMeetingDao>("MeetingDao");
        /// <summary>
        /// Unlike the other fields this one is constructed directly rather than taken from
        /// DaoFactory or a GetInstance call; SendToOaAudit is its only user.
        /// </summary>
        static IOAService oaService = new OaService.Service.OASeeyonService();
        #endregion


        #region WebService方法
        /// <summary>
        /// ASMX fills this property from the incoming SOAP header only for operations marked
        /// [SoapHeader("MyHeader")]; every token check below reads it, so an operation that checks
        /// the token must keep that attribute.
        /// </summary>
        public SecurityUtils.MySoapHeader MyHeader { get; set; }
        /// <summary>
        /// Placeholder element type for envelopes that carry no real payload: most methods only
        /// ever assign an empty List&lt;data&gt; on failure, and HelloWorld is the one place an
        /// element is added.
        /// </summary>
        class data
        {
            public string name { get; set; }

        }
        /// <summary>
        /// Receives material records pushed by an outside system and stores them; the response is
        /// the serialized envelope, and each call, successful or not, is logged with the raw
        /// request JSON and the response JSON.
        /// </summary>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "外部系统调用物料接口")]
        public string EpsMaterialAPI(string json)
        {
            // result stays null on success and on token failure; only the catch path sets it, to
            // an empty list.
            WebServiceResult<List<data>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<List<data>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    // A JSON body of null deserializes to a null list, so the Count check below
                    // throws and the catch turns it into code "500" with the exception message.
                    List<SapMaterialDTO> entity = Formatter.JsonToObject<List<SapMaterialDTO>>(json);
                    // An empty array skips the write but still answers "200", so callers cannot
                    // tell an empty push from a stored one.
                    if (entity.Count > 0)
                    {
                        sapServiceDao.WriteSapMaterialList(entity);
                    }
                    // Code and message are set only after the write returns, so a failing write
                    // never reports "200".
                    webServiceResult.code = "200";
                    webServiceResult.message = "成功";

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                syncResult = "执行失败" ;

            }
            finally
            {
                // finally runs on every path, including token failure, so every call produces one
                // sync record; outJson is computed here so the same text is both logged and
                // returned.
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EpsMaterialAPI", "外部系统", "EPS", syncResult, json, outJson, webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// 同步物料信息
        /// </summary>
        /// <param name="pkId"></param>
        /// <returns>同步反馈</returns>
        [WebMethod(Description = "同步SAP物料信息")]
        public string SyncSapMaterial(int pkId)
        {
            // Key under which sapServiceDao stores the last synced time for materials; GetSyncTime
            // and SetSyncTime must use the same key for the loop to resume correctly.
            string funcid = "Base_Material";
            WebServiceResult<List<data>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<List<data>>();
            // The envelope is preset to "200"/"执行成功" because the success path below never touches
            // code or message; only the catch block changes them.
            webServiceResult = new WebServiceResult<List<data>>()
            {
                code = "200",
                message = "执行成功"
            };
            string syncResult = "执行成功";
            string outJson = "";
            string syncData = "";
            try
            {
                // Start of the pull window, read from the stored checkpoint for this function id.
                DateTime syncTime = sapServiceDao.GetSyncTime(funcid);
                DateTime currentTime = DateTime.Now;
                // Passed by ref into every daily call, so whatever GetSapMaterialList writes into
                // it carries over into the next day's request.
                string MaterialType = "";
                // Steps one day at a time while the cursor is not after now; the ToString/Parse
                // round trip drops fractional seconds. Example: checkpoint three days ago at
                // 08:00:00.750 and now today at 09:00 gives four calls, at 08:00:00 on each of the
                // four days, and the loop stops once the cursor reaches tomorrow 08:00.
                for (; syncTime <= currentTime; syncTime = DateTime.Parse(syncTime.ToString()).AddDays(1))
                {
                    // The same day is passed as both the from and the to date, so each request
                    // asks for a single day's changes.
                    IList<Eps.Interface.Domain.SapDTO.SapMaterialDTO> list = sapService.GetSapMaterialList(DateTime.Parse(syncTime.ToString()), DateTime.Parse(syncTime.ToString()), ref MaterialType, "");
                    // Overwritten on every pass, so the sync record ends up holding only the last
                    // day's material list.
                    syncData = Formatter.ObjectToJson(list);
                    if (list.Count > 0)
                    {
                        sapServiceDao.WriteSapMaterialList(list);        //将SAP物料数据写入EPS
                    }
                    // The checkpoint moves forward after each day. If a later day throws, the
                    // stored value still names the last finished day, and the next run starts
                    // again from that day, fetching it a second time.
                    sapServiceDao.SetSyncTime(funcid, DateTime.Parse(syncTime.ToString()), false);
                }
            }
            catch (Exception ex)
            {

                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                syncResult = "执行失败";
                // Rethrown after the envelope is marked as failed, so the caller gets a SOAP fault
                // instead of the JSON; finally still runs first and records the failure.
                throw ex;

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SyncSapMaterial", "EPS", "SAP", syncResult, "", syncData, webServiceResult.message);
            }

            return outJson;
        }

        /// <summary>
        /// 同步汇率数据
        /// </summary>
        /// <param name="pkId"></param>
        /// <returns></returns>
        [WebMethod(Description = "同步SAP汇率信息")]
        public string SyncCurrencyRateInfo(int pkId)
        {

            // On success code is never assigned here; only the catch path sets "500".
            WebServiceResult<List<data>> webServiceResult = new WebServiceResult<List<data>>();
            string syncResult = "执行成功";
            string jsonstr = "";
            string syncData = "";
            // First day of the current month as yyyyMM01; for example, any day in March produces a
            // string ending in 0301, so each run asks for rates from the start of the month.
            string strFromYear = DateTime.Now.ToString("yyyyMM01");
            List<SapCurrencyRate> listSyncInfo = new List<SapCurrencyRate>();
            try
            {
                listSyncInfo = sapService.GetCurrencyRateInfo(strFromYear).ToList();
                // An empty result skips both the write and the serialization, so the sync record's
                // data field stays "".
                if (listSyncInfo.Count > 0)
                {
                    sapServiceDao.WriteSapCurrencyRateInfo(listSyncInfo);   //将SAP汇率数据写入EPS汇率表
                    syncData = Formatter.ObjectToJson(listSyncInfo);
                }
            }
            catch (Exception ex)
            {

                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                syncResult = "执行失败";
                // Rethrown like SyncSapMaterial, so failures reach the caller as SOAP faults after
                // finally has logged them.
                throw ex;

            }
            finally
            {
                jsonstr = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SyncCurrencyRateInfo", "EPS", "SAP", syncResult, "", syncData, webServiceResult.message);
            }
            return jsonstr;
        }

        /// <summary>
        /// 同步数据字典
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "同步SAP数据字典")]
        public string SyncDictionaryInfo(int pkId = 0)
        {
            WebServiceResult<List<data>> webServiceResult = new WebServiceResult<List<data>>();
            string syncResult = "执行成功";
            string jsonstr = "";

            // Starts as an empty list so that finally can still serialize something when
            // GetDictionaryInfo throws before assigning it.
            IList<Entity.SapDictionary> entityList = new List<Entity.SapDictionary>();
            try
            {
                entityList = sapService.GetDictionaryInfo();       //获取SAP数据字典
                // Written without a Count check, unlike the material and rate syncs, so an empty
                // dictionary result still reaches the DAO.
                sapServiceDao.WriteSapDictionaryInfo(entityList);    //将SAP数据字典写入EPS

            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                // The stack trace, not the message, goes into the logged result text, while the
                // envelope carries ex.Message.
                syncResult = "执行失败：失败原因：" + ex.StackTrace;
                throw ex;

            }
            finally
            {
                jsonstr = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SyncDictionaryInfo", "EPS", "SAP", syncResult, "", Formatter.ObjectToJson(entityList), "");
            }
            return jsonstr;
        }
        /// <summary>
        /// 同步供应商扩展
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "同步供应商扩展")]
        public string EpsToSAP_SupExtend(string json)
        {
            // Outbound supplier extension: the envelope returned by sapService replaces the local
            // one wholesale, so its code, message and result pass straight back to the caller.
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    SupplierSapInfoDTO entity = WonderFramework.Common.Utility.Formatter.JsonToObject<SupplierSapInfoDTO>(json);
                    // The request goes out as one SupplierSapInfoDTO; how it is split or validated
                    // is up to sapService.EpsToSAP_SupExtend.
                    webServiceResult = sapService.EpsToSAP_SupExtend(entity);

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = "";
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EpsToSAP_SupExtend", "EPS", "SAP", syncResult, json, Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }

        [SoapHeader("MyHeader")]
        [WebMethod(Description = "写入sap供应商")]
        public string SyncSAPSupplier(string json)
        {
            // Same shape as EpsToSAP_SupExtend but routed to sapService.SyncSupplierForSap; the
            // service's envelope is returned unchanged.
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    SupplierSapInfoDTO entity = WonderFramework.Common.Utility.Formatter.JsonToObject<SupplierSapInfoDTO>(json);
                    webServiceResult = sapService.SyncSupplierForSap(entity);

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = "";
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SyncSAPSupplier", "EPS", "SAP", syncResult, json, Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;

        }
        /// <summary>
        /// 供应商冻结/解冻写SAP
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "供应商冻结/解冻写SAP")]
        public string EpsSupplierStatusToSap(string json)
        {
            // Sends each supplier status row separately and reports which rows went through:
            // result lists the DetailId of each row answered "S", and the messages from other rows
            // are appended to message.
            WebServiceResult<IList<int>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<IList<int>>();
            string syncResult = "执行成功";
            string outJson = "";
            // Cleared by any row that does not answer "S"; an empty input list leaves it true,
            // giving "200" with an empty result.
            bool isFull = true;
            // Declared outside the try so the catch block can still return the ids of rows that
            // succeeded before an exception.
            List<int> result = new List<int>();
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    IList<SapSupplierStatusDTO> entityList = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<SapSupplierStatusDTO>>(json);
                    foreach (SapSupplierStatusDTO entity in entityList)
                    {
                        string sapResult = sapService.SyncSupplierStatusForSap(entity);
                        // Only the exact string "S" counts as success; any other reply is treated
                        // as an error text.
                        if (sapResult == "S")
                        {
                            result.Add(entity.DetailId);
                        }
                        else
                        {
                            // Appended with no separator; message starts out null, which C#
                            // concatenation treats as "". Example: three rows where the second
                            // answers "E1" give result [id1, id3], message "E1" and code "500".
                            webServiceResult.message += sapResult;
                            isFull = false;
                        }
                    }

                    // Partial success still yields "500", so callers should read result to learn
                    // which rows were applied rather than rely on the code alone.
                    if (isFull)
                    {
                        webServiceResult.code = "200";
                    }
                    else
                    {
                        webServiceResult.code = "500";
                    }
                    webServiceResult.result = result;

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = result;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EpsSupplierStatusToSap", "EPS", "SAP", syncResult, json, Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// 定价结果传给SAP
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "定价结果写SAP")]
        public string EpsAwardPriceToSap(string json)
        {
            // Ids of price rows that were accepted; kept outside the try so a mid-loop exception
            // still returns the ones already done.
            List<int> listOk = new List<int>();
            WebServiceResult<IList<int>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<IList<int>>();
            string syncResult = "执行成功";
            string outJson = "";
            bool isFull = true;
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    // Same per-row pattern as EpsSupplierStatusToSap, but it sends award prices
                    // and collects SapPriceAdjustDetailId values.
                    IList<SapAwardPriceDTO> entityList = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<SapAwardPriceDTO>>(json);
                    foreach (SapAwardPriceDTO entity in entityList)
                    {
                        string result = sapService.SyncAwardPriceForSap(entity);
                        // "S" marks a row as accepted; any other reply is treated as error text
                        // and appended to the message.
                        if (result == "S")
                        {
                            listOk.Add(entity.SapPriceAdjustDetailId);
                        }
                        else
                        {
                            webServiceResult.message += result;
                            isFull = false;
                        }
                    }
                    
                    // "200" only when every row was accepted; an empty list also gives "200".
                    if (isFull)
                    {
                        webServiceResult.code = "200";
                    }
                    else
                    {
                        webServiceResult.code = "500";
                    }
                    webServiceResult.result = listOk;

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = listOk;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EpsAwardPriceToSap", "EPS", "SAP", syncResult, json, Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// 外部系统调用订单接口写入EPS
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "外部系统调用订单接口写入EPS")]
        [SoapHeader("MyHeader")]
        public string SyncSapOrderInfo(string json)
        {
            // Inbound purchase orders from an outside system written straight into EPS.
            WebServiceResult<List<data>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<List<data>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    IList<GetSapOrderDTO> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<GetSapOrderDTO>>(json);
                    // No empty-list check here, unlike EpsMaterialAPI, so an empty array still
                    // calls the DAO.
                    sapServiceDao.WriteSapOrderList(entity);
                    webServiceResult.code = "200";
                    webServiceResult.message = "成功";

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SyncSapOrderInfo", "外部系统", "EPS", syncResult, json, outJson, webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// 受理采购订单写入SAP
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "EPS受理订单写入到SAP")]
        [SoapHeader("MyHeader")]
        public string EPS2SAP_AcceptOrRefusePurchaseOrder(string json)
        {

            // Outbound order acceptance or refusal; the raw string from sapService is returned in
            // result while code is left unset on success.
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    SapOrderLock entity = WonderFramework.Common.Utility.Formatter.JsonToObject<SapOrderLock>(json);
                    string result = sapService.SyncPurchaseOrderLockForSap(entity);
                    // message is set to the local success text whatever the returned string says;
                    // callers need to inspect result for the remote outcome.
                    webServiceResult.message = syncResult;
                    webServiceResult.result = result;
                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = "";
                // On failure the stack trace is appended to the returned message as well as
                // written to the log result.
                syncResult = "执行失败：失败原因：" + ex.StackTrace;
                webServiceResult.message += syncResult;
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EPS2SAP_AcceptOrRefusePurchaseOrder", "EPS", "SAP", syncResult, json, Formatter.ObjectToJson(webServiceResult), "");
            }
            return outJson;
        }
        /// <summary>
        /// 询价订单写入SAP
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "修改和新增调用同一接口")]
        public string EpsToSAP_PO(string json)
        {
            // Creating and changing a purchase order both come here; the envelope from
            // sapService.EpsToSAP_PO is passed back unchanged.
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {

                    SapOrderDTO entity = WonderFramework.Common.Utility.Formatter.JsonToObject<SapOrderDTO>(json);
                    webServiceResult = sapService.EpsToSAP_PO(entity);

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = "";
                // The stack trace goes only into the log result; the caller sees ex.Message alone.
                syncResult = "执行失败：失败原因：" + ex.StackTrace;

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EpsToSAP_PO", "EPS", "SAP", syncResult, json, Formatter.ObjectToJson(webServiceResult), "");
            }
            return outJson;

        }

        /// <summary>
        /// 订单行收货已完成和取消收货 
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "订单行收货已完成和取消收货完成，由SAP实时调用EPS接口，处理订单行状态，如收货完成则将订单行状态置为关闭，取消收货完成则取消订单行关闭")]
        public string SAP2EPS_OrderDetailReceive(string json)
        {
            // Inbound receipt-complete / receipt-cancelled notices for order lines, stored by
            // sapServiceDao.WriteSapOrderDetailReceiveStatus.
            WebServiceResult<List<data>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<List<data>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    // The same SapOrderDetailReceive list type is used by the outbound
                    // EPS2SAP_OrderDetailReceive, so the two directions share one JSON shape.
                    IList<SapOrderDetailReceive> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<SapOrderDetailReceive>>(json);

                    sapServiceDao.WriteSapOrderDetailReceiveStatus(entity);
                    webServiceResult.code = "200";
                    webServiceResult.message = "执行成功";


                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SAP2EPS_OrderDetailReceive", "外部系统", "EPS", syncResult, json, outJson, webServiceResult.message);
            }
            return outJson;
        }

        /// <summary>
        /// 订单行收货已完成和取消收货 
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "订单行收货已完成和取消收货完成，由EPS实时调用SAP，订单行关闭或开启时调用")]
        public string EPS2SAP_OrderDetailReceive(string json)
        {
            // Outbound counterpart of SAP2EPS_OrderDetailReceive: EPS pushes order-line close or
            // reopen status through sapService.EpsToSAP_OrderDetailClosed.
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    IList<SapOrderDetailReceive> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<SapOrderDetailReceive>>(json);

                    webServiceResult = sapService.EpsToSAP_OrderDetailClosed(entity);
                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = "";
                syncResult = "执行失败：失败原因：" + ex.StackTrace;
                // Rethrown, so unlike most push operations a failure here ends in a SOAP fault
                // rather than a "500" JSON reply; finally still logs it.
                throw ex;

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EPS2SAP_OrderDetailReceive", "EPS", "SAP", syncResult, json, outJson, "");
            }
            return outJson;
        }
        /// <summary>
        /// 外部系统调用收货入库接口
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "外部系统调用收货入库接口")]
        [SoapHeader("MyHeader")]
        public string SAP2EPS_ReadInStorage(string json)
        {
            // Inbound goods-receipt (stock entry) records from an outside system.
            WebServiceResult<List<data>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<List<data>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    List<InStorage> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<List<InStorage>>(json);
                    // An empty list skips the write but the reply is still "200".
                    if (entity.Count > 0)
                    {
                        sapServiceDao.WriteSapInstorageList(entity);
                    }
                    webServiceResult.code = "200";
                    webServiceResult.message = "成功";

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SAP2EPS_ReadInStorage", "外部系统", "EPS", syncResult, json, outJson, webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// EPS发票申报单写入SAP
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "EPS发票申报单写入SAP")]
        public string EPS2SAP_Invoice(string json)
        {
            // Outbound invoice declaration; when the service reports anything other than "200",
            // the code is normalized to "500" and the per-line messages are folded into message.
            WebServiceResult<IList<InvoiceResMessage>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<IList<InvoiceResMessage>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {

                    InvoiceDTO entity = WonderFramework.Common.Utility.Formatter.JsonToObject<InvoiceDTO>(json);
                    webServiceResult = sapService.EPS2SAP_Invoice(entity);
                    // Every non-"200" code, whatever its value, becomes "500" for the caller.
                    if (webServiceResult.code != "200")
                    {
                        webServiceResult.code = "500";
                        // The null and Count guard lets a failed reply with no line messages pass
                        // through with only the code changed.
                        if (webServiceResult.result != null && webServiceResult.result.Count > 0)
                        {
                            foreach (InvoiceResMessage resMessage in webServiceResult.result)
                            {
                                // Each line message is followed by ";". Example: message null plus
                                // lines "a" and "b" gives "a;b;".
                                webServiceResult.message += resMessage.Message + ";";
                            }
                        }

                    }
                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                // The catch leaves result as it was; only code and message change, and the stack
                // trace goes only to the log.
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                syncResult = "执行失败：失败原因：" + ex.StackTrace;

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EPS2SAP_Invoice", "EPS", "SAP", syncResult, json, Formatter.ObjectToJson(webServiceResult), "");
            }
            return outJson;
        }

        /// <summary>
        /// 外部系统调用采购申请写入接口
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "外部系统调用采购申请写入接口")]
        public string EpsReadPurchasePlanAPI(string json)
        {
            // Inbound purchase requests pushed by an outside system; the pull counterpart is
            // SAP2EPS_ReadPurchasePlan.
            WebServiceResult<List<data>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<List<data>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    List<SapPlan> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<List<SapPlan>>(json);
                    // An empty array skips the write and still answers "200".
                    if (entity.Count > 0)
                    {
                        sapServiceDao.WriteSapPurchasePlan(entity);
                    }
                    webServiceResult.code = "200";
                    webServiceResult.message = "成功";

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EpsReadPurchasePlanAPI", "外部系统", "EPS", syncResult, json, outJson, webServiceResult.message);
            }
            return outJson;
        }

        [WebMethod(Description = "EPS读取SAP采购申请数据")]
        public string SAP2EPS_ReadPurchasePlan(int pkId)
        {
            // Preset to success because nothing on the success path below changes code or message.
            WebServiceResult<string> webServiceResult = new WebServiceResult<string>()
            {
                code = "200",
                message = "执行成功"
            };
            string syncResult = "执行成功";
            string outJson = "";
            List<SapPlan> result = new List<SapPlan>();
            try
            {
                // Checkpoint key for purchase requests, separate from the material key, so the two
                // syncs advance independently.
                string funcid = "Buz_Purchase_Request_Material";
                DateTime syncTime = sapServiceDao.GetSyncTime(funcid);
                DateTime currentTime = DateTime.Now;
                // These filters stay "" on every pass, so each daily call is narrowed only by the
                // date argument.
                string ReqType = "";
                string Budat = "";
                string FrgRel = "";
                string Emails = "";
                string Matnr = "";
                string ReqId = "";
                string ReqItem = "";
                // Same day-by-day walk as SyncSapMaterial: it starts at the stored checkpoint,
                // steps one day at a time, and the ToString/Parse round trip drops fractional
                // seconds.
                for (; syncTime <= currentTime; syncTime = DateTime.Parse(syncTime.ToString()).AddDays(1))
                {
                    // Replaced on each pass, so after the loop result holds only the last day's
                    // rows, and that is what finally logs.
                    result = sapService.GetSapPurchasePlan(ReqType, syncTime, Budat, FrgRel, Emails, Matnr, ReqId, ReqItem, "").ToList();
                    if (result.Count > 0)
                    {

                        sapServiceDao.WriteSapPurchasePlan(result);
                    }
                    // Stored after each day, so a failure keeps the last finished day as the
                    // restart point.
                    sapServiceDao.SetSyncTime(funcid, DateTime.Parse(syncTime.ToString()), false);
                }
            }
            catch (Exception ex)
            {
                // Unlike SyncSapMaterial there is no rethrow here; a failure comes back as a "500"
                // JSON reply.
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = "";
                syncResult = "执行失败";
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SAP2EPS_ReadPurchasePlan", "EPS", "SAP", syncResult, "", Formatter.ObjectToJson(result), webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// SAP将已推送到EPS的采购申请撤回
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "SAP将已推送到EPS的采购申请撤回")]
        [SoapHeader("MyHeader")]
        public string SAP2EPS_RevokePurchasePlan(string json)
        {
            // Inbound withdrawal of purchase requests already pushed to EPS; the DAO returns one
            // PRMessage per handled request, and those messages are returned as result.
            WebServiceResult<IList<PRMessage>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<IList<PRMessage>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    IList<RevokePR> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<RevokePR>>(json);
                    //撤回将虚拟PR置为废弃，释放占用数量，将获取PR时产生的数据标记为已过期
                    IList<PRMessage> result = sapServiceDao.RevokeSapPurchasePlan(entity);
                    // "200" is set whenever the DAO returns without throwing; per-request outcomes
                    // are only in the PRMessage list.
                    webServiceResult.code = "200";
                    webServiceResult.message = "成功";
                    webServiceResult.result = result;

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<PRMessage>();
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SAP2EPS_RevokePurchasePlan", "外部系统", "EPS", syncResult, json, outJson, webServiceResult.message);
            }
            return outJson;
        }

        /// <summary>
        /// EPS受理采购申请写入SAP
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "EPS受理采购申请写入到SAP")]
        [SoapHeader("MyHeader")]
        public string EPS2SAP_AcceptPurchasePlan(string json)
        {
            // Token check is inverted compared with the methods above, but the outcome is the
            // same: failure fills code and message, success calls the service.
            WebServiceResult<IList<string>> webServiceResult = new WebServiceResult<IList<string>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    IList<AcceptPR> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<AcceptPR>>(json);
                    // The strings returned by sapService.SyncAcceptPurchasePlanForSap become
                    // result unchanged, and code is "200" whenever the call returns without
                    // throwing.
                    IList<string> result = sapService.SyncAcceptPurchasePlanForSap(entity);
                    webServiceResult.message = syncResult;
                    webServiceResult.code = "200";
                    webServiceResult.result = result;
                }

            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<string>();
                syncResult = "执行失败：失败原因：" + ex.StackTrace;
                webServiceResult.message += syncResult;
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EPS2SAP_AcceptPurchasePlan", "EPS", "SAP", syncResult, json, Formatter.ObjectToJson(webServiceResult), "");
            }
            return outJson;
        }

        /// <summary>
        /// EPS送货通知单写入SAP
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "EPS送货通知单写入SAP")]
        [SoapHeader("MyHeader")]
        public string EPS2SAP_DeliveryNotice(string json)
        {
            // Outbound delivery notice; the reply carries a DeliveryNoticeResult with the remote
            // document number and any error texts.
            WebServiceResult<DeliveryNoticeResult> webServiceResult = new WebServiceResult<DeliveryNoticeResult>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    IList<DeliveryNotice> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<DeliveryNotice>>(json);
                    // code is "200" whenever the call returns; callers must check
                    // result.ErrorMsgList for rejected lines.
                    DeliveryNoticeResult result = sapService.SyncDeliveryNoticeForSap(entity);
                    webServiceResult.message = syncResult;
                    webServiceResult.result = result;
                    webServiceResult.code = "200";
                }

            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                // A fresh DeliveryNoticeResult comes with an empty ErrorMsgList from its
                // constructor, so the failure reply serializes an empty list rather than null.
                webServiceResult.result = new DeliveryNoticeResult();
                syncResult = "执行失败：失败原因：" + ex.StackTrace;
                webServiceResult.message += syncResult;
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EPS2SAP_DeliveryNotice", "EPS", "SAP", syncResult, json, Formatter.ObjectToJson(webServiceResult), "");
            }
            return outJson;
        }
        /// <summary>
        /// 当EPS占用入库凭证时，则SAP禁止冲销相关入库凭证
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "当EPS占用入库凭证时，则SAP禁止冲销相关入库凭证")]
        [SoapHeader("MyHeader")]
        public string EPS2SAP_InStorageLock(string json)
        {
            // Outbound lock of goods-receipt documents held by EPS, sent through
            // sapService.SyncInStorageLockForSap.
            WebServiceResult<IList<string>> webServiceResult = new WebServiceResult<IList<string>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    IList<InStorage> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<InStorage>>(json);
                    IList<string> result = sapService.SyncInStorageLockForSap(entity);
                    // Only message and result are set on success; code remains unassigned here.
                    webServiceResult.message = syncResult;
                    webServiceResult.result = result;
                }

            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<string>();
                syncResult = "执行失败：失败原因：" + ex.StackTrace;
                webServiceResult.message += syncResult;
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EPS2SAP_InStorageLock", "EPS", "SAP", syncResult, json, Formatter.ObjectToJson(webServiceResult), "");
            }
            return outJson;
        }
        /// <summary>
        /// 把发票冲销状态更新到EPS
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "外部系统返回EPS发票冲销状态接口")]
        [SoapHeader("MyHeader")]
        public string SAP2EPS_InvoiceReversal(string json)
        {
            // Invoice reversal status coming in; it is applied through sapServiceDao, a database
            // write, rather than through sapService.
            WebServiceResult<IList<InvoiceResMessage>> webServiceResult = new WebServiceResult<IList<InvoiceResMessage>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    InvoiceReversal entity = WonderFramework.Common.Utility.Formatter.JsonToObject<InvoiceReversal>(json);
                    // The DAO returns one InvoiceResMessage per handled invoice, and they are
                    // passed back as result.
                    IList<InvoiceResMessage> result = sapServiceDao.SyncInvoiceReversalForSap(entity);
                    webServiceResult.message = syncResult;
                    webServiceResult.code = "200";
                    webServiceResult.result = result;
                }

            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<InvoiceResMessage>();
                syncResult = "执行失败：失败原因：" + ex.StackTrace;
                webServiceResult.message += syncResult;
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SAP2EPS_InvoiceReversal", "SAP", "EPS", syncResult, json, Formatter.ObjectToJson(webServiceResult), "");
            }
            return outJson;
        }
        /// <summary>
        /// SAP将付款凭证写入EPS
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "将SAP付款信息对应的发票付款情况传给EPS")]
        [SoapHeader("MyHeader")]
        public string SAP2EPS_Payment(string json)
        {
            // Payment records coming in, written through sapServiceDao, with per-invoice
            // PaymentMessage replies.
            WebServiceResult<IList<PaymentMessage>> webServiceResult = new WebServiceResult<IList<PaymentMessage>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    IList<Payment> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<Payment>>(json);
                    // On success only code and result are set; message is left as constructed.
                    IList<PaymentMessage> result = sapServiceDao.SyncPaymentForSap(entity);
                    webServiceResult.code = "200";
                    webServiceResult.result = result;
                }

            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<PaymentMessage>();
                syncResult = "执行失败：失败原因：" + ex.StackTrace;
                webServiceResult.message += syncResult;
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SAP2EPS_Payment", "SAP", "EPS", syncResult, json, Formatter.ObjectToJson(webServiceResult), "");
            }
            return outJson;
        }

        /// <summary>
        /// Payload type for EPS2SAP_DeliveryNotice replies; it is public so the generic envelope
        /// can carry it.
        /// </summary>
        public class DeliveryNoticeResult
        {
            public DeliveryNoticeResult()
            {
                // Initialized so the list serializes as [] instead of null when no errors were
                // collected.
                ErrorMsgList = new List<string>();
            }

            public string SapCertNo { get; set; }

            public IList<string> ErrorMsgList { get; set; }
        }
        /// <summary>
        /// SAP读指定工厂，停积日期，物料的实时库存；
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "EPS读取SAP实时库存；")]
        public string SAP2EPS_ReadInventoryNumber(string json)
        {
            // result starts as an empty list so that a token failure still returns [] rather than
            // null.
            WebServiceResult<IList<MaterialInventory>> webServiceResult = new WebServiceResult<IList<MaterialInventory>>()
            {
                result = new List<MaterialInventory>()
            };
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    // The request is a list of inventory query rows;
                    // sapService.SyncInventoryFromSap returns the rows to report back.
                    IList<MaterialInventory> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<IList<MaterialInventory>>(json);
                    IList<MaterialInventory> result = sapService.SyncInventoryFromSap(entity);
                    webServiceResult.code = "200";
                    webServiceResult.message = syncResult;
                    webServiceResult.result = result;
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<MaterialInventory>();
                syncResult = "执行失败：失败原因：" + ex.StackTrace;
                webServiceResult.message += syncResult;

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SAP2EPS_ReadInventoryNumber", "SAP", "EPS", syncResult, json, Formatter.ObjectToJson(webServiceResult), "");
            }
            return outJson;
        }
        /// <summary>
        /// 定时获取SAP系统付款凭证，供定时任务调用
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "定时获取SAP系统付款凭证，供定时任务调用")]
        [SoapHeader("MyHeader")]
        public string SyncSapPaymentRecord(string json)
        {
            // Despite its description this operation does not fetch anything: it takes payment
            // records pushed in as JSON and stores them.
            WebServiceResult<List<data>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<List<data>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    List<SapPaymentRecordDTO> entity = WonderFramework.Common.Utility.Formatter.JsonToObject<List<SapPaymentRecordDTO>>(json);
                    // Written without an empty-list check, so an empty array still reaches the
                    // DAO.
                    sapServiceDao.WriteSapPaymentRecordList(entity);
                    webServiceResult.message = syncResult;
                    webServiceResult.code = "200";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                syncResult = "执行失败";
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SyncSapPaymentRecord", "外部系统", "EPS", syncResult, json, outJson, webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="strFilePath">文件相对路径</param>
        /// <returns></returns>
        [WebMethod(Description = "下载服务器站点文件，传递文件相对路径")]
        public byte[] DownloadFile(string strFilePath)
        {
            #region  下载文件
            // Returns the bytes of a file below the configured LogPath folder, or an empty array
            // if the file is missing, lies outside that folder, or cannot be read.
            string strPath = ConfigurationManager.AppSettings["LogPath"];
            // The relative path is appended as raw text, so either LogPath must end with a
            // separator or strFilePath must start with one.
            string fullPath = strPath + strFilePath;//服务器路径
            // The check below resolves both paths with Path.GetFullPath, so ".." segments are
            // collapsed first; the separator added to the root means a sibling folder such as
            // "logs2" does not match the prefix "logs\".
            FileStream pFileStream = null;
            //文件须在LogPath目录内
            if (File.Exists(fullPath) && Path.GetFullPath(fullPath).StartsWith(Path.GetFullPath(strPath + Path.DirectorySeparatorChar)))
            {
                try
                {
                    pFileStream = File.OpenRead(fullPath);
                    int ibyte;
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    // Copies one byte at a time into a MemoryStream, so the whole file is held in
                    // memory before it is returned.
                    while ((ibyte = pFileStream.ReadByte()) != -1)
                    {
                        ms.WriteByte((byte)(ibyte));
                    }
                    return ms.ToArray();
                }
                catch (Exception ex)
                {
                    // Every read error becomes an empty array, which looks the same to the caller
                    // as a missing or rejected file.
                    return new byte[0];
                }
                finally
                {
                    // finally closes the stream on every path, including the early return from the
                    // try block.
                    if (pFileStream != null)
                    {
                        pFileStream.Close();
                    }
                }
            }
            else
            {
                return new byte[0];
            }
            #endregion
        }
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "第三方供应商询价接口")]
        public string CreateInquiryToCydedor(string json) {

            // Creates an inquiry with the third-party supplier platform; the raw JSON is passed to
            // cydedorService.CreateInquiry unparsed, and its envelope is returned.
            WebServiceResult<Eps.Interface.Domain.Cydedor.ReMsg> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<Eps.Interface.Domain.Cydedor.ReMsg>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult = cydedorService.CreateInquiry( json);

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null ;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("CreateInquiryToCydedor", "EPS", "Cydedor", syncResult, json, Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// 获取固买 报价数据
        /// </summary>
        /// <param name="token"></param>
        /// <param name="strJsonData"></param>
        /// <returns></returns>
        [WebMethod(Description = "获取固买报价数据")]
        public string SupplierBidDataToEPS(string token,string strJsonData)
        {
            // Authenticates with a per-operation token argument instead of the SOAP header, and
            // replies with a ResultData shape rather than WebServiceResult.
            List<Eps.Interface.Domain.Cydedor.ResultBidMsg> bidMessages = new List<Eps.Interface.Domain.Cydedor.ResultBidMsg>();
            Eps.Interface.Domain.Cydedor.ResultData resultData = new Eps.Interface.Domain.Cydedor.ResultData();
            // Starts as failure; only a valid token together with a non-empty bid list sets
            // success to true.
            resultData.success = false;
            // Unlike the other methods the logged result starts as failure and changes only on the
            // success branch.
            string syncResult = "执行失败";
            string outJson = "";
            try
            {
                //先进性秘钥验证
                List<Eps.Interface.Domain.Cydedor.CydedorSupplierBidData> listData = WonderFramework.Common.Utility.Formatter.JsonToObject<List<Eps.Interface.Domain.Cydedor.CydedorSupplierBidData>>(strJsonData);
                // The JSON is parsed before this comparison, so malformed input throws into the
                // catch and is reported as a server error even when the token is wrong.
                if (token != cydedorService.GetKey("SupplierBidDataToEPS"))
                {
                    resultData.resultMessage = "秘钥错误";
                }
                else
                {
                    // A null or empty bid list is rejected with its own message instead of
                    // reaching the DAO.
                    if(listData != null && listData.Count() > 0)
                    {
                        //成功验证。接收对应数据
                        resultData.success = true;
                        // Per-bid outcomes from cydedorService.InsertCydedorBidData are returned
                        // as resultBidMsg.
                        bidMessages = cydedorService.InsertCydedorBidData(listData);
                        resultData.resultBidMsg = bidMessages;
                        syncResult = "执行成功！";
                       
                    }
                    else
                    {
                        resultData.resultMessage = "报价数据不能为空";
                      
                    }
                }
              
            }
            catch (Exception ex)
            {
                // The exception text is prefixed with "服务器异常"; success stays false.
                resultData.resultMessage = "服务器异常" + ex.Message;               
            }
            finally
            {
                outJson = Formatter.ObjectToJson(resultData);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SupplierBidDataToEPS", "Cydedor", "EPS", syncResult, strJsonData, Formatter.ObjectToJson(resultData), "");
            }
            return outJson;
        }
        /// <summary>
        /// 核价定标
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "核价定标")]
        public string PricingCalibrationToCydedor(string json) {

            // Sends a pricing and award decision to the supplier platform; null or empty JSON is
            // rejected with "500" before cydedorService is called.
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    //为null或者为空时 返回
                    if (string.IsNullOrEmpty(json)){
                        webServiceResult.code = "500";
                        webServiceResult.message = "json数据为空";
                    }
                          
                    else
                        webServiceResult = cydedorService.PricingCalibration( json);

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("PricingCalibrationToCydedor", "EPS", "Cydedor", syncResult, json, Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }

        [SoapHeader("MyHeader")]
        [WebMethod(Description = "创建订单")]
        public string SubmitOrderToCydedor(string json)
        {
            // Submits an order to the supplier platform; same empty-JSON guard and pass-through
            // envelope as PricingCalibrationToCydedor.
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    //为null或者为空时 返回
                    if (string.IsNullOrEmpty(json))
                    {
                        webServiceResult.code = "500";
                        webServiceResult.message = "json数据为空";
                    }

                    else
                        webServiceResult = cydedorService.SubmitOrder(json);

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SubmitOrderToCydedor", "EPS", "Cydedor", syncResult, json, Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// 订单验收
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string OrderGoodsReceiveToCydedor(string json)
        {
            return "";
        }
        /// <summary>
        /// 取消报价
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "取消报价")]
        public string EarlyStopInquiryToCydedor(string json)
        {

            // Cancels an inquiry early; same empty-JSON guard and pass-through as the other
            // supplier-platform pushes.
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    //为null或者为空时 返回
                    if (string.IsNullOrEmpty(json))
                    {
                        webServiceResult.code = "500";
                        webServiceResult.message = "json数据为空";
                    }

                    else
                        webServiceResult = cydedorService.EarlyStopInquiry(json);

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("EarlyStopInquiryToCydedor", "EPS", "Cydedor", syncResult, json, Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// 取消订单
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "取消订单")]
        public string CancelOrderToCydedor(string json)
        {

            // Cancels an order on the supplier platform; unlike its siblings the catch does not
            // reset result.
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    //为null或者为空时 返回
                    if (string.IsNullOrEmpty(json))
                    {
                        webServiceResult.code = "500";
                        webServiceResult.message = "json数据为空";
                    }

                    else
                        webServiceResult = cydedorService.CancelOrder( json);

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("CancelOrderToCydedor", "EPS", "Cydedor", syncResult, json, Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// 固买同意取消订单
        /// </summary>
        /// <param name="token"></param>
        /// <param name="orderDetailId"></param>
        /// <returns></returns>
        [WebMethod(Description = "固买同意取消订单")]
        public string CydedorToAgreeCancelOrder(string token,string orderDetailId)
        {
            // Callback from the supplier platform agreeing to a cancellation, authenticated by a
            // token argument compared with the key for this operation name.
            Eps.Interface.Domain.Cydedor.resultResult webServiceResult = new Eps.Interface.Domain.Cydedor.resultResult();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                // A wrong token sets only resultMessage; resultCode stays unassigned.
                if (token != cydedorService.GetKey("CydedorToAgreeCancelOrder"))
                {
                    webServiceResult.resultMessage = "秘钥错误";
                }
                else
                {
                    if (string.IsNullOrEmpty(orderDetailId))
                    {
                        // "002" marks a missing order detail id; other codes come from
                        // cydedorService.AgreeCancelOrder.
                        webServiceResult.resultCode = "002";
                        webServiceResult.resultMessage = "订单明细id不能为空";
                    }
                    else
                    {
                        webServiceResult = cydedorService.AgreeCancelOrder(orderDetailId);
                    }
                }
            }
            catch (Exception ex)
            {
                webServiceResult.resultCode = "500";
                webServiceResult.resultMessage = ex.Message;
                syncResult = "执行失败";
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("CydedorToAgreeCancelOrder", "EPS", "Cydedor", syncResult, "orderDetailId:" + orderDetailId, Formatter.ObjectToJson(webServiceResult), webServiceResult.resultMessage);
            }
            return outJson;
        }
        #region OA接口
        /// <summary>
        /// 提交OA审批流程
        /// </summary>
        /// <param name="workflowId">需要提交的WorkFlowId</param>
        /// <returns></returns>
        [WebMethod(Description = "提交OA审批流程")]
        [SoapHeader("MyHeader")]
        public string SendToOaAudit(int workflowId)
        {
            // Starts an approval workflow for an EPS workflow id: oaDao loads the business object
            // and its type and ids, and oaService submits them; code is preset to "200".
            WebServiceResult<int> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<int>();
            webServiceResult.code = "200";
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    //1.根据工作流参数WorkFlowId获取业务数据对象。并且设置启动工作流时中间控件需要的额外参数EpsId和BusinessType
                    string businessType = "";
                    string businessId = "";
                    string businessObj = "";
                    // businessType, businessId and businessObj are filled through ref by the DAO
                    // and then handed on to oaService unchanged.
                    object workFlowEntityObj = oaDao.GetOaWorkflowBusinessObj(workflowId, ref businessType, ref businessId, ref businessObj);
                    // A null object means the id does not match any workflow in EPS, and the reply
                    // names the missing id.
                    if (workFlowEntityObj == null)
                    {
                        webServiceResult.code = "500";
                        webServiceResult.message = string.Format("审核流ID【{0}】在EPS库里找不到匹配的审核流！", workflowId);
                    }
                    else
                    {
                        //2.Json序列化业务数据对象->字符串方便网络传输。再提交给业务中间服务器启动OA审批流程
                        webServiceResult = oaService.SendWorkflowToOaAudit(businessType, workFlowEntityObj, businessId, businessObj);
                    }
                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = 0;
                syncResult = "执行失败";
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SendToOaAudit", "EPS", "OA", syncResult, workflowId.ToString(), Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }

        /// <summary>
        /// 提交OA审批流程
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [WebMethod(Description = "提交OA审批流程")]
        [SoapHeader("MyHeader")]
        public string WirteEpsWorkflowForOA(string json)
        {
            // Receives an approval-finished callback and relays it to the EPS web application over
            // HTTP, returning that application's envelope.
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    var oaSendBackEntity = Formatter.JsonToObject<Eps.Interface.Domain.OaDTO.OaWorkflowSendBack>(json);
                    // Only a parsed callback with a positive OaWorkflowId is relayed; otherwise
                    // the envelope stays as constructed and the call is still logged as
                    // successful.
                    if (oaSendBackEntity != null && oaSendBackEntity.OaWorkflowId > 0)
                    {
                        #region 通过接口来请求远程业务服务器（EPS）。访问工作流动作结束时（OA->EPS）
                        string epsWebURL = ConfigurationManager.AppSettings["EpsWebUrl"];
                        string guid = "YOUR_INVOKE_GUID";
                        // The target is EpsWebUrl from configuration plus
                        // "/Office/EpsSpringInvoke".
                        string postUrl = epsWebURL + "/Office/EpsSpringInvoke";

                        var webClient = new WebClientEx();
                        webClient.Timeout = 60000;
                        // Form fields name the target springId and methodName, carry the workflow
                        // id as sourceId and the guid field, and pass the whole callback JSON,
                        // URL-encoded, as args2.
                        string postData = "guid=" + guid + "&springId=WorkFlowServiceBLO_Tran&methodName=OaWorkflowAuditFinish_Tran&sourceId=" + oaSendBackEntity.OaWorkflowId.ToString() + "&resultType=string&args2=" + System.Web.HttpUtility.UrlEncode(json);
                        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(postData);
                        webClient.Encoding = System.Text.Encoding.UTF8;
                        webClient.UseDefaultCredentials = true;
                        // The content type matches the key=value& body built above.
                        webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                        // Blocking POST; the response bytes are decoded as UTF-8.
                        byte[] responseData = webClient.UploadData(postUrl, "POST", byteArray); //得到返回字符流
                        string response = System.Text.Encoding.UTF8.GetString(responseData);//解码 

                        // The remote reply replaces the local envelope, so its code and message
                        // are what the caller receives and what is logged.
                        webServiceResult = Formatter.JsonToObject<WebServiceResult<string>>(response);
                        #endregion
                    }
                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                syncResult = "执行失败";
            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("WirteEpsWorkflowForOA", "OA", "EPS", syncResult, json, Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        #endregion

        #region 招标系统

        #region  用户相关
        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="psw"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [WebMethod(Description = "用户登录")]
        [SoapHeader("MyHeader")]
        public string GetUserLogin(string userName, string psw,int type=0)
        {
            // Login for the tendering tool: "101" for empty credentials, "103" for no match, "200"
            // with the user DTO on success.
            WebServiceResult<Eps.Interface.Domain.TenderingDTO.UserDTO> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<Eps.Interface.Domain.TenderingDTO.UserDTO>();
            webServiceResult.code = "200";
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else if(string.IsNullOrEmpty(userName)|| string.IsNullOrEmpty(psw)) {
                    webServiceResult.code = "101";
                    webServiceResult.message = "账号密码不能为空";
                }
                else
                {
                    var userModel = tenderingDao.GetUser(userName,psw,type);
                    // A null model and a model with UserId of 0 or less both count as failed
                    // credentials.
                    if (userModel == null || userModel.UserId <= 0)
                    {
                        webServiceResult.code = "103";
                        webServiceResult.message = "用户名或密码错误";
                        webServiceResult.result = null;
                        syncResult = "执行成功";
                    }
                    else
                    {
                        webServiceResult.code = "200";
                        webServiceResult.message = "成功";
                        webServiceResult.result = userModel;
                        syncResult = "执行成功";
                    }

                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("GetUserLogin", "招标工具", "EPS", syncResult, "", Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }

        #endregion

        #region 供应商相关
        /// <summary>
        /// 获取标段列表
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        [WebMethod(Description = "读取标段列表")]
        [SoapHeader("MyHeader")]
        public string GetTenderProjectList(string Id, string projectCode = "", string projectName = "") {
            // Lists tender sections for an id; Id arrives as a string and is parsed with
            // int.Parse, so non-numeric text throws into the catch and yields "500".
            WebServiceResult<IList<Eps.Interface.Domain.TenderingDTO.TlProjectTenderDTO>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<IList<Eps.Interface.Domain.TenderingDTO.TlProjectTenderDTO>>();
            webServiceResult.code = "200";
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else if (string.IsNullOrEmpty(Id) )
                {
                    webServiceResult.code = "101";
                    webServiceResult.message = "标段ID为空";
                }
                else
                {
                    var list = tenderingDao.GetTenderProjectList(int.Parse(Id), projectCode, projectName);
                    // An empty result gives "103" with null result, but the call is still logged
                    // as successful.
                    if (list == null || list.Count <= 0)
                    {
                        webServiceResult.code = "103";
                        webServiceResult.message = "未查询出任何数据";
                        webServiceResult.result = null;
                        syncResult = "执行成功";
                    }
                    else
                    {
                        webServiceResult.code = "200";
                        webServiceResult.message = "成功";
                        webServiceResult.result = list;
                        syncResult = "执行成功";
                    }

                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("GetTenderProjectList", "招标工具", "EPS", syncResult, "", Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        /// <summary>
        /// 更新密文
        /// </summary>
        /// <param name="supplierId"></param>
        /// <param name="projectCode"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        [WebMethod(Description = "更新ca密文")]
        [SoapHeader("MyHeader")]
        public string UpdateSupplierAttendCaText(int supplierId,string projectCode, string text)
        {
            // Stores the CA ciphertext for a supplier's participation in a project; projectCode is
            // checked before supplierId, so when both are invalid the reply is "101".
            WebServiceResult<string> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<string>();
            webServiceResult.code = "200";
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else if (string.IsNullOrEmpty(projectCode))
                {
                    webServiceResult.code = "101";
                    webServiceResult.message = "标段ID为空";
                }
                else if (supplierId <= 0)
                {
                    webServiceResult.code = "102";
                    webServiceResult.message = "供应商ID为空";
                }
                else
                {
                    // The DAO returns an error text, where empty means success; syncResult briefly
                    // holds that text and is then overwritten with a fixed value.
                    syncResult = tenderingDao.UpdateSupplierAttendCaText(supplierId, projectCode,text);
                    if (!string.IsNullOrEmpty(syncResult))
                    {
                        webServiceResult.code = "103";
                        webServiceResult.message = "更新失败";
                        webServiceResult.result = null;
                        syncResult = "更新失败";
                    }
                    else
                    {
                        webServiceResult.code = "200";
                        webServiceResult.message = "成功";
                        webServiceResult.result = "";
                        syncResult = "执行成功";
                    }

                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("UpdateSupplierAttendCaText", "招标工具", "EPS", syncResult, "", Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        [WebMethod(Description = "获取招标项目详细信息")]
        [SoapHeader("MyHeader")]
        public string GetTenderProjectInfo(string Id)
        {
            // Project details for the tendering tool, with ImgUrl pointing to the evaluation
            // template page in the EPS web app.
            WebServiceResult<Eps.Interface.Domain.TenderingDTO.TlPricingProjectDTO> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<Eps.Interface.Domain.TenderingDTO.TlPricingProjectDTO>();
            webServiceResult.code = "200";
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else if (string.IsNullOrEmpty(Id))
                {
                    webServiceResult.code = "101";
                    webServiceResult.message = "标段ID为空";
                }
                else
                {
                    var project = tenderingDao.GetTenderProjectInfo(int.Parse(Id));
                    if (project == null)
                    {
                        webServiceResult.code = "103";
                        webServiceResult.message = "未查询出任何数据";
                        webServiceResult.result = null;
                        syncResult = "执行成功";
                    }
                    else
                    {
                        // ProjectId is a string on the DTO and is parsed with int.Parse to load
                        // the evaluation model.
                        var eModel= tenderingDao.GetTlEvaluationDTO(int.Parse(project.ProjectId));
                        string key = "";
                        // Without an evaluation model the key stays "", and the URL ends in
                        // "key=".
                        if (eModel != null)
                            key = SecurityUtils.EncryptString(eModel.EvaluationTemplateId.ToString(), "YOUR_ENCRYPT_KEY");
                        string epsWebURL = ConfigurationManager.AppSettings["EpsWebUrl"];
                        // The URL base comes from EpsWebUrl in configuration, the same setting
                        // WirteEpsWorkflowForOA uses.
                        project.ImgUrl = epsWebURL + "/Tendering/TlEvaluation/EvaluationTemplateView?key=" + key;
                        webServiceResult.code = "200";
                        webServiceResult.message = "成功";
                        webServiceResult.result = project;
                        syncResult = "执行成功";
                    }

                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("GetTenderProjectInfo", "招标工具", "EPS", syncResult, "", Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        [WebMethod(Description = "读取标段列表")]
        [SoapHeader("MyHeader")]
        public string GetTenderTemplateList(string projectName = "")
        {
            // Returns templates filtered by projectName, with the same "103" for no data as
            // GetTenderProjectList.
            WebServiceResult<IList<Eps.Interface.Domain.TenderingDTO.TemplateDTO>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<IList<Eps.Interface.Domain.TenderingDTO.TemplateDTO>>();
            webServiceResult.code = "200";
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    var list = tenderingDao.GetTemplateList( projectName);
                    if (list == null || list.Count <= 0)
                    {
                        webServiceResult.code = "103";
                        webServiceResult.message = "未查询出任何数据";
                        webServiceResult.result = null;
                        syncResult = "执行成功";
                    }
                    else
                    {
                        webServiceResult.code = "200";
                        webServiceResult.message = "成功";
                        webServiceResult.result = list;
                        syncResult = "执行成功";
                    }

                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("GetTenderTemplateList", "招标工具", "EPS", syncResult, "", Formatter.ObjectToJson(webServiceResult), webServiceResult.message);
            }
            return outJson;
        }
        [WebMethod]
        [SoapHeader("MyHeader")]
        public byte[] DownloadTemplateFile(string path)
        {
            #region  下载文件
            // Same LogPath containment rule as DownloadFile, but the SOAP header token is also
            // required.
            string strPath = ConfigurationManager.AppSettings["LogPath"];
            string fullPath = strPath + path;//服务器路径
            FileStream fs = null;
            //判断是否签名验证成功，且文件须在LogPath目录内
            if (SecurityUtils.CheckTokenHeader(MyHeader) && File.Exists(fullPath) && Path.GetFullPath(fullPath).StartsWith(Path.GetFullPath(strPath + Path.DirectorySeparatorChar)))
            {
                try
                {
                    fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read);
                    BinaryReader br = new BinaryReader(fs);
                    // Reads the whole file in one call; the length is cast to int for ReadBytes.
                    byte[] buffer = br.ReadBytes((int)fs.Length);
                    fs.Close();
                    return buffer;
                }
                catch 
                {
                    return new byte[0];
                }
                finally
                {
                    if (fs != null)
                    {
                        // The stream may already be closed in the try block; FileStream accepts a
                        // repeated Close.
                        fs.Close();
                    }
                }
            }
            else
            {
                return new byte[0];
            }
            #endregion
        }
        #endregion
        #endregion

        #region 数据大屏
        /// <summary>
        /// 供应商大屏数据
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取供应商数据")]
        [SoapHeader("MyHeader")]
        public string SupplierJson()
        {
            // Supplier dashboard data; the dashboard methods in this region serialize the envelope
            // without writing a sync record.
            WebServiceResult<IList<Eps.Interface.Domain.EchartsDTO.EchartDTO>> webServiceResult = new WebServiceResult<IList<Eps.Interface.Domain.EchartsDTO.EchartDTO>>();
            webServiceResult.code = "200";
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                   var list = echartsDao.GetSupplierList();
                    string yValue = "0";
                    string yValue2 = "0";
                   // The check avoids calling FirstOrDefault on an empty list, which would return
                   // null; with no rows both values stay "0".
                   if (list.Count>0)
                    {
                       // Ordered by the numeric aAxisValue but takes the text AxisValue of the top
                       // row. Example: rows with aAxisValue 5 and 9 give the AxisValue of the row
                       // with 9.
                       yValue= list.OrderByDescending(x => x.aAxisValue).FirstOrDefault().AxisValue;
                       yValue2= list.OrderByDescending(x => x.aAxisValue2).FirstOrDefault().AxisValue2;
                    }
                    webServiceResult.code = "200";
                    // Both headline figures are packed into message as " yValue2 ,yValue ", the
                    // second one first.
                    webServiceResult.message = " "+ yValue2 + " ,"+ yValue + " ";
                    webServiceResult.result = list;
                    syncResult = "执行成功";

                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
            }
            return outJson;
        }
        /// <summary>
        /// 定价数据
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取定价数据")]
        [SoapHeader("MyHeader")]
        public string PricingJson()
        {
            WebServiceResult<IList<Eps.Interface.Domain.EchartsDTO.EchartDTO>> webServiceResult = new WebServiceResult<IList<Eps.Interface.Domain.EchartsDTO.EchartDTO>>();
            webServiceResult.code = "200";
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    double yValue = 0;
                    double yValue2 = 0;
                   // The DAO returns the list and passes two totals through out parameters.
                   var list = echartsDao.GetPricingList(out yValue, out yValue2);
                    // Both totals are divided by 10000 and then truncated by the int cast;
                    // example: 123456 becomes 12.3456 and is shown as 12.
                    yValue = yValue / 10000;
                    yValue2 = yValue2 / 10000;
                    webServiceResult.code = "200";
                    webServiceResult.message = string.Format("{0} , {1} ", (int)yValue, (int)yValue2);
                    webServiceResult.result = list;
                    syncResult = "执行成功";

                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
            }
            return outJson;
        }
        /// <summary>
        /// 合同数据
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取合同数据")]
        [SoapHeader("MyHeader")]
        public string ContractJson()
        {
            WebServiceResult< IList<Eps.Interface.Domain.EchartsDTO.EchartDTO>> webServiceResult = new WebServiceResult<IList<Eps.Interface.Domain.EchartsDTO.EchartDTO>>();
            webServiceResult.code = "200";
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    double yValue =0;
                    double yValue2 = 0;
                   var list = echartsDao.GetContractList(out yValue, out yValue2);
                
                    // Only the second total is scaled; the first is shown raw. Example: 37.9 and
                    // 250000 are shown as 37 and 25.
                    yValue2 = yValue2 / 10000;
                    webServiceResult.code = "200";
                    webServiceResult.message = string.Format(" {0} , {1} ", (int)yValue, (int)yValue2);
                    webServiceResult.result = list;
                    syncResult = "执行成功";

                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
            }
            return outJson;
        }
        /// <summary>
        /// 订单数据
        /// </summary>
        /// <returns></returns>
        [WebMethod(Description = "获取订单数据")]
        [SoapHeader("MyHeader")]
        public string OrderJson()
        {
            WebServiceResult<IList<Eps.Interface.Domain.EchartsDTO.EchartDTO>> webServiceResult = new WebServiceResult<IList<Eps.Interface.Domain.EchartsDTO.EchartDTO>>();
            webServiceResult.code = "200";
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (!SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
                else
                {
                    double yValue = 0;
                    double yValue2 = 0;
                    var list = echartsDao.GetOrderList(out yValue, out yValue2);
                    // Same scaling as ContractJson: the first figure is only truncated, the second
                    // is divided by 10000 and truncated.
                    yValue2 = yValue2 / 10000;
                    webServiceResult.code = "200";
                    webServiceResult.message = string.Format(" {0} , {1} ", (int)yValue, (int)yValue2);
                    webServiceResult.result = list;
                    syncResult = "执行成功";

                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = null;
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
            }
            return outJson;
        }
        #endregion

        #region 全时网络会议

        [WebMethod(Description = "全时网络会议状态更新接口")]
        public string QuanShiMeetingStatus(string action, string conferenceId, string tempConferenceId, int userId)
        {
            // Meeting status callback with its own numeric codes: 0 for ok, 1 for missing input or
            // a DAO error text, 100 for an exception; it has no token check and writes no sync
            // record.
            Eps.Interface.Domain.QctDTO.QSResult webServiceResult = new Eps.Interface.Domain.QctDTO.QSResult();
            string outJson = "";
            try
            {
                // Only action and conferenceId are required; tempConferenceId and userId are
                // passed through as received.
                if (string.IsNullOrEmpty(action) || string.IsNullOrEmpty(conferenceId))
                {
                    webServiceResult.code = 1;
                    webServiceResult.msg = "未获取到数据";
                }
                else
                {
                    Eps.Interface.Domain.QctDTO.QSRequest qs = new Eps.Interface.Domain.QctDTO.QSRequest();
                    qs.conferenceId = conferenceId;
                    qs.action = action;
                    qs.tempConferenceId = tempConferenceId;
                    qs.userId = userId;

                    // The DAO returns "" on success and an error text otherwise, and that text
                    // becomes msg.
                    string result = meetingDao.UpdateQuanShiMeetingStatus(qs);
                    if (string.IsNullOrEmpty(result))
                    {
                        webServiceResult.code = 0;
                        webServiceResult.msg = "ok";
                    }
                    else
                    {
                        webServiceResult.code = 1;
                        webServiceResult.msg = result;
                    }
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = 100;
                webServiceResult.msg = ex.Message;

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
            }
            return outJson;
        }

        #endregion

        [WebMethod(Description = "同步SAP物料信息")]
        public string SyncAZTSealCode(int pkId = 0)
        {
            // Checkpoint key for seal-code syncing, kept separately from the other function ids.
            string funcid = "BUZ_SEAL";
            WebServiceResult<List<data>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<List<data>>();
            webServiceResult = new WebServiceResult<List<data>>()
            {
                code = "200",
                message = "执行成功"
            };
            string syncResult = "执行成功";
            string outJson = "";
            string syncData = "";
            try
            {
                DateTime syncTime = sapServiceDao.GetSyncTime(funcid);
                DateTime currentTime = DateTime.Now;
                // Walks days like SyncSapMaterial, but each call covers from that day's cursor up
                // to now. Example: a checkpoint two days back gives three calls covering [d-2,
                // now], [d-1, now] and [d, now].
                for (; syncTime <= currentTime; syncTime = DateTime.Parse(syncTime.ToString()).AddDays(1))
                {
                    aZTSealCodeDao.SyncAZTSealCode(syncTime, currentTime);
                    // The checkpoint moves forward after each call, so a failure resumes from the
                    // last finished day.
                    sapServiceDao.SetSyncTime(funcid, DateTime.Parse(syncTime.ToString()), false);
                }
            }
            catch (Exception ex)
            {

                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                syncResult = "执行失败";
                // Rethrown, so the caller sees a SOAP fault; finally still records the failure.
                throw ex;

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("SyncAZTSealCode", "EPS", "AZT", syncResult, "", syncData, webServiceResult.message);
            }

            return outJson;
        }
       
        /// <summary>
        /// 接口样例
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [SoapHeader("MyHeader")]
        [WebMethod(Description = "接口样例")]
        public string HelloWorld(string json)
        {
            // Sample operation: on a valid token it returns one data element and leaves code and
            // message unset.
            WebServiceResult<List<data>> webServiceResult = new WonderFramework.Domain.DTO.WebServiceResult<List<data>>();
            string syncResult = "执行成功";
            string outJson = "";
            try
            {
                //判断是否签名验证成功
                if (SecurityUtils.CheckTokenHeader(MyHeader))
                {
                    webServiceResult.result = new List<data>();
                    webServiceResult.result.Add(new data() { name = "Helloworld ! baby!" });

                }
                else
                {
                    webServiceResult.code = "500";
                    webServiceResult.message = "Eps.WebService站点签名验证失败";
                }
            }
            catch (Exception ex)
            {
                webServiceResult.code = "500";
                webServiceResult.message = ex.Message;
                webServiceResult.result = new List<data>();
                syncResult = "执行失败";

            }
            finally
            {
                outJson = Formatter.ObjectToJson(webServiceResult);
                //增加服务调用记录
                serviceRecordDao.AddServiceSyncRecord("HelloWorld", "EPS", "SAP", syncResult, json, outJson, "");
            }
            return outJson;

        }

        #endregion
    }
}
