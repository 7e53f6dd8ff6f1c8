/*
 * Stands in for the SAP service by answering every interface call without any SAP connection,
 * handed out as one lazily created shared instance. Query methods ignore their date and filter
 * arguments and instead read a list from Redis under a prefix plus the current employee id, so
 * each employee sees only data stored under their own key. Push and sync methods return fixed
 * success values, with two exceptions: supplier methods echo the supplier code and the inventory
 * method fills in random quantities.
 */
using Eps.Interface.Domain;
using Eps.WebService.Entity;
using Eps.WebService.Helper;
using Eps.Interface.Domain.SapDTO;
using WonderFramework.Domain.DTO;
using System.Linq;
using System;
using System.Collections.Generic;
using WonderFramework.Common.Utility;

namespace Eps.WebService.SapService.Service
{
    /// <summary>
    /// 双子模式-开发环境使用的化工模拟SAP
    /// </summary>
    public partial class SapDebugService : ISapService
    {
        /// <summary>
        /// Private so that GetInstance is the only way to obtain an instance.
        /// </summary>
        private SapDebugService()
        {

        }

        /// <summary>
        /// Null until the first GetInstance call, then shared by every caller.
        /// </summary>
        private static SapDebugService mySingleton;

        private static readonly object locker = new object();

        /// <summary>
        /// The outer null check skips locking once the instance exists; the inner check stops two
        /// threads that both passed the outer check from each creating an instance.
        /// </summary>
        public static SapDebugService GetInstance()
        {
            if (mySingleton == null)
            {
                lock (locker)
                {
                    if (mySingleton == null)
                    {
                        mySingleton = new SapDebugService();
                    }
                }
            }

            return mySingleton;
        }

        /// <summary>
        /// Returns code "200" with an empty result list and never reads the invoice.
        /// </summary>
        public WebServiceResult<IList<InvoiceResMessage>> EPS2SAP_Invoice(InvoiceDTO sapInvoice)
        {
            return new WebServiceResult<IList<InvoiceResMessage>>() { code = "200", message = "调用成功",result=new List<InvoiceResMessage>() };
        }
        public WebServiceResult<string> EpsToSAP_OrderDetailClosed(IList<SapOrderDetailReceive> detailList)
        {
            return new WebServiceResult<string>() { code = "200", message = "调用成功" };
        }
        public WebServiceResult<string> EpsToSAP_PO(SapOrderDTO sapOrder)
        {
            return new WebServiceResult<string>() { code = "200", message = "调用成功" };
        }

        /// <summary>
        /// For employee id 42 the key is "SapInstorage.42"; a missing key yields an empty list
        /// rather than null, so callers can enumerate the result without a null check.
        /// </summary>
        public IList<InStorage> GetInStorageListFromSap(DateTime beginDate, DateTime endDate)
        {           
            var userId = SecurityUtils.GetEmployeeId();
            var list = RedisHelper.Get<List<InStorage>>($"SapInstorage.{userId}");
            return list ?? new List<InStorage>();

        }

        /// <summary>
        /// errorMsg is never assigned here, so it keeps whatever value the caller passed in.
        /// </summary>
        public IList<SapMaterialDTO> GetSapMaterialList(DateTime begDate, DateTime endDate, ref string errorMsg, string materialCode = "")
        {
            var userId = SecurityUtils.GetEmployeeId();
            var list = RedisHelper.Get<List<SapMaterialDTO>>($"SapMaterial.{userId}");
            return list ?? new List<SapMaterialDTO>();
        }

        public IList<GetSapOrderDTO> GetSapOrderInfo(DateTime begTime, DateTime endTime, ref string errMsg)
        {
            var userId = SecurityUtils.GetEmployeeId();
            var list = RedisHelper.Get<List<GetSapOrderDTO>>($"SapOrder.{userId}");
            return list ?? new List<GetSapOrderDTO>();
        }

