/*
 * Builds a dynamic audit record for one waste material project by running three parameterized
 * queries against the EPS connection, all keyed by the same project id. The first query returns
 * the project header, the second returns its bid lines and the third returns its suppliers. Header
 * columns are copied onto the DynamicModel one property at a time, while the bid and supplier rows
 * become lists of anonymous objects. The creator's OA user name is passed back through the ref
 * parameter.
 */
namespace Eps.WebService.Dao.SqlDao
{
    using Eps.WebService.Dao;
    using Eps.WebService.Helper;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;
    using WonderFramework.Common;

    public partial class OaDao : IOaDao
    {
        /// <summary>
        /// The returned object always carries ProjectBidList and ProjectSupList, even if no header
        /// row matches, in which case those lists are simply empty. The header properties are set
        /// only when the header row is found.
        /// </summary>
        protected override dynamic GetWasteMateProjectPublishAuditObj(int projectId, ref string oaUserName)
        {
            dynamic auditObj = new DynamicModel();
            // The organization_id column holds a comma-separated id list. Wrapping both sides in
            // commas makes the LIKE match whole ids only: for "3,7", ",3,7," matches ",3," and
            // ",7," but not ",37,". FOR XML PATH then concatenates the matched names with leading
            // commas, and STUFF strips the first one. The CASE expressions turn coded flags into
            // display text, and any code they do not list yields NULL. The LEFT JOINs keep the
            // project row even when the creator, category or currency lookup finds nothing.
            DataTable projectTable = SQLServerHelper.ExecuteDataTable("\r\n                SELECT wmpo.waste_mate_project_id,\r\n                       wmpo.project_name,\r\n                       wmpo.project_code,\r\n                       uo.oa_user_name,\r\n                       eo.employee_name,\r\n                       ( STUFF(( SELECT    ',' + organization_name\r\n                          FROM       base_organization o where (','+wmpo.organization_id+',') like ('%,'+cast(o.organization_id as nvarchar)+',%')\r\n         \r\n                        FOR\r\n                          XML PATH('')\r\n                        ), 1, 1, '') ) as  organization_name,\r\n                       wmpo.create_date,\r\n                       mco.material_category_name,\r\n                       wmpo.project_desc,\r\n                       co.currency_name,\r\n                       wmpo.budget_price_sum,\r\n\t                   case when wmpo.supplier_select_type = 0 then '邀请' when wmpo.supplier_select_type=1 then '公开' when wmpo.supplier_select_type=2 then '按采购类别定向' end  supplier_select_type,\r\n\t                   case when wmpo.bid_objects = 0 then '标的' when wmpo.bid_objects = 1 then '标段' when wmpo.bid_objects = 2 then '总价' end  bid_objects,\r\n\t                   case when wmpo.bid_rules = 0 then '高于自己上轮报价' when wmpo.bid_rules = 1 then '高于最高报价' end  bid_rules,\r\n\t                   case when wmpo.part_quote_allow = 1 then '是' when wmpo.part_quote_allow = 0 then '否' end  part_quote_allow,\r\n\t                   case when wmpo.is_show_quote=1 then '是' when wmpo.is_show_quote = 0 then '否' end  is_show_quote,\r\n\t                   case when wmpo.bid_weights_use=1 then '是' when wmpo.bid_weights_use = 0 then '否' end  bid_weights_use,\r\n                       wmpo.delivery_place,\r\n                       wmpo.margin_fee,\r\n                       wmpo.bid_file_fee,\r\n                       wmpo.bid_end_date,\r\n                       wmpo.bid_open_date,\r\n\t                   case when wmpo.bid_closed=1 then '是' when wmpo.bid_closed = 0 then '否' end  bid_closed,\r\n\t                   case when wmpo.supplier_num_show=1 then '是' when wmpo.supplier_num_show = 0 then '否' end  supplier_num_show,\r\n                       wmpo.formal_bid_time,\r\n\t                   case when wmpo.delay_bid_use=1 then '是' when wmpo.delay_bid_use = 0 then '否' end  delay_bid_use,\r\n                       wmpo.delay_bid_time,\r\n\t                   case when wmpo.delay_bid_limit=1 then '是' when wmpo.delay_bid_limit = 0 then '否' end  delay_bid_limit,\r\n                       wmpo.delay_bid_num,\r\n\t                   case when wmpo.delay_bid_rule=1 then '有新最高价时延时' when wmpo.delay_bid_rule = 0 then '有新出价时延时' end  delay_bid_rule\r\n                FROM buz_waste_mate_project wmpo\r\n                LEFT JOIN base_user uo\r\n                ON uo.user_id = wmpo.create_by\r\n                LEFT JOIN base_employee eo\r\n                ON eo.employee_id = uo.user_id\r\n                LEFT JOIN base_material_category mco\r\n                ON mco.material_category_id = wmpo.material_category_id\r\n                LEFT JOIN base_currency co\r\n                ON co.currency_id = wmpo.project_currency\r\n                WHERE waste_mate_project_id = @ProjectId", SQLServerHelper.EPSConnString, new SqlParameter[] { new SqlParameter("@ProjectId", projectId) });
            // Only the first row is read. If the id matches nothing, every header property stays
            // unset and oaUserName keeps the caller's value.
            if (projectTable.Rows.Count > 0)
            {
                DataRow row = projectTable.Rows[0];
                auditObj.WasteMateProjectId = row.GetInt32("waste_mate_project_id");
                auditObj.ProjectCode = row.GetString("project_code");
                auditObj.ProjectName = row.GetString("project_name");
                auditObj.CreateDate = row.GetDateTime("create_date");
                // CreateBy receives the joined employee name rather than the stored create_by id.
                auditObj.CreateBy = row.GetString("employee_name");
                auditObj.OrganizationName = row.GetString("organization_name");
                auditObj.MaterialCategoryName = row.GetString("material_category_name");
                auditObj.ProjectDesc = row.GetString("project_desc");
                auditObj.CurrencyName = row.GetString("currency_name");
                // The money amounts are read as double, so decimal database values are converted
                // to floating point here.
                auditObj.BudgetPriceSum = row.GetDouble("budget_price_sum");
                auditObj.BidObjects = row.GetString("bid_objects");
                auditObj.BidRules = row.GetString("bid_rules");
                auditObj.PartQuoteAllow = row.GetString("part_quote_allow");
                auditObj.IsShowQuote = row.GetString("is_show_quote");
                auditObj.DeliveryPlace = row.GetString("delivery_place");
                auditObj.SupplierSelectType = row.GetString("supplier_select_type");
                auditObj.BidWeightsUse = row.GetString("bid_weights_use");
                auditObj.MarginFee = row.GetDouble("margin_fee");
                auditObj.BidFileFee = row.GetDouble("bid_file_fee");
                auditObj.BidEndDate = row.GetDateTime("bid_end_date");
                auditObj.BidOpenDate = row.GetDateTime("bid_open_date");
                auditObj.BidClosed = row.GetString("bid_closed");
                auditObj.SupplierNumShow = row.GetString("supplier_num_show");
                auditObj.FormalBidTime = row.GetDateTime("formal_bid_time");
                auditObj.DelayBidUse = row.GetString("delay_bid_use");
                // The date and time fields come straight from the row. Whether a NULL, such as an
                // unset delay time, comes back as a default or throws depends on the GetDateTime
                // extension.
                auditObj.DelayBidTime = row.GetDateTime("delay_bid_time");
                auditObj.DelayBidLimit = row.GetString("delay_bid_limit");
                // DelayBidNum is read as a string, not a number, unlike the other numeric fields.
                auditObj.DelayBidNum = row.GetString("delay_bid_num");
                auditObj.DelayBidRule = row.GetString("delay_bid_rule");
                // The user name is written through ref, so the caller gets it alongside the
                // returned object.
                oaUserName = row.GetString("oa_user_name");
            }
            // Bid lines come back in display_order. min_step_units becomes the percent sign for 1
            // and currency text for 0. tax_rate holds the tax table's display value, not the
            // stored tax id.
            DataTable bidTable = SQLServerHelper.ExecuteDataTable("\r\n                SELECT wmpbo.material_code,\r\n                       wmpbo.material_name,\r\n                       wmpbo.material_specification,\r\n                       uo.units_name,\r\n                       wmpbo.material_count,\r\n                       wmpbo.material_budget_price,\r\n                       wmpbo.bid_start_price,\r\n                       wmpbo.min_step,\r\n\t                   case when wmpbo.min_step_units=1 then '%' when wmpbo.min_step_units = 0 then '当前货币' end  min_step_units,\r\n                       tro.tax_show_value tax_rate,\r\n                       wmpbo.material_desc\r\n                FROM buz_waste_mate_pro_bid wmpbo\r\n                LEFT JOIN base_units uo\r\n                ON uo.units_id = wmpbo.material_units_id\r\n                LEFT JOIN base_tax_rate tro\r\n                ON tro.tax_id = wmpbo.tax_rate\r\n                WHERE waste_mate_project_id = @ProjectId ORDER BY wmpbo.display_order", SQLServerHelper.EPSConnString, new SqlParameter[] { new SqlParameter("@ProjectId", projectId) });
            // This is a deferred LINQ query, so the rows are mapped each time the list is
            // enumerated rather than here. Because the elements are anonymous types, consumers of
            // the dynamic object must access them by these exact property names.
            auditObj.ProjectBidList = from o1 in bidTable.AsEnumerable() select new { MaterialCode = o1.GetString("material_code"), MaterialName = o1.GetString("material_name"), MaterialCount = o1.GetDouble("material_count"), MaterialSpecification = o1.GetString("material_specification"), UnitsName = o1.GetString("units_name"), MaterialBudgetPrice = o1.GetDouble("material_budget_price"), BidStartPrice = o1.GetDouble("bid_start_price"), MinStep = o1.GetDouble("min_step"), MinStepUnits = o1.GetString("min_step_units"), TaxRate = o1.GetString("tax_rate"), MaterialDesc = o1.GetString("material_desc") };
            // Suppliers are ordered by waste_mate_pro_sup_id, and is_use is turned into the same
            // yes/no display text used in the header.
            DataTable supTable = SQLServerHelper.ExecuteDataTable("\r\n                SELECT wmpso.supplier_code,\r\n                       wmpso.supplier_name,\r\n                       wmpso.primary_contacter,\r\n                       wmpso.contacter_mobile,\r\n                       case when wmpso.is_use=1 then '是' when wmpso.is_use = 0 then '否' end  is_use,\r\n                       wmpso.bid_weights_num\r\n                FROM buz_waste_mate_pro_sup wmpso\r\n                WHERE waste_mate_project_id = @ProjectId\r\n                ORDER BY waste_mate_pro_sup_id", SQLServerHelper.EPSConnString, new SqlParameter[] { new SqlParameter("@ProjectId", projectId) });
            // This list is deferred in the same way as the bid list, and bid_weights_num is read
            // as a double.
            auditObj.ProjectSupList = from o1 in supTable.AsEnumerable() select new { SupplierCode = o1.GetString("supplier_code"), SupplierName = o1.GetString("supplier_name"), PrimaryContacter = o1.GetString("primary_contacter"), ContacterMobile = o1.GetString("contacter_mobile"), IsUse = o1.GetString("is_use"), BidWeightsNum = o1.GetDouble("bid_weights_num") };
            // The object holds whatever the three queries produced; nothing here checks that the
            // header row existed.
            return auditObj;
        }
    }
}
