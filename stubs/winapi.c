/*
 * Stand-in for Windows' user32.dll and gdi32.dll, for running the receiver under Mono on X11.
 * It is not those libraries: it holds only the members the receiver calls.
 *   keybd_event, mouse_event: print one line to stdout per call (the keyboard and mouse device).
 *   MapVirtualKey: returns 0.
 *   CreateDC("DISPLAY"), BitBlt: copy what the X display shows into the destination graphics;
 *   DeleteDC frees what CreateDC made.
 * Built twice, as libuser32.so and libgdi32.so; stubs/App.config maps the DLL names onto them.
 */
#include <stdint.h>
#include <stdio.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

/* libgdiplus, the graphics library under Mono's System.Drawing */
typedef struct { uint32_t version; void *callback; int suppress_thread; int suppress_codecs; } GdiplusStartupInput;
int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, void *output);
int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, void **graphics);
int GdipDeleteGraphics(void *graphics);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
int GdipDrawImageRectI(void *graphics, void *image, int x, int y, int width, int height);
int GdipDisposeImage(void *image);
int GdipGetDC(void *graphics, void **hdc);
int GdipReleaseDC(void *graphics, void *hdc);

#define PIXEL_FORMAT_32BPP_ARGB 0x0026200A

static Display *display;

void keybd_event(uint8_t vk, uint8_t scan, int32_t flags, int32_t extra)
{
    printf("keybd_event %d %s\n", vk, (flags & 2) ? "up" : "down");
    fflush(stdout);
}

void mouse_event(int32_t flags, int32_t dx, int32_t dy, int32_t data, int32_t extra)
{
    printf("mouse_event %d\n", flags);
    fflush(stdout);
}

int32_t MapVirtualKey(int32_t code, int32_t map_type)
{
    return 0;
}

/* The display's device context: a GDI+ graphics on the X root window. */
void *CreateDC(const char *driver, const char *device, const char *output, void *init)
{
    GdiplusStartupInput input = { 1, NULL, 0, 0 };
    uintptr_t token;
    void *graphics = NULL;
    if (display == NULL)
        display = XOpenDisplay(NULL);
    if (display == NULL || GdiplusStartup(&token, &input, NULL) != 0)
        return NULL;
    GdipCreateFromXDrawable_linux(DefaultRootWindow(display), display, &graphics);
    return graphics;
}

int DeleteDC(void *hdc)
{
    return GdipDeleteGraphics(hdc) == 0;
}

/* Copies the screen's rectangle at (src_x, src_y) onto dest at (x, y); the raster operation is
 * always a plain copy. */
int BitBlt(void *dest, int x, int y, int width, int height, void *src, int src_x, int src_y, int32_t rop)
{
    void *bitmap = NULL;
    int row, col, status;
    XImage *image;
    if (display == NULL)
        return 0;
    image = XGetImage(display, DefaultRootWindow(display), src_x, src_y, width, height, AllPlanes, ZPixmap);
    if (image == NULL)
        return 0;
    for (row = 0; row < height; row++)
        for (col = 0; col < width; col++)
            image->data[row * image->bytes_per_line + col * 4 + 3] = (char)0xff; /* X leaves alpha 0 */
    status = GdipCreateBitmapFromScan0(width, height, image->bytes_per_line, PIXEL_FORMAT_32BPP_ARGB,
                                       (unsigned char *)image->data, &bitmap);
    if (status == 0) {
        GdipReleaseDC(dest, dest); /* a graphics whose HDC is out refuses to draw */
        status = GdipDrawImageRectI(dest, bitmap, x, y, width, height);
        GdipGetDC(dest, &dest);
        GdipDisposeImage(bitmap);
    }
    XDestroyImage(image);
    return status == 0;
}
