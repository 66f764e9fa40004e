/*
 * Holds one record that pairs a copied map with the selected and top indices and an operation
 * type.
 */
using DataStructure;

namespace MelvoBex.Root {

    public class RecordItem
    {

        public MapInfo mapInfo;
        public int selectIndex;
        public int topIndex;
        public OpType opType;

        public RecordItem() { }
        public RecordItem(MapInfo map, int index, int topI, OpType op)
        {
            // Stores the result of ProjectClass.DeepCopy rather than the caller's map reference.
            mapInfo = (MapInfo)ProjectClass.DeepCopy(map);
            selectIndex = index;
            topIndex = topI;
            opType = op;
        }

    }
}
