/*
 * Builds statistics tables from procurement data and exposes the jobs as ASMX web methods.
 * WriteStatData1 clears two history tables. StatWeekly then reads every finished inquiry completed
 * after the last sync time, gathers its company, category, type, opener and per-supplier award
 * totals, and writes one inviteawardresult row per supplier. WriteReportStatData has StatReport
 * rebuild monthly supplier, contract and order figures from the last sync month up to now, and
 * WriteWorkDayData asks a holiday API about each day of the current year and rewrites
 * Base_Working_Time. Each job collects its SQL as strings and sends them in one ExecuteSqlTran
 * call, with an Oracle form and a second form used when dbHelper.DBType is "1".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Services;

namespace Eps.WebService
{
    /// <summary>
    /// EPSStatService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class EPSStatService : System.Web.Services.WebService
    {
        #region 数据库操作帮助类
        /// <summary>
        /// 数据库操作帮助类
        /// </summary>
        public Helper.DBHelper dbHelper = new Helper.DBHelper();
        #endregion

        #region 统计数据同步

        /// <summary>
        /// 获取数据对应的类型
        /// </summary>
        private void GetInviteType(int projectType, out string inviteType, out string InviteTypeName)
        {
            // Both outputs start empty, so a projectType outside 0–12 returns two empty strings,
            // which StatWeekly then writes as an empty invitetype and invitetypename.
            inviteType = "";
            InviteTypeName = "";
            switch (projectType)
            {
                case 0:
                    inviteType = "ZB"; InviteTypeName = "招标"; break;
                case 1:
                    inviteType = "XJ"; InviteTypeName = "询价"; break;
                case 2:
                    inviteType = "JJ"; InviteTypeName = "竞价"; break;
                case 3:
                    inviteType = "ZY"; InviteTypeName = "招议标"; break;
                // Codes 4 and 5 both map to "YB" and differ only in the display name, so anything
                // grouping on invitetype puts them together while invitetypeid still tells them
                // apart.
                case 4:
                    inviteType = "YB"; InviteTypeName = "线上议标"; break;
                case 5:
                    inviteType = "YB"; InviteTypeName = "线下议标"; break;
                case 6:
                    inviteType = "DY"; InviteTypeName = "单一来源"; break;
                case 7:
                    inviteType = "NB"; InviteTypeName = "内部采购"; break;
                case 8:
                    inviteType = "XY"; InviteTypeName = "协议采购"; break;
                case 9:
                    inviteType = "GB"; InviteTypeName = "跟标"; break;
                case 10:
                    inviteType = "JI"; InviteTypeName = "紧急"; break;
                case 11:
                    inviteType = "LX"; InviteTypeName = "零星"; break;
                case 12:
                    inviteType = "ML"; InviteTypeName = "目录"; break;
            }
        }
        /// <summary>
        /// 获取询价对应的供应商数量
        /// </summary>
        private int GetSupplierCount(int projectId, int projectType)
        {
            // Starts at 1 so that types above 5, which build no query here, report one bidder; for
            // example projectType 7 returns 1 without touching the database.
            int result = 1;
            string sql = "";
            // Types 0–4 count rows in the online quote table and type 5 counts rows in the offline
            // quote table, both keyed by the project id passed in.
            if (projectType < 5)
            {
                sql = "select count(*) from buz_online_sup_quote where online_pricing_project_id=" + projectId.ToString();
            }
            else if (projectType == 5)
            {
                sql = "select count(*) from buz_offline_sup_quote where offline_pricing_project_id=" + projectId.ToString();
            }
            if (sql != "")
            {
                // The scalar is parsed through its text; count(*) always returns a row, so the
                // value is a whole number and int.Parse succeeds.
                result = int.Parse(dbHelper.GetSingle(sql, dbHelper.EpsConnstr).ToString());
            }
            return result;
        }
        /// <summary>
        /// Looks up one material category by id and returns its sys_code and name; when no row
        /// matches both outputs stay empty, so a missing top category becomes empty topgroupcode
        /// and topgroupname in the insert.
        /// </summary>
        private void GetCategoryData(int categoryId, out string sysCode, out string categoryName)
        {
            sysCode = "";
            categoryName = "";
            string getCategorySQL = "select sys_code,material_category_name from base_material_category where material_category_id=" + categoryId.ToString();
            DataTable dt = dbHelper.ExecuteDataTable(getCategorySQL, dbHelper.EpsConnstr);
            if (dt.Rows.Count > 0)
            {
                // The null-conditional and ?? guard a null cell object; a database NULL arrives as
                // DBNull, whose ToString already gives an empty string.
                sysCode = dt.Rows[0][0]?.ToString() ?? "";
                categoryName = dt.Rows[0][1]?.ToString() ?? "";
            }
        }
        /// <summary>
        /// 获取询单对应的发起人信息
        /// </summary>
        private void GetOpenerInfo(int projectId, int projectType, out int openerId, out string openerName, out int openerDeptId)
        {
            // Defaults returned when the type matches no branch or the query finds no row.
            openerId = 0;
            openerName = "";
            openerDeptId = 0;
            string sql = "";
            if (projectType < 5)
            {
                // Types 0–4 take the opener from the online project's team members whose project
                // role type is 30 or 31; only the first returned row is used below, so several
                // matching members still give a single opener.
                sql = @"select a.employee_id,a.employee_name from buz_online_pro_team_members a,base_project_role b 
               where a.project_role_id=b.project_role_id and b.project_role_type in(30,31)
               and a.online_pricing_project_id=" + projectId.ToString();
            }
            else if (projectType == 5)
            {
                // Type 5 takes the opener from the employee recorded in SEND_NOTICE_BY on the
                // offline project.
                sql = @"select b.employee_id,b.employee_name  
                                   from buz_offline_pricing_project a,base_employee b where a.SEND_NOTICE_BY =b.employee_id and a.offline_pricing_project_id=" + projectId.ToString();
            }
            else if (projectType == (int)Model.PriceRequestType.DY || projectType == (int)Model.PriceRequestType.NB || projectType == (int)Model.PriceRequestType.GB || projectType == (int)Model.PriceRequestType.JINJI)
            {
                // The price-apply request types named through Model.PriceRequestType read
                // SEND_NOTICE_BY from buz_price_apply instead; any other type leaves sql empty and
                // keeps the defaults.
                sql = @"select b.employee_id,b.employee_name  
                                   from buz_price_apply a,base_employee b where a.SEND_NOTICE_BY =b.employee_id and a.price_apply_id=" + projectId.ToString();
            }
            // An empty sql means no branch matched, so no query is run.
            if (sql != "")
            {
                DataTable dt = dbHelper.ExecuteDataTable(sql, dbHelper.EpsConnstr);
                if (dt.Rows.Count > 0)
                {
                    // employee_id must hold a number here; int.Parse throws FormatException on an
                    // empty string.
                    openerId = int.Parse(dt.Rows[0][0]?.ToString() ?? "");
                    openerName = dt.Rows[0][1]?.ToString() ?? "";
                }
            }
        }
        /// <summary>
        /// Loads name, short name and DISPLAY_ORDER for one organization id; with no matching row
        /// all three keep their defaults, while a matching row must have a numeric DISPLAY_ORDER
        /// for int.Parse to succeed.
        /// </summary>
        private void GetCompanyInfo(int companyId, out string companyName, out string shortName, out int companyOrder)
        {
            companyName = "";
            shortName = "";
            companyOrder = 0;
            string companyNameSQL = "select organization_name,organization_sname,DISPLAY_ORDER from base_organization where organization_id=" + companyId.ToString();
            DataTable dt = dbHelper.ExecuteDataTable(companyNameSQL, dbHelper.EpsConnstr);
            if (dt.Rows.Count > 0)
            {
                companyName = dt.Rows[0][0]?.ToString() ?? "";
                shortName = dt.Rows[0][1]?.ToString() ?? "";
                companyOrder = int.Parse(dt.Rows[0][2]?.ToString() ?? "");
            }
        }
        /// <summary>
        /// 获取供应商中标的产品信息
        /// </summary>
        private void GetInviteProductInfo(int projectType, int projectId, int supplierId, out string inviteProduct, out int productId, out string inviteProductUnit)
        {
            // Defaults for a supplier that has no rows in buz_award_result_book for this project
            // and type.
            inviteProduct = "";
            inviteProductUnit = "";
            productId = 0;
            // Rows are sorted by award amount descending, so the first row is this supplier's
            // largest award in the project.
            string productNameSQL = @"select project_bid_id,material_name,MATERIAL_UNITS_NAME from buz_award_result_book
                        where project_id=" + projectId.ToString() + " and project_type=" + projectType.ToString() + " and supplier_id=" + supplierId.ToString() + @"
                        order by AWARD_PRICE_SUM desc";
            // For DBType "1" the row limit is added by replacing the text "select project_bid_id"
            // with its top 2 form, so the query above must keep starting with exactly that phrase;
            // the other branch wraps the query and filters rownum<=2, which keeps the two highest
            // rows because the ordering happens inside the subquery.
            if (dbHelper.DBType == "1")
            {
                productNameSQL = "select * from (" + productNameSQL.Replace("select project_bid_id", "select top 2 project_bid_id") + ") tbl";
            }
            else
            {
                productNameSQL = "select * from (" + productNameSQL + ") tbl where rownum<=2";
            }
            DataTable dt = dbHelper.ExecuteDataTable(productNameSQL, dbHelper.EpsConnstr);
            // Reads at most two rows: the product name comes only from the first row, while units
            // from every row are joined.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i == 0)
                {
                    inviteProduct = dt.Rows[i]["material_name"]?.ToString() ?? "";
                }
                productId = int.Parse(dt.Rows[i]["project_bid_id"]?.ToString() ?? "");
                // Each unit gets a trailing "、" that is removed after the loop; units "kg" and "t"
                // build "kg、t、", which becomes "kg、t".
                inviteProductUnit += dt.Rows[i]["MATERIAL_UNITS_NAME"]?.ToString() + "、";
            }
            if (inviteProductUnit != "")
            {
                // TrimEnd strips every trailing "、", so two rows with empty units turn "、、" into
                // an empty string.
                inviteProductUnit = inviteProductUnit.TrimEnd('、');
            }
        }
        /// <summary>
        /// Builds the per-supplier totals for one project: the inner query joins the award book to
        /// base_supplier and, grouped by project and supplier, sums award price, budget price,
        /// quote count and award count; the outer query filters to one project type and id, giving
        /// one row per supplier with the lowercase aliases StatWeekly reads.
        /// </summary>
        private string GetSupplierPriceSQL(int projectType, int projectId)
        {
            string supplierPriceSQL = @"select a.project_type,a.project_id,b.supplier_id supplierid,b.supplier_name suppliername,b.LEGAL_PERSON legalperson,sum(a.AWARD_PRICE_SUM) as awardprice,sum(a.BUDGET_PRICE_TOTLE) budgetprice,
                        sum(a.quote_count) buyCount,sum(a.award_count) awardcount
                         from buz_award_result_book a,base_supplier b where a.supplier_id=b.supplier_id
                         group by a.project_type,a.project_id,b.supplier_id,b.supplier_name,b.LEGAL_PERSON";
            supplierPriceSQL = "select * from (" + supplierPriceSQL + ") tbl where project_type=" + projectType.ToString() + " and project_id=" + projectId.ToString();
            return supplierPriceSQL;
        }
        /// <summary>
        /// 获取询单SQL
        /// </summary>
        private string GetInviteSQL()
        {
            // Combines three sources into one shape, keeping only rows whose status is 108.
            // Offline projects get the constant type 5 and use their completion date as the open
            // date, and price applies take REQUEST_TYPE as their type. Union all matches columns
            // by position, so the column order must stay the same in all three branches.
            string inviteSQL = @"select online_pricing_project_id as PROJECT_ID,
                    project_code              as PROJECT_CODE,
                    project_name              as PROJECT_NAME,
                    
                    MATERIAL_CATEGORY_ID,
                    TOP_MATERIAL_CATEGORY_ID,
                    ORGANIZATION_ID,
                    BUZ_STATUS,
                    BID_OPEN_FINAL_DATE as BID_OPEN_DATE,
                    PROJECT_COMPLETE_DATE,
                    project_type,CREATE_BY
                    from buz_online_pricing_project where BUZ_STATUS=108
                    union all               
                    select offline_pricing_project_id as PROJECT_ID,
                                        project_code               as PROJECT_CODE,
                                        project_name               as PROJECT_NAME,
                                        MATERIAL_CATEGORY_ID,
                                        TOP_MATERIAL_CATEGORY_ID,
                                        ORGANIZATION_ID,
                                        PROJECT_STATUS             as BUZ_STATUS,
                                        PROJECT_COMPLETE_DATE as bid_open_date,
                                        PROJECT_COMPLETE_DATE,
                                        5 as Project_type,CREATE_BY
                                   from buz_offline_pricing_project where PROJECT_STATUS=108
                    union all
                    select price_apply_id       as PROJECT_ID,
                                        ADJUST_CODE          as PROJECT_CODE,
                                        ADJUST_NAME          as PROJECT_NAME,
                                        MATERIAL_CATEGORY_ID,
                                        TOP_MATERIAL_CATEGORY_ID,
                                        ORGANIZATION_ID,
                                        Adjust_Status        as BUZ_STATUS,
                                        PROJECT_COMPLETE_DATE as bid_open_date,
                                        PROJECT_COMPLETE_DATE,
                                        REQUEST_TYPE as Project_Type,CREATE_BY
                                   from buz_price_apply
                                  where ADJUST_STATUS = 108";
            return inviteSQL;
        }
        /// <summary>
        /// 清空临时数据
        /// </summary>
        private void ClearTmpData()
        {
            // Removes every row from both tables with no filter; WriteStatData1 calls this before
            // it reads its sync time.
            string sql = "delete from BASE_M_I_INSTANCE_HISTORY";
            dbHelper.ExecuteSql(sql, dbHelper.EpsConnstr);
            sql = "delete from base_schema_task_history";
            dbHelper.ExecuteSql(sql, dbHelper.EpsConnstr);
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value can sit inside a '...' literal, e.g. "a'b" becomes
            // "a''b"; null becomes an empty string, so a missing database value is written as ''.
            return value?.Replace("'", "''") ?? "";
        }
        #region 统计每一周的供应商参与情况
        /// <summary>
        /// 统计上一周供应商参与询价的情况
        /// </summary>
        private void StatWeekly(DateTime begDate)
        {
            // Every delete and insert for the whole run is queued here and sent in one
            // ExecuteSqlTran call after the loop; if anything throws inside the loop, no statement
            // has been sent yet.
            List<string> sqlList = new List<string>();
            #region 统计当前周的情况
            // Selects finished inquiries whose completion date is strictly after begDate, with the
            // creator's name from a left join, so an inquiry whose creator has no employee row is
            // still kept and its EMPLOYEE_NAME is written as an empty string. The Oracle form
            // formats begDate with the invariant culture to match the to_date mask.
            string inviteSQL = "select tbl.*,em.EMPLOYEE_NAME from (" + GetInviteSQL() + ") tbl left join Base_Employee em on tbl.CREATE_BY=em.EMPLOYEE_ID where tbl.PROJECT_COMPLETE_DATE>to_date('" + begDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS')";
            if (dbHelper.DBType == "1")
            {
                // The DBType "1" form compares against begDate in the sortable "s" pattern,
                // yyyy-MM-ddTHH:mm:ss.
                inviteSQL = "select tbl.*,em.EMPLOYEE_NAME from (" + GetInviteSQL() + ") tbl left join Base_Employee em on tbl.CREATE_BY=em.EMPLOYEE_ID where tbl.PROJECT_COMPLETE_DATE>'" + begDate.ToString("s") + "'";
            }
            DataTable dt = dbHelper.ExecuteDataTable(inviteSQL, OraHelper.EPSConnString);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];

                // Project_Id and Project_Type must be numeric; together they identify an inquiry,
                // because ids from the three unioned sources can repeat across types.
                int inviteid = int.Parse(row["Project_Id"]?.ToString() ?? "");
                int inviteTypeId = int.Parse(row["Project_Type"]?.ToString() ?? "");

                string organization_id = row["ORGANIZATION_ID"]?.ToString() ?? "";
                // ORGANIZATION_ID can hold a comma-separated list and only the first entry is
                // used: "12,34" gives companyId 12, and a value without a comma passes through
                // unchanged.
                if (organization_id.IndexOf(",") != -1)
                {
                    organization_id = organization_id.Split(',')[0];
                }
                // The delete is queued ahead of this inquiry's inserts, so rerunning a window
                // replaces the rows rather than duplicating them; it is queued even when no
                // supplier rows follow, which leaves such an inquiry with no rows.
                string delSql = "delete from inviteawardresult where inviteId=" + inviteid.ToString() + " and inviteTypeId=" + inviteTypeId.ToString();
                sqlList.Add(delSql);
                string inviteNo = row["Project_Code"]?.ToString() ?? "";
                string inviteTypeName = "";
                string inviteType = "";
                int openerId = 0;
                string openerName = "";
                int openerDeptId = 0;
                string regDeptName = "";
                int companyOrder = 0;

                int companyId = int.Parse(organization_id);
                GetCompanyInfo(companyId, out regDeptName, out string companyShortName, out companyOrder);
                int buyGroupId = int.Parse(row["Material_Category_Id"]?.ToString() ?? "");
                int topCategoryId = int.Parse(row["top_material_category_id"]?.ToString() ?? "");
                string buyGroupName = "";
                string buyGroupCode = "";
                string topGroupName = "";
                string topGroupCode = "";
                // The top-level category and the inquiry's own category are looked up separately,
                // giving both the topgroup and buygroup columns.
                GetCategoryData(topCategoryId, out topGroupCode, out topGroupName);
                GetCategoryData(buyGroupId, out buyGroupCode, out buyGroupName);
                // Computed once per inquiry, so every supplier row of the same inquiry carries the
                // same bidcount.
                int bidCount = GetSupplierCount(inviteid, inviteTypeId);
                GetInviteType(inviteTypeId, out inviteType, out inviteTypeName);
                GetOpenerInfo(inviteid, inviteTypeId, out openerId, out openerName, out openerDeptId);
                //获取供应商报价合计以及中标合计
                string priceSQL = GetSupplierPriceSQL(inviteTypeId, inviteid);
                // Each returned row is one supplier of this inquiry and produces exactly one
                // insert.
                DataTable supplier_dt = dbHelper.ExecuteDataTable(priceSQL, dbHelper.EpsConnstr);
                for (int j = 0; j < supplier_dt.Rows.Count; j++)
                {
                    DataRow supplierRow = supplier_dt.Rows[j];
                    int supplierId = int.Parse(supplierRow["supplierId"]?.ToString() ?? "");
                    string inviteProduct = "";//获取供应商中标最多的两个产品
                    int productId = 0;
                    string inviteProductUnit = "";
                    // Looks up the supplier's largest award lines for this inquiry to fill
                    // inviteproduct, inviteproductid and inviteproductunit.
                    GetInviteProductInfo(inviteTypeId, inviteid, supplierId, out inviteProduct, out productId, out inviteProductUnit);

                    // Oracle form: text values go through EscapeSql, both dates are formatted with
                    // the invariant culture into to_date, and the four aggregates are written as
                    // their ToString text. inviteType and inviteTypeName come from GetInviteType's
                    // fixed values and are not escaped. isdelete is written as 0.
                    string insertSql = @"insert into inviteawardresult(
                        companyid,companyname,supplierid,suppliername,supplierlegalperson,
                        invitename,inviteno,openername,opentime,finishtime,buygroupid,buygroupname,
                        invitetype,invitetypename,inviteproduct,inviteproductunit,buycount,awardcount,
                        budgetprice,awardprice,bidcount,inviteid,companyorder,companyshortname,buygroupcode,
                        openerid,openerdeptid,topgroupname,inviteproductid,invitetypeid,topgroupcode,isdelete,CREATEMAN,CREATEBY
                    )values(" + companyId.ToString() + ",'" + EscapeSql(regDeptName) + "'," + supplierId.ToString() + ",'" + EscapeSql(supplierRow["supplierName"]?.ToString()) + @"'
                    ,'" + EscapeSql(supplierRow["legalperson"]?.ToString()) + "','" + EscapeSql(row["project_name"]?.ToString()) + "','" + EscapeSql(row["project_code"]?.ToString()) + @"'
                    ,'" + EscapeSql(openerName) + "',to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", row["bid_open_date"]) + "','YYYY-MM-DD HH24:MI:SS'),to_date('" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}", row["PROJECT_COMPLETE_DATE"]) + "','YYYY-MM-DD HH24:MI:SS')," + buyGroupId.ToString() + @"
                    ,'" + EscapeSql(buyGroupName) + "','" + inviteType + "','" + inviteTypeName + "','" + EscapeSql(inviteProduct) + "','" + EscapeSql(inviteProductUnit) + @"'
                    ," + supplierRow["buycount"]?.ToString() + "," + supplierRow["awardcount"]?.ToString() + "," + supplierRow["budgetprice"]?.ToString() + "," + supplierRow["awardprice"]?.ToString() + @"
                    ," + bidCount.ToString() + "," + inviteid.ToString() + "," + companyOrder.ToString() + ",'" + EscapeSql(companyShortName) + "','" + EscapeSql(buyGroupCode) + "'," + openerId.ToString() + "," + openerDeptId.ToString() + @"
                    ,'" + EscapeSql(topGroupName) + "'," + productId.ToString() + "," + inviteTypeId.ToString() + ",'" + EscapeSql(topGroupCode) + "',0,'" + EscapeSql(row["EMPLOYEE_NAME"]?.ToString()) + "'," + row["CREATE_BY"]?.ToString() + ")";
                    // The DBType "1" form has the same columns and values, except that both dates
                    // are passed to convert(datetime, ...) in the "s" pattern.
                    if (dbHelper.DBType == "1")
                    {
                        insertSql = @"insert into inviteawardresult(
                        companyid,companyname,supplierid,suppliername,supplierlegalperson,
                        invitename,inviteno,openername,opentime,finishtime,buygroupid,buygroupname,
                        invitetype,invitetypename,inviteproduct,inviteproductunit,buycount,awardcount,
                        budgetprice,awardprice,bidcount,inviteid,companyorder,companyshortname,buygroupcode,
                        openerid,openerdeptid,topgroupname,inviteproductid,invitetypeid,topgroupcode,isdelete,CREATEMAN,CREATEBY
                    )values(" + companyId.ToString() + ",'" + EscapeSql(regDeptName) + "'," + supplierId.ToString() + ",'" + EscapeSql(supplierRow["supplierName"]?.ToString()) + @"'
                    ,'" + EscapeSql(supplierRow["legalperson"]?.ToString()) + "','" + EscapeSql(row["project_name"]?.ToString()) + "','" + EscapeSql(row["project_code"]?.ToString()) + @"'
                    ,'" + EscapeSql(openerName) + "',convert(datetime,'" + string.Format("{0:s}", row["bid_open_date"]) + "'),convert(datetime,'" + string.Format("{0:s}", row["PROJECT_COMPLETE_DATE"]) + "')," + buyGroupId.ToString() + @"
                    ,'" + EscapeSql(buyGroupName) + "','" + inviteType + "','" + inviteTypeName + "','" + EscapeSql(inviteProduct) + "','" + EscapeSql(inviteProductUnit) + @"'
                    ," + supplierRow["buycount"]?.ToString() + "," + supplierRow["awardcount"]?.ToString() + "," + supplierRow["budgetprice"]?.ToString() + "," + supplierRow["awardprice"]?.ToString() + @"
                    ," + bidCount.ToString() + "," + inviteid.ToString() + "," + companyOrder.ToString() + ",'" + EscapeSql(companyShortName) + "','" + EscapeSql(buyGroupCode) + "'," + openerId.ToString() + "," + openerDeptId.ToString() + @"
                    ,'" + EscapeSql(topGroupName) + "'," + productId.ToString() + "," + inviteTypeId.ToString() + ",'" + EscapeSql(topGroupCode) + "',0,'" + EscapeSql(row["EMPLOYEE_NAME"]?.ToString()) + "'," + row["CREATE_BY"]?.ToString() + ")";
                    }
                    sqlList.Add(insertSql);
                }
            }
            #endregion

            // Skips the transaction entirely when no inquiry was found in the window.
            if (sqlList.Count > 0)
            {
                // The statistics rows are written through StatConnstr, while the lookups above
                // read through the EPS connections.
                dbHelper.ExecuteSqlTran(sqlList, dbHelper.StatConnstr);
            }
        }

        #endregion


        #region WebService函数

        /// <summary>
        /// WriteStatData1 runs the inquiry sync; pkId plays no part in the result, and the method
        /// always returns "Hello World".
        /// </summary>
        [WebMethod]
        public string WriteStatData1(int pkId = 0)
        {
            string syncId = "WriteStatData1";
            ClearTmpData();
            DateTime begDate = StatComm.GetSyncTime(syncId);
            // syncTime is taken before StatWeekly runs, so inquiries completed while it runs fall
            // into the next window instead of being skipped.
            DateTime syncTime = DateTime.Now;
            StatWeekly(begDate);
            // The new sync time is stored only after StatWeekly returns; if it throws, the old
            // time stays and the next call covers the same window again.
            StatComm.SetSyncTime(syncId, syncTime);
            return "Hello World";
        }

        /// <summary>
        /// DeleteInvite soft-deletes every supplier row with the given inviteno by setting isdelete
        /// to 1 and storing the memo, using bound Oracle parameters so neither value needs quoting.
        /// A later WriteStatData1 run that picks the same inquiry again deletes these rows and
        /// inserts fresh ones with isdelete 0.
        /// </summary>
        [WebMethod]
        public string DeleteInvite(string inviteNo, string memo)
        {
            string sql = @"update inviteawardresult set isdelete=1,deletememo=:memo where inviteno=:inviteno";
            OracleParameter[] parameters = new OracleParameter[] { new OracleParameter(":memo", memo), new OracleParameter(":inviteno", inviteNo) };
            OraHelper.ExecuteNonQuery(OraHelper.StatConnString, CommandType.Text, sql, parameters);
            return "Hello World";
        }
        #endregion
        #endregion

        #region 统计数据报表

        #region 当月入驻情况
        /// <summary>
        /// 获取本月的入驻数量
        /// </summary>
        private int GetSupplierRegisterCount(DateTime begDate)
        {
            // Snaps begDate to the first day of its month and counts the half-open range from that
            // midnight to the first of the next month; a begDate in mid-March counts from March 1
            // inclusive to April 1 exclusive.
            DateTime fromDate = new DateTime(begDate.Year, begDate.Month, 1);
            string sql = "select count(*) from base_supplier where create_date>=to_date('" + fromDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS') and create_date <to_date('" + fromDate.AddMonths(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS')";
            if (dbHelper.DBType == "1")
            {
                // The DBType "1" form uses the same bounds written as "s" strings.
                sql = "select count(*) from base_supplier where create_date>='" + fromDate.ToString("s") + "' and create_date <'" + fromDate.AddMonths(1).ToString("s") + "'";
            }
            int result = int.Parse(dbHelper.GetSingle(sql, dbHelper.EpsConnstr).ToString());
            return result;
        }
        /// <summary>
        /// 获取本月的入驻合格数量
        /// </summary>
        private int GetSupplierQualifiedCount(DateTime begDate)
        {
            // Uses the same month window but keeps only supplier_status 1, so the result never
            // exceeds GetSupplierRegisterCount for the same month.
            DateTime fromDate = new DateTime(begDate.Year, begDate.Month, 1);
            string sql = "select count(*) from base_supplier where supplier_status=1 and create_date>=to_date('" + fromDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS') and create_date <to_date('" + fromDate.AddMonths(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS')";
            if (dbHelper.DBType == "1")
            {
                sql = "select count(*) from base_supplier where supplier_status=1 and create_date>='" + fromDate.ToString("s") + "' and create_date <'" + fromDate.AddMonths(1).ToString("s") + "'";
            }
            int result = int.Parse(dbHelper.GetSingle(sql, dbHelper.EpsConnstr).ToString());
            return result;
        }
        #endregion

        #region 当月成交金额
        /// <summary>
        /// 获取当月的合同数量
        /// </summary>
        private int GetContractCount(DateTime begDate)
        {
            DateTime fromDate = new DateTime(begDate.Year, begDate.Month, 1);
            // Counts contracts of type 2 with status 5 or higher whose audit date falls in the
            // month.
            string sql = "select count(*) from Buz_Contract a where a.contract_type=2 and a.CONTRACT_STATUS>=5 and a.audit_date>=to_date('" + fromDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS') and a.audit_date <to_date('" + fromDate.AddMonths(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS')";
            if (dbHelper.DBType == "1")
            {
                sql = "select count(*) from Buz_Contract a where a.contract_type=2 and a.CONTRACT_STATUS>=5 and a.audit_date>='" + fromDate.ToString("s") + "' and a.audit_date <'" + fromDate.AddMonths(1).ToString("s") + "'";
            }
            int result = int.Parse(dbHelper.GetSingle(sql, dbHelper.EpsConnstr).ToString());
            return result;
        }
        /// <summary>
        /// 获取当月的合同总额
        /// </summary>
        private double GetContractTotalPrice(DateTime begDate)
        {
            DateTime fromDate = new DateTime(begDate.Year, begDate.Month, 1);
            // Sums the same contracts as GetContractCount but also leaves out status 24, so
            // TOTAL_PRICE can cover fewer contracts than CONTRACT_NUM.
            string sql = "select sum(a.CONTRACT_AMOUNT) from Buz_Contract a where a.contract_type=2 and a.CONTRACT_STATUS>=5   and a.CONTRACT_STATUS!=24 and a.audit_date>=to_date('" + fromDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS') and a.audit_date <to_date('" + fromDate.AddMonths(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS')";
            if (dbHelper.DBType == "1")
            {
                sql = "select sum(a.CONTRACT_AMOUNT) from Buz_Contract a where a.contract_type=2 and a.CONTRACT_STATUS>=5  and a.CONTRACT_STATUS!=24 and a.audit_date>='" + fromDate.ToString("s") + "' and a.audit_date <'" + fromDate.AddMonths(1).ToString("s") + "'";
            }
            // sum() over no rows yields NULL; its text is empty, so the method returns 0 instead
            // of converting.
            string result = dbHelper.GetSingle(sql, dbHelper.EpsConnstr)?.ToString() ?? "";
            if (!string.IsNullOrEmpty(result))
            {
                double dResult = Convert.ToDouble(result);
                return dResult;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 获取本月的订单数量
        /// </summary>
        private int GetOrderCount(DateTime begDate)
        {
            DateTime fromDate = new DateTime(begDate.Year, begDate.Month, 1);
            // Counts orders with status 5 or higher audited in the month.
            string sql = "select count(*) from Buz_Order a where a.audit_date >=to_date('" + fromDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS') and a.audit_date <to_date('" + fromDate.AddMonths(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS') and a.ORDER_STATUS>=5";
            if (dbHelper.DBType == "1")
            {
                sql = "select count(*) from Buz_Order a where a.audit_date >='" + fromDate.ToString("s") + "' and a.audit_date <'" + fromDate.AddMonths(1).ToString("s") + "' and a.ORDER_STATUS>=5";
            }
            int result = int.Parse(dbHelper.GetSingle(sql, dbHelper.EpsConnstr).ToString());
            return result;
        }
        /// <summary>
        /// 获取当月的订单总额
        /// </summary>
        private double GetOrderTotalPrice(DateTime begDate)
        {
            DateTime fromDate = new DateTime(begDate.Year, begDate.Month, 1);
            // Sums the same orders as GetOrderCount but also leaves out status 6.
            string sql = "select sum(a.ORDER_AMOUNT) from Buz_Order a where a.audit_date >=to_date('" + fromDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS') and a.audit_date <to_date('" + fromDate.AddMonths(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS') and a.ORDER_STATUS>=5 and a.ORDER_STATUS!=6";
            if (dbHelper.DBType == "1")
            {
                sql = "select sum(a.ORDER_AMOUNT) from Buz_Order a where a.audit_date >='" + fromDate.ToString("s") + "' and a.audit_date <'" + fromDate.AddMonths(1).ToString("s") + "' and a.ORDER_STATUS>=5 and a.ORDER_STATUS!=6";
            }
            // As in GetContractTotalPrice, a month with no matching orders gives NULL, empty text
            // and a result of 0.
            string result = dbHelper.GetSingle(sql, dbHelper.EpsConnstr)?.ToString() ?? "";
            if (!string.IsNullOrEmpty(result))
            {
                double dResult = Convert.ToDouble(result);
                return dResult;
            }
            else
            {
                return 0;
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds three monthly report tables for every month from begDate's month through the
        /// current month. For each month it queues deletes and then fresh inserts whose values come
        /// from the monthly helpers, and it runs the whole list in one transaction at the end.
        /// </summary>
        private void StatReport(DateTime begDate)
        {
            List<string> sqlList = new List<string>();
            DateTime endDate = DateTime.Now;
            // len is the number of whole calendar months from begDate to now; with begDate in
            // November and now in February of the next year, len = 12 + (2 − 11) = 3.
            int len = (endDate.Year - begDate.Year) * 12 + (endDate.Month - begDate.Month);
            // The do-while runs len + 1 times, so the example covers November through February;
            // even when begDate is later than now, it runs once for begDate's month.
            do
            {
                #region 入驻情况统计
                //删除入驻统计
                string delSQL = "delete from BUZ_SUPPLIER_REPORT where REPORT_YEAR=" + begDate.Year.ToString() + " and REPORT_MONTH=" + begDate.Month.ToString();
                // Each month's rows are deleted before they are inserted, so rebuilding a month
                // that already has data replaces it.
                sqlList.Add(delSQL);
                //删除成交统计中的合同数量
                delSQL = "delete from BUZ_CONTRACT_REPORT where REPORT_YEAR=" + begDate.Year.ToString() + " and REPORT_MONTH=" + begDate.Month.ToString();
                sqlList.Add(delSQL);
                //删除成交统计中的订单数量
                delSQL = "delete from BUZ_ORDER_REPORT where REPORT_YEAR=" + begDate.Year.ToString() + " and REPORT_MONTH=" + begDate.Month.ToString();
                sqlList.Add(delSQL);
                // REPORT_DATE is the year followed by the zero-padded month, so it equals year ×
                // 100 + month; month 3 becomes "03".
                int reportDate = Convert.ToInt32(begDate.Year.ToString() + begDate.Month.ToString().PadLeft(2, '0'));
                // The helper queries run while the list is being built, against the EPS connection
                // and outside the transaction; only the finished insert text joins the batch.
                string insertSQL = "insert into BUZ_SUPPLIER_REPORT(REPORT_YEAR,REPORT_MONTH,REPORT_DATE,REGISTER_NUM,QUALIFIED_NUM)values(" + begDate.Year.ToString() + "," + begDate.Month.ToString() + "," + reportDate.ToString() + "," + GetSupplierRegisterCount(begDate).ToString() + "," + GetSupplierQualifiedCount(begDate).ToString() + ")";
                sqlList.Add(insertSQL);
                string insertSQL2 = "insert into BUZ_CONTRACT_REPORT(REPORT_YEAR,REPORT_MONTH,REPORT_DATE,CONTRACT_NUM,TOTAL_PRICE)values(" + begDate.Year.ToString() + "," + begDate.Month.ToString() + "," + reportDate.ToString() + "," + GetContractCount(begDate).ToString() + "," + GetContractTotalPrice(begDate).ToString() + ")";
                sqlList.Add(insertSQL2);
                string insertSQL3 = "insert into BUZ_ORDER_REPORT(REPORT_YEAR,REPORT_MONTH,REPORT_DATE,ORDER_NUM,TOTAL_PRICE)values(" + begDate.Year.ToString() + "," + begDate.Month.ToString() + "," + reportDate.ToString() + "," + GetOrderCount(begDate).ToString() + "," + GetOrderTotalPrice(begDate).ToString() + ")";
                sqlList.Add(insertSQL3);

                #endregion

                // AddMonths keeps the day where it can and clamps it otherwise (31 → 28 or 29),
                // but every helper snaps to day 1, so each step still moves to the next month.
                begDate = begDate.AddMonths(1);
                len--;
            } while (len >= 0);
            if (sqlList.Count > 0)
            {
                // All report rows are written through StatConnstr in one ExecuteSqlTran call.
                dbHelper.ExecuteSqlTran(sqlList, dbHelper.StatConnstr);
            }
        }

        /// <summary>
        /// WriteReportStatData uses the same sync pattern as WriteStatData1 but does not clear the
        /// history tables; the next run starts from this run's month, so that month is rebuilt
        /// again.
        /// </summary>
        [WebMethod]
        public string WriteReportStatData(int pkId = 0)
        {
            string syncId = "WriteReportStatData";

            DateTime begDate = StatComm.GetSyncTime(syncId);
            DateTime syncTime = DateTime.Now;

            StatReport(begDate);
            StatComm.SetSyncTime(syncId, syncTime);
            return "Hello World";
        }

        #endregion

        #region 生成工作日数据

        /// <summary>
        /// 生成当年的工作日数据
        /// </summary>
        [WebMethod]
        public string WriteWorkDayData(int pkId = 0)
        {
            // Rebuilds the working-day calendar for the server's current year; the returned text
            // is always the same.
            AddWorkDay();
            return "Hello World";
        }

        /// <summary>
        /// 生成当年的工作日数据
        /// </summary>
        private void AddWorkDay()
        {
            // The year comes from the server clock at the moment of the call.
            int nowYear = DateTime.Now.Year;
            DateTime begDate = new DateTime(nowYear, 1, 1);
            DateTime endDate = new DateTime(nowYear, 12, 31);
            // daysSpan is 364, or 365 in a leap year; because the loop runs while daysSpan >= i,
            // it visits each day from January 1 through December 31.
            int daysSpan = endDate.Subtract(begDate).Days;
            List<string> sqlList = new List<string>();
            int i = 0;
            do
            {
                DateTime newDate = begDate.AddDays(i);
                int type = 1; //工作日
                // The day is appended as yyyy-MM-dd to the HolidayApiUrl setting.
                string url = System.Configuration.ConfigurationManager.AppSettings["HolidayApiUrl"] + newDate.ToString("yyyy-MM-dd");

                // Makes one synchronous GET per day, so one call makes 365 or 366 requests in
                // sequence.
                string result = Eps.WebService.Helper.HttpWebRequestHelper.GetRequestByGet(url, "");
                dynamic json = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(result);

                // A day becomes a rest day (0) only when the response has code 0 and type.type is
                // 1 or 2; any other response keeps the workday value 1.
                if (json.code == 0)
                {
                    if (json.type.type == 1 || json.type.type == 2)
                    {
                        type = 0; //休息日
                    }
                }

                // Deleting the date before inserting it lets the method be rerun within the same
                // year without duplicate days.
                string sqlDel = "delete from Base_Working_Time where SPECIAL_DATE=to_date('" + newDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "','yyyy-mm-dd')";
                if (dbHelper.DBType == "1")
                {
                    // The DBType "1" form stores SPECIAL_DATE as a yyyyMMdd string.
                    sqlDel = "delete from Base_Working_Time where SPECIAL_DATE='" + newDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'";
                }
                sqlList.Add(sqlDel);
                // The insert lists no columns, so its values must stay in the table's column
                // order: a sequence value, the year, the date, the day type, then fixed values and
                // the current time.
                string sqlAdd = "insert into Base_Working_Time values(sq_working_time.nextval," + nowYear.ToString() + ",to_date('" + newDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "','yyyy-mm-dd')," + type.ToString() + ",3,3,sysdate,3,3,sysdate)";
                if (dbHelper.DBType == "1")
                {
                    // The DBType "1" form takes the sequence value with "next value for" and the
                    // time from getdate().
                    sqlAdd = "insert into Base_Working_Time values(next value for sq_working_time," + nowYear.ToString() + ",'" + newDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'," + type.ToString() + ",3,3,getdate(),3,3,getdate())";
                }
                sqlList.Add(sqlAdd);
                i++;
            } while (daysSpan >= i);
            if (sqlList.Count > 0)
            {
                // Writes through EpsConnstr rather than the statistics connection; if any request
                // or JSON read throws in the loop, this line is never reached and no day is
                // changed.
                dbHelper.ExecuteSqlTran(sqlList, dbHelper.EpsConnstr);
            }
        }

        #endregion

    }
}