        public IList<SapPaymentRecordDTO> GetSapPaymentRecordInfo(DateTime begTime, DateTime endTime, ref string errMsg)
        {
            var userId = SecurityUtils.GetEmployeeId();
            var list = RedisHelper.Get<List<SapPaymentRecordDTO>>($"SapPayment.{userId}");
            return list ?? new List<SapPaymentRecordDTO>();
        }

        /// <summary>
        /// None of the filter arguments narrow the cached list; the whole list stored for the
        /// employee is returned.
        /// </summary>
        public IList<SapPlan> GetSapPurchasePlan(string factoryCode, DateTime requestDate, string requestType = "", string purGroupCode = "", string wbsCode = "", string planNo = "", string materialCode = "", string deliveryDate = "", string creator = "")
        {
            var userId = SecurityUtils.GetEmployeeId();
            var list = RedisHelper.Get<List<SapPlan>>($"SapPurchase.{userId}");
            return list ?? new List<SapPlan>();
        }

        public IList<string> SyncAcceptPurchasePlanForSap(IList<AcceptPR> prList)
        {
            return new List<string>();
        }

        public string SyncAwardPriceForSap(SapAwardPriceDTO awardPriceDTO)
        {
            return "S";
        }

        /// <summary>
        /// Every call returns the same certificate number, whatever the notices contain.
        /// </summary>
        public EpsWebService.DeliveryNoticeResult SyncDeliveryNoticeForSap(IList<DeliveryNotice> deliveryNoticeList)
        {
            return new EpsWebService.DeliveryNoticeResult { SapCertNo = "Code-1xxxx" };
        }

        public IList<MaterialInventory> SyncInventoryFromSap(IList<MaterialInventory> inventoryList)
        {
            // Where is used only for its side effect, and ToList forces the lambda to run on each
            // item; Next(1, 100) excludes 100, so each TotalNumber ends up between 1 and 99 on the
            // same objects the caller passed in. A null list throws ArgumentNullException.
            inventoryList = inventoryList.Where(x =>
            {
                x.TotalNumber = new Random().Next(1, 100);
                return true;
            }).ToList();
            return inventoryList;
        }

        public string SyncPurchaseOrderLockForSap(SapOrderLock lockObj)
        {
            return "执行成功";
        }

        public WebServiceResult<string> SyncSupplierForSap(SupplierSapInfoDTO supplierDTO)
        {
            var webRes = new WebServiceResult<string>();
            webRes.code = "200";
            webRes.message = "同步成功";
            // For supplier code "S001" the result is "S001_1"; a null supplierDTO throws
            // NullReferenceException.
            webRes.result = supplierDTO.SupplierCode + "_1";
            return webRes;
        }

        /// <summary>
        /// The date argument is not used; the key follows the same prefix-plus-employee-id scheme
        /// as the other queries.
        /// </summary>
        public IList<SapCurrencyRate> GetCurrencyRateInfo(string date)
        {
            var userId = SecurityUtils.GetEmployeeId();
            var list = RedisHelper.Get<List<SapCurrencyRate>>($"SapCurrencyRate.{userId}");
            return list ?? new List<SapCurrencyRate>();
        }

        public IList<SapDictionary> GetDictionaryInfo()
        {
            var userId = SecurityUtils.GetEmployeeId();
            var list = RedisHelper.Get<List<SapDictionary>>($"SapDictionary.{userId}");
            return list ?? new List<SapDictionary>();
        }

        public WebServiceResult<string> EpsToSAP_SupExtend(SupplierSapInfoDTO supplierDTO)
        {
            // Echoes the supplier code unchanged, unlike SyncSupplierForSap, which appends "_1".
            return new WebServiceResult<string>() { code = "200", message = "调用成功", result = supplierDTO.SupplierCode };
        }

        public string SyncSupplierStatusForSap(SapSupplierStatusDTO supplierStatusDTO)
        {
            return "S";
        }

        public IList<string> SyncInStorageLockForSap(IList<InStorage> instorageList)
        {
            return new List<string>();
        }
    }
}
