/*
 * Relays request/reply pairs between local named-pipe clients and a browser extension that talks
 * over standard input and output. A pipe client's message is read in full and written to standard
 * output behind a 4-byte length header. The extension's length-prefixed reply is read from
 * standard input by one background thread and left in a single shared string slot. Another thread
 * polls that slot, writes the reply back down the pipe, closes that pipe and opens a fresh one for
 * the next client. A zero length on standard input ends the process.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace ValraNia.ChromeBridge
{
    class Program
    {
        static void Main(string[] args)
        {
            MessageInAndOut messageInAndOut = new MessageInAndOut();
            messageInAndOut.Begin();

            // Begin never returns, so this line is not reached.
            Console.ReadLine();
        }
    }

    public class ChromeBridgeLog
    {
        /// <summary>
        /// Creates the log directory as a side effect, so the FileStream constructors in WriteLog
        /// always have a folder to write into.
        /// </summary>
        private static bool IsPathExist(string path)
        {
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
            }

            if (File.Exists(path))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void WriteInfoLog(string logContent)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ValraNia\\log");
            // One log file per calendar day, named from the yyyyMMdd form of the current date.
            string logPath = Path.Combine(path, "ChromeBridge_" + DateTime.Now.ToString("yyyyMMdd") + ".log");

            WriteLog(logContent, "Info", logPath);
        }

        private static void WriteLog(string logContent, string logType, string logPath)
        {
            FileStream fs = null;
            // Each entry is prefixed with a millisecond timestamp and the log type, and ends with
            // a newline.
            logContent = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + " [" + logType + "] : " + logContent + "\n";
            byte[] buffer = Encoding.UTF8.GetBytes(logContent);

            if (IsPathExist(logPath))
            {
                // FileShare.ReadWrite lets the log file be opened by other readers or writers
                // while this entry is appended.
                fs = new FileStream(logPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            }
            else
            {
                fs = new FileStream(logPath, FileMode.OpenOrCreate);
            }

            fs.Write(buffer, 0, buffer.Length);
            fs.Flush();
            fs.Close();
        }


    }

    public class MessageInAndOut
    {
        private NamedPipeServerStream serverStream = null;
        /// <summary>
        /// Pipe clients must connect using exactly this name.
        /// </summary>
        private string pipeName = "ChromeBridge6a1d7898c48a05e807413cf6ce517aac";

        /// <summary>
        /// readObj is locked only in OpenStandardStreamIn and writeObj only in IsChromeExit; each
        /// lock guards that one method's block.
        /// </summary>
        private static object readObj = new object();
        private static object writeObj = new object();

        /// <summary>
        /// Single-slot handoff: WriteMessageToClient fills it and IsChromeExit sends and clears it,
        /// and an empty or whitespace value means the slot is free.
        /// </summary>
        private string inputMsg = string.Empty;

        // 启动时接收消息的线程已在等待管道客户端连接
        private bool isWaitingClient = true;

        public MessageInAndOut()
        {
        }

        public void Begin()
        {
            ChromeBridgeLog.WriteInfoLog("ChromeBridgeApp启动......");

            // 启动启动和Chrome Extension通信管道的线程
            BeginReceiveMessageThread();

            // 启动机器人和创建的管道通信的线程
            BeginBackMessageThread();

            // 创建一个后台线程判断Chrome是否退出
            IsChromeExitThread();

            // Keeps Begin from returning; all worker threads are background threads and would stop
            // if Main finished.
            while (true)
            {
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// 开启接收消息的线程
        /// </summary>
        private void BeginReceiveMessageThread()
        {
            Thread thread = new Thread(new ThreadStart(ReceiveMessageFromClient));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 接收管道客户端输入的消息并转发给ChromeExtension
        /// </summary>
        private void ReceiveMessageFromClient()
        {
            Decoder decoder = Encoding.UTF8.GetDecoder();
            System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();

            byte[] buffer = new byte[1048576];
            char[] charbuf = new char[1048576];
            int count;

            string tempClientContent = string.Empty;

            // Message mode makes IsMessageComplete mark the end of one client write; the server
            // allows up to 10 instances with 1 MiB in and out buffers.
            serverStream = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 10, PipeTransmissionMode.Message,
                                                       PipeOptions.None, 1048576, 1048576);
            serverStream.WaitForConnection();
            // Cleared once a client is connected, so IsChromeExit may create the next server after
            // replying.
            isWaitingClient = false;

            ChromeBridgeLog.WriteInfoLog("等待消息......");

            // Reads chunks until the whole message has arrived or the client disconnects; the
            // shared decoder holds a multibyte UTF-8 sequence split across two reads.
            do
            {
                count = serverStream.Read(buffer, 0, buffer.Length);
                int charLen = decoder.GetChars(buffer, 0, count, charbuf, 0);
                tempClientContent += new string(charbuf, 0, charLen);
            }
            while (serverStream.IsConnected && !serverStream.IsMessageComplete);

            // The pipe stays connected after forwarding, so IsChromeExit can send the extension's
            // reply back to this same client.
            OpenStandardStreamOut(tempClientContent);
        }

        /// <summary>
        /// 启动和机器人管道通信的线程
        /// </summary>
        private void BeginBackMessageThread()
        {
            Thread thread = new Thread(new ThreadStart(WriteMessageToClient));
            thread.IsBackground = true;
            thread.Start();
        }


        private void WriteMessageToClient()
        {
            while (true)
            {
                // 接收ChromeExtension输入的消息
                string msg = OpenStandardStreamIn();

                // 如果接收到ChromeExtension输入的消息，写到日志
                if (!String.IsNullOrWhiteSpace(msg))
                {
                    ChromeBridgeLog.WriteInfoLog("ChromeBridgeApp接收ChromeExtension输入消息:" + msg);
                }

                // 上一条消息写到管道之前不覆盖它，后来的消息留在标准输入里等待
                while (!String.IsNullOrWhiteSpace(inputMsg))
                {
                    Thread.Sleep(10);
                }
                inputMsg = msg;
            }
        }

        /// <summary>
        /// 启动一个线程，用IsChromeExit来判断Chrome是否退出
        /// </summary>
        private void IsChromeExitThread()
        {
            Thread thread = new Thread(new ThreadStart(IsChromeExit));
            thread.IsBackground = true;
            thread.Start();
        }

        private void IsChromeExit()
        {
            while (true)
            {
                // Takes a snapshot so the emptiness test uses one value, while the write below
                // reads the field again.
                string tempData = inputMsg;

                // 如果消息为空，则Chrome存在，
                if (String.IsNullOrWhiteSpace(tempData))
                {
                    // 睡眠10毫秒再判断
                    Thread.Sleep(10);
                }
                else
                {
                    lock (writeObj)
                    {
                        UTF8Encoding encoder = new UTF8Encoding();
                        byte[] buffer = encoder.GetBytes(inputMsg);
                        if (serverStream != null && serverStream.IsConnected)
                        {
                            serverStream.Write(buffer, 0, buffer.Length);
                            // Waits until the client has read the reply before disconnecting, so
                            // the reply is not cut off.
                            serverStream.WaitForPipeDrain();
                            serverStream.Disconnect();
                            // The closed server cannot be reused; a new instance is created below.
                            serverStream.Close();
                        }
                        else
                        {
                            ChromeBridgeLog.WriteInfoLog("没有管道客户端连接，消息未转发:" + inputMsg);
                        }
                            

                        // Frees the slot, which releases the wait loop in WriteMessageToClient.
                        inputMsg = string.Empty;
                    }
                    // 仍有管道在等待客户端连接时不再创建第二个
                    if (!isWaitingClient)
                    {
                        isWaitingClient = true;
                        // Runs on this polling thread and blocks until the next client connects
                        // and sends its message; polling resumes only after that.
                        ReceiveMessageFromClient();
                    }
                }

            }
        }

        private void OpenStandardStreamOut(string stringData)
        {
            byte[] data = Encoding.UTF8.GetBytes(stringData);
            int ilen = data.Length;
            Stream stream = Console.OpenStandardOutput();
            // Writes the length as 4 little-endian bytes before the body; for example, a 300-byte
            // message gets the header 2C 01 00 00.
            stream.WriteByte((byte)((ilen >> 0) & 0xFF));
            stream.WriteByte((byte)((ilen >> 8) & 0xFF));
            stream.WriteByte((byte)((ilen >> 16) & 0xFF));
            stream.WriteByte((byte)((ilen >> 24) & 0xFF));
            stream.Write(data, 0, data.Length);
            stream.Flush();

            ChromeBridgeLog.WriteInfoLog("ChromeBridgeApp发送消息给ChromeExtension:" + stringData);
        }

        /// <summary>
        /// 获取ChromeExtension输入的消息
        /// </summary>
        /// <returns></returns>
        private string OpenStandardStreamIn()
        {
            Stream stream = Console.OpenStandardInput();
            byte[] lengthBuff = new byte[4];
            stream.Read(lengthBuff, 0, 4);
            int length = 0;
            try
            {
                // BitConverter reads the header in the machine's byte order.
                length = BitConverter.ToInt32(lengthBuff, 0);
            }
            catch (Exception ex)
            {
                ChromeBridgeLog.WriteInfoLog("读取标准输入异常:" + ex.ToString());
                ChromeBridgeLog.WriteInfoLog("ChromeBridgeApp退出......");
                Environment.Exit(0);
            }

            // 如果消息长度为0，则Chrome关闭了，程序退出
            if (length == 0)
            {
                ChromeBridgeLog.WriteInfoLog("ChromeBridgeApp退出......");
                Environment.Exit(0);
            }

            lock (readObj)
            {
                byte[] buffer = new byte[length];
                int totalLength = 0;
                // Read may return fewer bytes than asked, so it loops until the full length has
                // arrived or the stream ends.
                while (totalLength < length)
                {
                    int readCount = stream.Read(buffer, totalLength, length - totalLength);
                    if (readCount <= 0)
                    {
                        break;
                    }
                    totalLength += readCount;
                }
                // Decodes only the bytes actually read, so a stream that ends early yields a
                // shorter string.
                char[] chars = Encoding.UTF8.GetChars(buffer, 0, totalLength);
                return new string(chars);
            }

            
        }
    }




}
