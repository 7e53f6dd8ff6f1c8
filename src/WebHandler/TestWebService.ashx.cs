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
            string method = Request.QueryString["method"];
            string returnStr = "";

            int EmpId = UtilityHelper.GetEmployeeId();

            switch (method)
            {
                case "SyncSapMaterial":
                    var data = RedisHelper.Get<List<Interface.Domain.SapDTO.SapMaterialDTO>>("SapMaterial." + EmpId);
                    returnStr = string.Format("当前缓存【{0}】条SAP物料数据", data == null ? 0 : data.Count);
                    break;
                case "SAP2EPS_ReadPurchasePlan":
                    var datap = RedisHelper.Get<List<Interface.Domain.SapDTO.SapPlan>>("SapPurchase." + EmpId);
                    returnStr = string.Format("当前缓存【{0}】条SAP申请信息", datap == null ? 0 : datap.Count);
                    break;
                case "SyncSapOrderInfo":
                    var datao = RedisHelper.Get<List<Interface.Domain.SapDTO.GetSapOrderDTO>>("SapOrder." + EmpId);
                    returnStr = string.Format("当前缓存【{0}】条SAP订单信息", datao == null ? 0 : datao.Count);
                    break;
                case "SAP2EPS_ReadInStorage":
                    var dataso = RedisHelper.Get<List<Interface.Domain.SapDTO.InStorage>>("SapInstorage." + EmpId);
                    returnStr = string.Format("当前缓存【{0}】条SAP物料凭证数据", dataso == null ? 0 : dataso.Count);
                    break;
                case "SyncSapPaymentRecord":
                    var datas = RedisHelper.Get<List<Interface.Domain.SapDTO.SapPaymentRecordDTO>>("SapPayment." + EmpId);
                    returnStr = string.Format("当前缓存【{0}】条SAP付款信息", datas == null ? 0 : datas.Count);
                    break;
            }
           
            Response.Write(returnStr);
            Response.End();
        }
    }
}
