/*
 * Holds the picture control passed to its constructor and adds no behavior of its own.
 */
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Root;

namespace MelvoBex.Control_F.BladeControl_F
{
    public class BladePic_F
    {
        private Control.BladeControl.BladePic main;
        public BladePic_F(Control.BladeControl.BladePic pic)
        {
            main = pic;
        }
    }
}
