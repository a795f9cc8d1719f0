/*
 * Runs raw SQL text against a SQLite file named by its path, opening a new connection on each
 * call, so the static methods share no state. CreateDB executes a script and only logs failures.
 * QueryDB reads the results into a DataTable. ExecuteNonQuery runs writes inside one transaction
 * and returns the affected row count. Only the last two let exceptions reach the caller.
 */
using System;
using System.Data;
using System.Data.SQLite;
using ValraNia.Utils.Log;

namespace ValraNia.DAL
{
    public class SQLiteDBHelper
    {
        #region 方法
        /// <summary>
        /// 创建本地数据。
        /// </summary>
        /// <param name="dbPath">db3路径。</param>
        /// <param name="createSql">创建sql。</param>
        public static void CreateDB(string dbPath, string createSql)
        {
            try
            {
                using (var conn = new SQLiteConnection(string.Format(@"Data Source={0}", dbPath), true))
                {
                    conn.Open();
                    using (var command = new SQLiteCommand(conn))
                    {
                        command.CommandText = createSql;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and not rethrown, so callers cannot tell whether the
                // schema was created.
                RPALog.Error("db3路径:" + dbPath, null);
                RPALog.Error(ex.ToString(), null);
            }
        }

        /// <summary>
        /// 根据sql从数据库读取数据。
        /// </summary>
        /// <param name="dbPath">db3路径。</param>
        /// <param name="querySql">查询sql。</param>
        /// <returns>DataTable</returns>
        public static DataTable QueryDB(string dbPath, string querySql)
        {
            using (var conn = new SQLiteConnection(string.Format(@"Data Source={0}", dbPath), true))
            {
                using (var command = new SQLiteCommand(querySql, conn))
                {
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
                    DataTable dataTable = new DataTable();
                    // No Open call is needed here because Fill opens the closed connection itself
                    // and closes it afterwards.
                    adapter.Fill(dataTable);
                    return dataTable;
                }
            }
        }

        /// <summary>
        /// 执行写数据。
        /// </summary>
        /// <param name="dbPath">db3路径。</param>
        /// <param name="executeSql">写入sql。</param>
        public static int ExecuteNonQuery(string dbPath, string executeSql)
        {
            int ret = 0;
            using (var conn = new SQLiteConnection(string.Format(@"Data Source={0}", dbPath), true))
            {
                conn.Open();
                using (var trans = conn.BeginTransaction())
                {
                    using (var command = new SQLiteCommand(conn))
                    {
                        command.CommandText = executeSql;
                        // ret holds the number of rows affected, so an UPDATE matching 3 rows
                        // returns 3.
                        ret = command.ExecuteNonQuery();
                    }

                    // If the statement throws, Commit is skipped and disposing the transaction
                    // rolls the writes back.
                    trans.Commit();
                }
            }
            return ret;
        }
        #endregion
    }
}
