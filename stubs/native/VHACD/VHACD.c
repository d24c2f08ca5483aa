/* Stand-in for the native convex decomposition library VHACD.dll (a small working replacement):
 * the entry points that 004_VHACDSharp P/Invokes. Compute does not decompose: it builds one convex
 * hull of all input points (incremental hull with a tolerance), so GetNConvexHulls answers 1 (0
 * for input without volume). GetConvexHull hands out a copy that the wrapper destroys once with
 * ConvexHull_DESTROY. Parameters are stored and read back; OpenCL is not available. */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define API __attribute__((visibility("default")))

typedef struct
{
    double *points;
    uint32_t *triangles;
    uint32_t nPoints, nTriangles;
    double volume, center[3];
} Hull;

typedef struct
{
    double concavity, alpha, beta, minVolumePerCH;
    uint32_t resolution, maxNumVerticesPerCH, planeDownsampling, convexhullDownsampling;
    uint32_t pca, mode, convexhullApproximation, oclAcceleration, maxConvexHulls;
    int projectHullVertices;
} Params;

typedef struct
{
    Hull *hull;
    volatile int cancel;
} Vhacd;

static void (*g_debug)(const char *);

/* ---- hull ---- */

static void hull_free(Hull *h)
{
    if (!h) return;
    free(h->points);
    free(h->triangles);
    free(h);
}

static Hull *hull_copy(const Hull *h)
{
    Hull *c = calloc(1, sizeof(Hull));
    *c = *h;
    c->points = malloc(3 * sizeof(double) * (h->nPoints + 1));
    c->triangles = malloc(3 * sizeof(uint32_t) * (h->nTriangles + 1));
    memcpy(c->points, h->points, 3 * sizeof(double) * h->nPoints);
    memcpy(c->triangles, h->triangles, 3 * sizeof(uint32_t) * h->nTriangles);
    return c;
}

typedef struct { int v[3]; double n[3], d; int alive; } Face;

static void sub(const double *a, const double *b, double *r) { for (int i = 0; i < 3; i++) r[i] = a[i] - b[i]; }
static void cross(const double *a, const double *b, double *r)
{
    r[0] = a[1] * b[2] - a[2] * b[1];
    r[1] = a[2] * b[0] - a[0] * b[2];
    r[2] = a[0] * b[1] - a[1] * b[0];
}
static double dot(const double *a, const double *b) { return a[0] * b[0] + a[1] * b[1] + a[2] * b[2]; }

/** Sets the plane of face f from its three vertices (normal (b-a)x(c-a), unit length). */
static void plane(Face *f, const double *p)
{
    double u[3], w[3];
    sub(p + 3 * f->v[1], p + 3 * f->v[0], u);
    sub(p + 3 * f->v[2], p + 3 * f->v[0], w);
    cross(u, w, f->n);
    double l = sqrt(dot(f->n, f->n));
    for (int i = 0; i < 3; i++) f->n[i] = l > 0 ? f->n[i] / l : 0;
    f->d = dot(f->n, p + 3 * f->v[0]);
    f->alive = 1;
}

static double dist_line(const double *p, int a, int b, int c)
{
    double u[3], w[3], r[3];
    sub(p + 3 * b, p + 3 * a, u);
    sub(p + 3 * c, p + 3 * a, w);
    cross(u, w, r);
    return dot(r, r);
}

