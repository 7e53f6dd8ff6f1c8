/*
 * Builds dashboard chart series as EchartDTO lists. The supplier, contract and order methods read
 * monthly report tables through StatConnString. The pricing method reads live tables through
 * EPSConnString. Supplier figures are running totals, while contract and order figures are
 * per-month values, and the pricing, contract and order methods return overall totals through out
 * parameters.
 */
using Eps.Interface.Domain.EchartsDTO;
using Eps.WebService.Entity;
using Eps.WebService.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using StackExchange.Redis;

namespace Eps.WebService.Dao.SqlDao
{
  public class EchartsDao : IEchartsDao
  {
    public IList<EchartDTO> GetSupplierList()
    {
      var resultlist = new List<EchartDTO>();
      //获取近一年供应商数据

      var dtmstime = DateTime.Now;
      dtmstime = dtmstime.AddMonths(-12);
      var mstime = dtmstime.ToString("yyyyMM");
      // The cutoff is a yyyyMM string built from twelve months ago and compared directly with
      // report_date. This sum is the baseline of everything up to and including the cutoff month.
      var sql = "select sum(a.register_num)  from BUZ_SUPPLIER_REPORT a where a.report_date<=" + mstime;
      int registerNum = 0;
      // A SUM over no rows comes back as DBNull. Its ToString is empty, so TryParse fails and sets
      // the count to 0.
      int.TryParse(SQLServerHelper.ExecuteScalar(SQLServerHelper.StatConnString, CommandType.Text, sql).ToString(),
          out registerNum);
      sql = "select sum(a.qualified_num)  from BUZ_SUPPLIER_REPORT a where a.report_date<=" + mstime;
      int qualifiedNum = 0;
      int.TryParse(SQLServerHelper.ExecuteScalar(SQLServerHelper.StatConnString, CommandType.Text, sql).ToString(),
          out qualifiedNum);



      // Strictly after the cutoff, so the cutoff month is counted in the baseline and not repeated
      // here.
      sql = "select *  from BUZ_SUPPLIER_REPORT a where a.report_date>" + mstime + " order by a.report_date";
      var sdata = SQLServerHelper.ExecuteDataTable(sql, SQLServerHelper.StatConnString, null);
      if (sdata.Rows.Count > 0)
      {
        for (int i = 0; i < sdata.Rows.Count; i++)
        {
          var dr = sdata.Rows[i];
          var item = new EchartDTO();

          var entity = new SupplierReport();

          UtilityHelper.GetEntityObjectByDataRow(entity, dr);
          // Substring(2) drops the first two characters, so a yyyyMM date becomes a yyMM label.
          // ReportDate's text must be at least two characters long.
          item.Categories = entity.ReportDate.ToString().Substring(2);
          // This is a running total on top of the baseline. For example, a baseline of 100
          // followed by monthly values 5 and 3 gives points 105 and 108.
          registerNum = entity.RegisterNum + registerNum;
          item.AxisValue = registerNum.ToString();
          item.aAxisValue = registerNum;
          qualifiedNum = entity.QualifiedNum + qualifiedNum;
          item.AxisValue2 = qualifiedNum.ToString();
          item.aAxisValue2 = qualifiedNum;
          resultlist.Add(item);
        }
      }
      return resultlist;
    }

    public IList<EchartDTO> GetPricingList(out double purchaseAmount, out double assignAmount)
    {
      List<EchartDTO> resultlist = new List<EchartDTO>();

      purchaseAmount = 0;
      assignAmount = 0;
      var sqlPur = "select sum(final_exchange_price*award_count) from Buz_Award_Result_Book";
      var sqlAss = "select sum(c.CONTRACT_AMOUNT)  from buz_contract c where c.contract_type=2 and c.contract_status>=5";
      var totalPur = SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, sqlPur).ToString();
      var totalAss = SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, sqlAss).ToString();
      if (!string.IsNullOrEmpty(totalPur))
      {
        purchaseAmount = Convert.ToDouble(totalPur);
      }
      if (!string.IsNullOrEmpty(totalAss))
      {
        assignAmount = Convert.ToDouble(totalAss);
      }
      var listflag = new List<string>() { "全部", "进行中", "终止", "项目完成" };
      // Status labels and WHERE clauses are matched by index. The loop's bound of 4 must equal
      // both list lengths. "In progress" means any status other than 6 (terminated) or 110
      // (completed).
      var listwhere = new List<string>() { "", "where Buz_Status not in (110,6) ", "where Buz_Status=6", "where Buz_Status=110" };
      string baseSql = "select count(*) from Buz_All_Pricing_Project ";
      for (int i = 0; i < 4; i++)
      {
        var item = new EchartDTO();
        item.Categories = listflag[i];
        var value = SQLServerHelper.ExecuteScalar(SQLServerHelper.EPSConnString, CommandType.Text, baseSql + listwhere[i]).ToString();
        item.AxisValue = value;
        resultlist.Add(item);
      }

