/*
 * Holds a type prefix and an integer, built directly or parsed from a "type|value" string such as
 * "v|12".
 */
using System;

namespace MelvoBex.Control
{
    public class VarText
    {
        private string type;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        private int value;

        public int Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public VarText(string type, int value)
        {
            this.type = type;
            this.value = value;
        }


        /// <summary>
        /// Input without a '|' gives type "n" and value 0. A non-numeric second field makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public VarText(string msg)
        {
            string[] slist = msg.Split('|');
            if (slist == null || slist.Length < 2)
            {
                type = "n";
                value = 0;
            }
            else
            {
                type = slist[0];
                value = Convert.ToInt32(slist[1]);
            }
        }
    }
}
