/*
 * Database access for tendering and pricing projects. GetUser checks a login by hashing the given
 * password with the user's create date. Most reads fill a DataTable and map each row into a DTO
 * with UtilityHelper.GetEntityObjectByDataRow, which relies on the SQL column aliases matching DTO
 * property names. The single-record lookups collect every row and return the first, or null.
 * UpdateSupplierAttendCaText resolves the caller's supplier and the project by code through
 * chained scalar queries before writing the note.
 */
using System;
using System.Collections.Generic;
using Eps.Interface.Domain.TenderingDTO;
using Eps.WebService.Entity;
using Eps.WebService.Helper;
using WonderFramework.Common.Utility;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Eps.WebService.Dao.SqlDao
{
    /// <summary>
    /// Has no fields; every method runs its own queries and keeps no state between calls.
    /// </summary>
    public class TenderingDao : ITenderingDao
    {
        /// <summary>
        /// 获得登陆用户
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="psw"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public UserDTO GetUser(string userName, string psw, int type)
        {
            // The user type is written into the SQL as an integer and the name is passed as a
            // parameter. The password is not part of the query; it is checked per row below.
            string sql = "SELECT a.user_id,a.employee_id,a.user_name,b.employee_name,b.employee_email,b.employee_gender,b.employee_type,a.create_date,a.user_password " +
                "FROM base_user a join base_employee b on a.employee_id = b.employee_id " + "WHERE   a.user_type=" + type + "  and a.user_name=@userName";
            // A null userName is sent as "", so the parameter always has a value.
            DataTable mydt = SQLServerHelper.ExecuteDataTable(sql, "", new SqlParameter[] { new SqlParameter("@userName", userName ?? "") });
            if (mydt.Rows.Count == 0)
            {
                // null means no account with that name and type exists.
                return null;
            }
            else
            {
                // If rows exist but no password matches, a UserDTO with default fields is returned
                // instead of null, so callers must check its UserId.
                UserDTO user = new UserDTO();
                foreach (DataRow row in mydt.Rows)
                {
                    APPUser myuser = new APPUser();
                    UtilityHelper.GetEntityObjectByDataRow(myuser, row);
                    // The hash is salted with the row's CreateDate, so the same password gives
                    // different stored values per user. The comparison below ignores case.
                    string md5passWord = SecurityUtils.WonderMD5(psw, myuser.CreateDate);
                    if(!string.Equals(myuser.UserPassword,md5passWord, StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }
                    user.EmployeeName = myuser.EmployeeName;
                    user.UserId = myuser.UserId;
                    user.UserName = userName;
                    // Stops at the first row whose password matches.
                    break;
                 
                }
                return user;
            }

        }

        /// <summary>
        /// 获得某个用户创建的定价项目列表
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="projectCode"></param>
        /// <param name="projectName"></param>
        /// <returns></returns>
        public IList<TlProjectTenderDTO>  GetTenderProjectList(int userID, string projectCode, string projectName)
        {
            IList<TlProjectTenderDTO> new_list = new List<TlProjectTenderDTO>();
            List<SqlParameter> parameters = new List<SqlParameter>();
            // Begins as a single space; each filter appends " and …", so with no filters the query
            // ends unchanged.
            string str_where = " ";
            if (!string.IsNullOrEmpty(projectCode))
            {
                // The % wrapping gives a substring match; for example, "A1" matches code "XA12".
                str_where = str_where + " and o1.PROJECT_CODE like '%' + @projectCode + '%'";
                parameters.Add(new SqlParameter("@projectCode", projectCode));
            }
            if (!string.IsNullOrEmpty(projectName))
            {
                str_where = str_where + " and o1.PROJECT_NAME like '%' + @projectName + '%'";
                parameters.Add(new SqlParameter("@projectName", projectName));
            }

            // CASE turns the stored codes into display labels, with "无" for any other value. Only
            // active project/tender pairs created by userID are returned.
            string sql = @"select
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
                            and o2.ACTIVE_STATUS= 1 and o1.create_by="+ userID;
            // The optional filters are appended after the create_by condition.
            DataTable tbl = SQLServerHelper.ExecuteDataTable(sql+ str_where, "", parameters.ToArray());
            if (tbl.Rows.Count > 0)
            {
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    DataRow row = tbl.Rows[i];
                    TlProjectTenderDTO bo = new TlProjectTenderDTO();
                    UtilityHelper.GetEntityObjectByDataRow(bo, row);
                    new_list.Add(bo);
                }
            }
            return new_list;
        }
        /// <summary>
        /// 获得一条
        /// </summary>
        /// <param name="pricingProjectID"></param>
        /// <returns></returns>
        public TlPricingProjectDTO GetTenderProjectInfo(int pricingProjectID)
        {
            // Filled with every matching row, but only the first is returned.
            IList<TlPricingProjectDTO> new_list = new List<TlPricingProjectDTO>();
            // All four inner joins must match active rows and an organization, or no row comes
            // back and the method returns null.
            string sql = @"  select o3.tl_pricing_project_id as ProjectId, 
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
                            where o1.ACTIVE_STATUS = 1 and o2.ACTIVE_STATUS= 1 and o3.ACTIVE_STATUS= 1 and o3.tl_pricing_project_id=" + pricingProjectID;
            DataTable tbl = SQLServerHelper.ExecuteDataTable(sql, "");
            if (tbl.Rows.Count > 0)
            {
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    DataRow row = tbl.Rows[i];
                    TlPricingProjectDTO bo = new TlPricingProjectDTO();
                    UtilityHelper.GetEntityObjectByDataRow(bo, row);
                    new_list.Add(bo);
                }
            }
            // null when the project id has no complete active chain.
            return new_list.FirstOrDefault();
        }

        /// <summary>
        /// 更新中标供应商交接单附言
        /// </summary>
        /// <param name="projectCode"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public string UpdateSupplierAttendCaText(int userId,string projectCode, string text)
        {
            string resultMsg = "";
            try
            {
                // ExecuteScalar returns the first row's first column, so a user with several
                // business roles uses only the first supplier_id. The left join can make that
                // value null.
                string sqlforsupplier = string.Format("select b.supplier_id  from Base_R_User_Business_Role a left join Base_R_Business_Role b  on b.business_role_id = a.business_role_id  where a.user_id = {0}", userId);
                object resultForSupplier= SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, sqlforsupplier);
                string sqlforProject = "select b.tl_pricing_project_id from buz_tl_pricing_project b where b.project_code=@projectCode";
                // A null projectCode is sent as "", which is expected to match no project.
                object resultProject = SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, sqlforProject, new SqlParameter("@projectCode", projectCode ?? ""));
                string sqlforTlProSup = "select a.tl_pri_pro_sup_id from  Buz_Tl_Pri_Pro_Sup a where a.supplier_id=@supplierId and a.tl_pricing_project_id=@projectId";
                // Looks for the supplier-project link row; without it there is nothing to update.
                object resultForTlProSup = SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, sqlforTlProSup, new SqlParameter("@supplierId", resultForSupplier), new SqlParameter("@projectId", resultProject));
                // No link row found, so the same "not found" text is returned before any update
                // runs.
                if (resultForTlProSup==null)
                {
                    resultMsg = "未找到相关项目";
                    return resultMsg;
                }
                if (resultProject != null)
                {
                    // The two ids found above are written into the SQL text; only the note is
                    // passed as a parameter, and a null note is stored as "".
                    string sqlUpdateText = string.Format("update a set a.tender_ca_text=@text from Buz_Tl_Pri_Pro_Sup a where a.supplier_id={0} and a.tl_pricing_project_id={1}", resultForSupplier, resultProject);
                    SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, sqlUpdateText, new SqlParameter("@text", text ?? ""));
                }
                else
                {
                    resultMsg = "未找到相关项目";
                }
            }
            catch (Exception ex)
            {
                // A query failure is returned as its message, and the method reports it instead of
                // throwing.
                resultMsg = ex.Message;
            }
            return resultMsg;
        }
        /// <summary>
        /// 查询项目是否有报价相关部分
        /// </summary>
        /// <param name="pricingProjectID"></param>
        /// <returns></returns>
        public TlEvaluationDTO GetTlEvaluationDTO(int pricingProjectID)
        {
            IList<TlEvaluationDTO> new_list = new List<TlEvaluationDTO>();
            // Matches on ONLINE_PRICING_PROJECT_ID, which is the pricing project id passed in.
            string sql = @"select ONLINE_EVALUATION_ID as OnlineEvaluationId, ONLINE_PRICING_PROJECT_ID as OnlinePricingProjectId ,EVALUATION_TEMPLATE_ID as EvaluationTemplateId 
														from Buz_Tl_Evaluation where ONLINE_PRICING_PROJECT_ID=" + pricingProjectID;
            DataTable tbl = SQLServerHelper.ExecuteDataTable(sql, "");
            if (tbl.Rows.Count > 0)
            {
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    DataRow row = tbl.Rows[i];
                    TlEvaluationDTO bo = new TlEvaluationDTO();
                    UtilityHelper.GetEntityObjectByDataRow(bo, row);
                    new_list.Add(bo);
                }
            }
            // null means the project has no evaluation record.
            return new_list.FirstOrDefault();
        }
        /// <summary>
        /// 获得标书模板
        /// </summary>
        /// <param name="name">模板名称，留空获取全部</param>
        /// <returns></returns>
        public IList<TemplateDTO> GetTemplateList(string name)
        {
            IList<TemplateDTO> new_list = new List<TemplateDTO>();
            // Stays null when no name filter is given, so the query runs with no parameters.
            SqlParameter[] parameters = null;
            // Only active templates of type 2. TemplateUrl joins the document path and GUID with a
            // backslash; the left join keeps templates without a document, whose TemplateUrl and
            // DocumentName are then null.
            string sql = @"select a.template_name as TemplateName,t.document_path + '\' + t.document_guid as TemplateUrl,t.document_name as DocumentName from Base_Template a left join base_document t on a.template_attachment=t.document_group_id where a.template_type=2 and a.is_active=1";
            if(! string.IsNullOrEmpty(name))
            {
                // The % wrapping gives a substring match on the template name.
                sql = sql + " and a.template_name like '%' + @name + '%'";
                parameters = new SqlParameter[] { new SqlParameter("@name", name) };
            }
            DataTable tbl = SQLServerHelper.ExecuteDataTable(sql, "", parameters);
            if (tbl.Rows.Count > 0)
            {
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    DataRow row = tbl.Rows[i];
                    TemplateDTO bo = new TemplateDTO();
                    UtilityHelper.GetEntityObjectByDataRow(bo, row);
                    new_list.Add(bo);
                }
            }
            return new_list;
        }
    }
}
