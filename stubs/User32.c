/* Stand-in for the Windows DestroyIcon (User32.dll), the one member of it that AppIcon calls.
   It frees the libgdiplus bitmap that the SHGetFileInfo stand-in (Shell32.c) hands out as an icon. */
int GdipDisposeImage(void *image);

int DestroyIcon(void *hIcon)
{
	return GdipDisposeImage(hIcon) == 0;
}
