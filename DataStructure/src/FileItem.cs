/*
 * Holds a file's name, size, MD5 string, a user string and a flag, all set together by the
 * constructor, with no binary read or write code.
 */
namespace DataStructure
{
    public class FileItem
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private ulong size;

        public ulong Size
        {
            get { return size; }
            set { size = value; }
        }
        private string md5;

        public string Md5
        {
            get { return md5; }
            set { md5 = value; }
        }
        private string user;

        /// <summary>
        /// Shared reads and writes the user field, which the constructor fills from its _user
        /// argument.
        /// </summary>
        public string Shared
        {
            get { return user; }
            set { user = value; }
        }
        private bool right;

        public bool Right
        {
            get { return right; }
            set { right = value; }
        }
        public FileItem(string _name, ulong _size, string _md5, string _user, bool _right)
        {
            name = _name;
            size = _size;
            md5 = _md5;
            right = _right;
            user = _user;
        }
    }
}
