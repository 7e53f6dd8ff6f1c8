/*
 * Loads the business record behind an OA workflow for one of many audit types.
 * GetOaWorkflowBusinessObj first asks the subclass's GetWorkflowInfo for the workflow, which comes
 * back as a map from an audit event code to a record id. It then switches on that code to pick one
 * abstract loader and passes it the id and the caller's oaUserName by reference. The ref
 * parameters carry the audit code, title and auditor name back to the caller next to the returned
 * object. StringAnalysis is a separate helper that strips leading markup from a text value.
 */
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Eps.WebService.Dao
{
  /// <summary>
  /// A subclass must implement GetWorkflowInfo and every abstract loader below. The base class only
  /// does the dispatch, so adding an audit code needs both a new case and a loader.
  /// </summary>
  public abstract class IOaDao
  {



    /// <summary>
    /// 获取OA工作流业务数据
    /// </summary>
    /// <param name="workflowId">工作流程ID</param>
    /// <param name="auditCode">审核过程事件编码</param>
    /// <param name="oaUserName">审核人 存储本地Name</param>
    /// <returns></returns>
    public object GetOaWorkflowBusinessObj(int workflowId, ref string auditCode, ref string oaUserName,ref string auditTitle)
    {
      // 根据oa工作流Id 在线系统获取流程表
      var workflow = GetWorkflowInfo(workflowId, ref auditTitle);
      // On a null or empty map the method returns null before auditCode is touched, though
      // GetWorkflowInfo may already have set auditTitle.
      if (workflow == null || workflow.Count < 1)
        return null;
      // Only the first entry as the dictionary enumerates it is used. Its key becomes the audit
      // code and its value is the record id handed to the chosen loader; any further entries are
      // ignored.
      var value = workflow.Values.First();
      auditCode = workflow.Keys.First();
      object obj = null;
      // String cases match exactly and are case-sensitive, so a code from the workflow must equal
      // one of these literals character for character. Codes stacked without a break share the
      // loader under them.
      switch (auditCode)
      {
        // The loaders receive only the record id, so a shared loader cannot tell which of these
        // five publish-audit codes selected it.
        case "ZBProjectPublishAudit":  //不允许更改编码
        case "JJProjectPublishAudit":  //不允许更改编码
        case "ZYBProjectPublishAudit":  //不允许更改编码
        case "XSYBProjectPublishAudit":  //不允许更改编码
        case "XJProjectPublishAudit":  //不允许更改编码
          obj = GetOnlineProjectPublishAuditObj(value, ref oaUserName);
          break;
        case "ZBEvaluationAudit":  //不允许更改编码
          obj = GetOnlineEvaluationAuditObj(value, ref oaUserName);
          break;
        case "ZYOnlineProAwardProgramAudit":  //不允许更改编码
        case "XJOnlineProAwardProgramAudit":  //不允许更改编码
        case "YBOnlineProAwardProgramAudit":  //不允许更改编码
        case "OnlineProAwardProgramAudit":  //不允许更改编码
        case "JJOnlineProAwardProgramAudit":  //不允许更改编码
          obj = GetOnlineProAwardProgramAuditObj(value, ref oaUserName);
          break;
        case "PriceApplyAudit":  //不允许更改编码
          obj = GetPriceApplyAuditObj(value, ref oaUserName);
          break;
        case "FollowPriceApplyAudit":  //不允许更改编码
          obj = GetFollowPriceApplyAuditObj(value, ref oaUserName);
          break;
        //议价申请--修改为-竞价申请（XYPriceApplyAudit）更改审核事件编码
        case "XYPriceApplyAudit":  //不允许更改编码
        case "LXPriceApplyAudit":  //不允许更改编码
          obj = GetLXPriceApplyAuditObj(value, ref oaUserName);
          break;
        case "NBPriceApplyAudit":  //不允许更改编码
          obj = GetNBPriceApplyAuditObj(value, ref oaUserName);
          break;
        case "DYPriceApplyAudit":  //不允许更改编码
          obj = GetDYPriceApplyAuditObj(value, ref oaUserName);
          break;
        case "ContractAudit":  //不允许更改编码
          obj = GetContractAuditObj(value, ref oaUserName);
          break;
        case "EvaluationPlanAudit":  //不允许更改编码
          obj = GetEvaluationPlanAuditObj(value, ref oaUserName);
          break;
        case "ZYProjectChangeAudit":  //不允许更改编码
        case "XJProjectChangeAudit":  //不允许更改编码
        case "YBProjectChangeAudit":  //不允许更改编码
        case "ProjectChangeAudit":  //不允许更改编码
        case "JJProjectChangeAudit":
          obj = GetOnlineProjectChangeAuditObj(value, ref oaUserName);
          break;
        case "ZYReviewResultAudit":  //不允许更改编码
        case "XJReviewResultAudit":  //不允许更改编码
        case "JJReviewResultAudit":  //不允许更改编码
        case "YBReviewResultAudit":  //不允许更改编码
        case "ReviewResultAudit":  //不允许更改编码
          obj = GetOnlineProReviewResultAuditObj(value, ref oaUserName);
          break;
        case "WasteMateProjectPublishAudit":  //不允许更改编码
          obj = GetWasteMateProjectPublishAuditObj(value, ref oaUserName);
          break;
        case "WasteProChangeAudit":
          obj = GetWasteMateProjectChangeAuditObj(value, ref oaUserName);
          break;
        case "PurchaseContentsAudit":  //不允许更改编码
          obj = GetPurchaseContentsAuditObj(value, ref oaUserName);
          break;
        case "ProcurementOrderChangeAudit"://采购合同 编号变更申请审核
          obj = GetProcurementOrderChangeAuditObj(value, ref oaUserName);
          break;
        // All four purchase-request adjustment codes use one loader.
        case "PurchaseRequestAdjustAudit_MarketMaterial"://现货采购申请单调整申请
        case "PurchaseRequestAdjustAudit_New":
        case "PurchaseRequestAdjustAudit_Service":
        case "PurchaseRequestAdjustAudit":
          obj = GetPurchaseRequestAdjustAuditObj(value, ref oaUserName);
          break;
        case "CatalogPriceAdjust":
          obj = GetCatalogPriceAdjustAuditObj(value, ref oaUserName);
          break;
        case "SupSupRelaApplyDealAudit":
          obj = GetSupSupRelaApplyDealAuditObj(value, ref oaUserName);
          break;
        // This code is matched but calls no loader. obj stays null, so the caller gets null with
        // auditCode set to this code.
        case "SupplierInfoChangeAudit":
          //供应商基本信息变更申请
          break;
        case "SupplierSupplyRelationOpenAudit":
        case "SupplierSupplyRelationFreezeAudit":
        case "SupplierSupplyRelationCloseAudit":
        case "SupplierSupplyRelationRateAudit":
        case "SupplierSupplyRelationAddAudit":
          //采购关系 开启 冻结 取消 调整
          obj = GetSupplierSupplyRelationRateAuditObj(value, ref oaUserName);
          break;
        case "SupplierEnableAudit":
        case "SupplierFreezeAudit":
        case "SupplierEliminateAudit":
          //供应商 启用 冻结 注销 申请
          obj = GetSupplierStatusManageAuditObj(value, ref oaUserName);
          break;
        case "EvaluationResultAudit":
          obj = GetEvaluationResultAuditObj(value, ref oaUserName);
          break;
        case "PurchaseProgramAudit":
          obj = GetPurchaseProgramAuditObj(value, ref oaUserName);
          break;
        case "OfflinePricingProjectAudit":
          obj = GetOfflinePricingProjectAudit(value, ref oaUserName);
          break;
        case "WasteMateAwardProgramAudit":
          obj = GetWasteMateAwardProgramAuditObj(value, ref oaUserName);
          break;
        //线下评标调整审批
        case "UpdateEvaluationAudit":
          obj = GetOnlineEvaluationAdjustAuditObj(value, ref oaUserName);
          break;
        //发票邮寄申请
        case "InvoiceDeclareAudit":
          obj = GetInvoiceDeclareAuditObj(value, ref oaUserName);
          break;
        case "PaymentReqOrderAudit":
          obj = GetPaymentReqOrderAuditObj(value, ref oaUserName);
          break;
        case "ClarifyBeforeBidAudit":
          obj = GetOnlineClarifyBeforeBidAuditObj(value, ref oaUserName);
          break;
        case "EvaluationAudit":
          obj = GetEvaluationAuditObj(value, ref oaUserName);
          break;
        case "PaymentAdvancesReqAudit":
          obj = GetPaymentAdvancesReqAuditObj(value, ref oaUserName);
          break;
        case "ContractAdjustAudit":
          obj = GetContractAdjustAuditObj(value, ref oaUserName);
          break;
        case "WasteReviewResultAudit":
          obj = GetWasteReviewResultAuditObj(value, ref oaUserName);
          break;
        case "PurchaseOrderAudit":
          obj = GetPurchaseOrderAuditObj(value, ref oaUserName);
          break;
        case "OnlineSupInvalidAudit":
          //在线-》批量作废审核
          obj = GetOnlineSupInvalidAuditObj(value, ref oaUserName);
          break;
        // An unknown code returns null. auditCode has already been overwritten with that code, so
        // the caller can still see which code failed to match.
        default:
          return null;
      }

      // Even for a known code the result can be null if the loader itself returns null.
      return obj;
    }

    /// <summary>
    /// Each loader takes the record id from the workflow entry and may write the auditor's name
    /// into oaUserName, which the dispatcher passes straight through to its own caller.
    /// </summary>
    protected abstract object GetOnlineEvaluationAuditObj(int onlineEvaluationId, ref string oaUserName);
    protected abstract object GetOnlineProjectPublishAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetOnlineProAwardProgramAuditObj(int awardProgramId, ref string oaUserName);
    protected abstract object GetOnlineClarifyBeforeBidAuditObj(int clarifyId, ref string oaUserName);
    protected abstract object GetOnlineProjectChangeAuditObj(int projectChangeId, ref string oaUserName);
    protected abstract object GetSupplierStatusManageAuditObj(int supplierStatusManageId, ref string oaUserName);
    protected abstract object GetProcurementOrderChangeAuditObj(int orderChangeId, ref string oaUserName);
    protected abstract object GetPurchaseContentsAuditObj(int purchasecontentsAdjustId, ref string oaUserName);
    protected abstract object GetCatalogPriceAdjustAuditObj(int validPriceAdjustId, ref string oaUserName);
    protected abstract object GetPaymentAdvancesReqAuditObj(int paymentAdvancesReqId, ref string oaUserName);
    protected abstract object GetOnlineProReviewResultAuditObj(int onlineProReviewResultId, ref string oaUserName);
    protected abstract object GetPurchaseRequestAdjustAuditObj(int purchaseRequestAdjustId, ref string oaUserName);
    protected abstract object GetOnlineEvaluationAdjustAuditObj(int onlineEvaAdjustId, ref string oaUserName);
    protected abstract object GetOnlineSupInvalidAuditObj(int supInvalidAdjustId, ref string oaUserName);

    /// <summary>
    /// Returns the workflow as an audit-code-to-record-id map and may set auditTitle. The
    /// dispatcher treats null and an empty map the same way: there is no workflow.
    /// </summary>
    protected abstract Dictionary<string, int> GetWorkflowInfo(int workflowId, ref string auditTitle);
    protected abstract object GetWasteMateProjectPublishAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetPurchaseProgramAuditObj(int programId, ref string oaUserName);
    protected abstract object GetWasteReviewResultAuditObj(int wasteReviewResultId, ref string oaUserName);
    protected abstract object GetWasteMateProjectChangeAuditObj(int projectChangeId, ref string oaUserName);
    protected abstract object GetSupplierSupplyRelationRateAuditObj(int supplyRelationAdjustId, ref string oaUserName);
    protected abstract object GetSupSupRelaApplyDealAuditObj(int supSupRelaApplyDealId, ref string oaUserName);
    protected abstract object GetOfflinePricingProjectAudit(int projectId, ref string oaUserName);
    protected abstract object GetWasteMateAwardProgramAuditObj(int wasteMateAwardProgramId, ref string oaUserName);

    protected abstract object GetPriceApplyAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetNBPriceApplyAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetFollowPriceApplyAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetDYPriceApplyAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetLXPriceApplyAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetContractAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetContractAdjustAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetPurchaseOrderAuditObj(int orderid, ref string oaUserName);

    protected abstract object GetEvaluationPlanAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetEvaluationAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetEvaluationResultAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetInvoiceDeclareAuditObj(int projectId, ref string oaUserName);
    protected abstract object GetPaymentReqOrderAuditObj(int projectId, ref string oaUserName);



    // 处理内部HTML代码

    protected string StringAnalysis(string strval)
    {
      // Every "</font>" is removed, then everything up to and including the first '>' is dropped.
      // For example, "<font color=red>12.5</font>" becomes "<font color=red>12.5"; '>' is at index
      // 15, so "12.5" is returned. A null input throws on Replace.
      string result = strval;
      string content = result.Replace("</font>", "");
      // 获取第一个大于符号
      int charIndex = content.IndexOf(">");
      // With no '>' left after the removal, the unmodified input strval is returned, not the
      // edited content.
      if (charIndex >= 0)
      {
        // cutLength counts the characters from '>' to the end. Minus one, it is exactly the length
        // after '>', so the substring runs to the end of the string.
        int cutLength = content.Length - charIndex;
        // 从第一个大于后面开始截取到结尾，就是不带字表相关标签的纯数值
        result = content.Substring(charIndex + 1, cutLength - 1);
      }
      return result;
    }
  }
}
