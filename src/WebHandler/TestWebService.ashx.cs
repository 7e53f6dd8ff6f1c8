/*
 * Handler that answers action=GetMethodHelp with one line of text giving how many cached items
 * exist for the current employee. The method query parameter chooses which cache key and item type
 * to read through RedisHelper. A missing action, or any action other than GetMethodHelp, writes
 * nothing.
 */
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Eps.WebService.WebHandler
{
    public class TestWebService : WonderHandler
    {
        public override void OnLoad(HttpContext context)
        {
            string action = context.Request.QueryString["action"];
            if (string.IsNullOrEmpty(action))
            {
                // Returns without writing anything, leaving an empty response.
                return;
            }
            switch (action)
            {
                case "GetMethodHelp":
                    GetMethodHelp();
                    break;
            }
        }
        private void GetMethodHelp()
        {
            // Read through the handler's Request property rather than the context argument.
            string method = Request.QueryString["method"];
            string returnStr = "";

            // Each key is a fixed prefix, a dot, and this id, so employee 42 reads a key ending in
            // ".42" and counts are kept separately for each employee.
            int employeeId = UtilityHelper.GetEmployeeId();

            // A method value that matches no case leaves returnStr empty, so the response body is
            // empty.
            switch (method)
            {
                case "SyncSapMaterial":
                    var materials = RedisHelper.Get<List<Interface.Domain.SapDTO.SapMaterialDTO>>("SapMaterial." + employeeId);
                    // A missing cache entry comes back as null and is reported as 0 items.
                    returnStr = string.Format("当前缓存【{0}】条SAP物料数据", materials == null ? 0 : materials.Count);
                    break;
                case "SAP2EPS_ReadPurchasePlan":
                    var plans = RedisHelper.Get<List<Interface.Domain.SapDTO.SapPlan>>("SapPurchase." + employeeId);
                    returnStr = string.Format("当前缓存【{0}】条SAP申请信息", plans == null ? 0 : plans.Count);
                    break;
                case "SyncSapOrderInfo":
                    var orders = RedisHelper.Get<List<Interface.Domain.SapDTO.GetSapOrderDTO>>("SapOrder." + employeeId);
                    returnStr = string.Format("当前缓存【{0}】条SAP订单信息", orders == null ? 0 : orders.Count);
                    break;
                case "SAP2EPS_ReadInStorage":
                    var inStorages = RedisHelper.Get<List<Interface.Domain.SapDTO.InStorage>>("SapInstorage." + employeeId);
                    returnStr = string.Format("当前缓存【{0}】条SAP物料凭证数据", inStorages == null ? 0 : inStorages.Count);
                    break;
                case "SyncSapPaymentRecord":
                    var payments = RedisHelper.Get<List<Interface.Domain.SapDTO.SapPaymentRecordDTO>>("SapPayment." + employeeId);
                    returnStr = string.Format("当前缓存【{0}】条SAP付款信息", payments == null ? 0 : payments.Count);
                    break;
            }
           
            Response.Write(returnStr);
            // Ends the response right after the text so nothing else is appended.
            Response.End();
        }
    }
}
