/*
 * Copies seal records made within a time window from the AZT Oracle database into the local
 * buz_seal table. Source rows are read with a half-open range (make time >= beginDate and <
 * endDate). For every row a delete is queued, and an insert is queued only when SEAL_STATE is 1.
 * Both lists then go to OraHelper on the EPS connection as one batch. Any exception is logged to a
 * text file and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using Eps.WebService.Dao.OraDao;
using Eps.WebService.Entity;
using Eps.WebService.Helper;

namespace Eps.WebService.Dao.OraDao
{
    public class AZTSealCodeDao : IAZTSealCodeDao
    {
        /// <summary>
        /// Read once, when the type is first used; if the AZTConnstr key is absent the value is
        /// null and the source query receives that null.
        /// </summary>
        private static readonly string AztConnString = System.Configuration.ConfigurationSettings.AppSettings["AZTConnstr"];
        /// <summary>
        /// 同步爱知通印章数据
        /// </summary>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        public void SyncAZTSealCode(DateTime beginDate, DateTime endDate)
        {//爱知通中的印章只要是生产过就不能修改，故直接删掉本地数据，然后重新添加
            string sql = @"SELECT a.ID,a.SEAL_CODE,a.ASSOCIATER_NAME,a.ASSOCIATER_ID_NUMBER,a.SEAL_TYPE,a.SEAL_STATE from tbl_seal a WHERE     a.SEAL_MAKE_TIME >=:beginDate and a.SEAL_MAKE_TIME <:endDate";
            OracleParameter[] para = new OracleParameter[]{new OracleParameter(":beginDate",beginDate),new OracleParameter(":endDate",endDate)};
            try
            {
                DataTable dt = OraHelper.ExecuteDataTable(sql, AztConnString, para);
                // No source rows means nothing to delete or insert, so the local table is left
                // untouched.
                if (dt.Rows.Count == 0)
                    return;
                List<string> sqlList = new List<string>();
                DataRowCollection rowlist = dt.Rows;
                List<OracleParameter[]> paralist = new List<OracleParameter[]>();
                // sqlList and paralist are parallel: entry n of one holds the parameters for entry
                // n of the other, so each Add to one must be matched by an Add to the other. With
                // 3 source rows of which 2 have state 1, the batch holds 5 statements: 3 deletes,
                // plus 2 inserts that each follow their own delete.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //删除此印章
                    string delSql = @"delete buz_seal a where a.AZT_ID=:aztId";
                    sqlList.Add(delSql);
                    paralist.Add(new OracleParameter[] { new OracleParameter(":aztId", rowlist[i]["ID"].ToString()) });
                    //判断印章状态，如果为投产状态，则添加
                    int sealState = Convert.ToInt32(rowlist[i]["SEAL_STATE"]);
                    if (sealState == 1)
                    {//为投产才插入
                        string isql = @"insert into buz_seal (SEAL_ID,AZT_ID,SEAL_CODE,SEAL_TYPE,MAKE_CODE,MAKE_NAME)
                               values (SQ_SEAL.NEXTVAL,:aztId,:sealcode,:sealtype,:makecode,:makename)";
                        paralist.Add(new OracleParameter[]{new OracleParameter(":aztId",rowlist[i]["ID"].ToString()),
                            new OracleParameter(":sealcode",rowlist[i]["SEAL_CODE"].ToString()),
                            new OracleParameter(":sealtype",rowlist[i]["SEAL_TYPE"].ToString()),
                            new OracleParameter(":makecode",rowlist[i]["ASSOCIATER_ID_NUMBER"].ToString()),
                            new OracleParameter(":makename",rowlist[i]["ASSOCIATER_NAME"].ToString())});
                        sqlList.Add(isql);
                    }
                }
                if (sqlList.Count > 0)
                {
                    OraHelper.ExecuteBatchSqlWithTran(OraHelper.EPSConnString, sqlList, paralist);
                }
                sqlList.Clear();
                paralist.Clear();
            }
            catch (Exception ex)
            {
                // Only the message is logged; a bare throw keeps the original stack trace for the
                // caller.
                LogHelper.WriteLog("SynceAZTSealCode.txt", ex.Message);//打印异常文件记录
                throw;
            }
        }
    }
}
