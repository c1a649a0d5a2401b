/*
 * Each instance starts its own SyncServer on a free loopback port, with a folder under
 * TestDevice.Storage and a shared token. The current user gets the same token. Tests call
 * Shared.PCLUpload, then compare bytes in the server's ReceivedFolder and read Host's log for
 * notification 52273. Dispose restores the static ChunkSize and stops the server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android;
using IXDETIX.XamarinForms.Classes;
using Xunit;
using Shared = IXDETIX.XamarinForms.Helpers;

namespace IXDETIX.XamarinForms.Droid.Tests
{
    /// <summary>Uploads and downloads through HttpService against the stand-in server, started here in-process.</summary>
    public class UploadTests : IDisposable
    {
        /// <summary>
        /// The server and App.CurrentUser share this token. Setting the user to "wrong" makes the
        /// server answer 403.
        /// </summary>
        const string Token = "test-token";
        readonly SyncServer.SyncServer server;
        /// <summary>
        /// An eight-hex-character prefix keeps file names from separate instances apart in the
        /// shared data and staging folders.
        /// </summary>
        readonly string name = "up-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// The value is captured before any test changes the static, so Dispose can put it back.
        /// </summary>
        readonly int chunkSize = Synchronization.ChunkSize;

        public UploadTests()
        {
            TestDevice.Start();
            // Binding to port 0 makes the OS pick a free port. The probe is then stopped so the
            // server can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new SyncServer.SyncServer(Path.Combine(TestDevice.Storage, "server-" + name), Token, port);
            server.Start();
            App.CurrentUser.SecurityToken = Token;
        }

        public void Dispose()
        {
            Synchronization.ChunkSize = chunkSize;
            server.Stop();
        }

        /// <summary>
        /// The upload page sits next to the server's interface page, so it is built by swapping the
        /// page name in the URL.
        /// </summary>
        string UploadPage => server.Url.Replace("/Interface30.aspx", "/Upload.aspx");

        /// <summary>
        /// "Notification 52273: " is 20 characters, so Substring(20) leaves "Title | Text".
        /// </summary>
        string[] Notifications() =>
            Host.Shown.Where(l => l.StartsWith("Notification 52273: ")).Select(l => l.Substring(20)).ToArray();

        string MakeFile(string folder, string fileName, int size)
        {
            Directory.CreateDirectory(folder);
            var bytes = new byte[size];
            // Seeding with the size gives the same bytes for the same size.
            new Random(size).NextBytes(bytes);
            string path = Path.Combine(folder, fileName);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Fact]
        public void UploadFileSendsTheFileInChunksWithProgressThenDoneAndToast()
        {
            // 2500 bytes in 1000-byte chunks make three chunks. Progress counts chunks, so it
            // reads 1/3 = 33.33%, 2/3 = 66.67%, then 100%.
            Synchronization.ChunkSize = 1000;
            string file = MakeFile(Shared.PCLFileSystem.GetDataFolder(), name + ".bin", 2500);

            Assert.Equal("", Shared.PCLUpload.UploadFile(file, "Report", UploadPage));

            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(server.ReceivedFolder, name + ".bin")));
            Assert.Equal(new[] { "Upload | Report", "Upload (33.33%) | Uploading " + name + ".bin", "Upload (66.67%) | Uploading " + name + ".bin",
                "Upload (100%) | Uploading " + name + ".bin", "Done | Report" }, Notifications());
            var shown = Host.Shown.ToList();
            int toast = shown.IndexOf("Toast: Upload Report is Complete");
            // The toast must come after the last 100% progress line and before the Done
            // notification.
            Assert.True(toast > shown.FindLastIndex(l => l.Contains("Upload (100%)")) && toast < shown.FindLastIndex(l => l.Contains("Done | Report")), string.Join("\n", shown));
            Assert.Equal("Done", Host.Notifications[52273].Title);
        }

        [Fact]
        public void RefusedUploadShowsTheAlertAndNeitherDoneNorToast()
        {
            Synchronization.ChunkSize = 1000;
            string file = MakeFile(Shared.PCLFileSystem.GetDataFolder(), name + ".bin", 2500);

            App.CurrentUser.SecurityToken = "wrong";
            Shared.PCLUpload.UploadFile(file, "Report", UploadPage);
            // The refusal shows in both the progress notification and the final Failed one.
            Assert.Equal(new[] { "Upload | Report", "Upload | Upload of " + name + ".bin failed: 403 Forbidden", "Failed | Upload of " + name + ".bin failed: 403 Forbidden" }, Notifications());

            // A URL the server does not answer at, then no server at all.
            App.CurrentUser.SecurityToken = Token;
            Host.Reset();
            Shared.PCLUpload.UploadFile(file, "Report", server.Url.Replace("/Interface30.aspx", "/Other.aspx"));
            Assert.Equal("Failed | Upload of " + name + ".bin failed: 404 Not Found", Notifications().Last());
            // With the server stopped the error text is not fixed, so only the prefix is checked
            // further down. The server is started again for Dispose and later steps.
            server.Stop();
            Host.Reset();
            Shared.PCLUpload.UploadFile(file, "Report", UploadPage);
            server.Start();

            Assert.StartsWith("Failed | Upload of " + name + ".bin failed: ", Notifications().Last());
            Assert.DoesNotContain(Host.Shown, l => l.StartsWith("Toast:") || l.Contains("Done"));

            // A file gone before its upload runs is reported too, not left at "Upload".
            Shared.PCLUpload.UploadFile(file + ".gone", "Report", UploadPage);
            // Index ^2 is the notification before the final one. The upload ends with the Failed
            // title, not stuck at "Upload".
            Assert.Equal(("Upload | Report", "Failed"), (Notifications()[^2], Host.Notifications[52273].Title));
            // No upload in this test succeeded, so nothing reached the server.
            Assert.False(File.Exists(Path.Combine(server.ReceivedFolder, name + ".bin")));
        }

        [Fact]
        public void UploadAllSendsEveryStagedFile()
        {
            string staging = Shared.PCLFileSystem.GetUploadStagingFolder();
            // A 70000-byte file and an empty file test the default chunk size and the zero-length
            // case.
            string a = MakeFile(staging, name + "-a.bin", 70000), b = MakeFile(staging, name + "-b.txt", 0);

            // An empty string means success. UploadAll takes the interface URL itself, not the
            // upload page.
            Assert.Equal("", Shared.PCLUpload.UploadAll(server.Url));

            Assert.Equal(File.ReadAllBytes(a), File.ReadAllBytes(Path.Combine(server.ReceivedFolder, name + "-a.bin")));
            Assert.Empty(File.ReadAllBytes(Path.Combine(server.ReceivedFolder, name + "-b.txt")));
            // Bulk uploads raise no notifications.
            Assert.Empty(Notifications());
            // The staging folder is shared across tests, so staged files are removed afterwards.
            File.Delete(a);
            File.Delete(b);
        }

        [Fact]
        public void WhatOneDownloadsTheServersNewFilesIntoTheDataFolder()
        {
            string data = Shared.PCLFileSystem.GetDataFolder();
            string upload = MakeFile(data, name + ".bin", 10);
            string fresh = MakeFile(server.OutgoingFolder, name + "-new.bin", 3000);
            // The "-kept" name exists on both sides with different text, so the test can check
            // which copy survives.
            File.WriteAllText(Path.Combine(server.OutgoingFolder, name + "-kept.txt"), "server");
            File.WriteAllText(Path.Combine(data, name + "-kept.txt"), "local");

            // With a wrong token the server refuses the upload and nothing arrives.
            App.CurrentUser.SecurityToken = "wrong";
            Shared.PCLUpload.UploadFile(upload, "Report", UploadPage);
            // A refused upload also skips the download.
            Assert.False(File.Exists(Path.Combine(data, name + "-new.bin")));

            App.CurrentUser.SecurityToken = Token;
            Shared.PCLUpload.UploadFile(upload, "Report", UploadPage);

            Assert.Equal(File.ReadAllBytes(fresh), File.ReadAllBytes(Path.Combine(data, name + "-new.bin")));
            // The download adds new files but leaves an existing local file unchanged.
            Assert.Equal("local", File.ReadAllText(Path.Combine(data, name + "-kept.txt")));
        }
    }
}
