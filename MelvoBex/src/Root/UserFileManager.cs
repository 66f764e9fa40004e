/*
 * Tracks a user's project files on the network disk and runs two work queues against it, one for
 * uploads and one for deletions. Upload tasks move from a ready queue into a running pool capped
 * at MaxUploadCount, and each call to ProcessNextUploadTask starts one task. A finished task goes
 * to a finish list; a failed one goes to the error list, and the error handler normally retries it
 * up to three times. Each stage keeps a LinkedList for order and Dictionaries for lookup, and
 * every move must update all of them together. Successful uploads are recorded in the net-disk
 * list, which AddUploadTask consults to skip files whose MD5 already matches, and the finished
 * counts feed GetUploadRate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelvoBex.Dialog_F._8;
using System.Windows.Forms;
using System.Web;
using RENVALOR;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using DataStructure;

namespace MelvoBex.Root
{
    public class UserFileManager
    {
        /// <summary>
        /// List-change listeners are kept in a private delegate behind explicit add/remove
        /// accessors. Every place that raises it checks for null first, since no listener may be
        /// attached.
        /// </summary>
        public delegate void UploadListChange();
        UploadListChange _on_upload_list_change = null;
        public event UploadListChange eventUploadListChange
        {
            add { _on_upload_list_change += value; }
            remove { _on_upload_list_change -= value; }
        }

        /// <summary>
        /// Raised from the upload progress handler, with the task whose progress was just
        /// recomputed.
        /// </summary>
        public delegate void UploadTaskProgress(UploadTask ut);
        UploadTaskProgress _on_upload_task_progress = null;
        public event UploadTaskProgress eventUploadTaskProgress
        {
            add { _on_upload_task_progress += value; }
            remove { _on_upload_task_progress -= value; }
        }

        /// <summary>
        /// Drops all queued, running, failed and finished upload state. Each running task's
        /// AsyncUploadTask is stopped first, because once _uploading_hash is cleared nothing else
        /// refers to it. The net-disk list, the delete queues and the error counters are left as
        /// they are. The AddUploadTask overloads call this when no user info is set, and two of
        /// them also call it when no project is open.
        /// </summary>
        public void OnOffLine()
        {
            _upload_ready_list.Clear();
            _upload_ready_hash.Clear();
            foreach (UploadTask item in _uploading_list)
                _uploading_hash[item].stop();
            _uploading_list.Clear();
            _uploading_namehash.Clear();
            _uploading_hash.Clear();
            _upload_error_list.Clear();
            _upload_ouser_finish_list.Clear();
            _upload_oshare_finish_list.Clear();
            _upload_oweb_finish_list.Clear();
        }



        //======================user project

        private LinkedList<ProjectItem> _project_list;
        public class ProjectItem
        {
            public int index;
            public string guid;
            public ProjectItem(int _index, string _guid)
            {
                index = _index;
                guid = _guid;
            }
        }

        //=======================NetDiskList

        private ulong _netdisk_usedbytes;
        /// <summary>
        /// Ordered list and name index of the same FileItem objects; every add or remove touches
        /// both, and _netdisk_usedbytes holds the sum of their Size values.
        /// </summary>
        private LinkedList<FileItem> _netdisk_filelist;
        private Dictionary<string, FileItem> _netdisk_objectname_hash;
        /// <summary>
        /// Net-disk entries found already uploaded with a matching MD5; GetUploadRate counts them
        /// as finished.
        /// </summary>
        public LinkedList<FileItem> _netload_filelist;

        public UserFileManager()
        {
            _project_list = new LinkedList<ProjectItem>();

            _netdisk_usedbytes = 0;
            _netdisk_filelist = new LinkedList<FileItem>();
            _netdisk_objectname_hash = new Dictionary<string, FileItem>();
            _netload_filelist = new LinkedList<FileItem>();

            _upload_ready_list = new LinkedList<UploadTask>();
            _upload_ready_hash = new Dictionary<string, UploadTask>();
            _uploading_list = new LinkedList<UploadTask>();
            _uploading_namehash = new Dictionary<string, UploadTask>();
            _uploading_hash = new Dictionary<UploadTask, AsyncUploadTask>();
            _upload_error_list = new LinkedList<UploadTask>();
            _upload_ouser_finish_list = new LinkedList<UploadTask>();
            _upload_oshare_finish_list = new LinkedList<UploadTask>();
            _upload_oweb_finish_list = new LinkedList<UploadTask>();

            _delete_ready_list = new LinkedList<DeleteTask>();
            _delete_ready_hash = new Dictionary<string, DeleteTask>();
            _deleting_list = new LinkedList<DeleteTask>();
            _deleting_hash = new Dictionary<string, AsyncFetchurlTask>();
        }

        public ulong NetDiskUsedBytes
        {
            get { return _netdisk_usedbytes; }
        }

        public LinkedList<FileItem> NetDiskFileList
        {
            get { return _netdisk_filelist; }
        }

        public void AddToNetDiskList(FileItem item)
        {
            DelFromNetDiskList(item);
            _netdisk_objectname_hash.Add(item.Name, item);
            _netdisk_filelist.AddLast(item);
            _netdisk_usedbytes += item.Size;
        }

        public void DelFromNetDiskList(FileItem item)
        {
            if (_netdisk_objectname_hash.ContainsKey(item.Name))
            {
                FileItem stored = _netdisk_objectname_hash[item.Name];
                _netdisk_usedbytes -= stored.Size;
                _netdisk_objectname_hash.Remove(item.Name);
                _netdisk_filelist.Remove(stored);
            }
        }

        public void ClearNetDiskList()
        {
            _netdisk_objectname_hash.Clear();
            _netdisk_filelist.Clear();
            _netdisk_usedbytes = 0;
        }

        //==============================UploadList
        private LinkedList<UploadTask> _upload_ready_list;
        /// <summary>
        /// The ready queue's list gives FIFO start order, and its hash maps keyObjectname to the
        /// same task so duplicates can be found.
        /// </summary>
        private Dictionary<string, UploadTask> _upload_ready_hash;
        private LinkedList<UploadTask> _uploading_list;
        /// <summary>
        /// In the running pool, the name hash finds a task by keyObjectname, and _uploading_hash
        /// gives the AsyncUploadTask needed to stop it.
        /// </summary>
        private Dictionary<string, UploadTask> _uploading_namehash;
        private Dictionary<UploadTask, AsyncUploadTask> _uploading_hash;
        private LinkedList<UploadTask> _upload_error_list;
        /// <summary>
        /// Filled by the success handler, split into user data, shared plain uploads and shared web
        /// uploads; GetUploadRate reads their counts.
        /// </summary>
        public LinkedList<UploadTask> _upload_ouser_finish_list;
        public LinkedList<UploadTask> _upload_oshare_finish_list;
        public LinkedList<UploadTask> _upload_oweb_finish_list;
        /// <summary>
        /// Static, so this cap on concurrent uploads applies to every manager instance.
        /// </summary>
        public static int MaxUploadCount = 5;

        

        public class UploadTask
        {
            public enum Statu : int
            {
                无状态 = -1,
                进行中 = 0,
                暂停,
                完成,
                错误,
                下载中
            }
            public Statu status;
            public byte[] filedata;
            public string fullpath;
            public string full_objectname;
            public string objectname_short;
            public bool shared;
            public string md5;
            public object RowTag;
            public int progress;
            public bool isOweb;
            public string keyObjectname;
            /// <summary>
            /// True for path-based tasks; the byte-array constructor sets fullpath to null.
            /// </summary>
            public bool IsFromFile
            {
                get { return fullpath != null; }
            }
            public int reTryCount = 0;

            /// <summary>
            /// For a path-based task, _isOweb adds the "-oweb" suffix to the key, so the web copy
            /// and the plain copy of one file can sit in the same dictionaries, e.g. "img/a.png"
            /// and "img/a.png-oweb". New tasks start as 暂停.
            /// </summary>
            public UploadTask(string _fullname, string _objectname, string _objectname_short, string _md5, bool _shared, bool _isOweb,int reTry = 0)//os
            {
                status = Statu.暂停;
                fullpath = _fullname;
                filedata = null;
                full_objectname = _objectname;
                objectname_short = _objectname_short;
                shared = _shared;
                md5 = _md5;
                RowTag = null;
                progress = 0;
                isOweb = _isOweb;
                keyObjectname = _objectname_short + (_isOweb ? "-oweb" : "");
                reTryCount = reTry;
            }

            /// <summary>
            /// For an in-memory task, isOweb keeps its default of false and the key is the short
            /// name alone.
            /// </summary>
            public UploadTask(byte[] _filedata, string _objectname, string _objectname_short, string _md5, bool _shared,int reTry = 0)//nos
            {
                status = Statu.暂停;
                filedata = _filedata;
                fullpath = null;
                full_objectname = _objectname;
                objectname_short = _objectname_short;
                shared = _shared;
                md5 = _md5;
                RowTag = null;
                progress = 0;
                keyObjectname = _objectname_short;
                reTryCount = reTry;
            }
        }

        /// <summary>
        /// Returns a completion percentage from 0 to 100, measured against the game's file list
        /// plus systemFileCount; a null file list also gives 100.
        /// </summary>
        public int GetUploadRate()
        {
            List<MakePake_F.FileActive> lfa = MakePake_F.GameUserFiles();
            if (lfa != null && lfa.Count + systemFileCount != 0)
            {
                // Each shared file yields a plain task and a web task, so those two finish lists
                // are summed and halved. Lists of 3 and 3 count as 3 files, and 3 and 2 count as 2
                // after integer division. systemFileCount must have been refreshed by
                // GetSysFileCount for the divisor to include pending non-shared tasks.
                int finishCount = _upload_ouser_finish_list.Count + (_upload_oshare_finish_list.Count + _upload_oweb_finish_list.Count) / 2 + _netload_filelist.Count;
                // With 8 game files and systemFileCount 2, 9 * 100 / 10 gives 90. The divisor
                // cannot be zero here because the count is above zero. The result is capped at
                // 100.
                int finishRate = finishCount * 100 / (lfa.Count + systemFileCount);
                if (finishRate < 100)
                {
                    return finishRate;
                }
                else
                    return 100;
            }
            // A project with no file to upload has them all uploaded.
            return 100;
        }

        public int systemFileCount = 0;
        

        /// <summary>
        /// Counts the non-shared tasks that are queued or running. Error and finished tasks are
        /// left out, so the value drops as those uploads complete.
        /// </summary>
        public void GetSysFileCount()
        {
            systemFileCount = 0;
            List<UploadTask> uts = new List<UploadTask>(_upload_ready_hash.Values);
            int a = 0; UploadTask ut;
            for (; a < uts.Count; a++)
            {
                ut = uts[a];
                if(!ut.shared)
                    systemFileCount++;
            }
            uts = new List<UploadTask>(_uploading_hash.Keys);
            a = 0;
            for (; a < uts.Count; a++)
            {
                ut = uts[a];
                if (!ut.shared)
                    systemFileCount++;
            }
        }

        /// <summary>
        /// Includes the error list, so tasks that used up their retries keep this true until they
        /// are restarted or OnOffLine clears them.
        /// </summary>
        public bool IsHaveUploadTask
        {
            get { return _upload_ready_list.Count > 0 || _uploading_list.Count > 0 || _upload_error_list.Count > 0; }
        }

        public LinkedList<UploadTask> UpReadyList
        {
            get { return _upload_ready_list; }
        }
        public LinkedList<UploadTask> UpLoadingList
        {
            get { return _uploading_list; }
        }
        public LinkedList<UploadTask> UpErrorList
        {
            get { return _upload_error_list; }
        }
        public LinkedList<UploadTask> UpFinishList
        {
            get { return _upload_ouser_finish_list; }
        }

        /// <summary>
        /// Copies the error list first because ReStartErrorTask removes each task from
        /// _upload_error_list, and changing a LinkedList while enumerating it throws. Passing true
        /// resets every retry count to 0.
        /// </summary>
        public void ReStartAllErrorTask()
        {
            List<UploadTask> templd = new List<UploadTask>();
            UploadTask p;
            foreach (UploadTask item in _upload_error_list)
            {
                p = item;
                templd.Add(p);
            }

            foreach (UploadTask item in templd)
            {
                ReStartErrorTask(item, true);
            }
        }

        /// <summary>
        /// True once either counter reaches 10. Only clearUploadList resets them, and while this is
        /// true the error handler neither retries nor starts the next task.
        /// </summary>
        public bool isHasException()
        {
            return (error_connect_server_count >= 10 || error_uploadError_count >= 10);

        }

        /// <summary>
        /// Ignores tasks that are not in the error list, so a second call for the same task does
        /// nothing. A manual restart (isHand) resets the retry count; automatic restarts from the
        /// error handler keep it, so the limit of three still applies.
        /// </summary>
        public void ReStartErrorTask(UploadTask up, bool isHand = false)
        {
            if (up == null || !_upload_error_list.Contains(up))
                return;
            _upload_error_list.Remove(up);
            if (isHand)
                up.reTryCount = 0;

            // A web task is requeued as it is, unless a task with its key is already waiting or
            // running. Other tasks are rebuilt through AddUploadTask, which rechecks the net disk
            // and the MD5; for path-based tasks it queues both a plain task and a web task again.
            if (up.isOweb)
            {
                if (!_upload_ready_hash.ContainsKey(up.keyObjectname) && !_uploading_namehash.ContainsKey(up.keyObjectname))
                {
                    up.status = UploadTask.Statu.暂停;
                    _upload_ready_list.AddLast(up);
                    _upload_ready_hash.Add(up.keyObjectname, up);
                }
                ProcessNextUploadTask();
                if (_on_upload_list_change != null) _on_upload_list_change();
            }
            else if (up.IsFromFile)
            {
                AddUploadTask(up.fullpath, up.objectname_short, up.md5, up.shared, up.reTryCount, false);
            }
            else
            {
                AddUploadTask(up.filedata, up.objectname_short, up.md5, up.shared, up.reTryCount, false);
            }
        }

        /// <summary>
        /// Missing user info resets all upload state. An unreadable file or a failed MD5 returns
        /// without queuing anything.
        /// </summary>
        public void AddUploadTask(string fullname, string short_objectname,bool shared,bool noNext = false) //add sys
        {
            if(TempVar.uInfo == null)
            {
                OnOffLine();
                return;
            }
            // The file is read whole to compute its MD5. Shared files are then queued by path, and
            // non-shared files are queued with these bytes held in the task.
            byte[] data = FileClass.FileToByte(fullname);
            if (data == null)
                return;
            string tmd5 = Utils.MD5(data);
            if (tmd5 == null)
                return;
            if (shared)
            {
                AddUploadTask(fullname, short_objectname, tmd5, shared, 0, noNext);
            }
            else
            {
                AddUploadTask(data, short_objectname, tmd5, shared, 0, noNext);
            }
        }

        /// <summary>
        /// Requires an open project and user info; otherwise it resets all upload state and
        /// returns.
        /// </summary>
        public void AddUploadTask(byte[] filedata, string short_objectname, string md5, bool shared,int reTryCount = 0,bool noNext = false)//add user no sys
        {
            if (!TempVar.Opening || TempVar.uInfo == null)
            {
                OnOffLine();
                return;
            }
            // Backslashes become slashes and the project ID is prefixed: "img\\a.png" in project P
            // becomes "img/a.png" and "P/img/a.png". The short form is the queue key, and the full
            // form is the net-disk key.
            short_objectname = short_objectname.Replace("\\", "/");
            string full_objectname = TempVar.Pdata.ProjectHard.ID + "/" + short_objectname;

            // A matching MD5 on the disk means no upload is needed, and the item is recorded in
            // _netload_filelist. A different MD5 removes it from that list and falls through, so
            // the new content is uploaded.
            if (_netdisk_objectname_hash.ContainsKey(full_objectname))
            {
                FileItem existitem = _netdisk_objectname_hash[full_objectname];
                if (existitem.Md5 == md5)
                {
                    if (!_netload_filelist.Contains(existitem)) _netload_filelist.AddLast(existitem);//add hash but not list
                    return;
                }
                else
                {
                    if (_netload_filelist.Contains(existitem))//del hash but not list
                    {
                        _netload_filelist.Remove(existitem);
                    }
                    //reload
                }
            }
            //search uploadlist
            UploadTask haveut;
            AsyncUploadTask havetask;
            // An existing task with the same key and MD5 makes this call do nothing. One with a
            // different MD5 is dropped from the ready queue, or stopped and removed from the
            // running pool, before the new task is queued. The ready queue is checked first, so
            // only one of the two is cleaned per call.
            if (_upload_ready_hash.Count > 0 && _upload_ready_hash.ContainsKey(short_objectname))
            {
                haveut = _upload_ready_hash[short_objectname];
                if (haveut.md5 == md5) return; //task exist
                //stop task
                _upload_ready_hash.Remove(short_objectname);//delete task
                _upload_ready_list.Remove(haveut);
            }
            else if (_uploading_namehash.Count > 0 && _uploading_namehash.ContainsKey(short_objectname))
            {
                haveut = _uploading_namehash[short_objectname];
                if (haveut.md5 == md5) return; //task exist
                //stop task
                havetask = _uploading_hash[haveut];
                havetask.stop();

                _uploading_hash.Remove(haveut);//delete task
                _uploading_namehash.Remove(short_objectname);
                _uploading_list.Remove(haveut);
            }
            //create task
            UploadTask up = new UploadTask(filedata, TempVar.Pdata.ProjectHard.ID + "/" + short_objectname, short_objectname, md5, shared,reTryCount);
            _upload_ready_list.AddLast(up);//add task
            _upload_ready_hash.Add(up.keyObjectname, up);
            // noNext lets batch callers queue many files and start work once at the end; it also
            // skips the list-change event.
            if (noNext) return;
            ProcessNextUploadTask();
            if (_on_upload_list_change != null) _on_upload_list_change();
        }

        /// <summary>
        /// Queues two tasks for one file, a plain upload and a web upload with the "-oweb" key,
        /// sharing the same path, MD5 and retry count.
        /// </summary>
        public void AddUploadTask(string fullname, string short_objectname, string md5, bool shared, int reTryCount = 0, bool noNext = false)//add user os 混合 system 独立文件
        {
            if (!TempVar.Opening || TempVar.uInfo == null)
            {
                OnOffLine();
                return;
            }
            short_objectname = short_objectname.Replace("\\", "/");
            string full_objectname = TempVar.Pdata.ProjectHard.ID + "/" + short_objectname;

            if (_netdisk_objectname_hash.ContainsKey(full_objectname))
            {
                FileItem existitem = _netdisk_objectname_hash[full_objectname];
                if (existitem.Md5 == md5)
                {
                    if (!_netload_filelist.Contains(existitem)) _netload_filelist.AddLast(existitem);//add hash but not list
                    return;
                }
                else
                {
                    if (_netload_filelist.Contains(existitem))//del hash but not list
                    {
                        _netload_filelist.Remove(existitem);
                    }
                    //reload
                }
            }
            //search uploadlist
            UploadTask haveut;
            AsyncUploadTask havetask;
            if (_upload_ready_hash.Count > 0 && _upload_ready_hash.ContainsKey(short_objectname))
            {
                haveut = _upload_ready_hash[short_objectname];
                if (haveut.md5 == md5) return; //task exist
                //stop task
                _upload_ready_hash.Remove(short_objectname);//delete task
                _upload_ready_list.Remove(haveut);
            }
            else if (_uploading_namehash.Count > 0 && _uploading_namehash.ContainsKey(short_objectname))
            {
                haveut = _uploading_namehash[short_objectname];
                if (haveut.md5 == md5) return; //task exist
                //stop task
                havetask = _uploading_hash[haveut];
                havetask.stop();

                _uploading_hash.Remove(haveut);//delete task
                _uploading_namehash.Remove(short_objectname);
                _uploading_list.Remove(haveut);
            }

            // A path that does not exist is re-rooted under TempVar.ProjectPath: any ProjectPath
            // text is stripped and the prefix added, so "img/a.png" becomes ProjectPath +
            // "img/a.png". The result is not checked again.
            if (!System.IO.File.Exists(fullname))
            {
                fullname = TempVar.ProjectPath + fullname.Replace(TempVar.ProjectPath,"");
            }
            //create task
            UploadTask up = new UploadTask(fullname, TempVar.Pdata.ProjectHard.ID + "/" + short_objectname, short_objectname, md5, shared,false,reTryCount);
            _upload_ready_list.AddLast(up);//add task
            _upload_ready_hash.Add(up.keyObjectname, up);

            //create oweb task
            UploadTask up_oweb = new UploadTask(fullname, TempVar.Pdata.ProjectHard.ID + "/" + short_objectname, short_objectname, md5, shared, true,reTryCount);
            //search uploadlist
            if (_upload_ready_hash.Count > 0 && _upload_ready_hash.ContainsKey(up_oweb.keyObjectname))
            {
                haveut = _upload_ready_hash[up_oweb.keyObjectname];
                if (haveut.md5 == md5) return; //task exist
                                               //stop task
                _upload_ready_hash.Remove(up_oweb.keyObjectname);//delete task
                _upload_ready_list.Remove(haveut);
            }
            else if (_uploading_namehash.Count > 0 && _uploading_namehash.ContainsKey(up_oweb.keyObjectname))
            {
                haveut = _uploading_namehash[up_oweb.keyObjectname];
                if (haveut.md5 == md5) return; //task exist
                                               //stop task
                havetask = _uploading_hash[haveut];
                havetask.stop();

                _uploading_hash.Remove(haveut);//delete task
                _uploading_namehash.Remove(up_oweb.keyObjectname);
                _uploading_list.Remove(haveut);
            }

            // The web copy is queued right after the plain one, so under FIFO order the plain
            // upload starts first.
            _upload_ready_list.AddLast(up_oweb);//add task
            _upload_ready_hash.Add(up_oweb.keyObjectname, up_oweb);

            if (noNext) return;

            ProcessNextUploadTask();
            if (_on_upload_list_change != null) _on_upload_list_change();
        }

        /// <summary>
        /// Starts at most one task per call: it takes the head of the ready queue, moves it into
        /// all three running structures and begins the transfer. Nothing starts without user info,
        /// with an empty ready queue, with MaxUploadCount tasks already running, or while
        /// isUploadFull is set after error 19.
        /// </summary>
        private void ProcessNextUploadTask()
        {
            if (TempVar.uInfo == null)
                return;
            if (_upload_ready_list.Count <= 0 || _uploading_list.Count >= MaxUploadCount || isUploadFull)
                return;


            UploadTask up = _upload_ready_list.First.Value;
            _upload_ready_list.RemoveFirst();
            _upload_ready_hash.Remove(up.keyObjectname);

            AsyncUploadTask ta = new AsyncUploadTask();
            ta.eventError += new TaskEventHandler(aut_task_eventError);
            ta.eventProgress += new TaskEventHandler(aut_task_eventProgress);
            ta.eventSuccess += new TaskEventHandler(aut_task_eventSuccess);
            // Tag carries the UploadTask, so the shared handlers can tell which task an event
            // belongs to.
            ta.Tag = up;
            up.progress = 0;
            up.status = UploadTask.Statu.进行中;
            // All three running structures are filled before the transfer starts, so the handlers
            // find the task there when they remove it.
            _uploading_list.AddLast(up);
            _uploading_namehash.Add(up.keyObjectname, up);
            _uploading_hash.Add(up, ta);

            // Web tasks and shared tasks upload from the path; non-shared tasks upload the bytes
            // kept in the task.
            if (up.isOweb)
            {
                ta.uploadWeb(TempVar.uInfo.SessionId, up.fullpath, up.full_objectname, up.shared, "", 0);
            }
            else
            {
                if (up.shared)
                {
                    ta.upload(TempVar.uInfo.SessionId, up.fullpath, up.full_objectname, up.shared);
                }
                else
                {
                    ta.upload(TempVar.uInfo.SessionId, up.filedata, up.full_objectname, up.shared);
                }
            }
        }

        private void aut_task_eventProgress(TaskEvent t)
        {
            UploadTask ttag = (UploadTask)t.Task.Tag;
            TaskEventUploadProgress up = (TaskEventUploadProgress)t;

            // Example: 250 of 1000 gives 25, and the cast to int truncates any fraction.
            ttag.progress = (int)(up.CurrValue * 100 / up.MaxValue);
            if (_on_upload_task_progress != null) _on_upload_task_progress(ttag);
        }

        /// <summary>
        /// Clearing isUploadFull lets ProcessNextUploadTask start tasks again after an error 19.
        /// The size written to the net-disk list is the one reported in the success event.
        /// </summary>
        private void aut_task_eventSuccess(TaskEvent t)
        {
            isUploadFull = false;
            UploadTask ttag = (UploadTask)t.Task.Tag;
            ttag.progress = 100;
            ttag.status = UploadTask.Statu.完成;
            TaskEventUploadSuccess up = (TaskEventUploadSuccess)t;

            // Shared web uploads go only to the web finish list. Shared plain uploads and all
            // non-shared uploads are also added to the net-disk list, which replaces any entry
            // with the same name. The Contains checks keep each task object in a finish list only
            // once.
            if (ttag.shared)
            {
                if (ttag.isOweb)
                {
                    //for system os Statistics
                    if (!_upload_oweb_finish_list.Contains(ttag))
                    {
                        _upload_oweb_finish_list.AddLast(ttag);//add task
                    }
                }
                else
                {
                    AddToNetDiskList(new FileItem(ttag.full_objectname, (ulong)up.FileSize, ttag.md5, ttag.shared ? "1" : "0", false));
                    //for system os Statistics
                    if (!_upload_oshare_finish_list.Contains(ttag))
                    {
                        _upload_oshare_finish_list.AddLast(ttag);//add task
                    }
                }
            }
            else
            {
                //for user
                AddToNetDiskList(new FileItem(ttag.full_objectname, (ulong)up.FileSize, ttag.md5, ttag.shared ? "1" : "0", false));
                if (!_upload_ouser_finish_list.Contains(ttag))
                {
                    _upload_ouser_finish_list.AddLast(ttag);//add task
                }
            }



            //clear class
            _uploading_hash.Remove(ttag);//delete task
            // With the task gone from the running pool a slot is free, so the next ready task is
            // started.
            _uploading_namehash.Remove(ttag.keyObjectname);
            _uploading_list.Remove(ttag);
            //start next
            ProcessNextUploadTask();
            if (_on_upload_list_change != null) _on_upload_list_change();
        }

        private int error_connect_server_count;
        private int error_uploadError_count;
        /// <summary>
        /// Handles a failed upload. Error codes -2 and -4 raise the two counters behind
        /// isHasException, and code 19 sets isUploadFull, so no new upload starts until one
        /// succeeds.
        /// </summary>
        private void aut_task_eventError(TaskEvent t)
        {
            // Blocks the calling thread for ten seconds, then moves the task from the running pool
            // to the error list.
            System.Threading.Thread.Sleep(10000);
            TaskEventError er = (TaskEventError)t;

            UploadTask ttag = (UploadTask)t.Task.Tag;
            ttag.progress = 0;
            ttag.status = UploadTask.Statu.错误;
            _upload_error_list.AddLast(ttag);//add error

            _uploading_hash.Remove(ttag);//delete task
            _uploading_namehash.Remove(ttag.keyObjectname);
            _uploading_list.Remove(ttag);


            if(er.ErrCode == -2)
            {
                error_connect_server_count++;
            }
            else if(er.ErrCode == -4)
            {
                error_uploadError_count++;
            }
            else if(er.ErrCode == 19)
            {
                isUploadFull = true;//vip文件大小不够了，停止上传，会导致在飞文件报错，使在飞文件重试
            }


            // Once either counter reaches 10, the task stays in the error list and nothing else
            // starts from here. Otherwise a task is retried while reTryCount is below 3. The first
            // failure raises it from 0 to 1 and requeues it; after the fourth failure it is 3, the
            // task stays in the error list and the next ready task starts.
            if (isHasException())
            {
                return;
            }
            else
            {
                if (ttag.reTryCount < 3)
                {
                    ttag.reTryCount++;
                    ReStartErrorTask(ttag);
                }
                else
                {
                    ProcessNextUploadTask();
                    if (_on_upload_list_change != null) _on_upload_list_change();
                }
            }


        }


        private bool isUploadFull = false;

        public class DeleteTask
        {
            public FileItem fileItem;
            public bool deleteNativeFile;

            public DeleteTask(FileItem _fileitem, bool _deletenative)
            {
                fileItem = _fileitem;
                deleteNativeFile = _deletenative;
            }
        }

        static public int MaxDeleteCount = 5;
        /// <summary>
        /// The delete queue follows the upload pattern: a ready list and hash keyed by
        /// FileItem.Name, and a running list with a name-to-request map for the URL fetches in
        /// flight, capped at MaxDeleteCount.
        /// </summary>
        private LinkedList<DeleteTask> _delete_ready_list;
        private Dictionary<string, DeleteTask> _delete_ready_hash;
        private LinkedList<DeleteTask> _deleting_list;
        private Dictionary<string, AsyncFetchurlTask> _deleting_hash;

        /// <summary>
        /// Only names present in the net-disk list are accepted, and a name already waiting or in
        /// flight is ignored, so repeated calls queue one deletion.
        /// </summary>
        public void AddDeleteTask(FileItem item, bool deletenativefile)
        {
            if (!_netdisk_objectname_hash.ContainsKey(item.Name)) return;
            if (_delete_ready_hash.ContainsKey(item.Name)) return;//not need doagain
            if (_deleting_hash.ContainsKey(item.Name)) return;//not need doagain
            DeleteTask ut = new DeleteTask(item, deletenativefile);
            _delete_ready_list.AddLast(ut);
            _delete_ready_hash.Add(item.Name, ut);
            ProcessNextDeleteTask();
        }

        /// <summary>
        /// Like the upload side, each call starts at most one deletion.
        /// </summary>
        private void ProcessNextDeleteTask()
        {
            if (_delete_ready_list.Count <= 0 || _deleting_list.Count >= MaxDeleteCount)
                return;
            DeleteTask ut = _delete_ready_list.First.Value;

            _delete_ready_list.RemoveFirst();
            _delete_ready_hash.Remove(ut.fileItem.Name);

            // The request carries the hex-encoded name, the session id and the item's Shared
            // value.
            string url = WebClass.getBaseUrl() + "o_req_del_sign.php?filename=" + WebClass.StrToHex(ut.fileItem.Name) + "&sessionid=" + TempVar.uInfo.SessionId + "&shared=" + ut.fileItem.Shared;
            AsyncFetchurlTask ta = new AsyncFetchurlTask();
            ta.eventError += new TaskEventHandler(aft_task_eventError);
            ta.eventSuccess += new TaskEventHandler(aft_task_eventSuccess);
            ta.Tag = ut;
            _deleting_list.AddLast(ut);
            _deleting_hash.Add(ut.fileItem.Name, ta);

            ta.load(url, false, false);

            return;
        }

        private void aft_task_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl t_f = (TaskEventFetchurl)t;
            DeleteTask ut = (DeleteTask)t.Task.Tag;

            try
            {
                // The response is parsed as JSON, and only ret equal to "1" counts as success. Any
                // other value, a missing key or an exception thrown while parsing is treated as
                // failure.
                Hashtable o = WebClass.AllHashToString(WebClass.jsonToHash(t_f.content));
                if ((string)o["ret"] == "1")
                {
                    on_delete_file_success(ut);
                }
                else
                {
                    on_delete_file_failed(ut);
                }
            }
            catch
            {
                on_delete_file_failed(ut);
            }
        }

        private void aft_task_eventError(TaskEvent t)
        {
            on_delete_file_failed((DeleteTask)t.Task.Tag);
        }

        /// <summary>
        /// Only a confirmed deletion removes the entry from the net-disk list, which also lowers
        /// the used-byte total. The slot is then freed, the next deletion starts and the
        /// list-change event is raised.
        /// </summary>
        private void on_delete_file_success(DeleteTask item)//project
        {
            DelFromNetDiskList(item.fileItem);
            _deleting_hash.Remove(item.fileItem.Name);
            _deleting_list.Remove(item);
            ProcessNextDeleteTask();
            if (_on_upload_list_change != null) _on_upload_list_change();
        }

        /// <summary>
        /// A failed deletion is dropped, not retried: the entry stays in the net-disk list and can
        /// be queued again through AddDeleteTask. No change event is raised.
        /// </summary>
        private void on_delete_file_failed(DeleteTask item)//project
        {
            _deleting_hash.Remove(item.fileItem.Name);
            _deleting_list.Remove(item);
            ProcessNextDeleteTask();
        }
        //===================global function
        public int GetUpdloadNumber()
        {
            // Counts queued and running uploads; failed and finished ones are left out.
            return _upload_ready_list.Count + _uploading_list.Count;
        }

        /// <summary>
        /// Queues every game file as a shared upload with noNext set, so there is no start or event
        /// per file, then starts work with one ProcessNextUploadTask call. Files whose MD5 cannot
        /// be computed are skipped, and files already on the disk with the same MD5 are only
        /// recorded by AddUploadTask.
        /// </summary>
        public void ScanGameUsedFiles(bool nothis = false)//this body
        {
            if (!TempVar.Opening || TempVar.uInfo == null)
                return;

            if (!ProjectClass.canUpFile(nothis))
                return;

            List<MakePake_F.FileActive> lfa = MakePake_F.GameUserFiles();
            if (lfa == null) return;
            foreach (MakePake_F.FileActive item in lfa)
            {
                string imd5 = Utils.MD5(item.filePath);
                if (imd5 == null)
                    continue;
                AddUploadTask(item.filePath, item.objectname, imd5,true,0,true);
            }
            ProcessNextUploadTask();
        }

        /// <summary>
        /// Clears the completion tracking read by GetUploadRate and resets both error counters,
        /// which makes isHasException false and lets the error handler retry again. The queues and
        /// the net-disk list are left untouched.
        /// </summary>
        public void clearUploadList()
        {
            _netload_filelist.Clear();
            _upload_ouser_finish_list.Clear();
            _upload_oshare_finish_list.Clear();
            _upload_oweb_finish_list.Clear();
            error_connect_server_count = 0;
            error_uploadError_count = 0;
        }
    }
}
