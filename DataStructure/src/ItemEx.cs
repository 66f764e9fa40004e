/*
 * Pairs a display name with a tag object of any type.
 */
using System;

namespace DataStructure
{
    [Serializable]
    public struct itemEx
    {
        private string name;
        private object tag;

        public itemEx(string s, object o)
        {
            name = s;
            tag = o;
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        /// <summary>
        /// Returns only the name, so text shown for the item leaves out the tag. Because this is a
        /// struct, assignment makes a copy, and setting Name on a copy leaves the original
        /// unchanged.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
