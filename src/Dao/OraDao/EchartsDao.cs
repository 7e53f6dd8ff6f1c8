/*
 * Builds the chart series for a set of statistics dashboards from Oracle tables. Each method runs
 * aggregate queries through OraHelper.ExecuteScalar and, where it has a monthly series, reads rows
 * with OraHelper.ExecuteDataTable. It maps each row onto a report entity with
 * UtilityHelper.GetEntityObjectByDataRow and turns it into an EchartDTO. The supplier, contract
 * and order data come from StatConnString, and the pricing data from EPSConnString. The methods
 * share no state, so they can be called in any order.
 */
using Eps.Interface.Domain.EchartsDTO;
using Eps.WebService.Entity;
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Eps.WebService.Dao.OraDao
{
    /// <summary>
    /// 数据库访问
    /// </summary>
    public class EchartsDao : IEchartsDao
    {
        #region 供应商列表
        /// <summary>
        /// 供应商列表
        /// </summary>    
        /// <returns>图表数据列表</returns>
        public IList<EchartDTO> GetSupplierList()
        {
            // The cutoff is the current month moved back twelve months, written as yyyyMM so it
            // can be compared with report_date directly in the SQL text.
            List<EchartDTO> echartDTOs = new List<EchartDTO>();
            DateTime tempDate = DateTime.Now;
            tempDate = tempDate.AddMonths(-12);
            string monthDate = tempDate.ToString("yyyyMM");

            // The sums cover every report up to and including the cutoff month. They become the
            // starting point for the running totals built in the loop below.
            string cmdText = "select sum(a.register_num)  from BUZ_SUPPLIER_REPORT a where a.report_date<=" + monthDate;
            int registerNum = 0;
            // If the scalar's text does not parse as an int, for example when it is empty,
            // TryParse leaves registerNum at 0 and the series starts from zero.
            int.TryParse(OraHelper.ExecuteScalar(OraHelper.StatConnString, CommandType.Text, cmdText).ToString(), out registerNum);

            string cmdText2 = "select sum(a.qualified_num)  from BUZ_SUPPLIER_REPORT a where a.report_date<=" + monthDate;
            int qualifiedNum = 0;
            int.TryParse(OraHelper.ExecuteScalar(OraHelper.StatConnString, CommandType.Text, cmdText2).ToString(), out qualifiedNum);


            // Only months after the cutoff become chart points. The ascending sort is required
            // because the loop adds each month onto the previous total.
            string strCommand = "select *  from BUZ_SUPPLIER_REPORT a where a.report_date>" + monthDate + " order by a.report_date";
            DataTable dt = OraHelper.ExecuteDataTable(strCommand, OraHelper.StatConnString);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];

                    EchartDTO echartDTO = new EchartDTO();

                    SupplierReport supplierReport = new SupplierReport();
                    UtilityHelper.GetEntityObjectByDataRow(supplierReport, dr);
                    // The category label is ReportDate's text with its first two characters
                    // dropped.
                    echartDTO.Categories = supplierReport.ReportDate.ToString().Substring(2);
                    // This is a running total, not a per-month value. With a baseline of 100 and
                    // months adding 5 and then 3, the points read 105 and 108.
                    registerNum = supplierReport.RegisterNum + registerNum;
                    echartDTO.AxisValue = registerNum.ToString();
                    // The same total is stored both as text and as a number for the chart.
                    echartDTO.aAxisValue = registerNum;

                    // Qualified suppliers accumulate the same way, starting from their own
                    // baseline.
                    qualifiedNum = supplierReport.QualifiedNum + qualifiedNum;
                    echartDTO.AxisValue2 = qualifiedNum.ToString();
                    echartDTO.aAxisValue2 = qualifiedNum;

                    echartDTOs.Add(echartDTO);
                }
            }
            return echartDTOs;
        }
        #endregion

        #region 采购金额和完成项目
        /// <summary>
        /// 采购金额和指派金额
        /// </summary>    
        /// <returns>图表数据列表</returns>
        public IList<EchartDTO> GetPricingList(out double purchaseAmount, out double assignAmount)
        {
            List<EchartDTO> echartDTOs = new List<EchartDTO>();

            // The out values are set to 0 first, so they stay at 0 whenever a query returns empty
            // text.
            purchaseAmount = 0;
            assignAmount = 0;


            #region  采购金额和指派金额
            // The purchase amount is the sum over all award rows of price times count, with no
            // date filter.
            string purchaseSql = "select sum(final_exchange_price*award_count) from Buz_Award_Result_Book";

            // Contracts of type 2 with status 5 or above are counted, except status 24.
            string assignSql = "select sum(c.CONTRACT_AMOUNT)  from buz_contract c where c.contract_type=2 and c.contract_status>=5 " +
             " and c.CONTRACT_STATUS!=24 "; //终止合同


            string purchaseTotal = OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, purchaseSql).ToString();
            string assignTotal = OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, assignSql).ToString();
            if (!string.IsNullOrEmpty(purchaseTotal))
            {
                purchaseAmount = Convert.ToDouble(purchaseTotal);
            }

            if (!string.IsNullOrEmpty(assignTotal))
            {
                assignAmount = Convert.ToDouble(assignTotal);
            }

            #endregion

            #region 采购项目
            // The labels and the WHERE fragments are parallel lists matched by index. The loop
            // runs a fixed four times, so both lists must keep exactly four entries.
            List<string> projectStatus = new List<string> { "全部", "进行中", "终止", "项目完成" };


            // The first fragment is empty, which makes the first bar the count of all projects.
            // The others split projects by Buz_Status.
            List<string> wheres = new List<string> { "", "where Buz_Status not in (110,6) ", "where Buz_Status=6", "where Buz_Status=110" };

            string sql = "select count(*) from Buz_All_Pricing_Project ";

            for (int i = 0; i < 4; i++)
            {
                EchartDTO echartDTO = new EchartDTO();
                echartDTO.Categories = projectStatus[i];
                // Each fragment is appended straight after the base query. The trailing space in
                // the base query keeps the SQL valid.
                string count = OraHelper.ExecuteScalar(OraHelper.EPSConnString, CommandType.Text, sql + wheres[i]).ToString();
                // The count is passed to the chart as text. AxisValue2 is left unset for these
                // bars.
                echartDTO.AxisValue = count;
                echartDTOs.Add(echartDTO);
            }

            #endregion

            return echartDTOs;
        }


        /// <summary>
        /// 合同数量和总金额
        /// </summary>    
        /// <returns>图表数据列表</returns>
        public IList<EchartDTO> GetContractList(out double contractCount, out double contractAmount)
        {
            List<EchartDTO> echartDTOs = new List<EchartDTO>();
            DateTime tempDate = DateTime.Now;
            tempDate = tempDate.AddMonths(-12);
            string monthDate = tempDate.ToString("yyyyMM");
            contractCount = 0;
            contractAmount = 0;
            // The headline totals cover the whole report table, while the chart below shows only
            // the last twelve months.
            string cmdText = "select sum(contract_num)  from BUZ_CONTRACT_REPORT";
            string cmdText2 = "select sum(total_price)  from BUZ_CONTRACT_REPORT";

            string contractNum = OraHelper.ExecuteScalar(OraHelper.StatConnString, CommandType.Text, cmdText).ToString();
            string sumPrice = OraHelper.ExecuteScalar(OraHelper.StatConnString, CommandType.Text, cmdText2).ToString();
            if (!string.IsNullOrEmpty(contractNum))
            {
                contractCount = Convert.ToDouble(contractNum);
            }

            if (!string.IsNullOrEmpty(sumPrice))
            {
                contractAmount = Convert.ToDouble(sumPrice);
            }

            // Unlike the supplier series, each point here holds that month's own contract count
            // and price, not a running total.
            string strCommand = "select *  from BUZ_CONTRACT_REPORT a where a.report_date>" + monthDate + "  order by a.report_date";
            DataTable dt = OraHelper.ExecuteDataTable(strCommand, OraHelper.StatConnString);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];

                    EchartDTO echartDTO = new EchartDTO();

                    ContractReport contractReport = new ContractReport();
                    UtilityHelper.GetEntityObjectByDataRow(contractReport, dr);
                    echartDTO.Categories = contractReport.ReportDate.ToString().Substring(2);
                    // Both values are sent as text. The numeric aAxisValue fields are not filled
                    // here.
                    echartDTO.AxisValue = contractReport.ContractNum.ToString();
                    echartDTO.AxisValue2 = contractReport.TotalPrice.ToString();

                    echartDTOs.Add(echartDTO);
                }
            }
            return echartDTOs;
        }



        /// <summary>
        /// 订单数量和总金额
        /// </summary>    
        /// <returns>图表数据列表</returns>
        public IList<EchartDTO> GetOrderList(out double orderCount, out double orderAmount)
        {
            List<EchartDTO> echartDTOs = new List<EchartDTO>();
            DateTime tempDate = DateTime.Now;
            tempDate = tempDate.AddMonths(-12);
            string monthDate = tempDate.ToString("yyyyMM");
            orderCount = 0;
            orderAmount = 0;
            // As with contracts, the totals span every order report row regardless of date.
            string cmdText = "select sum(order_num)  from buz_order_report";
            string cmdText2 = "select sum(total_price)  from buz_order_report";

            string orderNum = OraHelper.ExecuteScalar(OraHelper.StatConnString, CommandType.Text, cmdText).ToString();
            string sumPrice = OraHelper.ExecuteScalar(OraHelper.StatConnString, CommandType.Text, cmdText2).ToString();
            if (!string.IsNullOrEmpty(orderNum))
            {
                orderCount = Convert.ToDouble(orderNum);
            }

            if (!string.IsNullOrEmpty(sumPrice))
            {
                orderAmount = Convert.ToDouble(sumPrice);
            }

            // Only months after the cutoff are returned, in ascending order, so the chart's x-axis
            // runs forward in time.
            string strCommand = "select *  from buz_order_report a where a.report_date>" + monthDate + "  order by a.report_date";
            DataTable dt = OraHelper.ExecuteDataTable(strCommand, OraHelper.StatConnString);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];

                    EchartDTO echartDTO = new EchartDTO();

                    OrderReport orderReport = new OrderReport();
                    UtilityHelper.GetEntityObjectByDataRow(orderReport, dr);
                    // Each point holds that single month's order count and total price, taken
                    // directly from the row.
                    echartDTO.Categories = orderReport.ReportDate.ToString().Substring(2);
                    echartDTO.AxisValue = orderReport.OrderNum.ToString();
                    echartDTO.AxisValue2 = orderReport.TotalPrice.ToString();

                    echartDTOs.Add(echartDTO);
                }
            }
            return echartDTOs;
        }
        #endregion
    }
}
