/*
 * Queues the project's data files for cloud upload when a user is logged in and has the cloud disk
 * on, and defines a response record whose status code decides success. UpdateSysFile only reads
 * login and settings state from TempVar and hands paths to TempVar.Files. Its static flag and
 * counter persist across calls.
 */
using System;
using System.Collections;
using System.Management;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CommunicationLibrary;
using DataStructure;
using MelvoBex;

namespace MelvoBex.Root
{
    public class CloudWeb
    {
        public static string ACCESS_KEY = "YOUR_ACCESS_KEY";
        public static string HOST = "oss.aliyuncs.com";
        private static int SaveIndex = 0;
        public static bool isUpSysFile = false;
        public static void UpdateSysFile()
        {
            // Returns early only when the project has no unsaved changes and an upload was already
            // queued. So the first call always goes on to the checks below, and later calls queue
            // only after edits.
            if (!ProjectClass.isProjectUnSave()&&isUpSysFile)
            {
                return;
            }
            try
            {
                if (TempVar.uInfo == null)
                {
                    return;//未登录时不更新
                }
                if (!TempVar.UserTR.IsOpenCloudDisk)
                {
                    return;
                }

                //以下内容为云端文件系统数据：
                //bin
                TempVar.Files.AddUploadTask(TempVar.ProjectPath + "\\Data\\Game.bin", "bin/Game.bin", false, true);

                TempVar.Files.AddUploadTask(TempVar.ProjectPath + "\\Data\\Story.bin", "bin/Story.bin", false, true);

                //other
                TempVar.Files.AddUploadTask(TempVar.ProjectPath + "\\Data\\Story.data", "other/Story" + SaveIndex % 10 + ".data", false, false);

                // Reached only if all three tasks were added without throwing. Story.data rotates
                // through ten slots, e.g. SaveIndex 13 writes other/Story3.data.
                isUpSysFile = true;
                SaveIndex++;

            }
            catch
            {

            }
        }

        public struct C_Response
        {
            public string httpv;
            public string code;
            public string msg;
            public Hashtable header;

            public C_Response(string httpv, string code, string msg, Hashtable header)
            {
                this.httpv = httpv;
                this.code = code;
                this.msg = msg;
                this.header = header;
            }

            public bool IsSuccess()
            {
                // Parses the status text on each call. A 2xx code such as "204" is success and
                // "302" is not; a null code converts to 0 and fails.
                return Convert.ToInt32(code) >= 200 && Convert.ToInt32(code) < 300;
            }
        }
    }
}
