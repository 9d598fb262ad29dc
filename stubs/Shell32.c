/* Stand-in for the Windows shell's SHGetFileInfo (Shell32.dll), the one member that AppIcon calls.
   There is no Windows shell here: it answers every file with a plain large-icon-sized (32 x 32) bitmap
   made by libgdiplus, whose handle Mono's Icon.FromHandle takes as the icon. */
typedef struct
{
	void *hIcon;
} SHFILEINFO;

int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
int GdipGetImageGraphicsContext(void *image, void **graphics);
int GdipGraphicsClear(void *graphics, unsigned int color);
int GdipDeleteGraphics(void *graphics);

unsigned int SHGetFileInfo(const char *pszPath, unsigned int dwFileAttributes, SHFILEINFO *psfi, unsigned int cbFileInfo, unsigned int uFlags)
{
	void *bitmap = 0, *graphics = 0;
	if (GdipCreateBitmapFromScan0(32, 32, 0, 0x26200A /* PixelFormat32bppARGB */, 0, &bitmap) != 0)
	{
		return 0;
	}
	GdipGetImageGraphicsContext(bitmap, &graphics);
	GdipGraphicsClear(graphics, 0xFF808080);
	GdipDeleteGraphics(graphics);
	psfi->hIcon = bitmap;
	return 1;
}
