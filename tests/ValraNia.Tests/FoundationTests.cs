using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using ValraNia.Controller;
using ValraNia.Models;
using ValraNia.Utils.Utils;
using Xunit;

namespace ValraNia.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void Controller_PostsJsonWithToken_AndParsesTheResponse()
        {
            int port = TestEnv.FreePort();
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                string seenBody = null, seenToken = null, seenPath = null;
                // The listener serves exactly one request and then closes it.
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
                // The wait makes sure the seen values are written before they are asserted.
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
            // With no listener on the port, the controller answers code "10000" instead of
            // throwing.
            ResponseModel result = new UserInfoController("http://127.0.0.1:" + TestEnv.FreePort()).UpdateName("{}", "tok");
            Assert.Equal("10000", result.code);
            Assert.Null(result.data);
            Assert.False(string.IsNullOrEmpty(result.message));
        }

        [Fact]
        public void ZipUtil_UnZip_WritesAnEntryWhoseSizesFollowItsData()
        {
            // Written to a stream that can't seek, the entry's sizes follow its data in a descriptor.
            string dir = TestEnv.TempDir();
            // A long body with a marker at its end makes a truncated copy fail the compare.
            byte[] content = Encoding.ASCII.GetBytes(new string('x', 100000) + "end");
            NoSeekStream zip = new NoSeekStream();
            // Disposing the stream finishes the entry and writes the zip's directory.
            using (ZipOutputStream zs = new ZipOutputStream(zip))
            {
                zs.PutNextEntry(new ZipEntry("sub/big.txt"));
                zs.Write(content, 0, content.Length);
            }
            File.WriteAllBytes(Path.Combine(dir, "a.zip"), zip.ToArray());

            ZipUtil.UnZip(Path.Combine(dir, "a.zip"));

            Assert.Equal(content, File.ReadAllBytes(Path.Combine(dir, "sub", "big.txt")));
        }

        /// <summary>
        /// Only CanSeek changes; ToArray still returns every byte written.
        /// </summary>
        private class NoSeekStream : MemoryStream
        {
            public override bool CanSeek { get { return false; } }
        }
    }
}
