/*
 * Exercises PCLFileSystem and PCLCrypto against real files in the data folder under
 * TestDevice.Storage. Each test instance starts the device and reads the data folder, and every
 * name it makes carries a random id so tests sharing the folder don't collide. The tests cover
 * encryption at rest, history copies, backups and dirty markers, finding, copying and deleting
 * files, byte and base64 conversions, zipping and data dumps, the error log, and the hash helpers.
 * Two tests change shared state, MainActivity.RequireEncryptAtRest and
 * App.CurrentUser.EmailAddress, and put it back in a finally block so later tests see the usual
 * values.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;
using FS = IXDETIX.XamarinForms.Helpers.PCLFileSystem;
using Crypto = IXDETIX.XamarinForms.Helpers.PCLCrypto;

namespace IXDETIX.XamarinForms.Droid.Tests
{
    public class FileSystemTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own id: the first 10
        /// hex digits of a new GUID.
        /// </summary>
        readonly string data, id = Guid.NewGuid().ToString("N").Substring(0, 10);

        public FileSystemTests()
        {
            TestDevice.Start();
            data = FS.GetDataFolder();
        }

        /// <summary>
        /// Joins any number of parts under the data folder, e.g. At("Deleted", id) gives
        /// data/Deleted/id.
        /// </summary>
        string At(params string[] parts) => Path.Combine(new[] { data }.Concat(parts).ToArray());

        static string[] Entries(string zip)
        {
            // Entry names are sorted so the assertions don't depend on the order the zip stored
            // them in.
            using (var z = ZipFile.OpenRead(zip)) return z.Entries.Select(e => e.FullName).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void TheAppMakesTheDataFolderWithItsStagingAndAttachmentFolders()
        {
            // Deleting both folders and then constructing App must recreate them; FolderExists
            // accepts a name relative to the data folder as well as a full path.
            Assert.Equal(Path.Combine(TestDevice.Storage, "Skender"), data);
            Directory.Delete(FS.GetAttachmentFolder(), true);
            Directory.Delete(FS.GetUploadStagingFolder(), true);
            new App();
            Assert.True(FS.FolderExists("Attachment") && FS.FolderExists(At("UploadStaging")));
        }

        [Fact]
        public void SavedTextIsEncryptedAtRestAndReadBackWhileBase64AndJsonPassThrough()
        {
            string text = "{\"name\":\"héllo wörld\"}";
            FS.SaveFile("enc" + id, text, false, false);
            string raw = File.ReadAllText(At("enc" + id));
            // On disk the text must not show and must be a single base64 string of at least 24
            // characters, yet ReadFile gives back the original, accented letters included.
            Assert.DoesNotContain("llo", raw);
            Assert.Matches("^[A-Za-z0-9+/]{24,}=*$", raw);
            Assert.Equal(text, FS.ReadFile("enc" + id));

            // Text that is already base64 is stored as it is, and a file holding JSON written
            // straight to disk reads back unchanged, so ReadFile passes both through without
            // decrypting.
            FS.SaveFile("b64" + id, "QUJD", false, false);
            Assert.Equal("QUJD", File.ReadAllText(At("b64" + id)));
            Assert.Equal("QUJD", FS.ReadFile("b64" + id));
            File.WriteAllText(At("json" + id), "{\"a\":1}");
            Assert.Equal("{\"a\":1}", FS.ReadFile("json" + id));
        }

        [Fact]
        public void SavingAgainKeepsAHistoryCopyAndDropsTheBackup()
        {
            FS.SaveFile("hist" + id, "first", false, true);
            string first = File.ReadAllText(At("hist" + id));
            // The second save moves the stored content of the first into one name.*.hist file,
            // byte for byte as it was on disk, and no .backup file is left behind.
            FS.SaveFile("hist" + id, "second", false, true);
            string hist = Assert.Single(Directory.GetFiles(data, "hist" + id + ".*.hist"));
            Assert.Equal(first, File.ReadAllText(hist));
            Assert.Equal("second", FS.ReadFile("hist" + id));
            Assert.False(File.Exists(At("hist" + id + ".backup")));
        }

        [Fact]
        public void AFailedWriteCopiesTheBackupBackAndReportsFalse()
        {
            // With encryption off, text UTF-8 can't encode fails after the file was truncated.
            MainActivity.RequireEncryptAtRest = false;
            try
            {
                FS.SaveFile("fail_" + id, "old", false, false);
                // This save fails after the file is opened: the old content comes back from the
                // backup, no .backup or .dirty file stays even though dirty was asked for and the
                // name has an underscore, and the error is logged under "Common.SaveFile".
                FS.SaveFile("fail_" + id, "bad\uD800x", true, false);
                Assert.Equal("old", File.ReadAllText(At("fail_" + id)));
                Assert.False(File.Exists(At("fail_" + id + ".backup")));
                Assert.False(File.Exists(At("fail_" + id + ".dirty")));
                Assert.Contains("Common.SaveFile", File.ReadAllText(At(App.LogFileName)));

                string folder = At("sf" + id);
                Directory.CreateDirectory(folder);
                // The folder variant reports success as a bool; a failed write restores the old
                // content, and a folder that doesn't exist also gives false and a log entry.
                Assert.True(FS.SaveFileSpecifyFolder(folder, "f", "old", false, false));
                Assert.False(FS.SaveFileSpecifyFolder(folder, "f", "bad\uD800x", false, false));
                Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "f")));
                Assert.False(File.Exists(Path.Combine(folder, "f.backup")));
                Assert.False(FS.SaveFileSpecifyFolder(At("missing" + id), "f", "x", false, false));
                Assert.Contains("Common.SaveFile", File.ReadAllText(At(App.LogFileName)));
            }
            finally
            {
                MainActivity.RequireEncryptAtRest = true;
            }
        }

        [Fact]
        public void DirtyMarkersAreMadeOnlyForNamesWithAnUnderscore()
        {
            // A dirty marker is a file named name + ".dirty" holding one space, made only when the
            // name has an underscore; SetDirty makes one without a save.
            FS.SaveFile("wo_" + id, "x", true, false);
            FS.SaveFile("plain" + id, "x", true, false);
            Assert.Equal(" ", File.ReadAllText(At("wo_" + id + ".dirty")));
            Assert.False(File.Exists(At("plain" + id + ".dirty")));
            FS.SetDirty("set_" + id);
            Assert.True(File.Exists(At("set_" + id + ".dirty")));

            string folder = At("dirty" + id);
            Directory.CreateDirectory(folder);
            FS.SetDirtyWithFolder(folder, "in_" + id);
            FS.SetDirtyWithFolder(folder, "plain" + id);
            Assert.True(FS.SaveFileSpecifyFolder(folder, "sf_" + id, "x", true, false));
            // Only the two underscore names got markers; ordinal sorting keeps the expected order
            // the same under any culture.
            Assert.Equal(new[] { "in_" + id + ".dirty", "sf_" + id, "sf_" + id + ".dirty" },
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void FilesAreCopiedFoundAndDeletedInTheDataTree()
        {
            string sub = "sub" + id;
            FS.CreateFolder(sub);
            Assert.True(FS.FolderExists(sub) && FS.FolderExists(At(sub)));
            FS.SaveFile("c" + id, "copied", false, false);
            // CopyFile takes both names relative to the data folder. A bare name is looked for in
            // the data folder and the attachment folder, while a leading "*" also finds the copy
            // inside the subfolder.
            FS.CopyFile("c" + id, Path.Combine(sub, "d" + id));
            Assert.Equal("copied", FS.ReadFile(Path.Combine(sub, "d" + id)));
            Assert.False(FS.FileExists("d" + id));
            Assert.True(FS.FileExists("*d" + id) && FS.FileExists(At("c" + id)));
            Assert.False(FS.FileExists("*none" + id));
            File.WriteAllText(Path.Combine(FS.GetAttachmentFolder(), "att" + id), "a");
            Assert.True(FS.FileExists("att" + id));

            FS.DeleteFile("c" + id);
            Assert.False(FS.FileExists("c" + id));
            FS.DeleteFileFromPath(Path.Combine(FS.GetAttachmentFolder(), "att" + id));
            Assert.False(FS.FileExists("att" + id));
            // Deleting the subfolder removes the copy in it too, so the "*" search no longer finds
            // it.
            FS.DeleteFolder(At(sub));
            Assert.False(FS.FolderExists(sub) || FS.FileExists("*d" + id));
        }

        [Fact]
        public void FindListsByPatternFolderAndCreationDate()
        {
            File.WriteAllText(At("z,z" + id + ".srt"), "1");
            // The pause gives the two files different creation times, so sorting by date puts
            // "z,z" first although it comes after "aa" by name; the comma in the name is kept.
            System.Threading.Thread.Sleep(30);
            File.WriteAllText(At("aa" + id + ".srt"), "2");
            Assert.Equal(new[] { At("z,z" + id + ".srt"), At("aa" + id + ".srt") }, FS.FindFilesSortByDate("*" + id + ".srt"));
            Assert.Empty(FS.FindFilesSortByDate("*" + id + ".none"));
            Assert.Equal(2, FS.FindFiles("*" + id + ".srt").Length);

            string folder = At("find" + id);
            Directory.CreateDirectory(Path.Combine(folder, "inner"));
            File.WriteAllText(Path.Combine(folder, "x.txt"), "");
            File.WriteAllText(Path.Combine(folder, "y.log"), "");
            // The pattern picks only x.txt in that folder, not the inner folder; a missing folder
            // gives an empty result, FindFolders lists the inner folder, and GetFiles counts the
            // two files only.
            Assert.Equal(new[] { Path.Combine(folder, "x.txt") }, FS.FindFilesSpecifyFolder(folder, "*.txt"));
            Assert.Empty(FS.FindFilesSpecifyFolder(At("none" + id), "*"));
            Assert.Equal(new[] { Path.Combine(folder, "inner") }, FS.FindFolders(folder));
            Assert.Equal(2, FS.GetFiles(folder).Length);
        }

        [Fact]
        public void FileContentsMoveAsBytesStreamsAndBase64()
        {
            string path = At("bytes" + id);
            FS.SaveByteArrayToFile(path, Encoding.ASCII.GetBytes("abc"), false);
            // Without the overwrite flag neither this byte write nor the base64 write of byte 1
            // replaces the existing file, so it still holds "abc"; with the flag set further down
            // the file becomes the single byte 1.
            FS.SaveByteArrayToFile(path, new byte[] { 1 }, false);
            FS.SaveBase64StringToFile(path, "AQ==");
            // "YWJj" is the base64 of "abc"; this call takes a name relative to the data folder,
            // while the byte and stream calls take the full path.
            Assert.Equal("YWJj", FS.FileToBase64String("bytes" + id));
            Assert.Equal("abc", Encoding.ASCII.GetString(FS.FileToByteArray(path)));
            Assert.Equal("abc", Encoding.ASCII.GetString(FS.FileToStream(path).ToArray()));
            Assert.Equal(3, FS.GetFileLength(path));
            // The checksum is the MD5 of the file's bytes in upper-case hex, here of "abc".
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", FS.GetCheckSum("bytes" + id));
            Assert.InRange(FS.GetFileCreationDate(path), DateTime.Now.AddMinutes(-1), DateTime.Now.AddSeconds(1));
            using (var s = FS.GetFile(path)) Assert.Equal("abc", new StreamReader(s).ReadToEnd());
            FS.SaveByteArrayToFile(path, new byte[] { 1 }, true);
            Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(path));

            // Base64 written to a new file is decoded into it, "AgM=" giving the bytes 2 and 3.
            FS.SaveBase64StringToFile(At("new" + id), "AgM=");
            Assert.Equal(new byte[] { 2, 3 }, File.ReadAllBytes(At("new" + id)));
            // A missing file gives "" as base64 text but null as a byte array.
            Assert.Equal("", FS.FileToBase64String("none" + id));
            Assert.Null(FS.FileToByteArray(At("none" + id)));
            Assert.Equal("YWJj", FS.EncodeTo64("abc"));
            // A non-ASCII character does not survive the base64 round trip and comes back as "?".
            Assert.Equal("a?c", FS.DecodeFrom64(FS.EncodeTo64("aéc")));
        }

        [Fact]
        public void ZipFolderZipsWithOrWithoutFilterAndRecursion()
        {
            string src = At("zipsrc" + id), dest = At("zipdest" + id);
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            Directory.CreateDirectory(dest);
            foreach (var f in new[] { "a.txt", "b.log", "sub/c.txt" }) File.WriteAllText(Path.Combine(src, f), f);
            // An empty filter takes every file; the zip is made in dest, named after the given
            // name with its space removed plus "_", digits and dashes, and subfolder entries use
            // "/" separators.
            string all = FS.ZipFolder(true, src, dest, "", "my zip");
            Assert.Matches(@"^myzip_[0-9-]+\.zip$", Path.GetRelativePath(dest, all));
            Assert.Equal(new[] { "a.txt", "b.log", "sub/c.txt" }, Entries(all));
            // Without recursion sub/c.txt is left out, and the filter is a regular expression on
            // the name, so only a.txt passes it.
            Assert.Equal(new[] { "a.txt" }, Entries(FS.ZipFolder(false, src, dest, @"\.txt$", "txt")));
        }

        [Fact]
        public void DumpsAreNamedAfterTheUserAndLeaveOutBackups()
        {
            string before = App.CurrentUser.EmailAddress;
            App.CurrentUser.EmailAddress = "u" + id + "@x.com";
            try
            {
                Directory.CreateDirectory(At("Deleted", id));
                File.WriteAllText(At("Deleted", id, "gone.txt"), "g");
                Directory.CreateDirectory(At("dump" + id));
                File.WriteAllText(At("dump" + id, "kept.txt"), "k");
                File.WriteAllText(At("dump" + id, "kept.txt.backup"), "b");

                // The dump is a zip in the data folder named after the user's e-mail address with
                // the suffix _AllData.backup; it holds the data tree, Deleted included, but no
                // entry ending in "backup", so .backup files and the dump itself are left out.
                string dump = FS.DumpAndUploadAllData();
                Assert.Equal(data, Path.GetDirectoryName(dump));
                Assert.Matches("^u" + id + @"@x\.com_[0-9-]+_AllData\.backup$", Path.GetFileName(dump));
                var entries = Entries(dump);
                Assert.Contains("dump" + id + "/kept.txt", entries);
                Assert.Contains("Deleted/" + id + "/gone.txt", entries);
                Assert.DoesNotContain(entries, e => e.EndsWith("backup"));

                // The deleted-data dump zips only the Deleted folder, with entry paths relative to
                // it.
                string deleted = FS.DumpAndUploadDeleted();
                Assert.Matches("^u" + id + @"@x\.com_[0-9-]+_DeletedData\.backup$", Path.GetFileName(deleted));
                Assert.Contains(id + "/gone.txt", Entries(deleted));
            }
            finally
            {
                App.CurrentUser.EmailAddress = before;
            }
        }

        [Fact]
        public void ErrorsAndUnhandledExceptionsWriteDatedLinesToTheLog()
        {
            App.LogError("error " + id);
            // AppDomain.UnhandledException's handlers live in this field; run the one MainActivity added.
            var handlers = (UnhandledExceptionEventHandler)typeof(AppContext).GetField("UnhandledException", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Only handlers whose method belongs to a type nested in MainActivity are kept, so
            // handlers added elsewhere are not run.
            var mine = handlers.GetInvocationList().Where(h => h.Method.DeclaringType.DeclaringType == typeof(MainActivity)).ToList();
            Assert.NotEmpty(mine);
            // The handler is run with a crash marked as terminating.
            mine[0].DynamicInvoke(AppDomain.CurrentDomain, new UnhandledExceptionEventArgs(new InvalidOperationException("crash " + id), true));

            var lines = File.ReadAllLines(At(App.LogFileName));
            // Each message appears on exactly one line, which starts with a yyyy-MM-dd HH:mm:ss
            // timestamp.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d .*error " + id, Assert.Single(lines, l => l.Contains("error " + id)));
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d .*InvalidOperationException: crash " + id, Assert.Single(lines, l => l.Contains("crash " + id)));
        }

        [Fact]
        public void CryptoGivesHmacSha1Base64AsciiBytesAndUpperCaseMd5()
        {
            // The key is used for an HMAC-SHA1 over the message, and the digest comes back as
            // base64.
            Assert.Equal("3nybhbi3iqa8ino29wqQcBydtNk=", Crypto.ComputeSHA1Hash(Encoding.ASCII.GetBytes("key"), "The quick brown fox jumps over the lazy dog"));
            // GetASCIIBytes turns a non-ASCII character into 63, the code of "?".
            Assert.Equal(new byte[] { 97, 63 }, Crypto.GetASCIIBytes("aé"));
            Assert.Equal("9E107D9D372BB6826BD81D3542A419D6", Crypto.GetHash("The quick brown fox jumps over the lazy dog"));
            // GetHash is the MD5 in upper-case hex, and for non-ASCII text it hashes the UTF-8
            // bytes, here 0xC3 0xA9 for é, not ASCII bytes.
            Assert.Equal(Convert.ToHexString(System.Security.Cryptography.MD5.HashData(new byte[] { 0xC3, 0xA9 })), Crypto.GetHash("é"));
        }
    }
}
