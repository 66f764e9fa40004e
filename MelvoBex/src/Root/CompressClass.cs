/*
 * Keeps an upload mirror of the project's Graphics images under UploadFile, tracked by MD5 hashes
 * stored in the project data. A scan compares each jpg or png with the source records in
 * compressfile and queues new or changed files in thread_data. CommpressFile then writes a
 * compressed or copied file into the mirror, and Add stores the source hash and, through AddAfter,
 * the mirror hash in compressAfterFile. MakerAllFileList rebuilds the source records from those
 * mirror hashes. Init must run before any scan, since the pending list is null until then.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO;
using System.Drawing;
using DataStructure;

namespace MelvoBex.Root
{
    public class CompressClass
    {
        private static int ImageCompressLv = 90;
        /// <summary>
        /// Absolute paths of source images waiting for CommpressFile. An entry leaves the list only
        /// when its file is written to the mirror, so skipped or failing files stay queued for the
        /// next pass.
        /// </summary>
        private static List<String> thread_data;
        public static void Init()
        {
            thread_data = new List<string>();
        }

        public static Boolean IsCompressIng()
        {
            // Returns true only when no pass is locked and the scan finds nothing pending. When
            // files are queued it sets the lock and returns false, and the lock stays set until
            // something clears it, such as Run after its compress pass.
            if (TempVar.CompressLock) return false;
            AutoMakerFileList();
            if(thread_data.Count>0)
            {
                TempVar.CompressLock = true;
                return false;
            }
            return true;
        }
        /// <summary>
        /// 收集图库中新增或已修改、需要压缩的图片
        /// </summary>
        public static void AutoMakerFileList()
        {
            foreach (String filePath in FileClass.getFileList(TempVar.ProjectPath, true))
            {
                // Only files under ProjectPath\Graphics\ are considered, and the pattern accepts
                // jpg and png in any letter case.
                if (filePath.IndexOf(TempVar.ProjectPath + "\\Graphics\\") == -1) continue;
                if (!Regex.IsMatch(FileClass.getEndFile(filePath), "((?i)jpg)|((?i)png)")) continue;

                String MD5 = FileClass.GetMD5HashFromFile(filePath);
                String path = filePath.Replace(TempVar.ProjectPath, "");
                CompressFileData cfd = new CompressFileData(MD5, path);
                CompressFileData cfd2=IsExist(cfd);
                // A file is queued when no record shares its relative path (cfd2 null) or when
                // that record's hash differs, which IsExist reports as a "-1" marker. A record
                // with the same hash means the mirror is current.
                if(cfd2==null||cfd2.MD5=="-1")
                {
                    thread_data.Add(filePath);
                }
            }

        }

        /// <summary>
        /// Reports whether a path is referenced by sound. It checks music events in story maps and
        /// in custom UI load, after and button events, then the system sound effect names when the
        /// path contains "SE" and the title BGM when it contains "BGM". Matching is by substring,
        /// so a parameter "bgm1" also matches "bgm10.mp3".
        /// </summary>
        private static Boolean isUseFile(String path, Boolean isPic)
        {
            try
            {
                for (int i = 0; i < TempVar.Pdata.Story_tree.List.Count; i++)
                {
                    MapInfo map = TempVar.Pdata.Story_tree.List[i];
                    for (int j = 0; j < map.List.Count; j++)
                    {
                            if (isMusic(map.List[j])) if (path.IndexOf(map.List[j].Parameter[0]) != -1) return true;
                    }
                }

                //检测数据剪辑的UI设计页面，检查是否存有该图片的调用接口
                for (int i = 0; i < TempVar.Pdata.System.CUIList.Count; i++)
                {
                    CustomUIData cui = TempVar.Pdata.System.CUIList[i];
                    for (int j = 0; j < cui.AfterEvent.Count; j++)
                    {
                        if (isMusic(cui.AfterEvent[j])) if (path.IndexOf(cui.AfterEvent[j].Parameter[0]) != -1) return true;
                    }
                    for (int j = 0; j < cui.LoadEvent.Count; j++)
                    {
                        if (isMusic(cui.LoadEvent[j])) if (path.IndexOf(cui.LoadEvent[j].Parameter[0]) != -1) return true;
                    }
                    for (int j = 0; j < cui.ControlList.Count; j++)
                    {
                        if (cui.ControlList[j].Type == CustomUIItem.controlType.Button)
                        {
                            for (int m = 0; m < cui.ControlList[j].EventList.Count; m++)
                            {
                                if (isMusic(cui.ControlList[j].EventList[m])) if (path.IndexOf(cui.ControlList[j].EventList[m].Parameter[0]) != -1) return true;
                            }
                        }
                    }
                }

                //制定音乐为效果音的制定
                if (path.IndexOf("SE") != -1)
                {
                    if (path.IndexOf(TempVar.Pdata.System.CancelSE.Name.name) != -1
                        || path.IndexOf(TempVar.Pdata.System.EnterSE.Name.name) != -1
                        || path.IndexOf(TempVar.Pdata.System.MoveSE.Name.name) != -1
                        || path.IndexOf(TempVar.Pdata.System.WarningSE.Name.name) != -1) return true;
                }

                //文件名含有BGM的，音乐
                if (path.IndexOf("BGM") != -1)
                {
                    if (path.IndexOf(TempVar.Pdata.System.Title.TitleBGM.Name.name) != -1) return true;
                }
                return false;
            }
            catch
            {
                // Any exception, for example a null part of the project data, makes the path count
                // as used.
                return true;
            }
        }

        private static Boolean isMusic(EventCommand emd)
        {
            if (emd == null) return false;
            // True for the four play-audio event codes and false for null.
            return emd.Code == EventCommand.EventID.bf播放背景音乐 || emd.Code == EventCommand.EventID.bf播放背景音效 || emd.Code == EventCommand.EventID.bf播放音效 || emd.Code == EventCommand.EventID.bf播放语音;
        }

        public static void CommpressFile()
        {
            // This index loop runs over a list it shrinks. After a successful write the item is
            // removed and i steps back, so the next item moves into slot i and is not skipped.
            for (int i = 0; i < thread_data.Count; i++)
            {
                if (i < 0 || i >= thread_data.Count) continue;
                try
                {
                    String filePath = thread_data[i].Replace(TempVar.ProjectPath, "");
                    // filePath is relative to ProjectPath, so the mirror copy lands under
                    // ProjectPath\UploadFile at the same relative path. Its folder is created
                    // before anything is written.
                    if (!Directory.Exists(FileClass.getFilePath(TempVar.ProjectPath + "\\UploadFile\\" + filePath)))
                    {
                        FileClass.BulidDir(FileClass.getFilePath(TempVar.ProjectPath + "\\UploadFile\\" + filePath));
                    }

                    // Missing files, and files for which FileClass.IsFileUser returns true, stay
                    // in the list to retry on a later pass.
                    if (!File.Exists(thread_data[i])) continue;
                    if (FileClass.IsFileUser(thread_data[i])) continue;

                    if (Regex.IsMatch(FileClass.getEndFile(filePath), "((?i)wav)|((?i)mp3)")) continue;

                    if (Regex.IsMatch(FileClass.getEndFile(filePath), "((?i)jpg)"))
                    {
                        //压缩图片
                        Byte[] byteImage = ImageClass.CompressionImage(thread_data[i], ImageCompressLv, false, null);
                        String UploadPath = TempVar.ProjectPath + "\\UploadFile\\" + filePath;
                        // Keeps the compressed bytes only when they are smaller than the source.
                        // For example, a 500,000-byte jpg that compresses to 420,000 bytes is
                        // written compressed, while one that grows from 300,000 to 320,000 is
                        // copied as is.
                        if (FileClass.FileSizeByte(thread_data[i]) > byteImage.Length)
                        {
                            FileClass.ByteToFile(UploadPath, byteImage);
                        }
                        else
                        {
                            FileClass.CopyFile(thread_data[i], TempVar.ProjectPath + "\\UploadFile\\" + filePath, 1024);
                        }
                        // Add runs only after the mirror file is written, so the mirror hash it
                        // stores matches the bytes on disk.
                        Add(thread_data[i]);
                        thread_data.RemoveAt(i);
                        i--;
                        continue;
                    }

                    if (Regex.IsMatch(FileClass.getEndFile(filePath), "((?i)png)"))
                    {
                        FileClass.CopyFile(thread_data[i], TempVar.ProjectPath + "\\UploadFile\\" + filePath, 1024);
                        Add(thread_data[i]);
                        thread_data.RemoveAt(i);
                        i--;
                        continue;
                    }
                }
                catch
                {

                }
            }
        }


        /// <summary>
        /// Background loop that sleeps a minute, then scans and compresses once a project is
        /// loaded, holding CompressLock while files are queued. times wraps at 60,000, so
        /// MakerAllFileList rebuilds the records on the first pass and again after each 60,000
        /// passes.
        /// </summary>
        private static void Run()
        {
            int times = 0;
            while (true)
            {
                Thread.Sleep(1000 * 60);
                if (TempVar.Pdata == null || TempVar.ProjectPath == "") continue;
                if (times == 0)
                {
                    MakerAllFileList();
                }
                AutoMakerFileList();
                if(thread_data.Count>0)TempVar.CompressLock = true;
                CommpressFile();
                TempVar.CompressLock = false;
                times++;
                times = times % (60 * 1000);
            }
        }

        /// <summary>
        /// 制作一个压缩列表列表
        /// </summary>
        public static void MakerAllFileList()
        {
            if (!Directory.Exists(TempVar.ProjectPath + "\\UploadFile"))
            {
                FileClass.BulidDir(TempVar.ProjectPath + "\\UploadFile");
            }
            // The pending list is cleared before the rebuild and the source records are replaced
            // after the scan, so nothing stale survives.
            if (thread_data != null) thread_data.Clear();
            // Surviving records are gathered apart from the live list, so IsExist keeps reading
            // the old records for the whole scan.
            List<CompressFileData> kept = new List<CompressFileData>();
            foreach (String filePath in FileClass.getFileList(TempVar.ProjectPath, true))
            {
                //制作压缩文件列表
                if (filePath.IndexOf(TempVar.ProjectPath + "\\Graphics\\") == -1) continue;

                String MD5 = FileClass.GetMD5HashFromFile(filePath);
                String path = filePath.Replace(TempVar.ProjectPath, "");
                CompressFileData cfd = new CompressFileData(MD5, path);

                // A source is recorded only if its upload copy exists and matches the hash stored
                // for that copy, and the source hash does not differ from its own record.
                // Otherwise it is re-queued on the next scan.
                CompressFileData old = IsExist(cfd);
                // Unlike the pass scans, no extension filter applies here, so any file under
                // Graphics can keep a record if its mirror copy matches.
                if (IsExistAfter(TempVar.ProjectPath + "\\UploadFile" + path) && (old == null || old.MD5 != "-1")) kept.Add(cfd);
            }
            if (TempVar.Pdata != null&&TempVar.Pdata.UserRm.compressfile!=null) TempVar.Pdata.UserRm.compressfile.Data.Clear();
            foreach (CompressFileData k in kept) TempVar.Pdata.UserRm.compressfile.Data.Add(k);
        }

        /// <summary>
        /// 添加一个已经压制完成的文件的数据
        /// </summary>
        /// <param name="filePath"></param>
        private static void Add(String filePath)
        {
            // Replaces the source record for a file whose mirror copy was just written. A
            // same-hash record is removed by reference. For a "-1" marker, the path field holds
            // the list index of the stale record, which is removed by position. The fresh record
            // is then appended.
            if (TempVar.Pdata == null) return;
            String MD5 = FileClass.GetMD5HashFromFile(filePath);
            String path = filePath.Replace(TempVar.ProjectPath, "");
            CompressFileData cfd = new CompressFileData(MD5, path);
            CompressFileData cfd2 = IsExist(cfd);
            if (TempVar.Pdata.UserRm == null) return;
            if (cfd2 == null) { }
            else if (cfd2.MD5 == "-1")
            {
                TempVar.Pdata.UserRm.compressfile.Data.RemoveAt(Int32.Parse(cfd2.path));
            }
            else
            {
                TempVar.Pdata.UserRm.compressfile.Data.Remove(cfd2);
            }
            TempVar.Pdata.UserRm.compressfile.Data.Add(cfd);


            // Hashes the mirror copy at the same relative path under UploadFile and records it in
            // compressAfterFile.
            AddAfter(TempVar.ProjectPath + "\\UploadFile" + path);
        }

        /// <summary>
        /// Searches the source records by relative path and stops at the first path match. It
        /// returns that record when the hash matches, or a new marker with MD5 "-1" and the match's
        /// index as its path when the hash differs. Null means no record or missing project data,
        /// and a null or throwing entry is passed over.
        /// </summary>
        private static CompressFileData IsExist(CompressFileData cfd)
        {
            if (cfd == null || TempVar.Pdata == null || TempVar.Pdata.UserRm == null||TempVar.Pdata.UserRm.compressfile==null||TempVar.Pdata.UserRm.compressfile.Data==null) return null;
            for (int i = 0; i < TempVar.Pdata.UserRm.compressfile.Data.Count; i++)
            {
                try
                {
                    CompressFileData cd = TempVar.Pdata.UserRm.compressfile.Data[i];
                    if (cd != null && cfd.MD5 != cd.MD5 && cfd.path == cd.path)
                    {
                        return new CompressFileData("-1", i + "");
                    }
                    else if (cd != null && cfd.MD5 == cd.MD5 && cfd.path == cd.path)
                    {
                        return cd;
                    }
                }
                catch
                {

                }
            }
            return null;
        }


        private static void AddAfter(String filePath)
        {
            // Applies the same replace-or-append step as Add to the mirror records, keyed by a
            // path relative to ProjectPath that begins with the UploadFile folder. The record list
            // is created on first use.
            if (TempVar.Pdata.UserRm.compressAfterFile == null) TempVar.Pdata.UserRm.compressAfterFile = new CompressFile();
            String MD5 = FileClass.GetMD5HashFromFile(filePath);
            String path = filePath.Replace(TempVar.ProjectPath, "");
            CompressFileData cfd = new CompressFileData(MD5, path);
            CompressFileData cfd2 = FindFile(cfd);
            if (cfd2 == null) { }
            else if (cfd2.MD5 == "-1")
            {
                TempVar.Pdata.UserRm.compressAfterFile.Data.RemoveAt(Int32.Parse(cfd2.path));
            }
            else
            {
                TempVar.Pdata.UserRm.compressAfterFile.Data.Remove(cfd2);
            }
            TempVar.Pdata.UserRm.compressAfterFile.Data.Add(cfd);
        }

        /// <summary>
        /// Mirror-record counterpart of IsExist with the same three results, but without per-entry
        /// null or exception guards.
        /// </summary>
        private static CompressFileData FindFile(CompressFileData cfd)
        {
            if (TempVar.Pdata.UserRm.compressAfterFile == null) TempVar.Pdata.UserRm.compressAfterFile = new CompressFile();
            if (cfd == null||TempVar.Pdata==null||TempVar.Pdata.UserRm==null) return null;
            for (int i = 0; i < TempVar.Pdata.UserRm.compressAfterFile.Data.Count; i++)
            {
                CompressFileData file = TempVar.Pdata.UserRm.compressAfterFile.Data[i];
                if (cfd.MD5 != file.MD5 && cfd.path == file.path)
                {
                    return new CompressFileData("-1", i + "");
                }
                else if (cfd.MD5 == file.MD5 && cfd.path == file.path)
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// True only when the mirror file exists and the first record with its relative path has
        /// the same hash as the file now. A missing record gives false, so an untracked mirror file
        /// counts as stale.
        /// </summary>
        private static Boolean IsExistAfter(String path)
        {
            //首先文件是否存在
            if (!File.Exists(path)) return false;

            if (TempVar.Pdata.UserRm.compressAfterFile == null) TempVar.Pdata.UserRm.compressAfterFile = new CompressFile();
            if (TempVar.Pdata == null || TempVar.Pdata.UserRm == null||TempVar.Pdata.UserRm.compressAfterFile.Data==null) return false;
            String MD5 = FileClass.GetMD5HashFromFile(path);
            String filePath = path.Replace(TempVar.ProjectPath, "");
            for (int i = 0; i < TempVar.Pdata.UserRm.compressAfterFile.Data.Count; i++)
            {
                CompressFileData cfd = TempVar.Pdata.UserRm.compressAfterFile.Data[i];
                if (filePath == cfd.path)
                {
                    return MD5 == cfd.MD5;
                }
            }
            return false;
        }

        private void FormatData()
        {
            for (int i = 0; i < TempVar.Pdata.UserRm.compressfile.Data.Count; i++)
            {
                CompressFileData cfd = TempVar.Pdata.UserRm.compressfile.Data[i];
            }
        }
    }
}
