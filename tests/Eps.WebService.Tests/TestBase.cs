using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Threading;
using StackExchange.Redis;
using WonderFramework.Common.Utility;
using Xunit;

// The tests share one database, Redis and appSettings (WithSetting): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eps.WebService.Tests
{
    /// <summary>
    /// Common ground of the tests: the production culture (zh-CN), the stand-in database and the token header.
    /// The program and its services run first (bash start.sh).
    /// </summary>
    public abstract class TestBase
    {
        /// <summary>The Redis the program uses (appSettings RedisConnection).</summary>
        protected static readonly IDatabase Redis = ConnectionMultiplexer.Connect(ConfigurationManager.AppSettings["RedisConnection"]).GetDatabase();

        protected TestBase()
        {
            CultureInfo zh = new CultureInfo("zh-CN");
            // The defaults only reach threads started later; the next line covers the thread
            // already running.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = zh;
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = zh;
        }

        /// <summary>A header as a caller of EpsWebService makes it.</summary>
        protected static SecurityUtils.MySoapHeader Token(string method)
        {
            // The time is formatted with the current culture, which the constructor sets to zh-CN.
            return SecurityUtils.GeEpsTokenHeader("EPS", method, DateTime.Now.ToString());
        }

        /// <summary>EpsWebService with a valid header for the method, as a caller holds it.</summary>
        protected static EpsWebService Service(string method)
        {
            return new EpsWebService { MyHeader = Token(method) };
        }

        protected static int Exec(string sql, string connString = null)
        {
            // A null connString means the EPS database.
            return OraHelper.ExecuteNonQuery(connString ?? OraHelper.EPSConnString, CommandType.Text, sql);
        }

        protected static DataTable Query(string sql, string connString = null)
        {
            return OraHelper.ExecuteDataTable(sql, connString ?? OraHelper.EPSConnString);
        }

        protected static object Scalar(string sql, string connString = null)
        {
            return OraHelper.ExecuteScalar(connString ?? OraHelper.EPSConnString, CommandType.Text, sql);
        }

        /// <summary>Runs action with an appSetting changed (e.g. DBType), then puts it back.</summary>
        protected static void WithSetting(string key, string value, Action action)
        {
            // Mono builds AppSettings anew on each read, from the Configuration its ClientConfigurationSystem caches
            object system = typeof(ConfigurationManager).GetProperty("ConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The Configuration that Mono caches; AppSettings is rebuilt from it on each read, so
            // a change here shows on the next read without writing the file.
            var config = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(system);
            // The key must already be in appSettings: no entry is added, and a missing key fails
            // on the next line.
            KeyValueConfigurationElement setting = config.AppSettings.Settings[key];
            string old = setting.Value;
            setting.Value = value;
            try
            {
                action();
            }
            finally
            {
                // Restored even when action throws, so a failing test does not leave the value for
                // the tests after it.
                setting.Value = old;
            }
        }
    }
}
