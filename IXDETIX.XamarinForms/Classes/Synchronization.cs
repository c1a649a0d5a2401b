// Talks to the app's web server: uploads files in chunks and downloads the files new for the user.
// Wire format (plain HTTP, token in the "SecurityToken" header; 401/403 when missing/wrong):
//   POST {apiUrl}?action=upload&file=NAME&chunk=i&chunks=n  body: chunk bytes
//   GET  {apiUrl}?action=list  -> file names, one a line;  GET {apiUrl}?action=download&file=NAME -> bytes
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace IXDETIX.XamarinForms.Classes
{
    public class Synchronization
    {
        public delegate void StatusHandler(string text);
        public delegate void ChunkProgressHandler(string description, string filename, int current, int total);

        public const string TokenHeader = "SecurityToken";
        public static int ChunkSize = 64 * 1024;
        public static Synchronization Instance { get; } = new Synchronization();
        static readonly HttpClient client = new HttpClient();

        public event StatusHandler Event_SendStatus_Triggered;
        public event StatusHandler Event_SendAlert_Triggered;
        public event ChunkProgressHandler Event_ChunkUploadProgress_Triggered;

        // The server and token of the last request.
        public string ApiUrl { get; private set; }
        public string SecurityToken { get; private set; }

        /// <summary>
        /// Posts the file in chunks of ChunkSize, raising progress after each when reportProgress;
        /// a refused chunk raises an alert and throws, so no later chunk is sent.
        /// </summary>
        public void ChunkUpload(string filePath, string apiUrl, string securityToken, bool reportProgress)
        {
            ApiUrl = apiUrl;
            SecurityToken = securityToken;
            string name = Path.GetFileName(filePath);
            byte[] data = File.ReadAllBytes(filePath);
            int chunks = Math.Max(1, (data.Length + ChunkSize - 1) / ChunkSize);
            for (int i = 0; i < chunks; i++)
            {
                var body = new ByteArrayContent(data, i * ChunkSize, Math.Min(ChunkSize, data.Length - i * ChunkSize));
                Send(HttpMethod.Post, "action=upload&file=" + Uri.EscapeDataString(name) + "&chunk=" + i + "&chunks=" + chunks, body, "Upload of " + name);
                if (reportProgress)
                    Event_ChunkUploadProgress_Triggered?.Invoke("Uploading " + name, name, i + 1, chunks);
            }
        }

        /// <summary>
        /// Downloads into the data folder each file the server lists that the folder lacks (all of
        /// them when overwrite); returns how many were written.
        /// </summary>
        public int DownloadNewData(bool reportStatus, bool overwrite)
        {
            string list = Encoding.UTF8.GetString(Send(HttpMethod.Get, "action=list", null, "Download"));
            int count = 0;
            foreach (string line in list.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = Path.GetFileName(line);
                string target = Path.Combine(Common.DataFolder, name);
                if (!overwrite && File.Exists(target))
                    continue;
                byte[] bytes = Send(HttpMethod.Get, "action=download&file=" + Uri.EscapeDataString(name), null, "Download of " + name);
                Directory.CreateDirectory(Common.DataFolder);
                File.WriteAllBytes(target, bytes);
                count++;
                if (reportStatus)
                    Event_SendStatus_Triggered?.Invoke("Downloaded " + name);
            }
            return count;
        }

        byte[] Send(HttpMethod method, string query, HttpContent body, string what)
        {
            string error = "no server known yet";
            if (ApiUrl != null)
            {
                var request = new HttpRequestMessage(method, ApiUrl + (ApiUrl.Contains("?") ? "&" : "?") + query) { Content = body };
                request.Headers.TryAddWithoutValidation(TokenHeader, SecurityToken ?? "");
                try
                {
                    using (var response = client.SendAsync(request).GetAwaiter().GetResult())
                    {
                        if (response.IsSuccessStatusCode)
                            return response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
            }
            Event_SendAlert_Triggered?.Invoke(what + " failed: " + error);
            throw new InvalidOperationException(what + " failed: " + error);
        }
    }
}