/** Builds the hull of n points (xyz doubles); returns NULL when they span no volume or on cancel. */
static Hull *convex_hull(const double *p, int n, volatile int *cancel)
{
    if (n < 4) return NULL;
    double lo[3], hi[3], ext = 0;
    memcpy(lo, p, sizeof lo);
    memcpy(hi, p, sizeof hi);
    for (int i = 1; i < n; i++)
        for (int k = 0; k < 3; k++)
        {
            lo[k] = fmin(lo[k], p[3 * i + k]);
            hi[k] = fmax(hi[k], p[3 * i + k]);
        }
    for (int k = 0; k < 3; k++) ext = fmax(ext, hi[k] - lo[k]);
    double eps = 1e-9 * (ext > 0 ? ext : 1);

    /* initial tetrahedron: two far points, the farthest from their line, the farthest from that plane */
    int i0 = 0, i1 = 0, i2 = -1, i3 = -1;
    for (int i = 1; i < n; i++) if (p[3 * i] < p[3 * i0]) i0 = i;
    double best = 0, t[3];
    for (int i = 0; i < n; i++)
    {
        sub(p + 3 * i, p + 3 * i0, t);
        if (dot(t, t) > best) { best = dot(t, t); i1 = i; }
    }
    best = 0;
    for (int i = 0; i < n; i++)
    {
        double d = dist_line(p, i0, i1, i);
        if (d > best) { best = d; i2 = i; }
    }
    if (i2 < 0 || sqrt(best) <= eps * ext) return NULL;
    Face f0 = { .v = { i0, i1, i2 } };
    plane(&f0, p);
    best = 0;
    for (int i = 0; i < n; i++)
    {
        double d = fabs(dot(f0.n, p + 3 * i) - f0.d);
        if (d > best) { best = d; i3 = i; }
    }
    if (i3 < 0 || best <= eps) return NULL;

    int cap = 64, nf = 0;
    Face *f = malloc(cap * sizeof(Face));
    int tet[4][3] = { { i0, i1, i2 }, { i0, i3, i1 }, { i1, i3, i2 }, { i2, i3, i0 } };
    if (dot(f0.n, p + 3 * i3) - f0.d > 0) /* fourth point above the base: flip every face */
        for (int k = 0; k < 4; k++) { int s = tet[k][1]; tet[k][1] = tet[k][2]; tet[k][2] = s; }
    for (int k = 0; k < 4; k++)
    {
        memcpy(f[nf].v, tet[k], sizeof tet[k]);
        plane(&f[nf++], p);
    }

    int ecap = 64, *edges = malloc(ecap * 2 * sizeof(int));
    for (int i = 0; i < n; i++)
    {
        if (cancel && *cancel) { free(f); free(edges); return NULL; }
        if (i == i0 || i == i1 || i == i2 || i == i3) continue;
        const double *q = p + 3 * i;
        int ne = 0;
        for (int k = 0; k < nf; k++)
        {
            if (!f[k].alive || dot(f[k].n, q) - f[k].d <= eps) continue;
            f[k].alive = 0;
            for (int e = 0; e < 3; e++)
            {
                if (ne == ecap) edges = realloc(edges, (ecap *= 2) * 2 * sizeof(int));
                edges[2 * ne] = f[k].v[e];
                edges[2 * ne + 1] = f[k].v[(e + 1) % 3];
                ne++;
            }
        }
        if (!ne) continue;
        /* horizon: edges of the visible region whose reverse edge is not visible */
        for (int e = 0; e < ne; e++)
        {
            int a = edges[2 * e], b = edges[2 * e + 1], inner = 0;
            for (int g = 0; g < ne && !inner; g++) inner = edges[2 * g] == b && edges[2 * g + 1] == a;
            if (inner) continue;
            if (nf == cap) f = realloc(f, (cap *= 2) * sizeof(Face));
            f[nf].v[0] = a;
            f[nf].v[1] = b;
            f[nf].v[2] = i;
            plane(&f[nf++], p);
        }
        int m = 0; /* drop dead faces */
        for (int k = 0; k < nf; k++) if (f[k].alive) f[m++] = f[k];
        nf = m;
    }
    free(edges);

    /* output: used points renumbered, triangles, volume and centre of mass */
    int *map = malloc(n * sizeof(int));
    for (int i = 0; i < n; i++) map[i] = -1;
    Hull *h = calloc(1, sizeof(Hull));
    h->points = malloc(3 * sizeof(double) * n);
    h->triangles = malloc(3 * sizeof(uint32_t) * nf);
    for (int k = 0; k < nf; k++)
        for (int e = 0; e < 3; e++)
        {
            int v = f[k].v[e];
            if (map[v] < 0)
            {
                map[v] = (int)h->nPoints++;
                memcpy(h->points + 3 * map[v], p + 3 * v, 3 * sizeof(double));
            }
            h->triangles[3 * k + e] = (uint32_t)map[v];
        }
    h->nTriangles = (uint32_t)nf;
    double o[3] = { 0, 0, 0 };
    for (uint32_t j = 0; j < h->nPoints; j++) for (int k = 0; k < 3; k++) o[k] += h->points[3 * j + k] / h->nPoints;
    for (int k = 0; k < nf; k++)
    {
        double a[3], b[3], c[3], r[3];
        sub(p + 3 * f[k].v[0], o, a);
        sub(p + 3 * f[k].v[1], o, b);
        sub(p + 3 * f[k].v[2], o, c);
        cross(b, c, r);
        double v = dot(a, r) / 6;
        h->volume += v;
        for (int j = 0; j < 3; j++) h->center[j] += v * (o[j] + (a[j] + b[j] + c[j]) / 4);
    }
    for (int j = 0; j < 3; j++) h->center[j] = h->volume > 0 ? h->center[j] / h->volume : o[j];
    free(map);
    free(f);
    return h;
}

/* ---- VHACD object ---- */

API void *CreateVHACD(void) { return calloc(1, sizeof(Vhacd)); }
API void Cancel(Vhacd *v) { if (v) v->cancel = 1; }
API void Clean(Vhacd *v)
{
    if (!v) return;
    hull_free(v->hull);
    v->hull = NULL;
}
API void Release(Vhacd *v)
{
    Clean(v);
    free(v);
}

API int Compute(Vhacd *v, const float *points, uint32_t countPoints, const uint32_t *triangles,
                uint32_t countTriangles, Params *params)
{
    (void)triangles; (void)countTriangles; (void)params;
    if (!v || !points) return 0;
    Clean(v);
    v->cancel = 0;
    double *p = malloc(3 * sizeof(double) * (countPoints + 1));
    for (uint32_t i = 0; i < 3 * countPoints; i++) p[i] = points[i];
    v->hull = convex_hull(p, (int)countPoints, &v->cancel);
    free(p);
    if (g_debug) g_debug(v->hull ? "VHACD stand-in: one convex hull computed" : "VHACD stand-in: no hull");
    return v->hull != NULL;
}

