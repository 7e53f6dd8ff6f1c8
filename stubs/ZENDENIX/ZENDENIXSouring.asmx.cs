// 替身：固买（Cydedor）询价服务 ZENDENIX/ZENDENIXSouring.asmx（BASE_SYSCONFIG ShopInterfaceUrl），
// 由 CydedorService 经 ZENDENIXSouringSoapClient 调用：CreateInquiry、PricingCalibration、EarlyStopInquiry。
// SOAP 1.1，命名空间/action：http://tempuri.org/<Op>，SOAP 头 MySoapHeader；应答为 CydedorService 解析的
// JSON 文本（ReMsg / RePcMsg），据 strJsonData 算出
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Zendenix
{
    /// <summary>
    /// 询价服务的 SOAP 头（CydedorService 发送时不带字段）
    /// </summary>
    public class MySoapHeader : SoapHeader
    {
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class ZENDENIXSouring : WebService
    {
        public MySoapHeader MySoapHeader;

        /// <summary>
        /// 创建询价单：{clientInquiryId, inquiryGoods:[{sku, clientInquiryGoodsId}]} → ReMsg，每行一个 inquiryGoodsId
        /// </summary>
        [WebMethod]
        [SoapHeader("MySoapHeader")]
        public string CreateInquiry(string strJsonData)
        {
            JObject req = StandIn.Parse(strJsonData);
            string clientInquiryId = StandIn.Text(req, "clientInquiryId");
            JArray goods = StandIn.Get(req, "inquiryGoods") as JArray;
            if (MySoapHeader == null)
            {
                return Reply(401, "缺少身份验证头MySoapHeader", null);
            }
            if (clientInquiryId == "" || goods == null || goods.Count == 0)
            {
                return Reply(1, "询价单号clientInquiryId或询价商品inquiryGoods为空", null);
            }
            var lines = goods.OfType<JObject>().Select(g => new { sku = StandIn.Text(g, "sku"), id = StandIn.Text(g, "clientInquiryGoodsId") }).ToList();
            if (lines.Any(l => !int.TryParse(l.sku, out _)))
            {
                return Reply(1, "商品sku必须为数字", null);
            }
            var inquiryGoods = lines.Select(l => new { sku = int.Parse(l.sku), clientInquiryGoodsId = l.id != "" ? l.id : l.sku, inquiryGoodsId = StandIn.Id(clientInquiryId + "/" + l.sku) }).ToList();
            return Reply(0, "询价单创建成功，商品" + inquiryGoods.Count + "条", new { clientInquiryId, inquiryId = StandIn.Id(clientInquiryId), inquiryGoods });
        }

        /// <summary>
        /// 修正市场最低价：{quotationGoodsId:"1,2"} → RePcMsg，data 为已修正的报价商品 id
        /// </summary>
        [WebMethod]
        [SoapHeader("MySoapHeader")]
        public string PricingCalibration(string strJsonData)
        {
            return IdsReply(StandIn.Get(StandIn.Parse(strJsonData), "quotationGoodsId"), "已修正报价商品");
        }

        /// <summary>
        /// 提前截标：{ids:"1,2"} → RePcMsg，data 为已截标的询价商品 id
        /// </summary>
        [WebMethod]
        [SoapHeader("MySoapHeader")]
        public string EarlyStopInquiry(string strJsonData)
        {
            return IdsReply(StandIn.Get(StandIn.Parse(strJsonData), "ids"), "已截标商品");
        }

        private string IdsReply(JToken ids, string done)
        {
            string[] list = StandIn.Ids(ids);
            if (MySoapHeader == null)
            {
                return Reply(401, "缺少身份验证头MySoapHeader", null);
            }
            return list.Length == 0 ? Reply(1, "商品id不能为空", null) : Reply(0, done + list.Length + "条", list);
        }

        internal static string Reply(object code, string msg, object data)
        {
            return JsonConvert.SerializeObject(new { code, msg, data });
        }
    }
}
