/* Stand-in for gdi32.dll and FastTool.dll on Linux under Mono (stubs/, not the product's code).
 *
 * GraphicTool.dll.config maps both libraries to the libdrawshim.so that the build makes from this
 * file. Only the exports that GraphicTool calls are here. Under Mono, Graphics.GetHdc() hands
 * out libgdiplus' own GpGraphics* as the "HDC" and marks the Graphics busy, so every drawing call
 * releases it, draws with the libgdiplus flat API and locks it again for the caller's ReleaseHdc.
 * R2_NOT (invert, used by the rubber band so that drawing twice erases) has no GDI+ counterpart:
 * it strokes with cairo's DIFFERENCE operator in white on the graphics' cairo context, the second
 * field of libgdiplus' struct _Graphics. Font.ToHfont() hands out the GpFont*, which the contour
 * value labels draw with. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>

typedef int GpStatus;
typedef void GpGraphics, GpPen, GpBrush, GpFont;
typedef struct { int X, Y; } POINT;                 /* System.Drawing.Point */
typedef struct { double X, Y; } PointD;             /* ContourTool.Data.PointD */
typedef struct { float X, Y, Width, Height; } RectF;
extern GpStatus GdipGetDC(GpGraphics *g, void **hdc);
extern GpStatus GdipReleaseDC(GpGraphics *g, void *hdc);
extern GpStatus GdipSaveGraphics(GpGraphics *g, unsigned int *state);
extern GpStatus GdipRestoreGraphics(GpGraphics *g, unsigned int state);
extern GpStatus GdipSetClipRectI(GpGraphics *g, int x, int y, int w, int h, int combineMode);
extern GpStatus GdipCreatePen1(uint32_t argb, float width, int unit, GpPen **pen);
extern GpStatus GdipSetPenDashStyle(GpPen *pen, int style);
extern GpStatus GdipDeletePen(GpPen *pen);
extern GpStatus GdipDrawLinesI(GpGraphics *g, GpPen *pen, const POINT *pts, int n);
extern GpStatus GdipCreateSolidFill(uint32_t argb, GpBrush **brush);
extern GpStatus GdipDeleteBrush(GpBrush *brush);
extern GpStatus GdipFillRectangleI(GpGraphics *g, GpBrush *brush, int x, int y, int w, int h);
extern GpStatus GdipFillPolygonI(GpGraphics *g, GpBrush *brush, const POINT *pts, int n, int fillMode);
extern GpStatus GdipDrawString(GpGraphics *g, const uint16_t *text, int length, const GpFont *font,
                               const RectF *layout, const void *format, const GpBrush *brush);
typedef void cairo_t;                               /* cairo, declared here: no headers needed */
extern void cairo_save(cairo_t *), cairo_restore(cairo_t *), cairo_new_path(cairo_t *), cairo_stroke(cairo_t *);
extern void cairo_set_operator(cairo_t *, int), cairo_set_antialias(cairo_t *, int);
extern void cairo_set_source_rgb(cairo_t *, double, double, double), cairo_set_line_width(cairo_t *, double);
extern void cairo_move_to(cairo_t *, double, double), cairo_line_to(cairo_t *, double, double);
#define CAIRO_OPERATOR_DIFFERENCE 23
#define CAIRO_ANTIALIAS_NONE 1
struct gp_graphics_head { int backend; cairo_t *ct; };

#define R2_NOT 6
#define R2_COPYPEN 13
#define NULL_BRUSH 5
#define UNIT_PIXEL 2
#define COMBINE_INTERSECT 1
#define UNLOCK(h) GdipReleaseDC((h), (h))
#define RELOCK(h) do { void *_h; GdipGetDC((h), &_h); } while (0)

