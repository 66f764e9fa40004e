using System.Collections.Generic;
using DataStructure;

namespace MelvoBex.Game
{
    /// <summary>
    /// A working copy of the project's string variables for the string picker: names and the count
    /// are edited here and written back only when the picker applies them.
    /// </summary>
    public class Game_String
    {
        private List<GameStr.Str> data = new List<GameStr.Str>();

        public Game_String(List<GameStr.Str> list)
        {
            foreach (GameStr.Str s in list)
                data.Add(new GameStr.Str(s.Value, s.Name));
        }

        public List<GameStr.Str> getData()
        {
            return data;
        }

        public GameStr.Str getVar(int index)
        {
            return data[index];
        }

        public string getVarName(int index)
        {
            return data[index].Name;
        }

        /// <summary>
        /// Renames one string; an index past the end throws.
        /// </summary>
        public void setVar(int index, string name)
        {
            data[index].Name = name;
        }

        /// <summary>
        /// Grows the list with unnamed strings or cuts it to max, in place.
        /// </summary>
        public void setMax(int max)
        {
            if (max < data.Count) data.RemoveRange(max, data.Count - max);
            while (data.Count < max) data.Add(new GameStr.Str("", ""));
        }
    }
}
