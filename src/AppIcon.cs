using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
namespace IconBuild
{
	/// <summary>
	/// Tile for one AppData record. Left click launches FilePaths; right clicks and the delete
	/// badge are passed to the host as events.
	/// </summary>
	public class AppIcon : System.Windows.Forms.UserControl
	{
		public AppIcon(MySpace.Model.AppData a = null)
		{
			InitializeComponent();
			if(a != null)
			{
				// An AppBack that is not a valid HTML colour throws out of the constructor.
				appback = System.Drawing.ColorTranslator.FromHtml(a.AppBack);
				// A null or unparseable size keeps the 10pt default.
				appfontsize = float.TryParse(a.AppFontSize, out float size) ? size : appfontsize;
				AppName = a.AppName;
				AppType = a.AppType;
				AppTypeName = a.AppTypeName;
				FilePaths = a.FilePaths;
				IconPath = a.IconPath;
				ID = a.ID;
				isHaveLocalIcon = a.isHaveLocalIcon;
				isType = a.isType;
			}
		}


		public int ID { get; set; }  //id
		public bool isType { get; set; }    //类型 true软件 false文件夹
		public string FilePaths { get; set; }  //文件夹存储目录或者程序目录
		public bool isHaveLocalIcon { get; set; }  //是否使用本程序自带图标
		public string IconPath { get; set; }  //图标路径
		public string AppName { get; set; }   //显示名称
		private Color appback = System.Windows.Forms.Control.DefaultBackColor;  //软件背景颜色
		public Color AppBack { get { return appback; } set { appback = value; } }
		public string AppType { get; set; } //软件序号标记
		public string AppTypeName { get; set; } //软件类型,左侧选择栏

		private float appfontsize = 10f; //字体大小
		public float AppFontSize { get { return appfontsize; } set { appfontsize = value; } }


		public event ClickHandler LeftClick; //你在外部订阅的事件

		public event ClickHandler RightClick;

		public event ClickHandler DelClick;

		#region 获取显示图标

		//使用系统方式获取显示图标，无需读取后再转换
		[System.Runtime.InteropServices.DllImport("Shell32.dll", EntryPoint = "SHGetFileInfo")]
		private static extern uint SHGetFileInfo(
	string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi,
	uint cbfileInfo, uint uFlags);

		[System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "DestroyIcon")]
		private static extern bool DestroyIcon(IntPtr hIcon);

		private static uint SHGFI_ICON = 0x000000100;//获取文件图标
		private static uint SHGFI_LARGEICON = 0x000000000;//获取大图标

		private void AppIcon_Load(object sender, EventArgs e)
		{
			SetAppIcon();
			// A transparent back shows only its parent, so the badge is parented to the picture to
			// let the icon show around it.
			pb_del.Parent = this.pic_AppBackIcon;
		}
		private void SetAppIcon()
		{
			try
			{
				// With no name, the file name of FilePaths is shown, e.g. "notepad.exe" for
				// "/opt/none/notepad.exe".
				if (string.IsNullOrEmpty(AppName))
				{
					AppName = System.IO.Path.GetFileName(FilePaths);
				}
				// The shell icon is used only for an existing file with no own icon; folders fail
				// File.Exists and get none.
				if (isHaveLocalIcon == false && !string.IsNullOrEmpty(FilePaths) && System.IO.File.Exists(FilePaths))
				{
					SHFILEINFO sfi = new SHFILEINFO();
					SHGetFileInfo(FilePaths, 0, ref sfi, (uint)System.Runtime.InteropServices.Marshal.SizeOf(sfi), SHGFI_ICON | SHGFI_LARGEICON);
					using (Icon icon = Icon.FromHandle(sfi.hIcon))
					{
						this.pic_AppBackIcon.Image = icon.ToBitmap();
					}
					// Icon.FromHandle does not take ownership, so the handle is freed here after
					// ToBitmap has copied the pixels.
					DestroyIcon(sfi.hIcon);
				}
				else
				{  //使用指定图标
					if (!string.IsNullOrEmpty(IconPath))
					{
						if (System.IO.File.Exists(IconPath))
						{
							pic_AppBackIcon.Dock = DockStyle.Fill;
							pic_AppBackIcon.SizeMode = PictureBoxSizeMode.StretchImage;
							// The label is moved onto the filled picture so its transparent back
							// shows the image.
							this.lb_name.Parent = this.pic_AppBackIcon;

							// A file that is not an image throws here, and the catch hides the
							// picture.
							this.pic_AppBackIcon.Image = Image.FromFile(IconPath);



						}


					}
				}
			}
			catch
			{
				// On any failure the picture is hidden; finally still sets the name, font and
				// colours.
				this.pic_AppBackIcon.Visible = false;
			}
			finally
			{
				this.lb_name.Text = AppName;
				this.lb_name.Font = new Font("微软雅黑", appfontsize);
				this.lb_name.ForeColor = System.Drawing.ColorTranslator.FromHtml("251, 255, 204");
				this.BackColor = this.appback;
			}
		}
		#endregion




