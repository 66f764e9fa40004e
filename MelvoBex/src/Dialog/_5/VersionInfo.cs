/*
 * Shows the editor version from ProjectClass.ToolVersion on a single label; 确定 just closes the
 * window.
 */
using System;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Dialog._5
{
    /// <summary>
    /// 版本信息: the editor's version.
    /// </summary>
    public class VersionInfo : Form
    {
        public VersionInfo()
        {
            DialogLayout.Finish(this, "版本信息", 260, 100, DialogLayout.Button("确定", 0, 0, delegate { Close(); }),
                DialogLayout.Label("MelvoBex 版本：" + ProjectClass.ToolVersion, 12, 16));
        }
    }
}
