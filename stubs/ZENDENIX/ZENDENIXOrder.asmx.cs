// Stand-in for the Cydedor (固买) mall's order service ZENDENIX/ZENDENIXOrder.asmx (BASE_SYSCONFIG ShopInterfaceUrl),
// called by CydedorService through ZENDENIXOrderSoapClient: SubmitOrder, OrderGoodsReceive, RefundOrder.
// SOAP 1.1, namespace/actions http://tempuri.org/<Op>, no SOAP header; each answer is the JSON text CydedorService
// parses (ReOrderMsg with a string code / RePcMsg / ReCOMsg), computed from strJsonData.
using System.Linq;
using System.Web.Services;
using Newtonsoft.Json.Linq;

namespace Stubs.Zendenix
{
    [WebService(Namespace = "http://tempuri.org/")]
    public class ZENDENIXOrder : WebService
    {
        /// <summary>
        /// 提交订单：echoes the order with the mall's order number (orderNo) and, on each goods line (objects in the
        /// request's arrays), the sub-order number subOrderNumber (EPS: JD_SUB_ORDER_NUMBER) and orderDetailId (QCT_ORDER_DETAIL_ID).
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
        /// 备货完成通知：{OrderDetailId:"1,2"} → RePcMsg whose data lists the received order detail ids.
        /// </summary>
        [WebMethod]
        public string OrderGoodsReceive(string strJsonData)
        {
            string[] ids = StandIn.Ids(StandIn.Get(StandIn.Parse(strJsonData), "OrderDetailId"));
            return ids.Length == 0 ? ZENDENIXSouring.Reply(1, "订单明细id不能为空", null) : ZENDENIXSouring.Reply(0, "已确认收货明细" + ids.Length + "条", ids);
        }

        /// <summary>
        /// 取消订单（退款）：{orderIds:"sub order numbers"} → ReCOMsg.
        /// </summary>
        [WebMethod]
        public string RefundOrder(string strJsonData)
        {
            string[] ids = StandIn.Ids(StandIn.Get(StandIn.Parse(strJsonData), "orderIds"));
            return ids.Length == 0 ? ZENDENIXSouring.Reply(1, "订单号orderIds不能为空", null) : ZENDENIXSouring.Reply(0, "已取消订单" + string.Join(",", ids), null);
        }
    }
}
