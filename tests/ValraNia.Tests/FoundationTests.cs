using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using ValraNia.Controller;
using ValraNia.DAL;
using ValraNia.Models;
using Xunit;

namespace ValraNia.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void SQLiteDBHelper_CreatesTheStorageTable_WritesAndReadsARow()
        {
            string db = Path.Combine(TestEnv.TempDir(), "custom.db3");
            SQLiteDBHelper.CreateDB(db, "CREATE TABLE app_storage_data(app_id VARCHAR(50) NOT NULL, key VARCHAR(50) NOT NULL, content TEXT, PRIMARY KEY (app_id ASC, key ASC))");
            Assert.True(File.Exists(db));

            Assert.Equal(1, SQLiteDBHelper.ExecuteNonQuery(db, "INSERT INTO app_storage_data(app_id,key,content) VALUES('app1','k1','v1')"));
            Assert.Equal(1, SQLiteDBHelper.ExecuteNonQuery(db, "UPDATE app_storage_data SET content = 'v2' WHERE app_id = 'app1' AND key = 'k1'"));

            var table = SQLiteDBHelper.QueryDB(db, "SELECT app_id,key,content FROM app_storage_data WHERE app_id = 'app1' AND key = 'k1'");
            Assert.Single(table.Rows);
            Assert.Equal("v2", table.Rows[0]["content"].ToString());
        }

        [Fact]
        public void Controller_PostsJsonWithToken_AndParsesTheResponse()
        {
            int port = TestEnv.FreePort();
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                string seenBody = null, seenToken = null, seenPath = null;
                Task server = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    {
                        seenBody = reader.ReadToEnd();
                    }
                    seenToken = context.Request.Headers["token"];
                    seenPath = context.Request.Url.AbsolutePath;
                    byte[] answer = Encoding.UTF8.GetBytes("{\"code\":\"200\",\"message\":\"ok\",\"data\":\"x\"}");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                });

                ResponseModel result = new UserInfoController("http://127.0.0.1:" + port).UpdateName("{\"name\":\"n\"}", "tok");
                server.Wait(5000);

                Assert.Equal("200", result.code);
                Assert.Equal("ok", result.message);
                Assert.Equal("/account/updateName", seenPath);
                Assert.Equal("{\"name\":\"n\"}", seenBody);
                Assert.Equal("tok", seenToken);
            }
        }

        [Fact]
        public void Controller_WhenNothingListens_Answers10000WithTheError()
        {
            ResponseModel result = new UserInfoController("http://127.0.0.1:" + TestEnv.FreePort()).UpdateName("{}", "tok");
            Assert.Equal("10000", result.code);
            Assert.Null(result.data);
            Assert.False(string.IsNullOrEmpty(result.message));
        }
    }
}
