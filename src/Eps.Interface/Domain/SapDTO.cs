/*
 * Transfer shapes for the SAP and ERP interfaces: materials, exchange rates, purchase request
 * lines with their revoke and accept results, orders in both directions, goods receipts, invoices,
 * payments, delivery notices, stock and the award-price payloads for the ERP. Every class is
 * marked [Serializable], and parents hold their rows in lists, such as SapOrderDTO with OrderLines
 * and InvoiceDTO with lstInvoiceLines. OrderLineParts sits in its own list beside OrderLines and
 * carries EPSOrderCode and OrderLineNo, the same pair each OrderLine has. Amounts are double
 * except OrderLine.Price, which is decimal, and dates are non-nullable DateTime values.
 */
using System;
using System.Collections.Generic;

namespace Eps.Interface.Domain.SapDTO
{
    /// <summary>
    /// SAP物料
    /// </summary>
    [Serializable]
    public class SapMaterialDTO
    {
        /// <summary>物料编码</summary>
        public string MaterialCode { get; set; }
        /// <summary>物料名称</summary>
        public string MaterialName { get; set; }
        /// <summary>规格型号</summary>
        public string MaterialSpecification { get; set; }
        /// <summary>基本计量单位</summary>
        public string MaterialUnits { get; set; }
        /// <summary>物料组</summary>
        public string MaterialCategoryCode { get; set; }
        /// <summary>物料描述</summary>
        public string MaterialDesc { get; set; }
    }

    /// <summary>
    /// SAP汇率
    /// </summary>
    [Serializable]
    public class SapCurrencyRate
    {
        /// <summary>源币种</summary>
        public string FromCurrency { get; set; }
        /// <summary>目标币种</summary>
        public string ToCurrency { get; set; }
        /// <summary>汇率</summary>
        public double ExchangeRate { get; set; }
        /// <summary>生效日期</summary>
        public DateTime ValidDate { get; set; }
    }

    /// <summary>
    /// SAP采购申请（申购计划）行
    /// </summary>
    [Serializable]
    public class SapPlan
    {
        /// <summary>采购申请号</summary>
        public string PRNo { get; set; }
        /// <summary>采购申请行号</summary>
        public string PRLineNo { get; set; }
        /// <summary>工厂</summary>
        public string FactoryCode { get; set; }
        /// <summary>物料编码</summary>
        public string MaterialCode { get; set; }
        /// <summary>物料名称</summary>
        public string MaterialName { get; set; }
        /// <summary>申请数量</summary>
        public double MaterialCount { get; set; }
        /// <summary>计量单位</summary>
        public string MaterialUnits { get; set; }
        /// <summary>交货日期</summary>
        public DateTime DeliveryDate { get; set; }
        /// <summary>申请类型</summary>
        public string RequestType { get; set; }
        /// <summary>采购组</summary>
        public string PurchaseGroupCode { get; set; }
        /// <summary>需求人员</summary>
        public string RequestEmployee { get; set; }
        /// <summary>申请日期</summary>
        public DateTime RequestDate { get; set; }
    }

    /// <summary>
    /// 撤回的采购申请行
    /// </summary>
    [Serializable]
    public class RevokePR
    {
        /// <summary>采购申请号</summary>
        public string PRNo { get; set; }
        /// <summary>采购申请行号</summary>
        public string PRLineNo { get; set; }
    }

    /// <summary>
    /// 采购申请撤回结果
    /// </summary>
    [Serializable]
    public class PRMessage
    {
        /// <summary>采购申请号</summary>
        public string PRNo { get; set; }
        /// <summary>采购申请行号</summary>
        public string PRLineNo { get; set; }
        /// <summary>消息类型 S成功 E失败</summary>
        public string MsgType { get; set; }
        /// <summary>消息</summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// 采购申请承接方式
    /// </summary>
    [Serializable]
    public class AcceptPR
    {
        /// <summary>采购申请号</summary>
        public string PRNo { get; set; }
        /// <summary>采购申请行号</summary>
        public string PRLineNo { get; set; }
        /// <summary>承接状态 0-3</summary>
        public string PRLineStatus { get; set; }
    }

    /// <summary>
    /// SAP采购订单行（SAP写入EPS）
    /// </summary>
    [Serializable]
    public class GetSapOrderDTO
    {
        /// <summary>SAP采购订单号</summary>
        public string OrderCode { get; set; }
        /// <summary>订单行号</summary>
        public int OrderLineNo { get; set; }
        /// <summary>EPS订单号</summary>
        public string EPSOrderCode { get; set; }
        /// <summary>供应商编码</summary>
        public string SupplierCode { get; set; }
        /// <summary>物料编码</summary>
        public string MaterialCode { get; set; }
        /// <summary>物料名称</summary>
        public string MaterialName { get; set; }
        /// <summary>订单数量</summary>
        public double OrderNumber { get; set; }
        /// <summary>计量单位</summary>
        public string OrderUnits { get; set; }
        /// <summary>净价</summary>
        public double Price { get; set; }
        /// <summary>币种</summary>
        public string CurrencyCode { get; set; }
        /// <summary>工厂</summary>
        public string FactoryCode { get; set; }
        /// <summary>交货日期</summary>
        public DateTime DeliveryDate { get; set; }
        /// <summary>凭证日期</summary>
        public DateTime OrderDate { get; set; }
    }

