/*
 * Keeps messages in an in-memory Hashtable, storing a DeepCopy of each value, and keeps images or
 * raw bytes as files named by key in a folder under the user's application data. Every disk call
 * rebuilds the folder path and makes sure the folder exists. Add_Image saves under the lowercased
 * key, while Get_Byte and Cache_Exits test the key as given, so only lowercase keys match saved
 * images.
 */
using System;
using System.IO;
using DataStructure;
using RENVALOR.AsyncTask;
using MelvoBex.Root;
using System.Collections;

namespace MelvoBex.Mall
{
    public class ResCache
    {
        System.Collections.Hashtable hash;
        public ResCache()
        {
            hash = new System.Collections.Hashtable();
        }

        public void Add_Msg(string key, object value)
        {
            hash[key] = ProjectClass.DeepCopy(value);
        }

        public object Get_Msg(string key)
        {
            return hash[key];
        }


        public void Add_Image(string key, byte[] image)
        {
            string savePath = getSavePath();
            FileClass.ByteToFile(savePath + key.ToLower(), image);
        }

        public void Add_Image(string key, System.Drawing.Image image)
        {
            string savePath = getSavePath();
            try
            {
                // An existing file is never overwritten, and errors while saving are swallowed.
                if(File.Exists(savePath+key.ToLower()))return;
                image.Save(savePath + key.ToLower());
            }
            catch { }
        }

        public byte[] Get_Byte(string key)
        {
            string savePath = getSavePath();
            if (File.Exists(savePath + key))
            {
                return  FileClass.FileToByte(savePath + key);
            }
            else
                return null;
        }
        public bool Cache_Exits(string key)
        {
            string savePath = getSavePath();
            return File.Exists(savePath + key);
        }

        public System.Drawing.Image Get_Image(string key)
        {
            string savePath = getSavePath();
            if (File.Exists(savePath + key))
            {
                return ImageClass.loadImage(savePath + key.ToLower());
            }
            else
                return null;
        }

        public string getSavePath()
        {
            string savePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\CALRANOR\\AVGOrange\\";
            FileClass.BulidDir(savePath);
            return savePath;
        }

        /// <summary>
        /// Returns the live table, so changes the caller makes show up in the cache.
        /// </summary>
        public System.Collections.Hashtable getCacheHash()
        {
            return hash;
        }
    }
}
