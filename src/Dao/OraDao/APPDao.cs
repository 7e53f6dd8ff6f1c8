/*
 * Serves a mobile app's data needs from Oracle. It logs a user in by checking the hash of the
 * given password against the stored one and then looks up the user's supplier. It lists and counts
 * workflow items that an employee still has to approve or has already approved, and it counts a
 * supplier's pricing projects. Rows come from OraHelper.ExecuteDataTable and are copied into
 * entities by UtilityHelper.GetEntityObjectByDataRow. GetWorkFlow, GetWorkFlowCount and
 * GetWorkFlowCount4UserName all build on GetAuditSql. When a title is given, that query contains a
 * :title placeholder, and each caller must bind it under the same IsNullOrEmpty test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eps.WebService.Entity;
using Eps.WebService.Helper;
using System.Data;
using WonderFramework.Common.Utility;
using System.Data.OracleClient;

namespace Eps.WebService.Dao.OraDao
{
    /// <summary>
    /// APP数据库访问接口实现
    /// </summary>
    public class APPDao : IAPPDao
    {
        /// <summary>
        /// 获取用户基本信息
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <returns>用户</returns>
        public APPUser GetUser(string userName, string password)
        {
            // The password check is done in C#, not in SQL, so the query returns user_password and
            // create_date for every row with this user name.
            string sql = "SELECT a.user_id,a.employee_id,a.user_name,b.employee_name,b.employee_email,b.employee_gender,b.employee_type,a.create_date,a.user_password FROM base_user a join base_employee b on a.employee_id = b.employee_id WHERE a.user_name=:username";
            OracleParameter[] parameters = { new OracleParameter(":username", userName) };
            DataTable dt = OraHelper.ExecuteDataTable(sql, "", parameters);
            // An unknown user name returns null without any hashing.
            if (dt.Rows.Count == 0)
            { return null; }
            APPUser result = null;
            // Several rows can share a user name. The first row whose hash matches is returned; if
            // none matches, result stays null.
            foreach (DataRow dr in dt.Rows)
            {
                APPUser user = new APPUser();
                UtilityHelper.GetEntityObjectByDataRow(user, dr);
                // The hash is salted with the row's own create date, so one password gives a
                // different stored value per account. The comparison ignores case.
                string cpwd = SecurityUtils.WonderMD5(password, user.CreateDate);
                if (!string.Equals(user.UserPassword, cpwd, StringComparison.CurrentCultureIgnoreCase))
                { continue; }
                // The supplier is reached through the user's business roles. If the user holds
                // several roles, only the first returned row is used.
                string sql1= "select a.SUPPLIER_ID,a.SUPPLIER_CODE,a.SUPPLIER_NAME from base_supplier a\r\n                                    join Base_R_Business_Role b\r\n                                    on a.SUPPLIER_ID=b.SUPPLIER_ID\r\n                                    join Base_R_User_Business_Role c\r\n                                    on b.BUSINESS_ROLE_ID = c.BUSINESS_ROLE_ID where c.USER_ID="+user.UserId;
                DataTable dt1 = OraHelper.ExecuteDataTable(sql1);
                // A user with no supplier role is still returned, with CompanyCode, CompanyName
                // and CompanyId left at their defaults.
                if(dt1.Rows.Count>0)
                {
                    user.CompanyCode = dt1.Rows[0]["SUPPLIER_CODE"].ToString();
                    user.CompanyName = dt1.Rows[0]["SUPPLIER_NAME"].ToString();
                    // The id goes through its string form and int.Parse, so a value that is not an
                    // integer throws here.
                    user.CompanyId = int.Parse(dt1.Rows[0]["SUPPLIER_ID"].ToString());
                }
                result = user;
                break;
            }
            return result; 
        }

        /// <summary>
        /// 获取用户
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <returns>用户</returns>
        public APPUser GetUser(int userId)
        {
            // This lookup reads no password column and checks nothing; it only maps the first
            // matching row.
            string sql = "SELECT a.user_id,a.employee_id,a.user_name,b.employee_name,b.employee_email,b.employee_gender,b.employee_type,a.create_date FROM base_user a join base_employee b on a.employee_id = b.employee_id WHERE a.user_id=" + userId;
            DataTable dt = OraHelper.ExecuteDataTable(sql);
            if (dt.Rows.Count == 0)
            { return null; }
            APPUser result = new APPUser();
            UtilityHelper.GetEntityObjectByDataRow(result, dt.Rows[0]);

            return result;
        }
        /// <summary>
        /// 获取事务流程
        /// </summary>
        /// <param name="emplid">用户编号</param>
        /// <param name="protime">参照时间</param>
        /// <param name="rows">所需的记录数</param>
        /// <param name="loadtype">加载类型 取值0或1：0 代表上拉刷新，1 代表下一页</param>
        /// <param name="protype">0 代表待办，1 代表已办</param>
        /// <param name="title">标题关键词</param>
        /// <returns></returns>
        public DataTable GetWorkFlow(int emplid, string protime, int rows, string loadtype, string protype, string title)
        {
            ///每个模块SQL的查询的字段要一致
            string sql = GetAuditSql(emplid, protype, title);
            // Parameters are collected in a list because each of the two placeholders is added
            // only under its own condition.
            List<OracleParameter> parameters = new List<OracleParameter>();
            ///如果下一页
            if (loadtype == "1" && protime != "")
            {
                // The condition is appended after the WHERE built by GetAuditSql. Only items
                // created before the reference time are kept, which pages backwards; protime must
                // match the yyyy-mm-dd hh24:mi:ss mask. A null protime passes the test above and
                // is bound as DBNull, so the comparison matches no rows.
                sql += " and o2.create_date < to_date(:protime,'yyyy-mm-dd hh24:mi:ss')";
                parameters.Add(new OracleParameter(":protime", (object)protime ?? DBNull.Value));
            }
            // Sorting happens inside the subquery and rownum is applied outside it, so the rows
            // kept are the newest. For example, rows = 10 gives "rownum between 0 and 10", which
            // returns at most 10 items.
            sql += " order by intime desc";
            sql = "select * from (" + sql + ") where rownum between 0 and " + rows;
            // :title is bound only when GetAuditSql added the like clause. The % on both sides
            // makes it a substring match.
            if (!String.IsNullOrEmpty(title))
            {
                parameters.Add(new OracleParameter(":title", "%" + title + "%"));
            }
            DataTable dt = OraHelper.ExecuteDataTable(sql, "", parameters.ToArray());

            return dt;
        }

        /// <summary>
        /// 获取事务流程总计
        /// </summary>
        /// <param name="emplid">用户编号</param>
        /// <param name="protype">0 代表待办，1 代表已办</param>
        /// <param name="title">标题关键词</param>
        /// <returns></returns>
        public int GetWorkFlowCount(int emplid, string protype, string title)
        {
            // The count wraps the same base query without paging or the protime cut, so it is the
            // total for the tab.
            string sql = "select count(*) as i from (" + GetAuditSql(emplid, protype, title) + ")";
            OracleParameter[] parameters = null;
            if (!String.IsNullOrEmpty(title))
            {
                parameters = new OracleParameter[] { new OracleParameter(":title", "%" + title + "%") };
            }
            DataTable dt = OraHelper.ExecuteDataTable(sql, "", parameters);
            // count(*) always yields exactly one row, so reading row 0 cannot miss.
            return int.Parse(dt.Rows[0]["i"].ToString());
        }
        /// <summary>
        /// The user name is first resolved to a user_id. A missing user returns -1, which callers
        /// can tell apart from a real count of 0.
        /// </summary>
        public int GetWorkFlowCount4UserName(string userName, string protype, string title) {
            int userId = 0;
            DataTable dt1 = OraHelper.ExecuteDataTable("SELECT a.user_id FROM base_user a WHERE a.user_name=:userName", OraHelper.EPSConnString, new OracleParameter(":userName", userName));
            if (dt1.Rows.Count == 0)
            { return -1; }
            // The user_id found here is passed where the other callers pass emplid, and
            // GetAuditSql compares it with node_checker or checker.
            userId = Convert.ToInt32(dt1.Rows[0]["user_id"]);
            string sql = "select count(*) as i from (" + GetAuditSql(userId, protype, title) + ")";
            OracleParameter[] parameters = null;
            if (!String.IsNullOrEmpty(title))
            {
                parameters = new OracleParameter[] { new OracleParameter(":title", "%" + title + "%") };
            }
            DataTable dt = OraHelper.ExecuteDataTable(sql, "", parameters);
            return int.Parse(dt.Rows[0]["i"].ToString());
        }
        private string GetAuditSql(int emplid, string protype, string title) { 
         ///每个模块SQL的查询的字段要一致
            string sql = "";
            // "0" selects pending items: current nodes assigned to this checker, workflow status 1
            // to 3, and node_type not 1. Every other value, including null, falls to the done
            // branch, which selects workflows holding an approval record by this checker.
            if (protype == "0") {
                sql = "SELECT o4.mibatch_name as projecttypename,o2.workflow_title as messagetitle,o2.create_date as intime,o2.create_by as createby,o2.workflow_id as messageid FROM Base_Workflow_Current_Node o1\r\n                        join Base_Workflow o2\r\n                        on o1.workflow_id = o2.workflow_id\r\n                        join Base_Workflow_Node o3\r\n                        on o1.workflow_node_id = o3.workflow_node_id\r\n                        join Base_Module_Interf_Mibatchcode o4 \r\n                        on o2.business_invoice_type = o4.mibatch_sign\r\n                        WHERE o2.workflow_status in (1,2,3) and o3.node_type != 1 and o4.mibatch_mobile is not null and o1.node_checker=" + emplid;
            }
            else
            {
                sql = "SELECT o1.mibatch_name as projecttypename,o2.workflow_title as messagetitle,o2.create_date as intime,o2.create_by as createby,o2.workflow_id as messageid FROM Base_Workflow o2\r\n                        join Base_Module_Interf_Mibatchcode o1\r\n                        on o2.business_invoice_type = o1.mibatch_sign\r\n                        WHERE o1.mibatch_mobile is not null and Exists(select * from Base_Workflow_Approve_Record a WHERE a.workflow_id=o2.workflow_id and a.checker=" + emplid + ")";
            }
            // Both branches end in a WHERE clause, so the title filter can always be appended with
            // "and".
            if (!String.IsNullOrEmpty(title))
            {
                sql += " and o2.workflow_title like :title";
            }
            return sql;
        }

        /// <summary>
        /// 获取供应商标书的小红点提示
        /// </summary>
        /// <param name="supplierId">供应商编号</param>
        /// <returns>招标项目的总数</returns>
        public int GetSupplierBJTip(int supplierId)
        {
            // Counts top-level projects (parent_project_id <= 0) in which the supplier is an
            // active participant (is_use = 1), with buz_status at least 10 and not 110, and
            // project_type not 2.
            string sql = @"SELECT count(1) as i FROM Buz_Online_Pricing_Project o1
                            WHERE exists
                            (
                            SELECT * FROM Buz_Online_Pri_Pro_Sup a 
                            WHERE a.online_pricing_project_id = o1.online_pricing_project_id
                            and a.is_use = 1 and a.supplier_id=" + supplierId + @") 
                            and o1.buz_status >= 10 and o1.buz_status <> 110 and o1.parent_project_id <= 0 and o1.project_type <> 2
                            ";
            DataTable dt = OraHelper.ExecuteDataTable(sql);
            // A count query always returns one row.
            return int.Parse(dt.Rows[0]["i"].ToString());
        }
    }
}
