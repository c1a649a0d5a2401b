/*
 * Static file helpers for the app's data folder on external storage. Relative names are resolved
 * against GetDataFolder or Common.DataFolder. Saves keep a ".backup" copy during the write, can
 * add timestamped ".hist" copies, and can create a ".dirty" marker file. When
 * MainActivity.RequireEncryptAtRest is set, saved text is encrypted, and ReadFile decrypts any
 * content that looks like Base64. Other members read, copy, delete and list files, compute
 * checksums, and zip folders. Most operations lock on the path string before touching the file.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;

namespace IXDETIX.XamarinForms.Droid.Helpers
{
    public class PCLFileSystem
    {
        /// <summary>
        /// Pairs a path with its creation time so FindFilesSortByDate can order by date.
        /// </summary>
        private class FileNameWithDate
        {
            public string FileName;
            public DateTime CreatedDate;
            public FileNameWithDate(string filename, DateTime createddate)
            {
                FileName = filename;
                CreatedDate = createddate;
            }
        }
        /// <summary>
        /// Matches text made only of whole four-character Base64 groups with optional "=" padding;
        /// the empty string also matches. Saves treat matching text as already encrypted, and
        /// ReadFile treats it as text to decrypt.
        /// </summary>
        public static Regex base64regex = new Regex(@"^(?:[A-Za-z0-9+/]{4})*(?:[A-Za-z0-9+/]{2}==|[A-Za-z0-9+/]{3}=)?$");
        private static string _Datafolder = "";

        /// <summary>
        /// The path is computed on first use and cached. An empty cached value means unset, so
        /// SetDataFolder("") makes the next call recompute it.
        /// </summary>
        public static string GetDataFolder()
        {

            if (_Datafolder == "")
            {
                _Datafolder = GetDataFolderPath();
            }
            return _Datafolder;
        }
        public static void SetDataFolder(string value)
        {
            _Datafolder = value;
        }
        /// <summary>
        /// Uses the app's display label with spaces turned into underscores, under the external
        /// storage root: a label "My App" gives "&lt;root&gt;/My_App". One specific label is mapped
        /// to a fixed folder name instead.
        /// </summary>
        private static string GetDataFolderPath()
        {
            string appname = MainActivity.Context.ApplicationInfo.LoadLabel(MainActivity.Context.PackageManager).ToString();
            if (appname == "IXDETIX")
            {
                appname = "DigitalWorkorder";
            }
            appname = appname.Replace(" ", "_");
            string retpath = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, appname);
            return retpath;
        }
        public static string GetUploadStagingFolder()
        {
            return System.IO.Path.Combine(GetDataFolder(), "UploadStaging");
        }
        public static string GetAttachmentFolder()
        {
            return System.IO.Path.Combine(GetDataFolder(), "Attachment");
        }


        public static string EncodeTo64(string toEncode)
        {
            // ASCII turns each non-ASCII character into '?', so such characters do not survive a
            // round trip through DecodeFrom64.
            byte[] toEncodeAsBytes = System.Text.Encoding.ASCII.GetBytes(toEncode);
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        public static string DecodeFrom64(string encodedData)
        {
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            string returnValue = System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);
            return returnValue;
        }





        /// <summary>
        /// Relative paths are resolved against the data folder. A missing file, or any exception
        /// while reading, returns "" instead of throwing.
        /// </summary>
        public static string FileToBase64String(string FilePath)
        {
            string retval = "";
            try
            {
                string filepath = FilePath;

                if (!System.IO.Path.IsPathRooted(filepath))
                {
                    filepath = System.IO.Path.Combine(GetDataFolder(), FilePath);
                }
                if (System.IO.File.Exists(filepath))
                {
                    lock (filepath)
                    {
                        using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read))
                        {
                            byte[] Buffer = new byte[fs.Length];
                            // A file over int.MaxValue bytes makes Convert.ToInt32 throw, which
                            // the catch turns into "".
                            fs.Read(Buffer, 0, Convert.ToInt32(fs.Length));
                            retval = System.Convert.ToBase64String(Buffer, Base64FormattingOptions.None);
                            fs.Close();
                        }
                    }


                }
            }
            catch
            {
            }
            return retval;
        }
        public static void SaveBase64StringToFile(string NewFilePath, string Base64String)
        {
            // The existing file is never overwritten here, so saving to a path that already exists
            // keeps the old file. Invalid Base64 throws from Convert before anything is written.
            SaveByteArrayToFile(NewFilePath, Convert.FromBase64String(Base64String), false);
        }
        public static void SaveByteArrayToFile(string NewFilePath, byte[] FileBytes, bool overwrite)
        {
            lock (NewFilePath)
            {
                // The non-short-circuit "|" evaluates both sides but gives the same result as
                // "||": write when the file is absent or overwrite is true.
                if (!File.Exists(NewFilePath) | overwrite == true)
                {

                    File.WriteAllBytes(NewFilePath, FileBytes);
                }
            }
        }
        /// <summary>
        /// The path is used as given. Null is returned if the file cannot be opened or read.
        /// </summary>
        public static byte[] FileToByteArray(string _FileName)
        {
            byte[] buff = null;
            try
            {
                lock (_FileName)
                {
                    using (var Stream = new FileStream(_FileName, FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(Stream);
                        long numBytes = new FileInfo(_FileName).Length;
                        buff = br.ReadBytes((int)numBytes);
                        Stream.Close();
                        br.Close();
                    }
                }
            }
            catch
            {
            }
            return buff;
        }

        /// <summary>
        /// Loads the whole file into memory; null is returned on any failure.
        /// </summary>
        public static MemoryStream FileToStream(string _FileName)
        {
            MemoryStream ret = null;
            try
            {
                lock (_FileName)
                {
                    ret = new MemoryStream(File.ReadAllBytes(_FileName));
                }
            }
            catch
            {
            }
            return ret;
        }
        public static string ZipFolder(bool recursive, string directory, string destination,
            string filefilter, string FileNamePrePend)
        {

            // The empty format string uses the general date-time format of the current culture.
            // Milliseconds are appended so zips made within the same second get different names.
            string datestr = DateTime.Now.ToString("") + DateTime.Now.Millisecond.ToString();
            // Spaces, slashes, backslashes and colons are stripped or replaced, so the timestamp
            // does not create subfolders in the zip path.
            string filename = (FileNamePrePend + "_" + datestr + ".zip").Replace(" ", "").Replace(@"\", "-").Replace("/", "-").Replace(":", "");

            filename = System.IO.Path.Combine(destination, filename);

            FastZip fastZip = new FastZip();
            // This sets a library-wide static default, so it affects every later SharpZipLib
            // operation in the process, not just this zip.
            ICSharpCode.SharpZipLib.Zip.ZipConstants.DefaultCodePage = 20127;
            // Specify whether to exclude or include files based on a filter.
            String fileFilter = filefilter == "" ? null : filefilter;

            lock (filename)
            {
                fastZip.CreateZip(filename, directory, recursive, fileFilter);
            }
            return filename;
        }
        /// <summary>
        /// Only names containing "_" get a marker. The marker is "&lt;name&gt;.dirty" in
        /// Common.DataFolder, holding a single space. If a ".dirty" name is passed, the suffix is
        /// not added twice.
        /// </summary>
        public static void SetDirty(string Filename)
        {
            try
            {
                if (Filename.Contains("_") && !FileExists(System.IO.Path.Combine(IXDETIX.XamarinForms.Common.DataFolder, Filename + ".dirty")))
                {
                    if (!Filename.EndsWith(".dirty"))
                    {
                        Filename += ".dirty";
                    }
                    lock (Filename)
                    {
                        if (!File.Exists(Filename))
                        {
                            // Path.Combine returns Filename unchanged when it is rooted, so a full
                            // path such as the one SaveFile passes is written in place.
                            using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(IXDETIX.XamarinForms.Common.DataFolder, Filename), false))
                            {
                                sw.Write(" ");
                                sw.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                App.LogError(ex.Message + ex.StackTrace);
            }

        }
        /// <summary>
        /// Same rule as SetDirty, but the marker is placed in the given folder, and the lock key is
        /// the folder and name joined.
        /// </summary>
        public static void SetDirtyWithFolder(string Folder, string Filename)
        {
            try
            {
                if (Filename.Contains("_") && !FileExists(Filename + ".dirty"))
                {
                    if (Filename.EndsWith(".dirty") == false)
                    {
                        Filename += ".dirty";
                    }
                    lock (Folder + Filename)
                    {
                        if (!File.Exists(System.IO.Path.Combine(Folder, Filename)))
                        {
                            using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(Folder, Filename), false))
                            {
                                sw.Write(" ");
                                sw.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                App.LogError(ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Replaces path separators, characters not allowed in file names, commas and line breaks
        /// with "_", so a timestamp can be used as a file-name part: "a:b/c" becomes "a_b_c".
        /// </summary>
        private static string GetSafeFileName(string str)
        {
            return str.Replace(@"\", "_").Replace(@"/", "_").Replace(@":", "_").Replace(@"*", "_").Replace(@"?", "_")
                .Replace(@"""", "_").Replace(@"<", "_").Replace(@">", "_").Replace(@"|", "_").Replace(@",", "_").Replace(Environment.NewLine, "_")
                .Replace('\n', '_').Replace('\r', '_');
        }
        /// <summary>
        /// The steps are: encrypt when required, copy the existing file to ".backup", optionally
        /// copy it to a ".hist" file named with the current central time, write the new text, then
        /// delete the backup. If any step throws, the error is logged and the backup is copied
        /// back. The dirty marker is set only after a successful write.
        /// </summary>
        public static void SaveFile(string FileName, string text, bool setdirty, bool savehistory)
        {
            if (MainActivity.RequireEncryptAtRest)
            {
                if (!base64regex.IsMatch(text))
                {
                    text = IXDETIX.XamarinForms.Common.Encrypt(text);
                }
            }
            try
            {
                if (FileExists(FileName))
                {
                    CopyFile(FileName, FileName + ".backup");
                    if (savehistory == true)
                    {
                        CopyFile(FileName, FileName + @"." + GetSafeFileName(IXDETIX.XamarinForms.Common.GetCurrentCentralTime().ToString()) + ".hist");
                    }
                }
                lock (FileName)
                {
                    // The name is resolved against Common.DataFolder here, while the dirty marker
                    // below uses GetDataFolder.
                    using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(IXDETIX.XamarinForms.Common.DataFolder, FileName), false))
                    {
                        sw.Write(text);
                        sw.Close();
                        sw.Dispose();
                    }


                }
                DeleteFile(FileName + ".backup");

            }
            catch (Exception ex)
            {
                App.LogError("Common.SaveFile : " + ex.Message + ex.StackTrace);
                CopyFile(FileName + ".backup", FileName);
                DeleteFile(FileName + ".backup");
                // The old content is back, so the file is not flagged dirty.
                return;
            }
            if (setdirty == true)
            {
                SetDirty(System.IO.Path.Combine(GetDataFolder(), FileName));
            }
        }

        /// <summary>
        /// Same sequence as SaveFile, but for a file in an explicit folder. The history name uses
        /// UTC time, and the result is true on success and false when the write failed and the
        /// backup was restored.
        /// </summary>
        public static bool SaveFileSpecifyFolder(string Folder, string FileName, string text, bool setdirty, bool savehistory)
        {
            if (MainActivity.RequireEncryptAtRest)
            {
                if (!base64regex.IsMatch(text))
                {
                    text = IXDETIX.XamarinForms.Common.Encrypt(text);
                }
            }
            FileName = System.IO.Path.Combine(Folder, FileName);
            try
            {
                if (File.Exists(FileName))
                {
                    File.Copy(FileName, FileName + ".backup", true);
                    if (savehistory == true)
                    {
                        CopyFile(FileName, FileName + @"." + GetSafeFileName(DateTime.Now.ToUniversalTime().ToString())
                            + ".hist");
                    }
                }
                lock (FileName)
                {
                    using (StreamWriter sw = new StreamWriter(FileName, false))
                    {
                        sw.Write(text);
                        sw.Close();
                        sw.Dispose();
                    }
                }
                if (File.Exists(FileName + ".backup"))
                {
                    File.Delete(FileName + ".backup");
                }

            }
            catch (Exception ex)
            {
                App.LogError("Common.SaveFile : " + ex.Message + ex.StackTrace);
                if (File.Exists(FileName + ".backup"))
                {
                    File.Copy(FileName + ".backup", FileName, true);
                    File.Delete(FileName + ".backup");
                }
                return false;
            }
            if (setdirty == true)
            {
                SetDirty(FileName);
            }
            return true;
        }
        /// <summary>
        /// Names not starting with Common.DataFolder are placed under it. The destination is
        /// deleted first, so if the source is missing, no destination is left at all.
        /// </summary>
        public static void CopyFile(string Source, string Destination)
        {
            if (!Source.StartsWith(IXDETIX.XamarinForms.Common.DataFolder))
            {
                Source = System.IO.Path.Combine(IXDETIX.XamarinForms.Common.DataFolder, Source);
            }
            if (!Destination.StartsWith(IXDETIX.XamarinForms.Common.DataFolder))
            {
                Destination = System.IO.Path.Combine(IXDETIX.XamarinForms.Common.DataFolder, Destination);
            }

            if (File.Exists(Destination))
            {
                lock (Destination)
                {
                    File.Delete(Destination);
                }
            }
            if (File.Exists(Source))
            {
                lock (Source)
                {
                    lock (Destination)
                    {
                        File.Copy(Source, Destination, true);
                    }
                }
            }
        }
        /// <summary>
        /// The file is read from the data folder; a missing file throws from StreamReader. Content
        /// matching base64regex is decrypted. If decryption throws, the raw text is returned. Empty
        /// content is returned as "" without a decrypt attempt.
        /// </summary>
        public static string ReadFile(string FileName)
        {
            string Output = "";
            var name = System.IO.Path.Combine(GetDataFolder(), FileName);
            lock (name)
            {
                using (StreamReader sr = new StreamReader(name))
                {
                    Output = sr.ReadToEnd();
                    sr.Close();
                    sr.Dispose();
                }
            }
            if (base64regex.IsMatch(Output) && !(Output.StartsWith("{") && Output.EndsWith("}")))
            {
                try
                {
                    if (Output != "")
                    {
                        Output = IXDETIX.XamarinForms.Common.Decrypt(Output);
                    }
                }
                catch
                {

                }
            }

            return Output;

        }

        public static bool FileExists(string FileName)
        {
            // Only the part after the last separator is used as the search pattern, and every
            // folder under Common.DataFolder is searched.
            if (FileName.Contains("*"))
            {
                string filename = Path.GetFileName(FileName);
                return Directory.GetFiles(IXDETIX.XamarinForms.Common.DataFolder, filename, SearchOption.AllDirectories).Length != 0;
            }
            else
            {
                if (FileName.StartsWith(IXDETIX.XamarinForms.Common.DataFolder))
                {
                    return File.Exists(FileName);
                }
                else
                {
                    // A relative name counts as present if it is in the data folder or in its
                    // Attachment subfolder.
                    return File.Exists(System.IO.Path.Combine(GetDataFolder(), FileName)) 
                    || File.Exists(System.IO.Path.Combine(GetAttachmentFolder(), FileName));
                }
            }
        }

        public static bool FolderExists(string DirectoryName)
        {
            if (DirectoryName.StartsWith(IXDETIX.XamarinForms.Common.DataFolder))
            {
                return Directory.Exists(DirectoryName);
            }
            else
            {
                return Directory.Exists(System.IO.Path.Combine(GetDataFolder(), DirectoryName));
            }
        }

        public static void CreateFolder(string DirectoryName)
        {
            // Directory.CreateDirectory also creates missing parents and does nothing if the
            // folder already exists.
            Directory.CreateDirectory(System.IO.Path.Combine(GetDataFolder(), DirectoryName));
        }

        public static string[] FindFiles(string SearchPattern)
        {
            // Only the top level of the data folder is searched, and full paths are returned.
            return Directory.GetFiles(GetDataFolder(), SearchPattern);
        }
        public static string[] FindFolders(string DirectoryName)
        {
            // The path is used as given; a missing folder gives an empty array instead of an
            // exception.
            if (Directory.Exists(DirectoryName))
            {
                return Directory.GetDirectories(DirectoryName);
            }
            else
            {
                return new string[0];
            }
        }

        public static string[] FindFilesSpecifyFolder(string Folder, string SearchPattern)
        {
            if (Directory.Exists(Folder))
            {
                return Directory.GetFiles(Folder, SearchPattern);
            }
            else
            {
                return new string[0];
            }
        }
        /// <summary>
        /// Returns full paths of matching data-folder files, oldest creation time first. OrderBy is
        /// stable, so files with equal times keep the directory order.
        /// </summary>
        public static string[] FindFilesSortByDate(string SearchPattern)
        {
            List<FileNameWithDate> filestosort = new List<FileNameWithDate>();
            foreach (string filename in Directory.GetFiles(GetDataFolder(), SearchPattern))
            {
                filestosort.Add(new FileNameWithDate(filename, File.GetCreationTime(filename)));
            }
            // The names are joined with NUL, which no path holds, and then split again; no matches
            // gives no entries.
            string retstr = "";
            foreach (FileNameWithDate fndate in filestosort.OrderBy(o => o.CreatedDate))
            {
                retstr += fndate.FileName + "\0";
            }
            if (retstr.EndsWith("\0", StringComparison.Ordinal))
            {
                retstr = retstr.Substring(0, retstr.Length - 1);
            }

            return retstr.Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }
        public static string[] GetFiles(string DirectoryName)
        {
            try
            {
                // Any failure, such as a missing folder, yields an empty array.
                return Directory.GetFiles(DirectoryName);
            }
            catch
            {
                return new string[0];
            }
        }

        public static DateTime GetFileCreationDate(string FileName)
        {
            DateTime RetVal = Common.SafeMinDateValue();
            lock (FileName)
            {
                FileInfo fi = new FileInfo(FileName);
                RetVal = fi.CreationTime;
            }
            return RetVal;
        }


        /// <summary>
        /// Relative names are resolved against the data folder, while rooted names pass through
        /// Path.Combine unchanged. Delete errors are ignored.
        /// </summary>
        public static void DeleteFile(string FileName)
        {
            lock (FileName)
            {
                if (System.IO.File.Exists(System.IO.Path.Combine(GetDataFolder(), FileName)))
                {
                    try
                    {
                        System.IO.File.Delete(System.IO.Path.Combine(GetDataFolder(), FileName));
                    }
                    catch
                    {

                    }
                }
            }

        }
        /// <summary>
        /// Same as DeleteFile, but the path is used exactly as given.
        /// </summary>
        public static void DeleteFileFromPath(string FileName)
        {
            lock (FileName)
            {
                if (System.IO.File.Exists(FileName))
                {
                    try
                    {
                        System.IO.File.Delete(FileName);
                    }
                    catch
                    {

                    }
                }
            }

        }

        public static void DeleteFolder(string Folder)
        {
            try
            {
                // Deletes recursively with all contents; a missing folder or any error is ignored.
                System.IO.Directory.Delete(Folder, true);
            }
            catch { }

        }

        /// <summary>
        /// Returns the MD5 of a data-folder file as 32 uppercase hex digits, reading through a
        /// 100000-byte buffer. A missing file throws.
        /// </summary>
        public static string GetCheckSum(string FileName)
        {
            string ret = "";
            lock (System.IO.Path.Combine(GetDataFolder(), FileName))
            {
                using (var stream =
                    new System.IO.BufferedStream(System.IO.File.OpenRead(System.IO.Path.Combine(GetDataFolder(), FileName)), 100000))
                {
                    System.Security.Cryptography.MD5 md5Hash = new System.Security.Cryptography.MD5CryptoServiceProvider();
                    ret = BitConverter.ToString(md5Hash.ComputeHash(stream)).Replace("-", string.Empty);
                    stream.Close();
                }
            }
            return ret;
        }
        public static long GetFileLength(string FileName)
        {
            long RetVal = 0;
            lock (FileName)
            {
                // The path is used as given; FileInfo.Length throws if the file does not exist.
                FileInfo info = new FileInfo(FileName);
                RetVal = info.Length;
            }
            return RetVal;
        }

        public static System.IO.Stream GetFile(string FileName)
        {
            FileStream ret;
            lock (FileName)
            {
                // OpenOrCreate creates an empty file if none exists. The caller owns the returned
                // stream and must dispose it.
                ret = new FileStream(FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
            return ret;
        }
        public static string DumpAndUploadDeleted()
        {

            // The name joins the current user's email and a separator-free timestamp. The
            // ".backup" ending matters because CompressFolder skips such names.
            string dbZipFile = App.CurrentUser.EmailAddress + "_" + DateTime.Now.ToString().Replace("/", "-").Replace(" ", "").Replace(":", "") + "_DeletedData.backup";

            if (System.IO.File.Exists(dbZipFile))
            {
                System.IO.File.Exists(dbZipFile);
            }


            using (ZipOutputStream s = new ZipOutputStream(File.Create(System.IO.Path.Combine(IXDETIX.XamarinForms.Common.DataFolder, dbZipFile))))
            {
                s.Password = null;
                s.SetLevel(9);
                string DeletedPath = System.IO.Path.Combine(IXDETIX.XamarinForms.Common.DataFolder, "Deleted");

                // The offset strips the folder path and its separator from each entry name.
                // Example: a Deleted path 17 characters long gives offset 18, so
                // ".../Deleted/a.txt" is stored as "a.txt".
                int folderOffset = DeletedPath.Length + (IXDETIX.XamarinForms.Common.DataFolder.EndsWith("\\") ? 0 : 1);
                CompressFolder(s, DeletedPath, folderOffset);

                s.Finish();
                s.Close();
                s.Dispose();
            }
            string zippedfile = System.IO.Path.Combine(IXDETIX.XamarinForms.Common.DataFolder, dbZipFile);
            return zippedfile;
        }

        public static string DumpAndUploadAllData()
        {
            // This archive is written inside the very folder being zipped; its "backup" ending
            // makes CompressFolder skip it, along with SaveFile's ".backup" files.
            string dbZipFile = App.CurrentUser.EmailAddress + "_" + DateTime.Now.ToString().Replace("/", "-").Replace(" ", "").Replace(":", "") + "_AllData.backup";

            if (System.IO.File.Exists(dbZipFile))
            {
                System.IO.File.Exists(dbZipFile);
            }

            using (ZipOutputStream s = new ZipOutputStream(File.Create(System.IO.Path.Combine(IXDETIX.XamarinForms.Common.DataFolder, dbZipFile))))
            {
                s.Password = null;
                s.SetLevel(9);
                string DataPath = IXDETIX.XamarinForms.Common.DataFolder;

                int folderOffset = DataPath.Length + (IXDETIX.XamarinForms.Common.DataFolder.EndsWith("\\") ? 0 : 1);
                CompressFolder(s, DataPath, folderOffset);

                s.Finish();
                s.Close();
                s.Dispose();
            }
            string zippedfile = System.IO.Path.Combine(IXDETIX.XamarinForms.Common.DataFolder, dbZipFile);
            return zippedfile;
        }


        /// <summary>
        /// Adds files first, then recurses into subfolders with the same offset, so nested entries
        /// keep their relative path: ".../Deleted/x/b.txt" becomes "x/b.txt". Each file is read
        /// fully into memory before it is written to the zip.
        /// </summary>
        private static void CompressFolder(ZipOutputStream oZipStream, string folder, int folderOffset)
        {

            foreach (String file in Directory.GetFiles(folder, "*.*"))
            {
                // Any name ending in "backup" is left out, including the archive being written and
                // leftover save backups.
                if (!file.EndsWith("backup"))
                {
                    ZipEntry ze = new ZipEntry(ZipEntry.CleanName(file.Substring(folderOffset)));
                    oZipStream.PutNextEntry(ze);

                    if (!file.EndsWith(@"/")) // if it is a file, no directory
                    {
                        using (FileStream fsInput = new FileStream(file, FileMode.Open))
                        {
                            byte[] buffer = new byte[fsInput.Length];
                            fsInput.Read(buffer, 0, buffer.Length);
                            oZipStream.Write(buffer, 0, buffer.Length);
                            fsInput.Close();
                            fsInput.Dispose();
                        }
                    }
                }

            }
            foreach (string folderIn in Directory.GetDirectories(folder))
            {
                CompressFolder(oZipStream, folderIn, folderOffset);
            }
        }
    }
}
