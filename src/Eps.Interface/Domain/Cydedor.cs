/*
 * Request and reply shapes for talking to an external inquiry and ordering service: pushing an
 * inquiry project and reading back the created inquiry with its goods, receiving supplier
 * quotations and answering per quotation item, fixing prices, ending bidding early, and
 * submitting, confirming and cancelling orders. Each record on one side is paired with the other
 * side's record by matching fields, such as clientInquiryGoodsId with inquiryGoodsId and
 * clientOrderDetailId with orderDetailId. Most replies carry a numeric code plus msg. ReOrderMsg
 * carries its code as a string.
 */
using System.Collections.Generic;

namespace Eps.Interface.Domain.Cydedor
{
    /// <summary>
    /// 询价项目推送入参（projectinfo原样发给固买）
    /// </summary>
    public class CydedorProjectDTO
    {
        public int ProjectId { get; set; }
        /// <summary>
        /// Typed object, so the compiler checks nothing about the payload; any runtime type the
        /// caller assigns is what gets carried.
        /// </summary>
        public object projectinfo { get; set; }
    }

    /// <summary>
    /// 创建询价返回
    /// </summary>
    public class ReMsg
    {
        public int code { get; set; }
        public string msg { get; set; }
        public ReInquiry data { get; set; }
    }

    /// <summary>
    /// 创建询价返回的询价单
    /// </summary>
    public class ReInquiry
    {
        public string clientInquiryId { get; set; }
        /// <summary>
        /// The other side's id is an int while clientInquiryId is a string, so matching the two
        /// needs a conversion.
        /// </summary>
        public int inquiryId { get; set; }
        public List<ReInquiryGoods> inquiryGoods { get; set; }
    }

    /// <summary>
    /// 创建询价返回的询价商品（sku=网上竞价明细清单ID）
    /// </summary>
    public class ReInquiryGoods
    {
        public int sku { get; set; }
        public string clientInquiryGoodsId { get; set; }
        public int inquiryGoodsId { get; set; }
    }

    /// <summary>
    /// 固买供应商报价数据
    /// </summary>
    public class CydedorSupplierBidData
    {
        public string clientInquiryId { get; set; }
        public int inquiryId { get; set; }
        public List<BidInquiryGoods> inquiryGoods { get; set; }
    }

    /// <summary>
    /// 固买供应商报价商品
    /// </summary>
    public class BidInquiryGoods
    {
        public int quotationGoodsId { get; set; }
        public int vendorId { get; set; }
        public string vendorName { get; set; }
        public string contacts { get; set; }
        public string vendorMobile { get; set; }
        public string vendorEmail { get; set; }
        public string clientInquiryGoodsId { get; set; }
        public int inquiryGoodsId { get; set; }
        /// <summary>
        /// price is a double while taxRate is a decimal, so any arithmetic mixing them needs an
        /// explicit cast.
        /// </summary>
        public double price { get; set; }
        /// <summary>
        /// 税率（0.13），decimal以便与税率表的13比较
        /// </summary>
        public decimal taxRate { get; set; }
    }

    /// <summary>
    /// 报价接收结果（逐个报价商品）
    /// </summary>
    public class ResultBidMsg
    {
        public int quotationGoodsId { get; set; }
        public bool success { get; set; }
        public string resultMessage { get; set; }
    }

    /// <summary>
    /// 报价接收结果
    /// </summary>
    public class ResultData
    {
        public bool success { get; set; }
        public string resultMessage { get; set; }
        public List<ResultBidMsg> resultBidMsg { get; set; }
    }

    /// <summary>
    /// 固买调用EPS的返回结果
    /// </summary>
    public class resultResult
    {
        public bool success { get; set; }
        public string resultCode { get; set; }
        public string resultMessage { get; set; }
    }

    /// <summary>
    /// 核价定标入参
    /// </summary>
    public class PricingCalibration
    {
        /// <summary>
        /// A string here, while BidInquiryGoods.quotationGoodsId is an int, so the value must be
        /// converted when building this input from received quotations.
        /// </summary>
        public string quotationGoodsId { get; set; }
    }

    /// <summary>
    /// 核价定标/提前截标/备货完成返回
    /// </summary>
    public class RePcMsg
    {
        public int code { get; set; }
        public string msg { get; set; }
        public List<string> data { get; set; }
    }

    /// <summary>
    /// 提前截标入参
    /// </summary>
    public class EarlyStopInquiry
    {
        /// <summary>
        /// All ids travel in one string rather than a list.
        /// </summary>
        public string ids { get; set; }
    }

    /// <summary>
    /// 提交订单入参（CydedorOrderInfo原样发给固买，orderId=EPS合同ID）
    /// </summary>
    public class CydedorOrder
    {
        public int orderId { get; set; }
        public object CydedorOrderInfo { get; set; }
    }

    /// <summary>
    /// 提交订单返回
    /// </summary>
    public class ReOrderMsg
    {
        /// <summary>
        /// Unlike the other replies, code is a string here, so success checks must compare text
        /// rather than numbers.
        /// </summary>
        public string code { get; set; }
        public string msg { get; set; }
        public OrderInfo data { get; set; }
    }

    /// <summary>
    /// 固买订单
    /// </summary>
    public class OrderInfo
    {
        public List<OrderDetailInfo> orderDetails { get; set; }
    }

    /// <summary>
    /// 固买订单明细（clientOrderDetailId=EPS合同明细ID）
    /// </summary>
    public class OrderDetailInfo
    {
        /// <summary>
        /// The EPS-side id is an int while the returned orderDetailId and subOrderNumber are
        /// strings.
        /// </summary>
        public int clientOrderDetailId { get; set; }
        public string orderDetailId { get; set; }
        public string subOrderNumber { get; set; }
    }

    /// <summary>
    /// 备货完成通知入参
    /// </summary>
    public class OrderGoodsReceive
    {
        public string OrderDetailId { get; set; }
    }

    /// <summary>
    /// 取消订单入参
    /// </summary>
    public class CancelOrder
    {
        /// <summary>
        /// Like EarlyStopInquiry.ids, several order ids share one string instead of a list.
        /// </summary>
        public string orderIds { get; set; }
    }

    /// <summary>
    /// 取消订单返回
    /// </summary>
    public class ReCOMsg
    {
        public int code { get; set; }
        public string msg { get; set; }
    }
}
