/*
 * Assembles the approval data for publishing a waste-material tender from Oracle, looked up by
 * project id: the project header, its bid items and its invited suppliers.
 * GetWasteMateProjectPublishAuditObj runs three separate parameterized queries on the EPS
 * connection. It copies the header row's columns onto a DynamicModel and attaches the item and
 * supplier rows as projected sequences. The creator's OA user name goes back through the ref
 * parameter, not on the object. Numeric flag and type codes are turned into Chinese display labels
 * by DECODE inside the SQL, so callers receive text such as 是/否 rather than 0/1.
 */
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using Quartz;
using Quartz.Impl;
using WonderFramework.Common;
using Eps.WebService.Helper;
using Newtonsoft.Json;
using Eps.WebService.Dao;

namespace Eps.WebService.Dao.OraDao
{
    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// 获取废料招标发布审批集合
        /// </summary>
        /// <param name="projectId">项目Id</param>
        /// <returns></returns>
        protected override dynamic GetWasteMateProjectPublishAuditObj(int projectId, ref string oaUserName)
        {
            // The object is returned even when no project row matches; it then carries only
            // ProjectBidList and ProjectSupList, and oaUserName keeps whatever value the caller
            // passed in.
            dynamic dynamicObj = new DynamicModel();
            // wmpo.organization_id holds a comma-separated id list; wrapping both sides in commas
            // makes LIKE match whole ids only. For example, ",3,12," matches pattern "%,12,%" but
            // not "%,1,%". LISTAGG then joins the matched names in organization_id order. Each
            // DECODE has no default branch, so a code outside the listed values comes back as
            // NULL.
            DataTable dataTable = OraHelper.ExecuteDataTable(
                @"
                SELECT wmpo.waste_mate_project_id,
                       wmpo.project_name,
                       wmpo.project_code,
                       uo.oa_user_name,
                       eo.employee_name,
                       (SELECT listagg(to_char(organization_name), ',') within GROUP(ORDER BY organization_id)
                        FROM base_organization oo
                        WHERE (',' || wmpo.organization_id || ',') LIKE
                              ('%,' || oo.organization_id || ',%')) AS organization_name,
                       wmpo.create_date,
                       mco.material_category_name,
                       wmpo.project_desc,
                       co.currency_name,
                       wmpo.budget_price_sum,
                       decode(wmpo.supplier_select_type, 0, '邀请', 1, '公开', 2, '按采购类别定向') supplier_select_type,
                       decode(wmpo.bid_objects, 0, '标的', 1, '标段', 2, '总价') bid_objects,
                       decode(wmpo.bid_rules, 0, '高于自己上轮报价', 1, '高于最高报价') bid_rules,
                       decode(wmpo.part_quote_allow, 0, '否', 1, '是') part_quote_allow,
                       decode(wmpo.is_show_quote, 0, '否', 1, '是') is_show_quote,
                       decode(wmpo.bid_weights_use, 0, '否', 1, '是') bid_weights_use,
                       wmpo.delivery_place,
                       wmpo.margin_fee,
                       wmpo.bid_file_fee,
                       wmpo.bid_end_date,
                       wmpo.bid_open_date,
                       decode(wmpo.bid_closed, 0, '否', 1, '是') bid_closed,
                       decode(wmpo.supplier_num_show, 0, '否', 1, '是') supplier_num_show,
                       wmpo.formal_bid_time,
                       decode(wmpo.delay_bid_use, 0, '否', 1, '是') delay_bid_use,
                       wmpo.delay_bid_time,
                       decode(wmpo.delay_bid_limit, 0, '否', 1, '是') delay_bid_limit,
                       wmpo.delay_bid_num,
                       decode(wmpo.delay_bid_rule, 0, '有新出价时延时', 1, '有新最高价时延时') delay_bid_rule
                FROM buz_waste_mate_project wmpo
                LEFT JOIN base_user uo
                ON uo.user_id = wmpo.create_by
                LEFT JOIN base_employee eo
                ON eo.employee_id = uo.user_id
                LEFT JOIN base_material_category mco
                ON mco.material_category_id = wmpo.material_category_id
                LEFT JOIN base_currency co
                ON co.currency_id = wmpo.project_currency
                WHERE waste_mate_project_id = :ProjectId", OraHelper.EPSConnString,
                new OracleParameter(":ProjectId", projectId));
            if (dataTable.Rows.Count > 0)
            {
                // Only the first row is read. The WHERE clause filters on the project id, so the
                // header is expected to be a single row.
                DataRow dr = dataTable.Rows[0];
                dynamicObj.WasteMateProjectId = dr.GetInt32("waste_mate_project_id");
                dynamicObj.ProjectCode = dr.GetString("project_code");
                dynamicObj.ProjectName = dr.GetString("project_name");
                dynamicObj.CreateDate = dr.GetDateTime("create_date");
                // CreateBy receives the creator's employee name, not an id. It is reached through
                // base_user and then base_employee, joined on employee_id equal to user_id.
                dynamicObj.CreateBy = dr.GetString("employee_name");
                dynamicObj.OrganizationName = dr.GetString("organization_name");
                dynamicObj.MaterialCategoryName = dr.GetString("material_category_name");
                dynamicObj.ProjectDesc = dr.GetString("project_desc");
                dynamicObj.CurrencyName = dr.GetString("currency_name");
                dynamicObj.BudgetPriceSum = dr.GetDouble("budget_price_sum");
                dynamicObj.BidObjects = dr.GetString("bid_objects");
                dynamicObj.BidRules = dr.GetString("bid_rules");
                dynamicObj.PartQuoteAllow = dr.GetString("part_quote_allow");
                dynamicObj.IsShowQuote = dr.GetString("is_show_quote");
                dynamicObj.DeliveryPlace = dr.GetString("delivery_place");
                dynamicObj.SupplierSelectType = dr.GetString("supplier_select_type");
                dynamicObj.BidWeightsUse = dr.GetString("bid_weights_use");
                dynamicObj.MarginFee = dr.GetDouble("margin_fee");
                dynamicObj.BidFileFee = dr.GetDouble("bid_file_fee");
                dynamicObj.BidEndDate = dr.GetDateTime("bid_end_date");
                dynamicObj.BidOpenDate = dr.GetDateTime("bid_open_date");
                dynamicObj.BidClosed = dr.GetString("bid_closed");
                dynamicObj.SupplierNumShow = dr.GetString("supplier_num_show");
                dynamicObj.FormalBidTime = dr.GetInt32("formal_bid_time");
                dynamicObj.DelayBidUse = dr.GetString("delay_bid_use");
                dynamicObj.DelayBidTime = dr.GetInt32("delay_bid_time");
                dynamicObj.DelayBidLimit = dr.GetString("delay_bid_limit");
                dynamicObj.DelayBidNum = dr.GetInt32("delay_bid_num");
                dynamicObj.DelayBidRule = dr.GetString("delay_bid_rule");
                // oaUserName is assigned only inside this branch, from the same row as the header
                // fields.
                oaUserName = dr.GetString("oa_user_name");
            }
            // Bid items are ordered by display_order. min_step_units becomes either the
            // current-currency label or "%", which tells whether MinStep is an amount or a
            // percentage. tax_rate is replaced by the tax table's display value, which is why it
            // is later read as a string.
            DataTable bidTable = OraHelper.ExecuteDataTable(
                @"
                SELECT wmpbo.material_code,
                       wmpbo.material_name,
                       wmpbo.material_specification,
                       uo.units_name,
                       wmpbo.material_count,
                       wmpbo.material_budget_price,
                       wmpbo.bid_start_price,
                       wmpbo.min_step,
                       decode(wmpbo.min_step_units, 0, '当前货币', 1, '%') min_step_units,
                       tro.tax_show_value tax_rate,
                       wmpbo.material_desc
                FROM buz_waste_mate_pro_bid wmpbo
                LEFT JOIN base_units uo
                ON uo.units_id = wmpbo.material_units_id
                LEFT JOIN base_tax_rate tro
                ON tro.tax_id = wmpbo.tax_rate
                WHERE waste_mate_project_id = :ProjectId ORDER BY wmpbo.display_order", OraHelper.EPSConnString,
                new OracleParameter(":ProjectId", projectId));
            // Select is deferred, so the anonymous objects are built only when ProjectBidList is
            // enumerated. Each enumeration rebuilds them from the already filled bidTable, so no
            // further database call is made. Because the items are anonymous types, consumers can
            // reach their members only through dynamic access or reflection-based serialization.
            var projectBidList = bidTable.AsEnumerable().Select(o1 => new
            {
                MaterialCode = o1.GetString("material_code"),
                MaterialName = o1.GetString("material_name"),
                MaterialCount = o1.GetDouble("material_count"),
                MaterialSpecification = o1.GetString("material_specification"),
                UnitsName = o1.GetString("units_name"),
                MaterialBudgetPrice = o1.GetDouble("material_budget_price"),
                BidStartPrice = o1.GetDouble("bid_start_price"),
                MinStep = o1.GetDouble("min_step"),
                MinStepUnits = o1.GetString("min_step_units"),
                TaxRate = o1.GetString("tax_rate"),
                MaterialDesc = o1.GetString("material_desc")
            });
            dynamicObj.ProjectBidList = projectBidList;
            // Suppliers are ordered by their own row id. is_use is decoded to a 是/否 label, and
            // bid_weights_num is kept numeric for the weighting figures.
            DataTable supTable = OraHelper.ExecuteDataTable(
                @"
                SELECT wmpso.supplier_code,
                       wmpso.supplier_name,
                       wmpso.primary_contacter,
                       wmpso.contacter_mobile,
                       decode(wmpso.is_use, 0, '否', 1, '是') is_use,
                       wmpso.bid_weights_num
                FROM buz_waste_mate_pro_sup wmpso
                WHERE waste_mate_project_id = :ProjectId
                ORDER BY waste_mate_pro_sup_id", OraHelper.EPSConnString,
                new OracleParameter(":ProjectId", projectId));
            // This is built lazily in the same way as the bid list, reading from supTable whenever
            // ProjectSupList is enumerated.
            var projectSupList = supTable.AsEnumerable().Select(o1 => new
            {
                SupplierCode = o1.GetString("supplier_code"),
                SupplierName = o1.GetString("supplier_name"),
                PrimaryContacter = o1.GetString("primary_contacter"),
                ContacterMobile = o1.GetString("contacter_mobile"),
                IsUse = o1.GetString("is_use"),
                BidWeightsNum = o1.GetDouble("bid_weights_num")
            });
            dynamicObj.ProjectSupList = projectSupList;
            // The header fields, both lists and the ref output are complete at this point. The
            // list properties are always present, and they are empty when the project has no rows
            // in the item or supplier tables.
            return dynamicObj;
        }
    }
}
