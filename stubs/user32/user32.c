/*
 * user32.dll の代替（スタブ）です。Mono 上で Windows API の代わりに、
 * DCUtility が呼ぶ GetDCEx と ReleaseDC だけを libgdiplus のグラフィックスで提供します。
 */
#include <stddef.h>

/* mono 実行ファイルが公開する埋め込み関数です。 */
extern void *mono_image_loaded(const char *name);
extern void *mono_class_from_name(void *image, const char *name_space, const char *name);
extern void *mono_class_get_field_from_name(void *klass, const char *name);
extern void *mono_domain_get(void);
extern void *mono_class_vtable(void *domain, void *klass);
extern void mono_field_static_get_value(void *vtable, void *field, void *value);

/* libgdiplus の関数です。 */
extern int GdipCreateFromXDrawable_linux(unsigned long drawable, void *display, void **graphics);
extern int GdipDeleteGraphics(void *graphics);

/* libX11 の関数です。 */
extern int XQueryTree(void *display, unsigned long window, unsigned long *root, unsigned long *parent, unsigned long **children, unsigned int *count);
extern int XGetGeometry(void *display, unsigned long drawable, unsigned long *root, int *x, int *y, unsigned int *width, unsigned int *height, unsigned int *border, unsigned int *depth);
extern int XFree(void *data);

/* Mono の Windows Forms が使う X ディスプレイ接続（XplatUIX11.DisplayHandle）を返します。 */
static void *DisplayHandle(void)
{
    void *image = mono_image_loaded("System.Windows.Forms");
    void *klass = image == NULL ? NULL : mono_class_from_name(image, "System.Windows.Forms", "XplatUIX11");
    void *field = klass == NULL ? NULL : mono_class_get_field_from_name(klass, "DisplayHandle");
    void *vtable = field == NULL ? NULL : mono_class_vtable(mono_domain_get(), klass);
    void *display = NULL;

    if (vtable != NULL)
    {
        mono_field_static_get_value(vtable, field, &display);
    }

    return display;
}

/*
 * X ウィンドウ hwnd に描画するグラフィックスを、デバイスコンテキストとして返します。
 * DCX_WINDOW (1) では、Mono が hwnd（クライアント）を枠の内側に置いている場合、枠を持つ親ウィンドウに描画します。
 */
void *GetDCEx(void *hwnd, void *hrgnclip, unsigned int flags)
{
    void *display = DisplayHandle();
    void *graphics = NULL;
    unsigned long window = (unsigned long)hwnd;
    unsigned long root, parent, *children = NULL;
    unsigned int count, width, height, border, depth;
    int x = 0, y = 0;

    (void)hrgnclip;
    if (display == NULL)
    {
        return NULL;
    }

    if ((flags & 1) != 0 && XQueryTree(display, window, &root, &parent, &children, &count) != 0)
    {
        XFree(children);
        if (XGetGeometry(display, window, &root, &x, &y, &width, &height, &border, &depth) != 0 && (x != 0 || y != 0))
        {
            window = parent;
        }
    }

    if (GdipCreateFromXDrawable_linux(window, display, &graphics) != 0)
    {
        return NULL;
    }

    return graphics;
}

/* GetDCEx が返したグラフィックスを削除します。 */
int ReleaseDC(void *hwnd, void *hdc)
{
    (void)hwnd;
    return GdipDeleteGraphics(hdc) == 0;
}
