// 替身：固买（Cydedor）订单服务 ZENDENIX/ZENDENIXOrder.asmx（BASE_SYSCONFIG ShopInterfaceUrl），
// 由 CydedorService 经 ZENDENIXOrderSoapClient 调用：SubmitOrder、OrderGoodsReceive、RefundOrder。
// SOAP 1.1，命名空间/action：http://tempuri.org/<Op>，无 SOAP 头；应答为 CydedorService 解析的 JSON 文本
// （code 为字符串的 ReOrderMsg / RePcMsg / ReCOMsg），据 strJsonData 算出
using System.Linq;
using System.Web.Services;
using Newtonsoft.Json.Linq;

namespace Stubs.Zendenix
{
    [WebService(Namespace = "http://tempuri.org/")]
    public class ZENDENIXOrder : WebService
    {
        /// <summary>
        /// 提交订单：原样返回订单，加上商城订单号 orderNo，并在每行商品（请求中各数组里的对象）上加
        /// 子订单号 subOrderNumber（EPS：JD_SUB_ORDER_NUMBER）和 orderDetailId（QCT_ORDER_DETAIL_ID）
        /// </summary>
        [WebMethod]
        public string SubmitOrder(string strJsonData)
        {
            JObject order = StandIn.Parse(strJsonData);
            var lines = order == null ? new JObject[0] : order.Properties().Select(p => p.Value).OfType<JArray>().SelectMany(a => a.OfType<JObject>()).ToArray();
            if (lines.Length == 0)
            {
                return ZENDENIXSouring.Reply("1", "订单商品明细为空", null);
            }
            int orderNo = StandIn.Id(strJsonData);
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i]["subOrderNumber"] = orderNo + (i + 1).ToString("00");
                lines[i]["orderDetailId"] = StandIn.Id(orderNo + "/" + i);
            }
            order["orderNo"] = orderNo.ToString();
            return ZENDENIXSouring.Reply("0", "下单成功，子订单" + lines.Length + "个", order);
        }

        /// <summary>
        /// 备货完成通知：{OrderDetailId:"1,2"} → RePcMsg，data 为已收货的订单明细 id
        /// </summary>
        [WebMethod]
        public string OrderGoodsReceive(string strJsonData)
        {
            string[] ids = StandIn.Ids(StandIn.Get(StandIn.Parse(strJsonData), "OrderDetailId"));
            return ids.Length == 0 ? ZENDENIXSouring.Reply(1, "订单明细id不能为空", null) : ZENDENIXSouring.Reply(0, "已确认收货明细" + ids.Length + "条", ids);
        }

        /// <summary>
        /// 取消订单（退款）：{orderIds:"子订单号"} → ReCOMsg
        /// </summary>
        [WebMethod]
        public string RefundOrder(string strJsonData)
        {
            string[] ids = StandIn.Ids(StandIn.Get(StandIn.Parse(strJsonData), "orderIds"));
            return ids.Length == 0 ? ZENDENIXSouring.Reply(1, "订单号orderIds不能为空", null) : ZENDENIXSouring.Reply(0, "已取消订单" + string.Join(",", ids), null);
        }
    }
}
