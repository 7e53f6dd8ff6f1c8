using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Web;
using Eps.Interface.Domain.SapDTO;
using System.ServiceModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Eps.WebService.Entity;
using WonderFramework.Domain.DTO;


namespace Eps.WebService.SapService
{
    #region 接口

    /// <summary>
    /// Service contract implemented by SapService, which calls SAP through generated web-service
    /// clients, and by SapDebugService, which returns fixed or Redis-cached data; SapRfcService
    /// does not implement it. GetInStorageListFromSap has no OperationContract attribute, so WCF
    /// does not expose it, and it can only be reached through a direct reference to an
    /// implementation. Defaults such as materialCode = "" or creator = "" apply only to C# callers
    /// of the interface; WCF clients send every argument. The ref error-message parameters travel
    /// both ways, so whatever an implementation assigns to them goes back to the caller with the
    /// reply. Several read operations take a date range, but SapDebugService ignores every filter
    /// argument.
    /// </summary>
    [ServiceContract]
    public interface ISapService
    {
        #region EpsToSap

        #region 物料&汇率

        /// <summary>
        /// sap物料接口
        /// </summary>
        /// <param name="begDate"></param>
        /// <param name="endDate"></param>
        /// <param name="errorMsg"></param>
        /// <param name="materialCode"></param>
        /// <returns></returns>
        [OperationContract]
        IList<SapMaterialDTO> GetSapMaterialList(DateTime begDate, DateTime endDate, ref string errorMsg, string materialCode = "");

        /// <summary>
        /// 获取汇率信息
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        [OperationContract]
        IList<SapCurrencyRate> GetCurrencyRateInfo(string date);

        #endregion

        #region 供应商

        /// <summary>
        /// Extends a supplier in SAP. In debug mode the reply is code "200" with the supplier code
        /// echoed as result, so callers get back the same code they sent. Callers should check code
        /// before reading result, because the SapService version returns a result with neither
        /// field set.
        /// </summary>
        [OperationContract]
        WebServiceResult<string> EpsToSAP_SupExtend(SupplierSapInfoDTO supplierDTO);


        /// <summary>
        /// 共用接口：同步供应商信息到SAP
        /// </summary>
        /// <param name="supplierDTO"></param>
        /// <returns></returns>
        [OperationContract]
        WebServiceResult<string> SyncSupplierForSap(SupplierSapInfoDTO supplierDTO);


        /// <summary>
        /// 同步供应商状态
        /// </summary>
        /// <param name="supplierStatusDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string SyncSupplierStatusForSap(SapSupplierStatusDTO supplierStatusDTO);

        #endregion

        #region 中标价

        /// <summary>
        /// EPS 与 SAP拉价格信息接口  2019-10-16   迁移3期提供
        /// </summary>
        /// <param name="awardPriceDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string SyncAwardPriceForSap(SapAwardPriceDTO awardPriceDTO);

        #endregion

        #region 采购订单

        /// <summary>
        /// 获取SAP采购订单信息【定时器】
        /// </summary>
        /// <param name="begTime"></param>
        /// <param name="endTime"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        [OperationContract]
        IList<GetSapOrderDTO> GetSapOrderInfo(DateTime begTime, DateTime endTime, ref string errMsg);

        /// <summary>
        /// EPS传PO号和订单信息给SAP【定时器】
        /// </summary>
        /// <param name="sapOrder"></param> 
        /// <returns></returns>
        [OperationContract]
        WebServiceResult<string> EpsToSAP_PO(SapOrderDTO sapOrder);

        /// <summary>
        /// 订单已结清，EPS传行项目信息给SAP【定时器】，2002-03-01V1.3改版
        /// </summary>
        /// <param name="detailList"></param> 
        /// <returns></returns>
        [OperationContract]
        WebServiceResult<string> EpsToSAP_OrderDetailClosed(IList<SapOrderDetailReceive> detailList);

        #endregion

        #region 入库单

        /// <summary>
        /// 32.	采购业务平台传输采购订单入库单信息给EPS更新发送开票通知标识
        /// </summary>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns></returns>
        IList<InStorage> GetInStorageListFromSap(DateTime beginDate, DateTime endDate);

        /// <summary>
        /// 发票接口
        /// </summary>
        /// <param name="sapInvoice"></param>
        [OperationContract]
        WebServiceResult<IList<InvoiceResMessage>> EPS2SAP_Invoice(InvoiceDTO sapInvoice);

        #endregion

        #region 基础

        /// <summary>
        /// 获取EPS数据字典数据（货币、结算方式，是否拆分）
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        IList<SapDictionary> GetDictionaryInfo();

        #endregion

        #region 采购申请

        /// <summary>
        /// EPS调用SAP获取采购申请信息
        /// </summary>
        /// <param name="factoryCode"></param>
        /// <param name="requestDate"></param>
        /// <param name="requestType"></param>
        /// <param name="purGroupCode"></param>
        /// <param name="wbsCode"></param>
        /// <param name="planNo"></param>
        /// <param name="materialCode"></param>
        /// <param name="deliveryDate"></param>
        /// <param name="creator"></param>
        /// <returns></returns>
        [OperationContract]
        IList<SapPlan> GetSapPurchasePlan(string factoryCode, DateTime requestDate, string requestType = "", string purGroupCode = "", string wbsCode = "", string planNo = "", string materialCode = "",string deliveryDate="",string creator="");

        /// <summary>
        /// EPS把“采购申请承接方式”传递给SAP
        /// </summary>
        /// <param name="prList"></param>
        [OperationContract]
        IList<string> SyncAcceptPurchasePlanForSap(IList<AcceptPR> prList);

        #endregion

        #region 送货单

        /// <summary>
        /// EPS把拆分后的送货单信息传递给SAP
        /// </summary>
        /// <param name="deliveryNoticeList"></param>
        [OperationContract]
        EpsWebService.DeliveryNoticeResult SyncDeliveryNoticeForSap(IList<DeliveryNotice> deliveryNoticeList);

        #endregion

        #region 供应商发货

        /// <summary>
        /// EPS送货单锁定后，把供应商发货信息上传给SAP
        /// </summary>
        /// <param name="instorageList"></param>
        [OperationContract]
        IList<string> SyncInStorageLockForSap(IList<InStorage> instorageList);

        #endregion

        #region 库存

        /// <summary>
        /// sap库存同步EPS
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        IList<MaterialInventory> SyncInventoryFromSap(IList<MaterialInventory> inventoryList);

        #endregion

        #region 采购订单

        /// <summary>
        /// 订单锁定时新建已结清订单
        /// </summary>
        [OperationContract]
        string SyncPurchaseOrderLockForSap(SapOrderLock lockObj);

        #endregion

        #region 电大付款

        /// <summary>
        /// 获取SAP电大付款信息【定时器】
        /// </summary>
        /// <param name="begTime"></param>
        /// <param name="endTime"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        [OperationContract]
        IList<SapPaymentRecordDTO> GetSapPaymentRecordInfo(DateTime begTime, DateTime endTime, ref string errMsg);

        #endregion

        #endregion
    }
    #endregion
}
