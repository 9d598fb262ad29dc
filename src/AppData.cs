namespace MySpace.Model
{
	/// <summary>
	/// 一个软件或文件夹的记录,交给AppIcon显示
	/// </summary>
	public class AppData
	{
		public int ID { get; set; }  //id
		public bool isType { get; set; }    //类型 true软件 false文件夹
		public string FilePaths { get; set; }  //文件夹存储目录或者程序目录
		public bool isHaveLocalIcon { get; set; }  //是否使用本程序自带图标
		public string IconPath { get; set; }  //图标路径
		public string AppName { get; set; }   //显示名称
		/// <summary>
		/// AppBack and AppFontSize are strings; AppIcon parses them as an HTML colour and a float
		/// point size.
		/// </summary>
		public string AppBack { get; set; }  //软件背景颜色
		public string AppType { get; set; } //软件序号标记
		public string AppTypeName { get; set; } //软件类型,左侧选择栏
		public string AppFontSize { get; set; } //字体大小
	}
}