		/// <summary>
		/// LeftClick is raised only if the launch did not throw; any button other than left raises
		/// RightClick.
		/// </summary>
		private void AppIcon_MouseClick(object sender, MouseEventArgs e)
		{
			bool bOK = true;
			if (e.Button == MouseButtons.Left)
			{
				if (string.IsNullOrEmpty(this.FilePaths) == false)
				{
					try
					{

						// "program|arguments" starts program with the arguments; text after a
						// second '|' is dropped.
						string[] sWebs = this.FilePaths.Split('|');
						if (sWebs.Length > 1)
						{
							System.Diagnostics.Process.Start(sWebs[0], sWebs[1]);
						}
						else
						{
							System.Diagnostics.Process.Start(this.FilePaths);
						}
						new LoadAppSplash(this.BackColor).Show();
					}
					catch (Exception eE)
					{
						MessageBox.Show(eE.Message);
						bOK = false;
					}
				}
				if (LeftClick != null && bOK == true)
				{
					LeftClick(sender, new System.EventArgs(), this);
				}
			}
			else
			{
				if (RightClick != null)
				{
					RightClick(sender, new System.EventArgs(), this);
				}
			}
		}

		private void AppIcon_MouseEnter(object sender, EventArgs e)
		{
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		}

		private void AppIcon_MouseLeave(object sender, EventArgs e)
		{
			// MouseLeave also fires when the pointer moves onto a child, so the border is cleared
			// only once the pointer is outside the tile.
			if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
		}
		public bool isshowdel { get; set; }
		/// <summary>
		/// Keeps isshowdel in step with the badge, so hosts can toggle with !isshowdel.
		/// </summary>
		public void DelIcoShow(bool show)
		{
			isshowdel = show;
			pb_del.Visible = show;
		}



		private void pb_del_Click(object sender, EventArgs e)
		{
			if (DelClick != null)
			{
				DelClick(sender, e, this);
			}

		}

		private void AppIcon_MouseMove(object sender, MouseEventArgs e)
		{
		}


		private Point p;
		private void AppIcon_MouseDown(object sender, MouseEventArgs e)
		{
			p = e.Location;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pic_AppBackIcon;
		private System.Windows.Forms.Label lb_name;
		private System.Windows.Forms.PictureBox pb_del;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppIcon));
			this.pic_AppBackIcon = new System.Windows.Forms.PictureBox();
			this.lb_name = new System.Windows.Forms.Label();
			this.pb_del = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pic_AppBackIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pb_del)).BeginInit();
			this.SuspendLayout();
			// 
			// pic_AppBackIcon
			// 
			this.pic_AppBackIcon.BackColor = System.Drawing.Color.Transparent;
			this.pic_AppBackIcon.Location = new System.Drawing.Point(0, 0);
			this.pic_AppBackIcon.Name = "pic_AppBackIcon";
			this.pic_AppBackIcon.Size = new System.Drawing.Size(112, 87);
			this.pic_AppBackIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pic_AppBackIcon.TabIndex = 2;
			this.pic_AppBackIcon.TabStop = false;
			this.pic_AppBackIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AppIcon_MouseClick);
			this.pic_AppBackIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AppIcon_MouseDown);
			this.pic_AppBackIcon.MouseEnter += new System.EventHandler(this.AppIcon_MouseEnter);
			this.pic_AppBackIcon.MouseLeave += new System.EventHandler(this.AppIcon_MouseLeave);
			this.pic_AppBackIcon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AppIcon_MouseMove);
			// 
			// lb_name
			// 
			this.lb_name.AutoSize = true;
			this.lb_name.BackColor = System.Drawing.Color.Transparent;
			this.lb_name.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lb_name.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lb_name.Location = new System.Drawing.Point(3, 63);
			this.lb_name.MaximumSize = new System.Drawing.Size(105, 45);
			this.lb_name.MinimumSize = new System.Drawing.Size(105, 45);
			this.lb_name.Name = "lb_name";
			this.lb_name.Size = new System.Drawing.Size(105, 45);
			this.lb_name.TabIndex = 1;
			this.lb_name.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lb_name.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AppIcon_MouseClick);
			this.lb_name.MouseEnter += new System.EventHandler(this.AppIcon_MouseEnter);
			this.lb_name.MouseLeave += new System.EventHandler(this.AppIcon_MouseLeave);
			// 
			// pb_del
			// 
			this.pb_del.BackColor = System.Drawing.Color.Transparent;
			this.pb_del.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pb_del.Image = ((System.Drawing.Image)(resources.GetObject("pb_del.Image")));
			this.pb_del.Location = new System.Drawing.Point(62, 0);
			this.pb_del.Name = "pb_del";
			this.pb_del.Size = new System.Drawing.Size(50, 46);
			this.pb_del.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pb_del.TabIndex = 3;
			this.pb_del.TabStop = false;
			this.pb_del.Visible = false;
			this.pb_del.Click += new System.EventHandler(this.pb_del_Click);
			// 
			// AppIcon
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.lb_name);
			this.Controls.Add(this.pb_del);
			this.Controls.Add(this.pic_AppBackIcon);
			this.Name = "AppIcon";
			this.Size = new System.Drawing.Size(112, 112);
			this.Load += new System.EventHandler(this.AppIcon_Load);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AppIcon_MouseClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AppIcon_MouseDown);
			this.MouseEnter += new System.EventHandler(this.AppIcon_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.AppIcon_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AppIcon_MouseMove);
			((System.ComponentModel.ISupportInitialize)(this.pic_AppBackIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pb_del)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Handlers also get the tile itself, so one handler can serve many tiles.
		/// </summary>
		public delegate void ClickHandler(object sender, System.EventArgs e, AppIcon obj);
	}
}
