/*
 * Helpers for drag-and-drop and custom drawing in a WinForms TreeView. During a drag,
 * getDragOverNode tracks the node under the pointer and clears the previous node's highlight,
 * getTargeNode finds the drop target, isPartent rejects drops into a node's own subtree, and
 * scrollMove scrolls when the pointer nears the top or bottom edge. TreeDrawNode paints the
 * highlight for the current node during owner drawing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Obvario;

namespace MelvoBex.Root
{
    public class TreeClass
    {
        [DllImport("user32.dll")]
        //发送消息
        static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// 设置节点背景色和前景色
        /// </summary>
        /// <param name="tn">所要设置的节点</param>
        /// <param name="back">背景色</param>
        /// <param name="fore">前景色</param>
        public void setNodeColor(TreeNode tn,Color back,Color fore)
        {
            if (tn == null)
                return;

            tn.BackColor = back;
            tn.ForeColor = fore;
        }

        /// <summary>
        /// 把鼠标位置转为控件里的坐标
        /// </summary>
        /// <param name="tv">控件</param>
        /// <param name="x">当前鼠标X</param>
        /// <param name="y">当前鼠标Y</param>
        /// <returns>控件坐标</returns>
        public Point getClientPoint(TreeView tv,int x,int y)
        {
            return tv.PointToClient(new Point(x, y));
        }

        /// <summary>
        /// 提拽过程中获得鼠标所经过的节点（突出当前经过的节点）
        /// </summary>
        /// <param name="sender">控件</param>
        /// <param name="e">事件参数</param>
        /// <param name="tn">节点</param>
        /// <returns>正在经过的节点</returns>
        public TreeNode getDragOverNode(object sender, DragEventArgs e, TreeNode tn)
        {
            //鼠标箭头到控件里的坐标
            Point p = getClientPoint((TreeView)sender, e.X, e.Y);

            //如果经过的节点与上一个不同
            if (tn!= ((TreeView)sender).GetNodeAt(p)&&((TreeView)sender).GetNodeAt(p)!=null)
            {
                //如果上一个节点存在，则去掉突出
                    if(tn!=null)
                    {
                        // The previous node's highlight is cleared by setting it back to white,
                        // whatever colour it had before.
                        tn.BackColor=Color.White;
                    }
                tn = ((TreeView)sender).GetNodeAt(p);
            }
            // The node is unchanged when the pointer is over the same node or over empty space, so
            // the caller must store the returned node and pass it back in on the next drag-over.
            return tn;
        }

        public void TreeDrawNode(DrawTreeNodeEventArgs e,TreeNode tn,bool isStart,Color backColor)
        {
            if (e.Node == null) return;
            Rectangle bounds = e.Bounds;//通过e参数知道当前绘制的是哪个节点

            // Default drawing stays on, so the fill below is an extra paint on top of it.
            e.DrawDefault = true;
            if (isStart)
            {
                // Only the tracked node is highlighted, and only while isStart is true; its
                // BackColor is also set to the same blue.
                if(e.Node==tn)
                {
                    e.Node.BackColor = Color.FromArgb(51, 153, 255);
		            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(51, 153, 255)), e.Bounds);
                }
            }
        }

        /// <summary>
        /// 判断移动的节点是否为经过节点的父类
        /// </summary>
        ///<param name="moveNode">移动节点</param>
        ///<param name="targeNode">经过节点</param>
        /// <returns>布尔值</returns>
        public bool isPartent(TreeNode moveNode, TreeNode targeNode)
        {
            // Returns false when moveNode is an ancestor of targeNode, found by walking up the
            // parent chain, and returns true once the chain reaches a root node. targeNode itself
            // is not compared with moveNode.
            if (targeNode.Parent == null)
            {
                return true;
            }
            else
            {
                if (targeNode.Parent == moveNode)
                {
                    return false;
                }
                return isPartent(moveNode, targeNode.Parent);
            }
        }

        public TreeNode getTargeNode(Object sender, DragEventArgs e)
        {
            // e.X and e.Y are in screen coordinates, so they are converted to the control's client
            // coordinates before the hit test.
            Point mouse = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
            TreeNode state_targe = ((TreeView)sender).GetNodeAt(mouse);
            return state_targe;
        }

        /// <summary>
        /// TV在附近可以鼠标下滚动
        /// </summary>
        public void scrollMove(object sender,DragEventArgs e)
        {
            Point point = ((TreeView)sender).PointToClient(Cursor.Position);
            // The edge zones are 20 pixels deep; the current cursor position is used, not the
            // coordinates in e.
            if (point.Y + 20 > ((TreeView)sender).Height)
            {
                // Message 0x0115 is sent with wParam 1 near the bottom edge and with 0 near the
                // top edge below.
                SendMessage(((TreeView)sender).Handle, 0x0115, 1, 0);
            }
            else if (point.Y < 20)
            {
                SendMessage(((TreeView)sender).Handle, 0x0115, 0, 0);
            }
        }
    }
}
