/*
 * Stores and reads one content string per application id and key in an SQLite file at dbFilePath.
 * The save and query methods both first make sure the file exists, creating it with its table when
 * it is missing or empty. They then hash the key with EncryptUtil.MD5Encrypt and build SQL whose
 * quoted values pass through EscapeSql, and run it through SQLiteDBHelper. Each outcome is wrapped
 * in an IBotResponseModel that echoes the caller's command, version and request serial number. The
 * model passed to the constructor supplies appId, key and content for every call made on the
 * instance.
 */
using ValraNia.DAL;
using ValraNia.Models;
using ValraNia.Utils.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace ValraNia.BLL.Application
{
    public class CustomDataBLL
    {

        /// <summary>
        /// Set once in the constructor; every save and query reads its appId, key and content.
        /// </summary>
        CustomDataModel dataModel = null;
        string dbFilePath = string.Empty;
        public CustomDataBLL(CustomDataModel _dataModel, string _dbFilePath)
        {
            this.dataModel = _dataModel;
            dbFilePath = _dbFilePath;
        }

        /// <summary>
        /// 创建空的数据库文件
        /// </summary>
        public void CreateDataBaseFile()
        {
            // The composite primary key (app_id, key) allows only one row per application and
            // hashed key, which is why SaveCustomData updates an existing row instead of inserting
            // a second.
            string createDBSql = "CREATE TABLE app_storage_data(app_id VARCHAR(50) NOT NULL,\r\n                                                                     key VARCHAR(50) NOT NULL,\r\n                                                                     content TEXT,\r\n                                                                     PRIMARY KEY (app_id ASC, key ASC))";

            // A non-empty existing file is left as it is; only a missing file, or a zero-length
            // one (deleted first), gets a new database with the table.
            if (File.Exists(dbFilePath))
            {
                FileInfo info = new FileInfo(dbFilePath);
                if (info.Length == 0)
                {
                    File.Delete(dbFilePath);
                    SQLiteDBHelper.CreateDB(dbFilePath, createDBSql);
                }
            }
            else
            {
                SQLiteDBHelper.CreateDB(dbFilePath, createDBSql);
            }
        }

        /// <summary>
        /// 如果已存在key则更新，如果不存在key则插入
        /// </summary>
        public IBotResponseModel SaveCustomData(string command, string version, string request_serial_no)
        {
            // The same missing-or-empty test that CreateDataBaseFile applies, so an empty file is
            // replaced before any SQL runs.
            if (!File.Exists(dbFilePath) || new FileInfo(dbFilePath).Length == 0)
            {
                CreateDataBaseFile();
            }

            // Keys are stored hashed, so QueryCustomData must hash the same way to find a row
            // written here.
            string md5Key = EncryptUtil.MD5Encrypt(dataModel.key);
            // This lookup decides between UPDATE and INSERT; a null table or zero rows leads to
            // INSERT.
            string execSQL = string.Format("SELECT app_id,key,content FROM app_storage_data WHERE app_id = '{0}' AND key = '{1}'", EscapeSql(dataModel.appId), EscapeSql(md5Key));
            DataTable exeTable = SQLiteDBHelper.QueryDB(dbFilePath, execSQL);
            int resultCount = 0;
            if (exeTable != null && exeTable.Rows.Count > 0)
            {
                string updateSql = string.Format("UPDATE app_storage_data SET content = '{0}' WHERE app_id = '{1}' AND key = '{2}'", EscapeSql(dataModel.content), EscapeSql(dataModel.appId), EscapeSql(md5Key));
                resultCount = SQLiteDBHelper.ExecuteNonQuery(dbFilePath, updateSql);
            }
            else
            {
                string insertSql = string.Format("INSERT INTO app_storage_data(app_id,key,content) VALUES('{0}','{1}','{2}')", EscapeSql(dataModel.appId), EscapeSql(md5Key), EscapeSql(dataModel.content));
                resultCount = SQLiteDBHelper.ExecuteNonQuery(dbFilePath, insertSql);
            }

            IBotResponseModel resultModel = new IBotResponseModel();
            resultModel.command = command;
            resultModel.version = version;
            resultModel.type = (int)TransmitType.response;
            resultModel.request_serial_no = request_serial_no;
            // Each response gets a new GUID, independent of the request serial number.
            resultModel.result_serial_no = Guid.NewGuid().ToString();
            // resultCount is the affected-row count: 1 or more gives status 0 "success"; 0 gives
            // status 1 "fail".
            if (resultCount >= 1)
            {
                resultModel.result_status = 0;
                resultModel.result_status_reason = "success";
            }
            else
            {
                resultModel.result_status = 1;
                resultModel.result_status_reason = "fail";
            }
            return resultModel;
        }

        /// <summary>
        /// 根据key查询value
        /// </summary>
        /// <returns></returns>
        public IBotResponseModel QueryCustomData(string command, string version, string request_serial_no)
        {
            if (!File.Exists(dbFilePath) || new FileInfo(dbFilePath).Length == 0)
            {
                CreateDataBaseFile();
            }

            string md5Key = EncryptUtil.MD5Encrypt(dataModel.key);

            IBotResponseModel resultModel = new IBotResponseModel();
            resultModel.command = command;
            resultModel.version = version;
            resultModel.type = (int)TransmitType.response;
            resultModel.request_serial_no = request_serial_no;
            resultModel.result_serial_no = Guid.NewGuid().ToString();

            // Looks up the row by appId and the hashed key, the same pair that SaveCustomData
            // writes.
            string execSQL = string.Format("SELECT app_id,key,content FROM app_storage_data WHERE app_id = '{0}' AND key = '{1}'", EscapeSql(dataModel.appId), EscapeSql(md5Key));
            DataTable dataTable = SQLiteDBHelper.QueryDB(dbFilePath, execSQL);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                // Only the first row is read; the primary key allows no more than one match.
                string resultCntent = dataTable.Rows[0]["content"].ToString();
                Dictionary<string, string> parameterObject = new Dictionary<string, string>();
                parameterObject.Add("content", resultCntent);

                resultModel.result_status = 0;
                resultModel.result_status_reason = "success";
                resultModel.parameter_object = parameterObject;
            }
            else
            {
                // A miss still returns a "content" entry, set to empty text, with status 1, so
                // callers always find the key in parameter_object.
                Dictionary<string, string> parameterObject = new Dictionary<string, string>();
                parameterObject.Add("content", "");

                resultModel.result_status = 1;
                resultModel.result_status_reason = "查询结果为空";
                resultModel.parameter_object = parameterObject;
            }

            return resultModel;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null stays null, and string.Format renders it as empty text between the
        /// quotes.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
