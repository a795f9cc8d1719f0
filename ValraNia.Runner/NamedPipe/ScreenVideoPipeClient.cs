/*
 * Connects to the local named pipe "ScreenVideo" and sends it line messages: "start" on connect,
 * "OK" every five seconds from a timer, and "end" when WriteEnd is called. The constructor has to
 * create the timer before opening the pipe, because opening the pipe starts the timer. The connect
 * waits up to five seconds, and any failure is thrown out of the constructor.
 */
using System;
using System.IO.Pipes;
using System.IO;
using System.Timers;


namespace ValraNia.Runner.NamedPipe
{
    public class ScreenVideoPipeClient : IDisposable
    {
        private NamedPipeClientStream pipeClient = null;
        private StreamWriter streamWriter = null;
        private System.Timers.Timer clientTimer = null;

        public ScreenVideoPipeClient() {
            InitTimer();
            InitPipeStream();
        }

        private void InitPipeStream()
        {
            pipeClient = new NamedPipeClientStream("localhost", "ScreenVideo", PipeDirection.InOut, PipeOptions.Asynchronous, System.Security.Principal.TokenImpersonationLevel.None);
            pipeClient.Connect(5000);
            streamWriter = new StreamWriter(pipeClient);
            // AutoFlush sends each line at once instead of holding it in the writer's buffer.
            streamWriter.AutoFlush = true;
            streamWriter.WriteLine("start");
            clientTimer.Start();
        }

        private void InitTimer()
        {
            clientTimer = new System.Timers.Timer();
            clientTimer.Interval = 5000;
            clientTimer.Enabled = true;
            clientTimer.Elapsed += ClientTimer_Elapsed;
        }

        /// <summary>
        /// Runs on a thread-pool thread; the lock keeps it from overlapping WriteEnd on the same
        /// writer.
        /// </summary>
        private void ClientTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (pipeClient)
            if(pipeClient.IsConnected) { 
                streamWriter?.WriteLine("OK");
            }
        }

        public void WriteEnd() {
            lock (pipeClient)
            if (pipeClient.IsConnected) {
                streamWriter.WriteLine("end");
            }
        }

        public void Close() {
            pipeClient.Close();
        }

        public void Dispose() {
            // The timer is disposed before the pipe, so heartbeat writes stop being scheduled
            // before the stream they use goes away.
            clientTimer?.Dispose();
            pipeClient?.Dispose();
        }

    }
}
