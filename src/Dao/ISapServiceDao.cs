using System;
using System.Collections.Generic;
using Eps.WebService.Dao.OraDao;
using System.Data.OracleClient;
using Eps.Interface.Domain.SapDTO;
using Eps.WebService.Entity;

namespace Eps.WebService.Dao
{
    /// <summary>
    /// Void Write methods return nothing to the caller, so a failure can reach it only as an
    /// exception. RevokeSapPurchasePlan, SyncInvoiceReversalForSap and SyncPaymentForSap return
    /// message lists instead. GetSyncTime and SetSyncTime keep one sync time per tableName.
    /// updateDate defaults to false, and C# compiles that default into each call site, so changing
    /// it reaches callers only after they are rebuilt.
    /// </summary>
    public interface ISapServiceDao
    {
        /// <summary>
        /// 同步写入ERP供应商、物料库（使用配置文件中的时间区间）
        /// 正常模式：一个小时一批，同步前一个小时的数据，定时程序默认5分钟一次，不建议更改
        /// <para>目前采寻共用的物料供应商无法区分，所以此方法修改默认为手动推送，建议手动输入时间段同步</para>
        /// </summary>
        string SyncWriteERPSupplier();
        string SyncWriteERPMaterial();

        #region 写入ERP供应商、物料库
        /// <summary>
        /// 写入ERP供应商
        /// </summary>
        /// <param name="supplierDTO"></param>
        string WriteERPSupplier(ERPSupplierDTO supplierDTO);

        /// <summary>
        /// 写入ERP物料库
        /// </summary>
        /// <param name="materialDTO"></param>
        /// <returns></returns>
        string WriteERPMaterial(ERPMaterialDTO materialDTO);

        #endregion

        #region 写入ERP数据库写入寻源数据库方法
        /// <summary>
        /// 币种汇率信息
        /// </summary>
        /// <param name="list"></param>
        void WriteSapCurrencyRateInfo(IList<SapCurrencyRate> list);
        /// <summary>
        /// SAP数据字典信息
        /// </summary>
        /// <param name="list"></param>
        void WriteSapDictionaryInfo(IList<SapDictionary> list);
        /// <summary>
        /// 写入申购计划
        /// </summary>
        /// <param name="list"></param>
        void WriteSapPurchasePlan(IList<SapPlan> list);
        /// <summary>
        /// 写入形成订单
        /// </summary>
        /// <param name="orderDtoList"></param>
        void WriteSapOrderList(IList<GetSapOrderDTO> orderDtoList);
        /// <summary>
        /// 写入支付记录
        /// </summary>
        /// <param name="recordList"></param>
        void WriteSapPaymentRecordList(IList<SapPaymentRecordDTO> recordList);
        /// <summary>
        /// 写入订单交货明细收货状态
        /// </summary>
        /// <param name="list"></param>
        void WriteSapOrderDetailReceiveStatus(IList<SapOrderDetailReceive> list);
        /// <summary>
        /// 写入入库收货信息
        /// </summary>
        /// <param name="list"></param>
        void WriteSapInstorageList(IList<InStorage> list);
        /// <summary>
        /// 写入申购计划撤销结果
        /// </summary>
        /// <param name="prList"></param>
        IList<PRMessage> RevokeSapPurchasePlan(IList<RevokePR> prList);
        /// <summary>
        /// 发票冲抵
        /// </summary>
        /// <param name="invoiceReversal"></param>
        /// <returns></returns>
        IList<InvoiceResMessage> SyncInvoiceReversalForSap(InvoiceReversal invoiceReversal);
        /// <summary>
        /// 支付反向
        /// </summary>
        /// <param name="paymentList"></param>
        /// <returns></returns>
        IList<PaymentMessage> SyncPaymentForSap(IList<Payment> paymentList);
        /// <summary>
        /// 写入采购价格或采购信息记录
        /// </summary>
        /// <param name="materialList"></param>
        void WriteSapMaterialList(IList<SapMaterialDTO> materialList);
        /// <summary>
        /// 获取数据同步时间
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        DateTime GetSyncTime(string tableName);
        /// <summary>
        /// 更新数据同步时间
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="syncTime"></param>
        /// <param name="updateDate"></param>
        void SetSyncTime(string tableName, DateTime syncTime, bool updateDate = false);
        #endregion
    }
}