    /// <summary>
    /// EPS订单（EPS传SAP）
    /// </summary>
    [Serializable]
    public class SapOrderDTO
    {
        /// <summary>订单类型 0-5</summary>
        public string RequestType { get; set; }
        /// <summary>EPS订单号</summary>
        public string OrderCode { get; set; }
        /// <summary>创建日期</summary>
        public DateTime CreateDate { get; set; }
        /// <summary>创建人</summary>
        public string CreateEmployeeCode { get; set; }
        /// <summary>供应商编码</summary>
        public string SupplierCode { get; set; }
        /// <summary>公司代码</summary>
        public string CompanyCode { get; set; }
        /// <summary>币种</summary>
        public string CurrencyCode { get; set; }
        /// <summary>采购组织</summary>
        public string PurchaseOrgCode { get; set; }
        /// <summary>采购组</summary>
        public string PurchaseGroupCode { get; set; }
        /// <summary>付款条件</summary>
        public string PaymentMethodCode { get; set; }
        /// <summary>订单行</summary>
        public List<OrderLine> OrderLines { get; set; }
        /// <summary>订单行配件</summary>
        public List<OrderLineParts> lstOrderLineParts { get; set; }
    }

    /// <summary>
    /// EPS订单行
    /// </summary>
    [Serializable]
    public class OrderLine
    {
        /// <summary>行号</summary>
        public int OrderLineNo { get; set; }
        /// <summary>EPS行项目号</summary>
        public string EPSOrderCode { get; set; }
        /// <summary>物料编码</summary>
        public string MaterialCode { get; set; }
        /// <summary>采购申请号</summary>
        public string PRCode { get; set; }
        /// <summary>采购申请行号</summary>
        public string PRLineNo { get; set; }
        /// <summary>订单数量</summary>
        public double OrderNumber { get; set; }
        /// <summary>税码</summary>
        public string TaxCode { get; set; }
        /// <summary>单价</summary>
        public decimal Price { get; set; }
        /// <summary>订单计量单位</summary>
        public string OrderUnits { get; set; }
        /// <summary>其他费用</summary>
        public double OtherFee { get; set; }
        /// <summary>工厂</summary>
        public string FactoryCode { get; set; }
        /// <summary>计划交货日期</summary>
        public DateTime PlanDeliveryDate { get; set; }
        /// <summary>需求人员</summary>
        public string RequestEmployee { get; set; }
        /// <summary>是否入库管控 1是</summary>
        public string IsReceiveControl { get; set; }
    }

    /// <summary>
    /// EPS订单行配件
    /// </summary>
    [Serializable]
    public class OrderLineParts
    {
        /// <summary>EPS行项目号</summary>
        public string EPSOrderCode { get; set; }
        /// <summary>行号</summary>
        public int OrderLineNo { get; set; }
        /// <summary>配件编码</summary>
        public string MaterialCode { get; set; }
        /// <summary>配件数量</summary>
        public double PartsNumber { get; set; }
    }

    /// <summary>
    /// 订单行收货完成/取消收货
    /// </summary>
    [Serializable]
    public class SapOrderDetailReceive
    {
        /// <summary>SAP采购订单号</summary>
        public string OrderCode { get; set; }
        /// <summary>订单行号</summary>
        public int OrderLineNo { get; set; }
        /// <summary>1收货完成（关闭） 0取消收货（开启）</summary>
        public int ReceiveStatus { get; set; }
    }

    /// <summary>
    /// 订单锁定
    /// </summary>
    [Serializable]
    public class SapOrderLock
    {
    }

