/*
 * xUnit tests that host AppIcon tiles in real forms and check what they show and which events they
 * raise. Each test instance gets a fresh temporary directory, and Dispose disposes every hosting
 * form and then deletes that directory. Host shows the form and pumps messages so the tile's
 * loading and layout run before any assertion. WaitFor polls for up to five seconds for work that
 * finishes outside the call, such as a started process or a splash closing. The nested Tile
 * subclass reaches protected handlers, so tests can simulate clicks and hovers without real input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySpace.Model;
using Xunit;

namespace IconBuild.Tests
{
	public class AppIconTests : IDisposable
	{
		/// <summary>
		/// 宿主点击、悬停磁贴时引发的是控件自己的事件
		/// </summary>
		class Tile : AppIcon
		{
			public Tile(AppData a) : base(a)
			{
			}
			public void Press(MouseButtons button)
			{
				// Sends a single click at point (5,5) with the given button.
				OnMouseClick(new MouseEventArgs(button, 1, 5, 5, 0));
			}
			public void Hover(bool enter)
			{
				if (enter)
				{
					OnMouseEnter(EventArgs.Empty);
				}
				else
				{
					OnMouseLeave(EventArgs.Empty);
				}
				// Pumps messages so work queued by the enter or leave handlers runs before the
				// caller checks the border.
				Application.DoEvents();
			}
			public void ClickDelete()
			{
				// Finds the delete badge by name among nested controls and raises its Click;
				// indexing throws if no pb_del exists.
				InvokeOnClick(Controls.Find("pb_del", true)[0], EventArgs.Empty);
			}
		}

		readonly List<Form> hosts = new List<Form>();
		/// <summary>
		/// A unique folder per test instance keeps the files of different tests apart.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public AppIconTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			hosts.ForEach(f => f.Dispose());
			Directory.Delete(dir, true);
		}

		Tile Host(AppData a)
		{
			Form host = new Form();
			Tile tile = new Tile(a);
			host.Controls.Add(tile);
			hosts.Add(host);
			host.Show();
			Application.DoEvents();
			return tile;
		}

		static T Find<T>(Control tile, string name) where T : Control
		{
			// Searches nested children too; an index exception means no control of that name
			// exists.
			return (T)tile.Controls.Find(name, true)[0];
		}

		static bool WaitFor(Func<bool> done)
		{
			// After the deadline one last check decides the result, so false means the condition
			// was still unmet after five seconds.
			DateTime end = DateTime.Now.AddSeconds(5);
			while (!done() && DateTime.Now < end)
			{
				// Pumping messages lets timers and form events fire while polling.
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return done();
		}

		[Fact]
		public void TileShowsNameFontSizeAndColourOfItsRecord()
		{
			Tile tile = Host(new AppData { AppName = "记事本", AppBack = "#336699", AppFontSize = "14", FilePaths = "/opt/none/notepad.exe" });
			Label name = Find<Label>(tile, "lb_name");
			Assert.Equal("记事本", name.Text);
			Assert.Equal(14f, name.Font.Size);
			Assert.Equal(ColorTranslator.FromHtml("#336699"), tile.BackColor);
			// Without AppName, the label is expected to fall back to the file name of FilePaths,
			// and without AppFontSize to size 10.
			Tile unnamed = Host(new AppData { AppBack = "#336699", FilePaths = "/opt/none/notepad.exe" });
			Assert.Equal("notepad.exe", Find<Label>(unnamed, "lb_name").Text);
			Assert.Equal(10f, Find<Label>(unnamed, "lb_name").Font.Size);
			Assert.Equal(tile.BackColor, unnamed.BackColor);
		}

		[Fact]
		public void OwnPictureFillsTheTileAndOneThatIsNoImageIsHidden()
		{
			string png = Path.Combine(dir, "pic.png");
			new Bitmap(8, 8).Save(png, ImageFormat.Png);
			// With isHaveLocalIcon set, the picture at IconPath is expected to stretch over the
			// whole tile, with the name label placed inside it.
			Tile tile = Host(new AppData { AppName = "图片", isHaveLocalIcon = true, IconPath = png });
			PictureBox pic = Find<PictureBox>(tile, "pic_AppBackIcon");
			Assert.True(pic.Visible);
			Assert.Equal(new Size(8, 8), pic.Image.Size);
			Assert.Equal(DockStyle.Fill, pic.Dock);
			Assert.Equal(PictureBoxSizeMode.StretchImage, pic.SizeMode);
			Assert.Same(pic, Find<Label>(tile, "lb_name").Parent);

			string text = Path.Combine(dir, "pic.txt");
			File.WriteAllText(text, "no image");
			// A file that is not an image must leave the picture hidden instead of failing.
			Assert.False(Find<PictureBox>(Host(new AppData { isHaveLocalIcon = true, IconPath = text }), "pic_AppBackIcon").Visible);
		}

		[Fact]
		public void TileOfAnExistingFileShowsItsShellIcon()
		{
			// /bin/sh serves as a file that exists; its shell icon is expected at 32 by 32.
			PictureBox pic = Find<PictureBox>(Host(new AppData { FilePaths = "/bin/sh" }), "pic_AppBackIcon");
			Assert.True(pic.Visible);
			Assert.Equal(new Size(32, 32), pic.Image.Size);
		}

		[Fact]
		public void LeftClickStartsTheProgramWithSplashAndRaisesLeftClick()
		{
			string made = Path.Combine(dir, "made");
			// Text after '|' is expected to be passed as arguments, here running sh -c to create a
			// marker file that proves the program started.
			Tile tile = Host(new AppData { AppBack = "#205080", FilePaths = "/bin/sh|-c \"echo > " + made + "\"" });
			AppIcon clicked = null;
			tile.LeftClick += (s, e, o) => clicked = o;
			tile.Press(MouseButtons.Left);
			Assert.Same(tile, clicked);
			// A splash form in the tile's background colour is expected to be open right after the
			// click.
			Assert.Contains(Application.OpenForms.OfType<LoadAppSplash>(), f => f.BackColor == tile.BackColor);
			Assert.True(WaitFor(() => File.Exists(made)));

			string script = Path.Combine(dir, "app.sh");
			// An executable script path with no '|' checks that a plain path starts as well.
			File.WriteAllText(script, "#!/bin/sh\necho > " + script + ".ran\n");
			System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
			Host(new AppData { FilePaths = script }).Press(MouseButtons.Left);
			Assert.True(WaitFor(() => File.Exists(script + ".ran")));
		}

		[Fact]
		public void LeftClickWithoutPathStillRaisesLeftClick()
		{
			Tile tile = Host(new AppData { AppName = "空" });
			AppIcon clicked = null;
			tile.LeftClick += (s, e, o) => clicked = o;
			tile.Press(MouseButtons.Left);
			Assert.Same(tile, clicked);
		}

		[Fact]
		public void MissingProgramShowsItsErrorAndRaisesNoLeftClick()
		{
			Tile tile = Host(new AppData { FilePaths = Path.Combine(dir, "none.exe") });
			bool clicked = false, shown = false;
			tile.LeftClick += (s, e, o) => clicked = true;
			// Press blocks while the error box is open, so this timer closes any form other than
			// the host and the splash and records that one appeared.
			Timer closer = new Timer { Interval = 300 };
			closer.Tick += (s, e) =>
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != tile.ParentForm && !(f is LoadAppSplash));
				if (box != null)
				{
					shown = true;
					box.Close();
				}
			};
			closer.Start();
			tile.Press(MouseButtons.Left);
			closer.Dispose();
			Assert.True(shown);
			Assert.False(clicked);
		}

		[Fact]
		public void RightClickRaisesRightClickOnly()
		{
			Tile tile = Host(new AppData { AppName = "右键" });
			AppIcon right = null, left = null;
			tile.RightClick += (s, e, o) => right = o;
			tile.LeftClick += (s, e, o) => left = o;
			tile.Press(MouseButtons.Right);
			Assert.Same(tile, right);
			Assert.Null(left);
		}

		[Fact]
		public void DeleteBadgeShowsHidesAndRaisesDelClick()
		{
			Tile tile = Host(new AppData { AppName = "删除" });
			PictureBox badge = Find<PictureBox>(tile, "pb_del");
			tile.DelIcoShow(true);
			Assert.True(badge.Visible);
			Assert.True(tile.isshowdel);
			AppIcon deleted = null;
			tile.DelClick += (s, e, o) => deleted = o;
			tile.ClickDelete();
			Assert.Same(tile, deleted);
			tile.DelIcoShow(false);
			Assert.False(badge.Visible);
		}

		[Fact]
		public void HoverBorderStaysUntilThePointerLeavesTheTile()
		{
			Tile tile = Host(new AppData { AppName = "悬停" });
			tile.Hover(true);
			Assert.Equal(BorderStyle.FixedSingle, tile.BorderStyle);
			// While the pointer is still over the tile, as when it moves onto a child control, a
			// leave event must keep the border.
			Cursor.Position = tile.PointToScreen(new Point(50, 50));
			tile.Hover(false);
			Assert.Equal(BorderStyle.FixedSingle, tile.BorderStyle);
			// Only once the pointer is outside the tile's bounds does a leave event clear the
			// border.
			Cursor.Position = tile.PointToScreen(new Point(500, 500));
			tile.Hover(false);
			Assert.Equal(BorderStyle.None, tile.BorderStyle);
		}

		[Fact]
		public void SplashShowsInItsColourAndClosesItself()
		{
			LoadAppSplash splash = new LoadAppSplash(Color.Teal);
			splash.Show();
			Assert.Equal(Color.Teal, splash.BackColor);
			// The splash is expected to close and dispose itself within the five-second wait.
			Assert.True(WaitFor(() => splash.IsDisposed));
		}
	}
}
