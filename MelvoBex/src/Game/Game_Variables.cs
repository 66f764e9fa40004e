using System.Collections.Generic;
using DataStructure;

namespace MelvoBex.Game
{
    /// <summary>
    /// A working copy of the project's number variables for the variable picker: names and the
    /// count are edited here and written back only when the picker applies them.
    /// </summary>
    public class Game_Variables
    {
        private List<GameVar.var> data = new List<GameVar.var>();

        public Game_Variables(List<GameVar.var> list)
        {
            foreach (GameVar.var v in list)
                data.Add(new GameVar.var(v.Value, v.Name));
        }

        public List<GameVar.var> getData()
        {
            return data;
        }

        public GameVar.var getVar(int index)
        {
            return data[index];
        }

        public string getVarName(int index)
        {
            return data[index].Name;
        }

        /// <summary>
        /// Renames one variable; an index past the end throws.
        /// </summary>
        public void setVar(int index, string name)
        {
            data[index].Name = name;
        }

        /// <summary>
        /// Grows the list with unnamed variables or cuts it to max, in place.
        /// </summary>
        public void setMax(int max)
        {
            if (max < data.Count) data.RemoveRange(max, data.Count - max);
            while (data.Count < max) data.Add(new GameVar.var(0, ""));
        }
    }
}
