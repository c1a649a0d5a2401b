// Stand-in for the app's web server (Interface30.aspx) that takes uploads and hands out new files.
// Answers only at /Interface30.aspx (404 elsewhere) in Synchronization's wire format: token in the "SecurityToken" header (401 missing, 403 wrong);
//   POST ?action=upload&file=NAME&chunk=i&chunks=n (body: chunk bytes) -> received/NAME once whole;
//   GET ?action=list -> names in outgoing/, one a line; GET ?action=download&file=NAME -> its bytes.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace SyncServer
{
    public class SyncServer
    {
        readonly string token;
        readonly int port;
        HttpListener listener;
        Thread thread;

        public SyncServer(string storageFolder, string token, int port)
        {
            this.token = token;
            this.port = port;
            ReceivedFolder = Path.Combine(storageFolder, "received");
            OutgoingFolder = Path.Combine(storageFolder, "outgoing");
        }

        public string ReceivedFolder { get; }
        public string OutgoingFolder { get; }
        public string Url => "http://127.0.0.1:" + port + "/Interface30.aspx";

        public void Start()
        {
            Directory.CreateDirectory(ReceivedFolder);
            Directory.CreateDirectory(OutgoingFolder);
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
            thread.Join();
        }

        void Run()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                byte[] body = null;
                int status;
                try { status = Handle(context.Request, ref body); }
                catch (Exception) { status = 500; }
                try
                {
                    context.Response.StatusCode = status;
                    if (body != null)
                        context.Response.Close(body, false);
                    else
                        context.Response.Close();
                }
                catch (Exception) { }
            }
        }

        int Handle(HttpListenerRequest request, ref byte[] body)
        {
            if (request.Url.AbsolutePath != "/Interface30.aspx")
                return 404;
            string given = request.Headers["SecurityToken"];
            if (string.IsNullOrEmpty(given))
                return 401;
            if (given != token)
                return 403;
            string name = Path.GetFileName(request.QueryString["file"] ?? "");
            switch (request.QueryString["action"])
            {
                case "upload" when request.HttpMethod == "POST" && name != "":
                    // Chunks come in order: the first starts the part file, the last completes it.
                    int chunk = int.Parse(request.QueryString["chunk"] ?? "0"), chunks = int.Parse(request.QueryString["chunks"] ?? "1");
                    string part = Path.Combine(ReceivedFolder, name + ".part");
                    using (var file = new FileStream(part, chunk == 0 ? FileMode.Create : FileMode.Append))
                        request.InputStream.CopyTo(file);
                    if (chunk == chunks - 1)
                        File.Move(part, Path.Combine(ReceivedFolder, name), true);
                    return 200;
                case "list":
                    body = Encoding.UTF8.GetBytes(string.Join("\n", Directory.GetFiles(OutgoingFolder).Select(Path.GetFileName)));
                    return 200;
                case "download" when name != "":
                    string path = Path.Combine(OutgoingFolder, name);
                    if (!File.Exists(path))
                        return 404;
                    body = File.ReadAllBytes(path);
                    return 200;
                default:
                    return 400;
            }
        }
    }

    static class Program
    {
        // Arguments: storage folder, token, port.
        static void Main(string[] args)
        {
            var server = new SyncServer(args.Length > 0 ? args[0] : "./syncdata", args.Length > 1 ? args[1] : "token", args.Length > 2 ? int.Parse(args[2]) : 8085);
            server.Start();
            Console.WriteLine(server.Url);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.Stop();
        }
    }
}
