/*
 * Copies seal records made in the half-open range [beginDate, endDate) from the AZT database into
 * buz_seal. For each source row it queues a delete by AZT_ID and, only for state 1, an insert with
 * a new SEAL_ID from SQ_SEAL. All queued statements then go to the EPS database in a single
 * ExecuteBatchSqlWithTran call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Eps.WebService.Dao.SqlDao
{

  public class AZTSealCodeDao : IAZTSealCodeDao
  {
    static readonly string AztConnString = ConfigurationSettings.AppSettings["AZTConnstr"];

    public void SyncAZTSealCode(DateTime beginDate, DateTime endDate)
    {
      string sql = @"SELECT a.ID,a.SEAL_CODE,a.ASSOCIATER_NAME,a.ASSOCIATER_ID_NUMBER,a.SEAL_TYPE,a.SEAL_STATE from tbl_seal a WHERE     a.SEAL_MAKE_TIME >=@beginDate and a.SEAL_MAKE_TIME <@endDate";
      SqlParameter[] parameters = new[]
      {
        new SqlParameter("@beginDate", beginDate),
        new SqlParameter("@endDate", endDate)

      };
      try
      {
        DataTable dtb = SQLServerHelper.ExecuteDataTable(sql, AztConnString, parameters);
        // With no source rows the method returns before buz_seal is touched.
        if (dtb.Rows.Count == 0)
          return;
        List<string> sqls = new List<string>();
        DataRowCollection rows = dtb.Rows;
        // sqls and sqlParameters are parallel lists. Each delete is followed by its insert in both
        // lists, so index i of one always pairs with index i of the other.
        List<SqlParameter[]> sqlParameters = new List<SqlParameter[]>();
        for (int i = 0; i < dtb.Rows.Count; i++)
        {
          string sqlDel = "delete a from buz_seal a where a.AZT_ID=@aztId";
          sqls.Add(sqlDel);
          sqlParameters.Add(new[] { new SqlParameter("@aztId", rows[i]["ID"].ToString()) });
          int state = Convert.ToInt32(rows[i]["SEAL_STATE"]);
          // A row in any other state is only deleted, which removes that seal from buz_seal.
          if (state == 1)
          {
            string sqlInsert = @"insert into buz_seal (SEAL_ID,AZT_ID,SEAL_CODE,SEAL_TYPE,MAKE_CODE,MAKE_NAME)
                               values (next value for SQ_SEAL,@aztId,@sealcode,@sealtype,@makecode,@makename)";
            sqlParameters.Add(new[]
              {
                new SqlParameter("@aztId",rows[i]["ID"].ToString()),
                new SqlParameter("@sealcode",rows[i]["SEAL_CODE"].ToString()),
                new SqlParameter("@sealtype",rows[i]["SEAL_TYPE"].ToString()),
                new SqlParameter("@makecode",rows[i]["ASSOCIATER_ID_NUMBER"].ToString()),
                new SqlParameter("@makename",rows[i]["ASSOCIATER_NAME"].ToString())
              });


            sqls.Add(sqlInsert);
          }
        }

        if (sqls.Count > 0)
        {
          SQLServerHelper.ExecuteBatchSqlWithTran(SQLServerHelper.EPSConnString, sqls, sqlParameters, true);
        }

        sqls.Clear();
        sqlParameters.Clear();
      }
      catch (Exception ex)
      {
        // Only the message is logged; the bare throw rethrows the exception with its stack intact.
        LogHelper.WriteLog("SynceAZTSealCode.txt", ex.Message);
        throw;
      }
    }
  }
}