/* ---- gdi32: pens, brushes and the state of each device context ---- */
enum { OBJ_PEN = 0x4E4550, OBJ_BRUSH = 0x485242 };    /* tags that no GpFont* begins with */
typedef struct { int type, style, width, isnull, stock; uint32_t color; } GdiObj;
static GdiObj null_brush = { OBJ_BRUSH, 0, 0, 1, 1, 0 };
static GdiObj white_brush = { OBJ_BRUSH, 0, 0, 0, 1, 0xFFFFFF };   /* a new DC's brush and pen */
static GdiObj black_pen = { OBJ_PEN, 0, 1, 0, 1, 0 };
typedef struct { void *hdc; GdiObj *pen, *brush; int rop2, bkmode, cx, cy; } DcState;
#define MAX_DC 64
static DcState dcs[MAX_DC];
static int next_dc;

static DcState *dc(void *hdc)
{
    for (int i = 0; i < MAX_DC; i++) if (dcs[i].hdc == hdc) return &dcs[i];
    DcState *s = &dcs[next_dc];                      /* the oldest entry makes room */
    next_dc = (next_dc + 1) % MAX_DC;
    *s = (DcState){ hdc, &black_pen, &white_brush, R2_COPYPEN, 2, 0, 0 };
    return s;
}
static uint32_t argb(uint32_t colorref)              /* COLORREF 0x00BBGGRR to 0xFFRRGGBB */
{
    return 0xFF000000u | ((colorref & 0xFF) << 16) | (colorref & 0xFF00) | ((colorref >> 16) & 0xFF);
}
static GdiObj *new_obj(int type, int style, int width, uint32_t color)
{
    GdiObj *o = calloc(1, sizeof *o);
    o->type = type; o->style = style; o->width = width; o->color = color;
    return o;
}
void *CreatePen(int style, int width, uint32_t color) { return new_obj(OBJ_PEN, style, width, color); }
void *CreateSolidBrush(uint32_t color) { return new_obj(OBJ_BRUSH, 0, 0, color); }
void *GetStockObject(int i) { return i == NULL_BRUSH ? &null_brush : NULL; }
/* A font handle from Font.ToHfont() is the Font's own GpFont*, which the Font frees. */
int DeleteObject(void *h) { GdiObj *o = h; if (o && !o->stock && (o->type == OBJ_PEN || o->type == OBJ_BRUSH)) free(o); return 1; }
void *SelectObject(void *hdc, void *h)
{
    DcState *s = dc(hdc); GdiObj *o = h, *old;
    if (!o) return NULL;
    if (o->type == OBJ_PEN) { old = s->pen; s->pen = o; } else { old = s->brush; s->brush = o; }
    return old;
}
int SetROP2(void *hdc, int mode) { DcState *s = dc(hdc); int old = s->rop2; s->rop2 = mode; return old; }
int SetBkMode(void *hdc, int mode) { DcState *s = dc(hdc); int old = s->bkmode; s->bkmode = mode; return old; }
int MoveToEx(void *hdc, int x, int y, POINT *old)
{
    DcState *s = dc(hdc);
    if (old) { old->X = s->cx; old->Y = s->cy; }
    s->cx = x; s->cy = y;
    return 1;
}