API uint32_t GetNConvexHulls(Vhacd *v) { return v && v->hull ? 1 : 0; }
API void *GetConvexHull(Vhacd *v, uint32_t index) { return v && v->hull && index == 0 ? hull_copy(v->hull) : NULL; }
API double *ComputeCenterOfMass(Vhacd *v)
{
    static double zero[3];
    return v && v->hull ? v->hull->center : zero;
}
API int OCLInit(Vhacd *v, void *device) { (void)v; (void)device; return 0; }
API int OCLInit_Program(Vhacd *v, void *data) { (void)v; (void)data; return 0; }
API void *GetProgram(Vhacd *v) { (void)v; return NULL; }
API int OCLRelease(Vhacd *v) { (void)v; return 0; }
API void RegisterDebugCallback(void (*callback)(const char *)) { g_debug = callback; }

/* ---- ConvexHull ---- */

API void *ConvexHull_CREATE(void) { return calloc(1, sizeof(Hull)); }
API void ConvexHull_DESTROY(Hull *h) { hull_free(h); }
API double *ConvexHull_GetPoints(Hull *h) { return h ? h->points : NULL; }
API uint32_t *ConvexHull_GetTriangles(Hull *h) { return h ? h->triangles : NULL; }
API uint32_t ConvexHull_GetNPoints(Hull *h) { return h ? h->nPoints : 0; }
API uint32_t ConvexHull_GetNTriangles(Hull *h) { return h ? h->nTriangles : 0; }
API double ConvexHull_GetVolume(Hull *h) { return h ? h->volume : 0; }
API double *ConvexHull_GetCenter(Hull *h) { return h ? h->center : NULL; }
API void ConvexHull_SetVolume(Hull *h, double v) { if (h) h->volume = v; }

/** Resizes and keeps the data; the setters of points and triangles copy as many as the counts say. */
API void ConvexHull_SetNPoints(Hull *h, uint32_t n)
{
    if (!h) return;
    h->points = realloc(h->points, 3 * sizeof(double) * (n + 1));
    if (n > h->nPoints) memset(h->points + 3 * h->nPoints, 0, 3 * sizeof(double) * (n - h->nPoints));
    h->nPoints = n;
}
API void ConvexHull_SetNTriangles(Hull *h, uint32_t n)
{
    if (!h) return;
    h->triangles = realloc(h->triangles, 3 * sizeof(uint32_t) * (n + 1));
    if (n > h->nTriangles) memset(h->triangles + 3 * h->nTriangles, 0, 3 * sizeof(uint32_t) * (n - h->nTriangles));
    h->nTriangles = n;
}
API void ConvexHull_SetPoints(Hull *h, const double *p) { if (h && p && h->points) memcpy(h->points, p, 3 * sizeof(double) * h->nPoints); }
API void ConvexHull_SetTriangles(Hull *h, const uint32_t *t)
{
    if (h && t && h->triangles) memcpy(h->triangles, t, 3 * sizeof(uint32_t) * h->nTriangles);
}

/* ---- Parameters ---- */

API void *Parameters_CREATE(void)
{
    Params *p = calloc(1, sizeof(Params));
    p->concavity = 0.001;
    p->alpha = 0.05;
    p->beta = 0.05;
    p->minVolumePerCH = 0.0001;
    p->resolution = 100000;
    p->maxNumVerticesPerCH = 64;
    p->planeDownsampling = 4;
    p->convexhullDownsampling = 4;
    p->convexhullApproximation = 1;
    p->maxConvexHulls = 1024;
    p->projectHullVertices = 1;
    return p;
}
API void Parameters_DESTROY(Params *p) { free(p); }

#define PARAM(T, Name, field) \
    API void Parameters_Set##Name(Params *p, T v) { if (p) p->field = v; } \
    API T Parameters_Get##Name(Params *p) { return p ? p->field : 0; }
PARAM(double, Concavity, concavity)
PARAM(double, Alpha, alpha)
PARAM(double, Beta, beta)
PARAM(double, MinVolumePerCH, minVolumePerCH)
PARAM(uint32_t, Resolution, resolution)
PARAM(uint32_t, MaxNumVerticesPerCH, maxNumVerticesPerCH)
PARAM(uint32_t, PlaneDownsampling, planeDownsampling)
PARAM(uint32_t, ConvexHullDownsampling, convexhullDownsampling)
PARAM(uint32_t, PCA, pca)
PARAM(uint32_t, Mode, mode)
PARAM(uint32_t, ConvexhullApproximation, convexhullApproximation)
PARAM(uint32_t, OclAcceleration, oclAcceleration)
PARAM(uint32_t, MaxConvexHulls, maxConvexHulls)
PARAM(int, ProjectHullVertices, projectHullVertices)