      return resultlist;
    }

    public IList<EchartDTO> GetContractList(out double contractCount, out double contractAmount)
    {
      var resultlist = new List<EchartDTO>();
      //获取近一年合同数据

      var dtmstime = DateTime.Now;
      dtmstime = dtmstime.AddMonths(-12);
      var mstime = dtmstime.ToString("yyyyMM");
      contractCount = 0;
      contractAmount = 0;
      // These totals cover every report row regardless of date. mstime limits only the monthly
      // series below.
      var sqlNum = "select sum(contract_num)  from BUZ_CONTRACT_REPORT";
      var sqlPrice = "select sum(total_price)  from BUZ_CONTRACT_REPORT";
      var totalNum = SQLServerHelper.ExecuteScalar(SQLServerHelper.StatConnString, CommandType.Text, sqlNum).ToString();
      var totalPrice = SQLServerHelper.ExecuteScalar(SQLServerHelper.StatConnString, CommandType.Text, sqlPrice).ToString();
      if (!string.IsNullOrEmpty(totalNum))
      {
        contractCount = Convert.ToDouble(totalNum);
      }
      if (!string.IsNullOrEmpty(totalPrice))
      {
        contractAmount = Convert.ToDouble(totalPrice);
      }

      //近12个月
      var sql = "select *  from BUZ_CONTRACT_REPORT a where a.report_date>" + mstime + "  order by a.report_date";
      var sdata = SQLServerHelper.ExecuteDataTable(sql, SQLServerHelper.StatConnString, null);
      if (sdata.Rows.Count > 0)
      {
        for (int i = 0; i < sdata.Rows.Count; i++)
        {
          var dr = sdata.Rows[i];
          var item = new EchartDTO();

          var entity = new ContractReport();
          UtilityHelper.GetEntityObjectByDataRow(entity, dr);
          item.Categories = entity.ReportDate.ToString().Substring(2);
          // Unlike the supplier series, each point is that month's own value and not a running
          // total.
          item.AxisValue = entity.ContractNum.ToString();
          item.AxisValue2 = entity.TotalPrice.ToString();
          resultlist.Add(item);
        }
      }
      return resultlist;
    }

    public IList<EchartDTO> GetOrderList(out double orderCount, out double orderAmount)
    {
      var resultlist = new List<EchartDTO>();
      //获取近一年订单数据

      var dtmstime = DateTime.Now;
      dtmstime = dtmstime.AddMonths(-12);
      var mstime = dtmstime.ToString("yyyyMM");
      orderCount = 0;
      orderAmount = 0;
      // Same pattern as GetContractList, but over the order report table.
      var sqlNum = "select sum(order_num)  from buz_order_report";
      var sqlPrice = "select sum(total_price)  from buz_order_report";
      var totalNum = SQLServerHelper.ExecuteScalar(SQLServerHelper.StatConnString, CommandType.Text, sqlNum).ToString();
      var totalPrice = SQLServerHelper.ExecuteScalar(SQLServerHelper.StatConnString, CommandType.Text, sqlPrice).ToString();
      if (!string.IsNullOrEmpty(totalNum))
      {
        orderCount = Convert.ToDouble(totalNum);
      }
      if (!string.IsNullOrEmpty(totalPrice))
      {
        orderAmount = Convert.ToDouble(totalPrice);
      }

      //近12个月
      var sql = "select *  from buz_order_report a where a.report_date>" + mstime + "  order by a.report_date";
      var sdata = SQLServerHelper.ExecuteDataTable(sql, SQLServerHelper.StatConnString, null);
      if (sdata.Rows.Count > 0)
      {
        for (int i = 0; i < sdata.Rows.Count; i++)
        {
          var dr = sdata.Rows[i];
          var item = new EchartDTO();

          var entity = new OrderReport();
          UtilityHelper.GetEntityObjectByDataRow(entity, dr);
          item.Categories = entity.ReportDate.ToString().Substring(2);
          item.AxisValue = entity.OrderNum.ToString();
          item.AxisValue2 = entity.TotalPrice.ToString();
          resultlist.Add(item);
        }
      }
      return resultlist;
    }
  }
}
