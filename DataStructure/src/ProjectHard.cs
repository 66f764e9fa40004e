/*
 * Holds project identity fields: two id strings, an int version, a time string and a release flag.
 * There is no constructor and no binary read or write code, so a new instance has null strings, 0
 * and false.
 */
using System;

namespace DataStructure
{
    [Serializable]
    public class ProjectHard
    {

        private string iD;

        public string ID
        {
            get { return iD; }
            set { iD = value; }
        }
        private string uID;

        public string UID
        {
            get { return uID; }
            set { uID = value; }
        }
        private int version;

        public int Version
        {
            get { return version; }
            set { version = value; }
        }
        private string time;

        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        private bool isRelease;

        public bool IsRelease
        {
            get { return isRelease; }
            set { isRelease = value; }
        }
    }
}
