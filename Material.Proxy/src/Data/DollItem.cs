using System.Collections;

namespace Material.Data
{
    /// <summary>
    /// 纸娃娃的一个部位。Id is the layer slot: the part number plus 20, so part 0 (the body) is
    /// the canvas slot 20. Hash maps a size (body) or a name id (other parts) to its resources.
    /// </summary>
    public class DollItem
    {
        public DollItem() { }

        public DollItem(int id, string name, Hashtable hash)
        {
            Id = id + 20;
            Name = name;
            Hash = hash;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public Hashtable Hash { get; set; }
    }
}