    /// <summary>
    /// 入库凭证行
    /// </summary>
    [Serializable]
    public class InStorage
    {
        /// <summary>物料凭证号</summary>
        public string StorageCode { get; set; }
        /// <summary>物料凭证行号</summary>
        public int StorageLinenum { get; set; }
        /// <summary>入库类型</summary>
        public int InStorageType { get; set; }
        /// <summary>业务类型</summary>
        public int BusinessType { get; set; }
        /// <summary>移动类型</summary>
        public int StorageMoveType { get; set; }
        /// <summary>工厂</summary>
        public string FactoryCode { get; set; }
        /// <summary>供应商编码</summary>
        public string SupplierCode { get; set; }
        /// <summary>物料编码</summary>
        public string MaterialCode { get; set; }
        /// <summary>采购订单号</summary>
        public string OrderCode { get; set; }
        /// <summary>采购订单行号</summary>
        public int OrderLinenum { get; set; }
        /// <summary>入库数量</summary>
        public double InStorageNumber { get; set; }
        /// <summary>计量单位</summary>
        public string Units { get; set; }
        /// <summary>过账日期</summary>
        public DateTime PostDate { get; set; }
        /// <summary>单价</summary>
        public double Price { get; set; }
        /// <summary>币种</summary>
        public string CurrencyCode { get; set; }
        /// <summary>参考凭证号</summary>
        public string ReferenceCode { get; set; }
        /// <summary>参考凭证行号</summary>
        public int ReferenceLinenum { get; set; }
        /// <summary>锁定标识 1锁定</summary>
        public int LockFlag { get; set; }
    }

    /// <summary>
    /// EPS发票申报单
    /// </summary>
    [Serializable]
    public class InvoiceDTO
    {
        /// <summary>公司代码</summary>
        public string CompanyCode { get; set; }
        /// <summary>业务代码</summary>
        public string InvoiceHandling { get; set; }
        /// <summary>发票日期</summary>
        public DateTime InvoiceDate { get; set; }
        /// <summary>财务入账日期</summary>
        public DateTime InvoiceAccountDate { get; set; }
        /// <summary>发票金额</summary>
        public double InvoiceAmount { get; set; }
        /// <summary>发票税额</summary>
        public double InvoiceTaxAmount { get; set; }
        /// <summary>税码</summary>
        public string SapTaxCode { get; set; }
        /// <summary>付款条件</summary>
        public string PaymentProvisionCode { get; set; }
        /// <summary>SAP供应商编码</summary>
        public string SapSupplierCode { get; set; }
        /// <summary>币种</summary>
        public string CurrencyCode { get; set; }
        /// <summary>发票行</summary>
        public List<InvoiceLine> lstInvoiceLines { get; set; }
    }

    /// <summary>
    /// EPS发票申报单行
    /// </summary>
    [Serializable]
    public class InvoiceLine
    {
        /// <summary>订单编号</summary>
        public string OrderCode { get; set; }
        /// <summary>订单行号</summary>
        public string DisplayOrder { get; set; }
        /// <summary>税码</summary>
        public string OrderLineTaxCode { get; set; }
        /// <summary>未税金额</summary>
        public double NotaxTotalPrice { get; set; }
        /// <summary>SAP计量单位</summary>
        public string MaterialUnitsSapCode { get; set; }
        /// <summary>数量</summary>
        public double NeedCount { get; set; }
        /// <summary>收货凭证</summary>
        public string MaterialVoucher { get; set; }
        /// <summary>收货凭证行</summary>
        public string MaterialVoucherRow { get; set; }
    }

    /// <summary>
    /// 发票处理结果
    /// </summary>
    [Serializable]
    public class InvoiceResMessage
    {
        /// <summary>SAP发票号</summary>
        public string SapInvoiceNo { get; set; }
        /// <summary>SAP会计凭证号</summary>
        public string SapInvoiceAcctVoucherNo { get; set; }
        /// <summary>消息类型</summary>
        public string MsgType { get; set; }
        /// <summary>消息</summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// SAP发票冲销
    /// </summary>
    [Serializable]
    public class InvoiceReversal
    {
        /// <summary>SAP发票号</summary>
        public string SapInvoiceNo { get; set; }
        /// <summary>冲销凭证号</summary>
        public string ReversalVoucherNo { get; set; }
        /// <summary>冲销日期</summary>
        public DateTime ReversalDate { get; set; }
    }

    /// <summary>
    /// SAP发票付款情况
    /// </summary>
    [Serializable]
    public class Payment
    {
        /// <summary>发票号</summary>
        public string InvoiceNo { get; set; }
        /// <summary>已付金额</summary>
        public double PayedTotal { get; set; }
        /// <summary>付款日期</summary>
        public DateTime PayDate { get; set; }
    }

    /// <summary>
    /// 付款处理结果
    /// </summary>
    [Serializable]
    public class PaymentMessage
    {
        /// <summary>发票号</summary>
        public string InvoiceNo { get; set; }
        /// <summary>消息类型 S成功 E失败</summary>
        public string MsgType { get; set; }
        /// <summary>消息</summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// SAP付款凭证
    /// </summary>
    [Serializable]
    public class SapPaymentRecordDTO
    {
        /// <summary>付款凭证号</summary>
        public string PaymentVoucherNo { get; set; }
        /// <summary>会计年度</summary>
        public string FiscalYear { get; set; }
        /// <summary>公司代码</summary>
        public string CompanyCode { get; set; }
        /// <summary>供应商编码</summary>
        public string SupplierCode { get; set; }
        /// <summary>发票号</summary>
        public string InvoiceNo { get; set; }
        /// <summary>付款金额</summary>
        public double PayAmount { get; set; }
        /// <summary>币种</summary>
        public string CurrencyCode { get; set; }
        /// <summary>付款日期</summary>
        public DateTime PayDate { get; set; }
    }

