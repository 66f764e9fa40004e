/*
 * Pairs an event command with an integer index in one mutable object. The constructor fills both
 * through the public properties, which store any value, null included.
 */
using System;
using DataStructure;

namespace MelvoBex.Control_F
{
   public class IndexEventCommand
    {
        private int index;
        private EventCommand eventCommand;
       public int Index
       {
           get { return index; }
           set { index = value; }
       }
       public EventCommand EventCommand
        {
            get { return eventCommand; }
            set { eventCommand = value; }
        }

       public IndexEventCommand(int index,EventCommand eventCommand)
        {
            this.Index = index;
            this.EventCommand = eventCommand;
        }
    }
}
