/*
 * Holds a per-user list of network disk file items, appended at the end and removed by item, plus
 * a string-keyed file item dictionary that starts empty.
 */
using System.Collections.Generic;
using MelvoBex.Widget;

namespace MelvoBex.Root {
    public class UserFileList {
        private Dictionary<string, DataStructure.FileItem> _md5fileitem_hash;
        private LinkedList<DataStructure.FileItem> _netdisk_fileList;

        public UserFileList() {
            _md5fileitem_hash = new Dictionary<string, DataStructure.FileItem>();
            _netdisk_fileList = new LinkedList<DataStructure.FileItem>();
        }

        public void AddToNetFileList(DataStructure.FileItem item) {
            _netdisk_fileList.AddLast(item);
        }
        /// <summary>
        /// Removes the first matching item; an absent item leaves the list unchanged.
        /// </summary>
        public void DelAtNetFileList(DataStructure.FileItem item) {
            _netdisk_fileList.Remove(item);
        }
    }
}
