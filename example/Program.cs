/*
 * Opens a 500 by 300 window whose flow panel holds one AppIcon tile per command-line argument.
 * Each tile gets the same blue background and font size 10.
 */
using System;
using System.Windows.Forms;
using MySpace.Model;

namespace IconBuild.Example
{
	/// <summary>
	/// 宿主示例:每个命令行参数一个磁贴
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Form window = new Form { Text = "IconBuild", Width = 500, Height = 300 };
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
			window.Controls.Add(panel);
			foreach (string path in args)
			{
				AppIcon tile = new AppIcon(new AppData { FilePaths = path, AppBack = "#336699", AppFontSize = "10" });
				// Right-clicking a tile toggles its delete badge, and clicking the badge disposes
				// that tile.
				tile.RightClick += (sender, e, t) => t.DelIcoShow(!t.isshowdel);
				tile.DelClick += (sender, e, t) => t.Dispose();
				panel.Controls.Add(tile);
			}
			Application.Run(window);
		}
	}
}