/* Strokes with the DC's pen: inverted under R2_NOT, else in the pen's colour and dash style. */
static void stroke(void *hdc, const POINT *pts, int n, int closed)
{
    DcState *s = dc(hdc);
    int width = s->pen->width < 1 ? 1 : s->pen->width;
    if (s->pen->isnull || n < 2) return;
    if (s->rop2 == R2_NOT) {
        cairo_t *ct = ((struct gp_graphics_head *)hdc)->ct;
        cairo_save(ct);
        cairo_set_antialias(ct, CAIRO_ANTIALIAS_NONE);
        cairo_set_operator(ct, CAIRO_OPERATOR_DIFFERENCE);
        cairo_set_source_rgb(ct, 1, 1, 1);
        cairo_set_line_width(ct, width);
        cairo_new_path(ct);
        cairo_move_to(ct, pts[0].X + 0.5, pts[0].Y + 0.5);
        for (int i = 1; i < n; i++) cairo_line_to(ct, pts[i].X + 0.5, pts[i].Y + 0.5);
        if (closed) cairo_line_to(ct, pts[0].X + 0.5, pts[0].Y + 0.5);
        cairo_stroke(ct);
        cairo_restore(ct);
        return;
    }
    GpPen *pen = NULL;
    UNLOCK(hdc);
    GdipCreatePen1(argb(s->pen->color), (float)width, UNIT_PIXEL, &pen);
    if (s->pen->style >= 1 && s->pen->style <= 4) GdipSetPenDashStyle(pen, s->pen->style);
    GdipDrawLinesI(hdc, pen, pts, n);
    if (closed) { POINT back[2] = { pts[n - 1], pts[0] }; GdipDrawLinesI(hdc, pen, back, 2); }
    GdipDeletePen(pen);
    RELOCK(hdc);
}
/* Fills with the DC's brush unless it is the null brush or the mode inverts. */
static void fill(void *hdc, const POINT *pts, int n, int isRect)
{
    DcState *s = dc(hdc);
    GpBrush *brush = NULL;
    if (s->brush->isnull || s->rop2 == R2_NOT || n < 3) return;
    UNLOCK(hdc);
    GdipCreateSolidFill(argb(s->brush->color), &brush);
    if (isRect) GdipFillRectangleI(hdc, brush, pts[0].X, pts[0].Y, pts[2].X - pts[0].X + 1, pts[2].Y - pts[0].Y + 1);
    else GdipFillPolygonI(hdc, brush, pts, n, 0);
    GdipDeleteBrush(brush);
    RELOCK(hdc);
}
int LineTo(void *hdc, int x, int y)
{
    DcState *s = dc(hdc);
    POINT p[2] = { { s->cx, s->cy }, { x, y } };
    stroke(hdc, p, 2, 0);
    s->cx = x; s->cy = y;
    return 1;
}
int Polyline(void *hdc, const POINT *pts, int n) { stroke(hdc, pts, n, 0); return 1; }
int Polygon(void *hdc, const POINT *pts, int n) { fill(hdc, pts, n, 0); stroke(hdc, pts, n, 1); return 1; }
int Rectangle(void *hdc, int l, int t, int r, int b)
{
    POINT p[4] = { { l, t }, { r - 1, t }, { r - 1, b - 1 }, { l, b - 1 } };   /* GDI leaves out r and b */
    fill(hdc, p, 4, 1);
    stroke(hdc, p, 4, 1);
    return 1;
}

/* ---- FastTool: matrix {m11, m12, m21, m22, dx, dy}, x' = x m11 + y m21 + dx, y' = x m12 + y m22 + dy ---- */
static double M[6] = { 1, 0, 0, 1, 0, 0 };
void FastSetMatrixElements(const double *e) { memcpy(M, e, sizeof M); }
POINT FastTransformPoint1(PointD p)
{
    POINT r = { (int)lround(p.X * M[0] + p.Y * M[2] + M[4]), (int)lround(p.X * M[1] + p.Y * M[3] + M[5]) };
    return r;
}
PointD FastTransformPoint2(POINT p)
{
    PointD r = { p.X * M[0] + p.Y * M[2] + M[4], p.X * M[1] + p.Y * M[3] + M[5] };
    return r;
}
void FastTransformPoints1(int n, const PointD *in, POINT *out) { for (int i = 0; i < n; i++) out[i] = FastTransformPoint1(in[i]); }
void FastTransformPoints2(int n, const POINT *in, PointD *out) { for (int i = 0; i < n; i++) out[i] = FastTransformPoint2(in[i]); }

/* A draw session: each line's attributes and its points in pixels, clipped to the session's rectangle. */
typedef struct { int set, isShow, color, zOrder, count; double value; POINT *pts; } Line;
typedef struct { double m[6]; int lineCount; Line *lines; int cl, ct, cr, cb; } Drawing;
static Drawing drawings[4];