    /// <summary>
    /// 送货通知单行
    /// </summary>
    [Serializable]
    public class DeliveryNotice
    {
        /// <summary>EPS送货通知单号</summary>
        public string EPSDeliveryNoticeNo { get; set; }
        /// <summary>交货日期</summary>
        public DateTime DeliveryDate { get; set; }
        /// <summary>送货单行号</summary>
        public string LineNumber { get; set; }
        /// <summary>物料编码</summary>
        public string MaterialCode { get; set; }
        /// <summary>交货数量</summary>
        public double DeliveryNumber { get; set; }
        /// <summary>基本单位</summary>
        public string PurchaseUnits { get; set; }
        /// <summary>采购订单号</summary>
        public string OrderNo { get; set; }
        /// <summary>采购订单行号</summary>
        public string OrderLineNumber { get; set; }
    }

    /// <summary>
    /// 物料库存
    /// </summary>
    [Serializable]
    public class MaterialInventory
    {
        /// <summary>工厂</summary>
        public string FactoryCode { get; set; }
        /// <summary>物料编码</summary>
        public string MaterialCode { get; set; }
        /// <summary>供应商编码</summary>
        public string SupplierCode { get; set; }
        /// <summary>特殊库存标识</summary>
        public string SpecialInventoryFlag { get; set; }
        /// <summary>库存数量</summary>
        public double TotalNumber { get; set; }
        /// <summary>基本单位</summary>
        public string BaseUnits { get; set; }
    }

    /// <summary>
    /// 定价结果
    /// </summary>
    [Serializable]
    public class SapAwardPriceDTO
    {
        /// <summary>定价明细ID</summary>
        public int SapPriceAdjustDetailId { get; set; }
    }

    /// <summary>
    /// 供应商冻结/解冻
    /// </summary>
    [Serializable]
    public class SapSupplierStatusDTO
    {
        /// <summary>状态管理明细ID</summary>
        public int DetailId { get; set; }
    }

    /// <summary>
    /// 供应商SAP信息
    /// </summary>
    [Serializable]
    public class SupplierSapInfoDTO
    {
        /// <summary>供应商编码</summary>
        public string SupplierCode { get; set; }
    }

    /// <summary>
    /// ERP供应商
    /// </summary>
    [Serializable]
    public class ERPSupplierDTO
    {
    }

    /// <summary>
    /// ERP物料
    /// </summary>
    [Serializable]
    public class ERPMaterialDTO
    {
    }

    /// <summary>
    /// 定价结果写ERP：主档 pmi_file
    /// </summary>
    [Serializable]
    public class ErpAwardPriceDTO
    {
        /// <summary>
        /// Every header field is a string, so dates, amounts and codes must already be formatted as
        /// text before they are assigned.
        /// </summary>
        public string pmi09 { get; set; }
        public string pmi03 { get; set; }
        public string pmi08 { get; set; }
        public string pmi04 { get; set; }
        public string pmi05 { get; set; }
        public string one { get; set; }
        public string pmiplant { get; set; }
        public string ta_pmi001 { get; set; }
        /// <summary>详细 pmj_file</summary>
        public List<ErpAwardPriceDetailDTO> ErpAwardPriceDetail { get; set; }
        /// <summary>分配详细 pmr_file</summary>
        public List<ErpAwardPriceDetail2DTO> ErpAwardPriceDetail2 { get; set; }
    }

    /// <summary>
    /// 定价结果写ERP：详细 pmj_file
    /// </summary>
    [Serializable]
    public class ErpAwardPriceDetailDTO
    {
        /// <summary>
        /// Detail row values are strings too, so the caller decides the text format of each value.
        /// </summary>
        public string pmj03 { get; set; }
        public string ta_pmj003 { get; set; }
        public string pmj05 { get; set; }
        public string pmj07 { get; set; }
        public string pmj07t { get; set; }
    }

    /// <summary>
    /// 定价结果写ERP：分配详细 pmr_file
    /// </summary>
    [Serializable]
    public class ErpAwardPriceDetail2DTO
    {
        /// <summary>
        /// pmj05 appears both here and in ErpAwardPriceDetailDTO, so it must be set on each row
        /// type separately.
        /// </summary>
        public string pmi03a { get; set; }
        public string pmr03 { get; set; }
        public string Pmr04 { get; set; }
        public string pmj05 { get; set; }
        public string pmj05t { get; set; }
    }
}
