using System;
using System.Drawing;
using System.Windows.Forms;
namespace IconBuild
{
	/// <summary>
	/// 启动闪屏
	/// </summary>
	public class LoadAppSplash : Form
	{
		public LoadAppSplash(Color c)
		{
			InitializeComponent();
			this.BackColor = c;
		}
		void LoadAppSplash_Load(object sender, EventArgs e)
		{
			bw_loading.RunWorkerAsync();
		}
		void Bw_loadingDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			System.Threading.Thread.Sleep(1500);
		}
		void Bw_loadingRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			this.Dispose();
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
		private System.Windows.Forms.PictureBox pic_loading;
		private System.ComponentModel.BackgroundWorker bw_loading;
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadAppSplash));
			this.pic_loading = new System.Windows.Forms.PictureBox();
			this.bw_loading = new System.ComponentModel.BackgroundWorker();
			((System.ComponentModel.ISupportInitialize)(this.pic_loading)).BeginInit();
			this.SuspendLayout();
			// 
			// pic_loading
			// 
			this.pic_loading.BackColor = System.Drawing.Color.Transparent;
			this.pic_loading.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pic_loading.Image = ((System.Drawing.Image)(resources.GetObject("pic_loading.Image")));
			this.pic_loading.Location = new System.Drawing.Point(0, 0);
			this.pic_loading.Name = "pic_loading";
			this.pic_loading.Size = new System.Drawing.Size(145, 115);
			this.pic_loading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pic_loading.TabIndex = 0;
			this.pic_loading.TabStop = false;
			// 
			// bw_loading
			// 
			this.bw_loading.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Bw_loadingDoWork);
			this.bw_loading.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Bw_loadingRunWorkerCompleted);
			// 
			// LoadAppSplash
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.YellowGreen;
			this.ClientSize = new System.Drawing.Size(145, 115);
			this.Controls.Add(this.pic_loading);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "LoadAppSplash";
			this.Opacity = 0.8D;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LoadAppSplash";
			this.Load += new System.EventHandler(this.LoadAppSplash_Load);
			((System.ComponentModel.ISupportInitialize)(this.pic_loading)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
