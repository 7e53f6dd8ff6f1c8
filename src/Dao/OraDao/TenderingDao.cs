/*
 * Serves the tendering screens from Oracle. It logs a user in by user type and password hash,
 * lists and reads tender pricing projects, stores a supplier's CA text for a project, reads an
 * evaluation record and lists active templates. Reads go through OraHelper.ExecuteDataTable, and
 * UtilityHelper.GetEntityObjectByDataRow fills the DTOs through the column aliases, so each alias
 * must match a DTO property. UpdateSupplierAttendCaText chains three scalar lookups (supplier,
 * project, link row) before its update and reports the outcome as a message string instead of
 * throwing.
 */
using Eps.Interface.Domain;
using Eps.Interface.Domain.TenderingDTO;
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Web;
using WonderFramework.Common.Utility;

namespace Eps.WebService.Dao.OraDao
{
    public class TenderingDao : ITenderingDao
    {
        /// <summary>
        /// Returns null when no row has this name and type. When rows exist but no password
        /// matches, it returns an empty UserDTO instead of null, so callers must check UserId.
        /// </summary>
        public UserDTO GetUser(string userName, string psw, int type)
        {
            // Only accounts of the given user_type are considered.
            string sql = "SELECT a.user_id,a.employee_id,a.user_name,b.employee_name,b.employee_email,b.employee_gender,b.employee_type,a.create_date,a.user_password FROM base_user a join base_employee b on a.employee_id = b.employee_id WHERE   a.user_type=" + type + "  and a.user_name=:username";
            OracleParameter[] parameters = { new OracleParameter(":username", (object)userName ?? DBNull.Value) };
            DataTable dt = OraHelper.ExecuteDataTable(sql, "", parameters);

            if (dt.Rows.Count == 0)
            {
                return null;
            }

            UserDTO result = new UserDTO();
            foreach (DataRow dr in dt.Rows)
            {
                Entity.APPUser item = new Entity.APPUser();
                UtilityHelper.GetEntityObjectByDataRow(item, dr);
                // The hash is salted with the account's create date and compared ignoring case.
                string cpwd = SecurityUtils.WonderMD5(psw, item.CreateDate);
                if (string.Equals(item.UserPassword, cpwd, StringComparison.CurrentCultureIgnoreCase))
                {
                    result.EmployeeName = item.EmployeeName;
                    result.UserId = item.UserId;
                    // The user name is taken from the argument, not from the row.
                    result.UserName = userName;
                    break;
                }
            }
            return result;
        }