void FastTerminateDraw(int id)
{
    Drawing *d = &drawings[id];
    for (int i = 0; i < d->lineCount; i++) free(d->lines[i].pts);
    free(d->lines);
    d->lines = NULL; d->lineCount = 0;
}
void FastInitializeDraw(int id, const double *e, int pointCount, int lineCount, int cl, int ct, int cr, int cb)
{
    Drawing *d = &drawings[id];
    (void)pointCount;
    FastTerminateDraw(id);                           /* a session may be started again without ending it */
    memcpy(d->m, e, sizeof d->m);
    d->lineCount = lineCount;
    d->lines = calloc(lineCount > 0 ? lineCount : 1, sizeof(Line));
    d->cl = cl; d->ct = ct; d->cr = cr; d->cb = cb;
}
void FastSetLineInfo1(int id, int index, int isShow, int color, int zOrder, double value)
{
    Line *l = &drawings[id].lines[index];
    l->set = 1; l->isShow = isShow != 0; l->color = color; l->zOrder = zOrder; l->value = value;
}
void FastSetLineInfo2(int id, int index, int n, const PointD *pds)
{
    Drawing *d = &drawings[id];
    Line *l = &d->lines[index];
    double saved[6];
    memcpy(saved, M, sizeof M);
    memcpy(M, d->m, sizeof M);
    free(l->pts);
    l->pts = malloc(sizeof(POINT) * (n > 0 ? n : 1));
    l->count = n;
    FastTransformPoints1(n, pds, l->pts);
    memcpy(M, saved, sizeof M);
}
static int shown(const Line *l, int isShow) { return l->set && l->pts && l->isShow == (isShow != 0); }
static unsigned int clip(Drawing *d, void *hdc)
{
    unsigned int state = 0;
    UNLOCK(hdc);
    GdipSaveGraphics(hdc, &state);
    GdipSetClipRectI(hdc, d->cl, d->ct, d->cr - d->cl, d->cb - d->ct, COMBINE_INTERSECT);
    RELOCK(hdc);
    return state;
}
static void unclip(void *hdc, unsigned int state) { UNLOCK(hdc); GdipRestoreGraphics(hdc, state); RELOCK(hdc); }

/* Lines whose shown flag is isShow, lower z-order first, each in its colour. */
void FastDrawAllLines(int id, void *hdc, int isShow, int penWidth)
{
    Drawing *d = &drawings[id];
    DcState *s = dc(hdc);
    GdiObj *oldPen = s->pen, pen = { OBJ_PEN, 0, penWidth, 0, 1, 0 };
    unsigned int state = clip(d, hdc);
    s->pen = &pen;
    for (int z = 0; z <= 2; z++)
        for (int i = 0; i < d->lineCount; i++) {
            Line *l = &d->lines[i];
            if (!shown(l, isShow) || l->zOrder != z) continue;
            pen.color = (uint32_t)l->color;
            stroke(hdc, l->pts, l->count, 0);
        }
    s->pen = oldPen;
    unclip(hdc, state);
}
/* Each line's value, written distR pixels above the middle of its middle segment. Returns where the last label went. */
POINT FastDrawAllContourValues(int id, void *hdc, int isShow, int textColor, void *hFont, int fontHeight, int distR)
{
    Drawing *d = &drawings[id];
    POINT last = { 0, 0 };
    GpBrush *brush = NULL;
    unsigned int state = clip(d, hdc);
    UNLOCK(hdc);
    GdipCreateSolidFill(argb((uint32_t)textColor), &brush);
    for (int i = 0; i < d->lineCount; i++) {
        Line *l = &d->lines[i];
        char text[32];
        uint16_t wide[32];
        int n;
        if (!shown(l, isShow)) continue;
        n = snprintf(text, sizeof text, "%g", l->value);
        for (int k = 0; k < n; k++) wide[k] = (uint16_t)(unsigned char)text[k];
        int m = (l->count - 1) / 2, m2 = l->count > 1 ? m + 1 : m;
        last.X = (l->pts[m].X + l->pts[m2].X) / 2;
        last.Y = (l->pts[m].Y + l->pts[m2].Y) / 2;
        RectF at = { (float)last.X, (float)(last.Y - distR - fontHeight), 0, 0 };
        GdipDrawString(hdc, wide, n, hFont, &at, NULL, brush);
    }
    GdipDeleteBrush(brush);
    RELOCK(hdc);
    unclip(hdc, state);
    return last;
}
