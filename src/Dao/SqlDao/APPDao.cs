/*
 * Serves the app's data needs from the EPS SQL Server database: signing a user in, loading one
 * user, listing and counting workflow items a user must handle or has handled, and counting
 * pricing projects open to a supplier. GetUser checks a password by hashing it with the user's
 * CreateDate and comparing the result with the stored value. It then attaches the first supplier
 * reachable through the user's business roles. GetWorkFlow and GetWorkFlowCount build their SQL
 * through the private GetAuditSql and GetAuditCountSql, which must keep the same filters so that
 * list and count agree.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Eps.WebService.Dao.SqlDao;
using Eps.WebService.Helper;
using WonderFramework.Common.Utility;

namespace Eps.WebService.Dao.SqlDao
{
    public class APPDao : IAPPDao
    {
        /// <summary>
        /// 验证用户。通过用户名与密码
        /// </summary>
        /// <param name="userName">用户名,</param>
        /// <param name="password">用户密码（原始密码，没有通过md5加密）</param>
        /// <returns></returns>
        public Entity.APPUser GetUser(string userName, string password)
        {
            string sql = "SELECT a.user_id,a.employee_id,a.user_name,b.employee_name,b.employee_email,b.employee_gender,b.employee_type,a.create_date,a.user_password FROM base_user a join base_employee b on a.employee_id = b.employee_id WHERE a.user_name=@userName";
            SqlParameter[] para = new SqlParameter[]{new SqlParameter("@userName",userName)};
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql, "", para);
            if (dt.Rows.Count == 0)
                return null;
            Entity.APPUser user = null;
            // Several rows can share the user name; each is tried in turn and the first whose
            // stored password matches is returned. Null therefore comes back both for an unknown
            // name and for a wrong password.
            foreach (DataRow dr in dt.Rows)
            {
                Entity.APPUser mUser = new Entity.APPUser();
                UtilityHelper.GetEntityObjectByDataRow(mUser, dr);
                // The stored password must equal SecurityUtils.WonderMD5 of the raw password and
                // this account's CreateDate; the comparison ignores letter case.
                string passMd5 = SecurityUtils.WonderMD5(password, mUser.CreateDate);
                if (!string.Equals(mUser.UserPassword, passMd5, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }
                else
                {
                    string sql2 = @"select a.SUPPLIER_ID,a.SUPPLIER_CODE,a.SUPPLIER_NAME from base_supplier a
                                    join Base_R_Business_Role b
                                    on a.SUPPLIER_ID=b.SUPPLIER_ID
                                    join Base_R_User_Business_Role c
                                    on b.BUSINESS_ROLE_ID = c.BUSINESS_ROLE_ID where c.USER_ID=" + mUser.UserId.ToString();
                    DataTable dt2 = SQLServerHelper.ExecuteDataTable(sql2);
                    // A user can reach several suppliers through roles; only the first row
                    // returned is used, and with no row the company fields keep their defaults.
                    if (dt2.Rows.Count > 0)
                    {
                        mUser.CompanyCode = dt2.Rows[0]["SUPPLIER_CODE"]?.ToString() ?? "";
                        mUser.CompanyName = dt2.Rows[0]["SUPPLIER_NAME"]?.ToString() ?? "";
                        mUser.CompanyId = int.Parse(dt2.Rows[0]["SUPPLIER_ID"]?.ToString() ?? "");
                    }
                    user = mUser;
                    break;
                }
            }
            return user;
        }
        public Entity.APPUser GetUser(int userId)
        {
            // Unlike the password overload, this select leaves out user_password, so the returned
            // entity carries no password.
            string sql = "SELECT a.user_id,a.employee_id,a.user_name,b.employee_name,b.employee_email,b.employee_gender,b.employee_type,a.create_date FROM base_user a join base_employee b on a.employee_id = b.employee_id WHERE a.user_id=" + userId.ToString();
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql, "");
            if (dt.Rows.Count == 0)
                return null;
            Entity.APPUser mUser = new Entity.APPUser();
            UtilityHelper.GetEntityObjectByDataRow(mUser, dt.Rows[0]);
            return mUser;
        }
        /// <summary>
        /// 根据用户ID获取用户待办业务数据
        /// </summary>
        /// <param name="emplid"></param>
        /// <param name="protime"></param>
        /// <param name="rows">需要多少行数据，不需要限制则为0</param>
        /// <param name="loadtype">如果为1则表示是应用滚动到底部请求的数据，0则是刷新请求的数据</param>
        /// <param name="protype">待办类型，0：待处理，1：已处理</param>
        /// <param name="title">针对标题的查询条件</param>
        /// <returns></returns>
        public DataTable GetWorkFlow(int emplid, string protime, int rows, string loadtype, string protype, string title)
        {
            string sql = GetAuditSql(emplid, protype, title, rows);
            // Used when the app scrolls to the bottom: only rows created strictly before protime
            // are kept. Together with the descending sort and TOP rows this pages backwards, e.g.
            // rows 20 returns the 20 newest items older than protime. The date is rewritten in a
            // fixed, culture-independent format, and an unparseable protime makes DateTime.Parse
            // throw.
            if (loadtype == "1" && protime != "")//加载旧数据
            {
                sql += " and o1.create_date <'" + DateTime.Parse(protime).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            }
            // The sort goes last, after any condition, because every condition is appended as '
            // and ...' onto the WHERE clause that GetAuditSql ends with.
            sql += " order by o1.create_date desc";
            SqlParameter[] para = null;
            // @title is created under the same IsNullOrEmpty test that makes GetAuditSql add 'like
            // @title', so placeholder and parameter always appear together. The % on both sides
            // makes it a contains match, e.g. title fee matches any title containing fee.
            if (!string.IsNullOrEmpty(title))
            {
                para = new SqlParameter[]{new SqlParameter("@title","%"+title+"%")};
            }
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql, "",para);
            return dt;
        }
        /// <summary>
        /// 获取用户待处理消息的总数（与GetWorkFlow配套）
        /// </summary>
        /// <param name="emplid">员工编号</param>
        /// <param name="protype">消息类型</param>
        /// <param name="title">针对标题的查询条件</param>
        /// <returns></returns>
        public int GetWorkFlowCount(int emplid, string protype, string title)
        {
            string sql = GetAuditCountSql(emplid, protype, title);
            SqlParameter[] para = null;
            if (!string.IsNullOrEmpty(title))
            {
                para = new SqlParameter[] { new SqlParameter("@title", "%" + title + "%") };
            }
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql, "", para);
            // COUNT(*) always yields exactly one row, so row 0, column i exists even when nothing
            // matches.
            return int.Parse(dt.Rows[0]["i"].ToString());
        }
        /// <summary>
        /// 根据用户名获取用户待处理消息的总数，用户不存在返回-1
        /// </summary>
        public int GetWorkFlowCount4UserName(string userName, string protype, string title)
        {
            DataTable dt = SQLServerHelper.ExecuteDataTable("SELECT a.user_id FROM base_user a WHERE a.user_name=@userName", SQLServerHelper.EPSConnString, new SqlParameter("@userName", userName));
            // -1 marks an unknown user name, distinct from a real count of 0.
            if (dt.Rows.Count == 0)
                return -1;
            return GetWorkFlowCount(Convert.ToInt32(dt.Rows[0]["user_id"]), protype, title);
        }
        /// <summary>
        /// 获取员工待办任务的sql语句
        /// </summary>
        /// <param name="emplid"></param>
        /// <param name="protype">消息状态，0未处理，1已处理</param>
        /// <param name="rows">需要多少行数据，不需要限制则为0</param>
        /// <param name="title">针对标题的查询条件</param>
        /// <returns></returns>
        private string GetAuditSql(int emplid, string protype, string title, int rows = 0)
        {
            string sql = "SELECT";
            // rows of 0 or less leaves a plain SELECT with no limit; rows 20 gives 'SELECT top
            // 20'.
            if (rows > 0)
                sql = "SELECT top " + rows.ToString();
          
            // Only "0" selects the pending branch: items whose current node has emplid as checker,
            // with workflow status 1 to 3 and node_type other than 1. Any other protype value, not
            // just "1", falls to the handled branch, which lists workflows where emplid appears in
            // the approve records.
            if (protype == "0")
            {
                sql += @" o4.mibatch_name as projecttypename,o1.workflow_title as messagetitle,o1.create_date as intime,o1.create_by as createby,o2.workflow_id as messageid FROM Base_Workflow_Current_Node o2
                        join Base_Workflow o1
                        on o2.workflow_id = o1.workflow_id
                        join Base_Workflow_Node o3
                        on o2.workflow_node_id = o3.workflow_node_id
                        join Base_Module_Interf_Mibatchcode o4 
                        on o1.business_invoice_type = o4.mibatch_sign
                        WHERE o1.workflow_status in (1,2,3) and o3.node_type != 1 and o4.mibatch_mobile is not null and o2.node_checker="+emplid.ToString();
            }
            else
            {
                sql += @" o2.mibatch_name as projecttypename,o1.workflow_title as messagetitle,o1.create_date as intime,o1.create_by as createby,o1.workflow_id as messageid FROM Base_Workflow o1
                        join Base_Module_Interf_Mibatchcode o2
                        on o1.business_invoice_type = o2.mibatch_sign
                        WHERE o2.mibatch_mobile is not null and Exists(select * from Base_Workflow_Approve_Record a WHERE a.workflow_id=o1.workflow_id and a.checker="+emplid.ToString()+")";
            }
            // Both branches end inside a WHERE clause, so this condition and those GetWorkFlow
            // appends can all start with ' and'.
            if (!String.IsNullOrEmpty(title))
            {
                sql += " and o1.workflow_title like @title";
            }
            return sql;
        }
        /// <summary>
        /// 获取员工待办任务的sql语句
        /// </summary>
        /// <param name="emplid"></param>
        /// <param name="protype">消息状态，0未处理，1已处理</param>
        /// <param name="title">针对标题的查询条件</param>
        /// <returns></returns>
        private string GetAuditCountSql(int emplid, string protype, string title)
        {
            string sql = "";
            // Mirrors GetAuditSql's filters, but in the pending branch the aliases are swapped (o1
            // is the current-node table, o2 the workflow). This is why the title condition below
            // picks o2 or o1 by protype.
            if (protype == "0")
            {
                sql += @"SELECT COUNT(*) as i FROM Base_Workflow_Current_Node o1
                        join Base_Workflow o2
                        on o1.workflow_id = o2.workflow_id
                        join Base_Workflow_Node o3
                        on o1.workflow_node_id = o3.workflow_node_id
                        join Base_Module_Interf_Mibatchcode o4 
                        on o2.business_invoice_type = o4.mibatch_sign
                        WHERE o2.workflow_status in (1,2,3) and o3.node_type != 1 and o4.mibatch_mobile is not null and o1.node_checker=" + emplid.ToString();
            }
            else
            {
                sql += @"SELECT COUNT(*) as i FROM Base_Workflow o1
                        join Base_Module_Interf_Mibatchcode o2
                        on o1.business_invoice_type = o2.mibatch_sign
                        WHERE o2.mibatch_mobile is not null and Exists(select * from Base_Workflow_Approve_Record a WHERE a.workflow_id=o1.workflow_id and a.checker=" + emplid.ToString() + ")";
            }
            if (!String.IsNullOrEmpty(title))
            {
                sql += protype == "0" ? " and o2.workflow_title like @title" : " and o1.workflow_title like @title";
            }
            return sql;
        }
        /// <summary>
        /// 供应商新询价待办条数
        /// </summary>
        /// <param name="supplierId"></param>
        /// <returns></returns>
        public int GetSupplierBJTip(int supplierId)
        {
            // Counts pricing projects that have a link row with is_use = 1 for this supplier,
            // further limited by buz_status, parent_project_id and project_type. count(1) always
            // returns one row, so the indexing below always finds row 0.
            string sql = @"SELECT count(1) as i FROM Buz_Online_Pricing_Project o1
                            WHERE exists
                            (
                            SELECT * FROM Buz_Online_Pri_Pro_Sup a 
                            WHERE a.online_pricing_project_id = o1.online_pricing_project_id
                            and a.is_use = 1 and a.supplier_id="+supplierId.ToString()+@") 
                            and o1.buz_status >= 10 and o1.buz_status <> 110 and o1.parent_project_id <= 0 and o1.project_type <> 2
                            ";
            DataTable dt = SQLServerHelper.ExecuteDataTable(sql);
            return int.Parse(dt.Rows[0]["i"].ToString());
        }
    }
}