        public IList<TlProjectTenderDTO> GetTenderProjectList(int userID, string projectCode, string projectName)
        {
            IList<TlProjectTenderDTO> list = new List<TlProjectTenderDTO>();
            List<OracleParameter> parameters = new List<OracleParameter>();
            // The where text starts with a space, and each filter is appended as an "and" clause
            // after the create_by condition that ends strSql.
            string strWhere = " ";
            if (!String.IsNullOrEmpty(projectCode))
            {
                strWhere += " and o1.PROJECT_CODE like :projectCode";
                // The % on both sides makes this a substring match on the project code.
                parameters.Add(new OracleParameter(":projectCode", "%" + projectCode + "%"));
            }
            if (!String.IsNullOrEmpty(projectName))
            {
                strWhere += " and o1.PROJECT_NAME like :projectName";
                parameters.Add(new OracleParameter(":projectName", "%" + projectName + "%"));
            }

            // CASE expressions turn stored codes into Chinese labels, and any unknown code becomes
            // '无'. Only active projects with active tenders created by userID are listed.
            string strSql = @"select
                            o1.tl_pricing_project_id as ProjectId,
                            o1.PROJECT_CODE as ProjectCode,
                            o1.PROJECT_NAME as ProjectName,
                            case when o1.IS_BID_EVALUATION =0 then '价格决标' when o1.IS_BID_EVALUATION = 1 then '评标决标' else '无' end as EvaluationType, 
                            case when o2.TENDER_TYPE= 0 then '工程' when o2.TENDER_TYPE= 1 then '国内货物' when o2.TENDER_TYPE= 2 then '国际货物' when o2.TENDER_TYPE= 3 then '服务' else '无' end  as TenderType,
                            case when o2.TENDER_STYLE = 0 then '邀请' when o2.TENDER_STYLE = 1 then '公开' else '无' end as TenderStyle
                            from Buz_Tl_Pricing_Project o1
                            inner join BUZ_TL_PROJECT_TENDER o2
                            on o1.PROJECT_TENDER_ID = o2.PROJECT_TENDER_ID
                            where
                            o1.ACTIVE_STATUS= 1
                            and o2.ACTIVE_STATUS= 1 and o1.create_by=" + userID;


            // The optional filters follow the create_by condition. Parameters are bound only for
            // the filters that were added.
            DataTable dt = OraHelper.ExecuteDataTable(strSql + strWhere, "", parameters.ToArray());
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    TlProjectTenderDTO dto = new TlProjectTenderDTO();
                    UtilityHelper.GetEntityObjectByDataRow(dto, dr);
                    list.Add(dto);
                }
            }
            return list;
        }

        public TlPricingProjectDTO GetTenderProjectInfo(int pricingProjectID)
        {


            // Every matching row is mapped, but only the first is returned, or null when nothing
            // matches.
            IList<TlPricingProjectDTO> list = new List<TlPricingProjectDTO>();
            // All four joins are inner joins and all three business tables must be active, so a
            // missing organization or an inactive tender hides the project.
            string strSql = @"  select o3.tl_pricing_project_id as ProjectId, 
                            o3.PROJECT_CODE as ProjectCode,
                            o3.PROJECT_NAME as ProjectName,
                            o4.ORGANIZATION_NAME as OrgNameDesc,
                            o1.PROJECT_INFO_CODE as ProjectInfoCode,
                            o1.PROJECT_INFO_NAME as ProjectInfoName,
                            o1.PROJECT_CONTACT as ProjectContact, 
                            o1.CONTACT_MOBILE as ContactMobile,
                            case when o3.IS_BID_EVALUATION = 0 then '价格决标' when o3.IS_BID_EVALUATION = 1 then '评标决标' else '无' end as EvaluationType,
                            o2.TENDER_CODE as TenderCode,
                            o2.TENDER_NAME TenderName,
                            case when o2.TENDER_TYPE= 0 then '工程' when o2.TENDER_TYPE= 1 then '国内货物' when o2.TENDER_TYPE= 2 then '国际货物' when o2.TENDER_TYPE= 3 then '服务' else '无' end as TenderType,
                            case when o2.TENDER_STYLE = 0 then '邀请' when o2.TENDER_STYLE = 1 then '公开' else '无' end as TenderStyle, 
                            case when o2.BIDDING_FORM = 0 then '自行招标' when o2.BIDDING_FORM = 1 then '委托代理' else '无' end as BiddingForm
                            from Buz_Tl_Project_Info o1
                            inner join BUZ_TL_PROJECT_TENDER o2
                            on o1.PROJECT_INFO_ID = o2.PROJECT_INFO_ID
                            inner join Buz_Tl_Pricing_Project o3
                            on o2.PROJECT_TENDER_ID= o3.PROJECT_TENDER_ID
                            inner join BASE_ORGANIZATION o4
                            on o3.ORGANIZATION_ID = o4.ORGANIZATION_ID
                            where o1.ACTIVE_STATUS = 1 and o2.ACTIVE_STATUS= 1 and o3.ACTIVE_STATUS= 1 and o3.tl_pricing_project_id=" + pricingProjectID + "";

            DataTable dt = OraHelper.ExecuteDataTable(strSql);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    TlPricingProjectDTO dto = new TlPricingProjectDTO();
                    UtilityHelper.GetEntityObjectByDataRow(dto, dr);
                    list.Add(dto);
                }
            }
            return list.FirstOrDefault();
        }


        /// <summary>
        /// Returns "" on success and a message otherwise; any exception is caught and its message
        /// returned.
        /// </summary>
        public string UpdateSupplierAttendCaText(int userId, string projectCode, string text)
        {
            string msg = "";
            try
            {
                // 获取供应商
                string sql = string.Format("select b.supplier_id  from Base_R_User_Business_Role a left join Base_R_Business_Role b  on b.business_role_id = a.business_role_id  where a.user_id = {0}",userId);
                object supObj= OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, sql);
                // 获取项目
                string sql1 = "select b.tl_pricing_project_id from buz_tl_pricing_project b where b.project_code=:projectCode";
                // The project is resolved by code; ExecuteScalar returns null when no project has
                // it.
                object projectObj = OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, sql1, new OracleParameter(":projectCode", (object)projectCode ?? DBNull.Value));

                string sql2 = "select a.tl_pri_pro_sup_id from  Buz_Tl_Pri_Pro_Sup a where a.supplier_id=:supplierId and a.tl_pricing_project_id=:projectId";
                // A null supplier or project is bound as DBNull, which matches no row, so viewId
                // is null and the method returns the not-found message.
                object viewId = OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, sql2, new OracleParameter(":supplierId", supObj ?? DBNull.Value), new OracleParameter(":projectId", projectObj ?? DBNull.Value));
                if(viewId==null)
                {
    
                    msg = "未找到相关项目";
                    return msg;
                }
                if (projectObj != null)
                {
                    // The supplier and project ids found above are placed into the statement text;
                    // only the CA text is bound as a parameter.
                    string sql3 = string.Format("update Buz_Tl_Pri_Pro_Sup a set a.tender_ca_text=:caText where a.supplier_id={0} and a.tl_pricing_project_id={1}", supObj,projectObj);
                    // ExecuteScalar is used to run the update, and its result is ignored.
                    OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, sql3, new OracleParameter(":caText", (object)text ?? DBNull.Value));
                }
                else
                {
                    msg = "未找到相关项目";
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }

            return msg;
        }

        public TlEvaluationDTO GetTlEvaluationDTO(int pricingProjectID)
        {
            IList<TlEvaluationDTO> list = new List<TlEvaluationDTO>();
            // The pricing project id is matched against ONLINE_PRICING_PROJECT_ID. All rows are
            // mapped, but only the first is returned, or null.
            string strSql = @"select ONLINE_EVALUATION_ID as OnlineEvaluationId, ONLINE_PRICING_PROJECT_ID as OnlinePricingProjectId ,EVALUATION_TEMPLATE_ID as EvaluationTemplateId 
										from Buz_Tl_Evaluation where ONLINE_PRICING_PROJECT_ID=" + pricingProjectID;
            DataTable dt = OraHelper.ExecuteDataTable(strSql);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    TlEvaluationDTO dto = new TlEvaluationDTO();
                    UtilityHelper.GetEntityObjectByDataRow(dto, dr);
                    list.Add(dto);
                }
            }
            return list.FirstOrDefault();
        }

        public IList<TemplateDTO> GetTemplateList(string name)
        {
            IList<TemplateDTO> list = new List<TemplateDTO>();
            // Only active templates of template_type 2 are listed. TemplateUrl joins the document
            // path and guid with a backslash, and the left join keeps templates that have no
            // matching document.
            string strSql = @"select a.template_name as TemplateName,t.document_path||'\'||t.document_guid as TemplateUrl,t.document_name as DocumentName from Base_Template a left join base_document t on a.template_attachment=t.document_group_id where a.template_type=2 and a.is_active=1";
            OracleParameter[] parameters = null;
            if(!String.IsNullOrEmpty(name))
            {
                strSql += " and a.template_name like :templateName";
                // The name filter is a substring match, and the parameter array stays null when no
                // name is given.
                parameters = new OracleParameter[] { new OracleParameter(":templateName", "%" + name + "%") };
            }
            DataTable dt = OraHelper.ExecuteDataTable(strSql, "", parameters);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    TemplateDTO dto = new TemplateDTO();
                    UtilityHelper.GetEntityObjectByDataRow(dto, dr);
                    list.Add(dto);
                }
            }
            return list;
        }
    }
}
