/* Stand-in for the CAD kernel DtkApiWrapper.dll (not rebuilt): the entry points that LorneNex
 * P/Invokes on the app's CAD import path (001_LorneNex/src, reached from CAD2VR/CADImport).
 * It reads ASCII STL only: OpenDocument gives a document whose root component (a part, named after
 * the file without extension) holds one mesh node with the file's facets: every facet gives three
 * vertices, each carrying the facet normal as written. Any other file is refused with
 * dtkErrorUnknownFileType (a missing one with dtkErrorFileNotExist). It starts whatever serial it
 * gets and writes no key. Getters of things an STL never carries (layers, PMI, textures,
 * materials, bodies, metadata) answer "none": count 0, null handle, dtkErrorAttributeNotFound.
 * Handles are reference counted: a getter hands out a new reference, and every *_DESTROY drops
 * one, so LorneNex may dispose whatever it gets. Strings cross as UTF-16 (CharSet.Unicode). */
#define _GNU_SOURCE
#include <locale.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define API __attribute__((visibility("default")))

/* DtkErrorStatus values used here (001_LorneNex/src/DtkErrorStatus.cs). */
enum
{
    NoError = 0, ErrUnknownFileType = -30, ErrFileNotExist = -28, ErrEmptyFile = -34,
    ErrNullPointer = -1003, ErrOutOfRange = -1005, ErrAttributeNotFound = -1009
};

/* Node type of a mesh node (NodeCrawler.MeshNodeType) and component type of a part. */
enum { NodeTypeMesh = 2, ComponentTypePart = 1 };

typedef uint16_t u16;

/* ---- reference-counted objects ---- */

typedef struct Obj Obj;
struct Obj
{
    int refs;
    void (*fin)(Obj *);
};

static void *obj_new(size_t size, void (*fin)(Obj *))
{
    Obj *o = calloc(1, size);
    o->refs = 1;
    o->fin = fin;
    return o;
}

static void *ref(void *p)
{
    if (p) __atomic_add_fetch(&((Obj *)p)->refs, 1, __ATOMIC_SEQ_CST);
    return p;
}

static void unref(void *p)
{
    Obj *o = p;
    if (o && __atomic_sub_fetch(&o->refs, 1, __ATOMIC_SEQ_CST) == 0)
    {
        if (o->fin) o->fin(o);
        free(o);
    }
}

/* ---- UTF-16 helpers ---- */

static size_t u16len(const u16 *s)
{
    size_t n = 0;
    while (s && s[n]) n++;
    return n;
}

static u16 *u16dupn(const u16 *s, size_t n)
{
    u16 *d = malloc((n + 1) * sizeof(u16));
    if (n) memcpy(d, s, n * sizeof(u16));
    d[n] = 0;
    return d;
}

/** UTF-8 (or plain ASCII) bytes to a new UTF-16 string. */
static u16 *u16from8(const char *s, size_t n)
{
    u16 *d = malloc((n + 1) * sizeof(u16));
    size_t k = 0;
    for (size_t i = 0; i < n;)
    {
        unsigned c = (unsigned char)s[i++];
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        for (; more && i < n; more--) c = (c << 6) | ((unsigned char)s[i++] & 0x3F);
        if (c >= 0x10000)
        {
            c -= 0x10000;
            d = realloc(d, (n + 2 + k) * sizeof(u16));
            d[k++] = (u16)(0xD800 | (c >> 10));
            c = 0xDC00 | (c & 0x3FF);
        }
        d[k++] = (u16)c;
    }
    d[k] = 0;
    return d;
}

/** UTF-16 to a new UTF-8 string (file paths). */
static char *u8from16(const u16 *s)
{
    size_t n = u16len(s);
    char *d = malloc(n * 3 + 1), *p = d;
    for (size_t i = 0; i < n; i++)
    {
        unsigned c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | c >> 6); *p++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { *p++ = (char)(0xE0 | c >> 12); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else { *p++ = (char)(0xF0 | c >> 18); *p++ = (char)(0x80 | ((c >> 12) & 0x3F)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
    }
    *p = 0;
    return d;
}

/* ---- object kinds ---- */

typedef struct { Obj h; u16 *s; } Str;          /* s == NULL: no value (IsNull) */
typedef struct { Obj h; int type, i; } Val;     /* type 1: int */
typedef struct { Obj h; int c[4], has; } Rgb;
typedef struct { Obj h; double v[3]; } Vec;      /* Dtk_Pnt and Dtk_Dir */
typedef struct { Obj h; int v; } Int32;
typedef struct { Obj h; unsigned v; } Id;
typedef struct { Obj h; double o[3], x[3], y[3], z[3], scale; } Transfo;
typedef struct { u16 *key; int type, i; } Attr;
typedef struct { Obj h; int n; Attr a[16]; } Info;

typedef struct Mesh Mesh;
typedef struct { Obj h; Mesh *owner; } MeshFace;  /* borrowed: LorneNex never destroys it */
struct Mesh
{
    Obj h;
    int nv, cap;
    double *pos, *nrm;
    MeshFace face;
    Info *info;
};

typedef struct { Obj h; u16 *name; int type; unsigned id; Mesh *mesh; Info *info; } Node;
typedef struct { Obj h; u16 *name, *nodeName; unsigned id; Mesh *mesh; Info *info; } Comp;
typedef struct { Obj h; Comp *root; } Doc;
typedef struct { Obj h; Mesh *mesh; } Graph;
typedef struct { Obj h; int n; Obj **items; char *chars; } Tab;
typedef struct { Obj h; } Plain;                 /* an object that holds nothing */

static void str_fin(Obj *o) { free(((Str *)o)->s); }
static void info_fin(Obj *o)
{
    Info *in = (Info *)o;
    for (int i = 0; i < in->n; i++) free(in->a[i].key);
}
static void mesh_fin(Obj *o)
{
    Mesh *m = (Mesh *)o;
    free(m->pos);
    free(m->nrm);
    unref(m->info);
}
static void node_fin(Obj *o)
{
    Node *n = (Node *)o;
    free(n->name);
    unref(n->mesh);
    unref(n->info);
}
static void comp_fin(Obj *o)
{
    Comp *c = (Comp *)o;
    free(c->name);
    free(c->nodeName);
    unref(c->mesh);
    unref(c->info);
}
static void doc_fin(Obj *o) { unref(((Doc *)o)->root); }
static void graph_fin(Obj *o) { unref(((Graph *)o)->mesh); }
static void tab_fin(Obj *o)
{
    Tab *t = (Tab *)o;
    for (int i = 0; t->items && i < t->n; i++) unref(t->items[i]);
    free(t->items);
    free(t->chars);
}

static Str *str_new(u16 *owned) { Str *s = obj_new(sizeof(Str), str_fin); s->s = owned; return s; }
static Info *info_new(void) { return obj_new(sizeof(Info), info_fin); }
static Rgb *rgb_none(void)
{
    Rgb *r = obj_new(sizeof(Rgb), NULL);
    for (int i = 0; i < 4; i++) r->c[i] = -1;
    return r;
}
static Vec *vec_new(double x, double y, double z)
{
    Vec *v = obj_new(sizeof(Vec), NULL);
    v->v[0] = x; v->v[1] = y; v->v[2] = z;
    return v;
}
static Mesh *mesh_new(void)
{
    Mesh *m = obj_new(sizeof(Mesh), mesh_fin);
    m->face.h.refs = 1;
    m->face.owner = m;
    m->info = info_new();
    return m;
}

/* ---- ASCII STL reader ---- */

typedef struct { const char *p, *end; char tok[128]; } Lexer;

static int next_token(Lexer *lx)
{
    while (lx->p < lx->end && (*lx->p == ' ' || *lx->p == '\t' || *lx->p == '\r' || *lx->p == '\n')) lx->p++;
    size_t n = 0;
    while (lx->p < lx->end && !(*lx->p == ' ' || *lx->p == '\t' || *lx->p == '\r' || *lx->p == '\n'))
    {
        if (n + 1 >= sizeof lx->tok) { strcpy(lx->tok, "?"); return 0; }
        lx->tok[n++] = *lx->p++;
    }
    lx->tok[n] = 0;
    return n > 0;
}

static int expect(Lexer *lx, const char *word) { return next_token(lx) && strcasecmp(lx->tok, word) == 0; }

static int read_numbers(Lexer *lx, double *out)
{
    static locale_t c_locale;
    if (!c_locale) c_locale = newlocale(LC_ALL_MASK, "C", (locale_t)0);
    for (int i = 0; i < 3; i++)
    {
        char *e;
        if (!next_token(lx)) return 0;
        out[i] = strtod_l(lx->tok, &e, c_locale); /* '.' whatever the process locale */
        if (*e) return 0;
    }
    return 1;
}

/** Reads "rest of line" after the current position (the solid's name), trimmed. */
static void read_line(Lexer *lx, const char **s, size_t *n)
{
    while (lx->p < lx->end && (*lx->p == ' ' || *lx->p == '\t')) lx->p++;
    *s = lx->p;
    while (lx->p < lx->end && *lx->p != '\n' && *lx->p != '\r') lx->p++;
    *n = (size_t)(lx->p - *s);
    while (*n && ((*s)[*n - 1] == ' ' || (*s)[*n - 1] == '\t')) (*n)--;
}

static void mesh_add(Mesh *m, const double *v, const double *nrm)
{
    if (m->nv == m->cap)
    {
        m->cap = m->cap ? m->cap * 2 : 96;
        m->pos = realloc(m->pos, (size_t)m->cap * 3 * sizeof(double));
        m->nrm = realloc(m->nrm, (size_t)m->cap * 3 * sizeof(double));
    }
    memcpy(m->pos + 3 * m->nv, v, 3 * sizeof(double));
    memcpy(m->nrm + 3 * m->nv, nrm, 3 * sizeof(double));
    m->nv++;
}

/** Parses an ASCII STL buffer into m; returns 0 when the text is not ASCII STL. */
static int parse_stl(const char *buf, size_t len, Mesh *m, u16 **solidName)
{
    Lexer lx = { buf, buf + len, { 0 } };
    if (memchr(buf, 0, len) || !expect(&lx, "solid")) return 0;
    const char *s;
    size_t n;
    read_line(&lx, &s, &n);
    if (n) *solidName = u16from8(s, n);
    while (next_token(&lx))
    {
        double nrm[3], v[3];
        if (strcasecmp(lx.tok, "endsolid") == 0)
        {
            read_line(&lx, &s, &n);
            if (next_token(&lx) && strcasecmp(lx.tok, "solid") == 0)
            {
                read_line(&lx, &s, &n);
                continue;
            }
            return lx.tok[0] == 0; /* only white space may follow */
        }
        if (strcasecmp(lx.tok, "facet") != 0 || !expect(&lx, "normal") || !read_numbers(&lx, nrm)
            || !expect(&lx, "outer") || !expect(&lx, "loop"))
            return 0;
        for (int k = 0; k < 3; k++)
        {
            if (!expect(&lx, "vertex") || !read_numbers(&lx, v)) return 0;
            mesh_add(m, v, nrm);
        }
        if (!expect(&lx, "endloop") || !expect(&lx, "endfacet")) return 0;
    }
    return 0; /* no endsolid */
}

/** Base name of a path without its extension, as UTF-16. */
static u16 *file_stem(const u16 *path)
{
    size_t n = u16len(path), b = 0, e;
    for (size_t i = 0; i < n; i++)
        if (path[i] == '/' || path[i] == '\\') b = i + 1;
    e = n;
    for (size_t i = n; i > b; i--)
        if (path[i - 1] == '.') { e = i - 1; break; }
    if (e == b) e = n;
    return u16dupn(path + b, e - b);
}

/* ---- API ---- */

static Plain g_api = { { 1 << 30, NULL } };

API void *Dtk_Api_StartAPI(const u16 *serial, const u16 *tmp, const u16 *serialTest, int *error)
{
    (void)serial; (void)tmp; (void)serialTest;
    if (error) *error = NoError;
    return &g_api;
}
API void Dtk_Api_StopAPI(void *api) { (void)api; }
API int Dtk_Api_SetSchemaDir(void *api, const u16 *dir) { (void)api; (void)dir; return NoError; }

API int Dtk_Api_OpenDocument(void *api, const u16 *filename, Doc *doc)
{
    (void)api;
    if (!doc || !filename) return ErrNullPointer;
    char *path = u8from16(filename);
    FILE *f = fopen(path, "rb");
    free(path);
    if (!f) return ErrFileNotExist;
    fseek(f, 0, SEEK_END);
    long len = ftell(f);
    fseek(f, 0, SEEK_SET);
    if (len <= 0) { fclose(f); return len == 0 ? ErrEmptyFile : ErrUnknownFileType; }
    char *buf = malloc((size_t)len);
    size_t got = fread(buf, 1, (size_t)len, f);
    fclose(f);
    Mesh *m = mesh_new();
    u16 *solid = NULL;
    int ok = got == (size_t)len && parse_stl(buf, got, m, &solid);
    free(buf);
    if (!ok)
    {
        free(solid);
        unref(m);
        return ErrUnknownFileType;
    }
    Comp *c = obj_new(sizeof(Comp), comp_fin);
    c->name = file_stem(filename);
    c->nodeName = solid ? solid : u16dupn(c->name, u16len(c->name));
    c->id = 1;
    c->mesh = m;
    c->info = info_new();
    unref(doc->root);
    doc->root = c;
    return NoError;
}

API int Dtk_Api_ReadComponent(void *api, Comp *c, Node *node)
{
    (void)api;
    if (!c || !node) return ErrNullPointer;
    free(node->name);
    unref(node->mesh);
    node->name = u16dupn(c->nodeName, u16len(c->nodeName));
    node->type = NodeTypeMesh;
    node->id = 1;
    node->mesh = ref(c->mesh);
    return NoError;
}

API int Dtk_Api_ReadComponentGraphic(void *api, Comp *c, Graph *g)
{
    (void)api;
    if (!c || !g) return ErrNullPointer;
    unref(g->mesh);
    g->mesh = ref(c->mesh);
    return NoError;
}

API int Dtk_Api_EndComponent(void *api, void *c) { (void)api; return c ? NoError : ErrNullPointer; }

#define READER(F) API void ActivateReader_##F(void) {}
READER(3DExperience) READER(ACIS) READER(CADDS) READER(CatiaV4) READER(CatiaV5) READER(CatiaV6)
READER(CGR) READER(Creo_ProE) READER(CreoView) READER(Dental) READER(Dwg) READER(FBX) READER(glTF)
READER(IFC) READER(IGES) READER(Inventor) READER(JT) READER(NX) READER(OBJ) READER(Parasolid)
READER(PlmXml) READER(Revit) READER(Rhino) READER(SolidEdge) READER(SolidWorks) READER(STEP)
READER(STL) READER(VDA)

/* ---- DESTROY and IsNull of every class reached ---- */

#define DESTROY(T) API void T##_DESTROY(void *o) { unref(o); }
#define ISNULL(T) API int T##_IsNull(void *o) { return o == NULL; }
#define ISNULL1(T) API uint8_t T##_IsNull(void *o) { return o == NULL; }
#define CLASS(T) DESTROY(T) ISNULL(T)
CLASS(Dtk_2dEntity) CLASS(Dtk_AxisSystem) CLASS(Dtk_Body) CLASS(Dtk_Component) CLASS(Dtk_CompositeText)
CLASS(Dtk_Curve) CLASS(Dtk_Dimension) CLASS(Dtk_Drawing) CLASS(Dtk_Entity) CLASS(Dtk_Face) CLASS(Dtk_Fdt)
CLASS(Dtk_Font) CLASS(Dtk_GraphicalData) CLASS(Dtk_Info) CLASS(Dtk_Lump) CLASS(Dtk_MainDoc) CLASS(Dtk_Material)
CLASS(Dtk_Mesh) CLASS(Dtk_MetaData) CLASS(Dtk_Node) CLASS(Dtk_Oriented2dBBox) CLASS(Dtk_Polyline)
CLASS(Dtk_RenderInfos) CLASS(Dtk_Text) CLASS(Dtk_TextStyle) CLASS(Dtk_TextureInfos) CLASS(Dtk_Val)
CLASS(Dtk_View) CLASS(Dtk_Volume)
DESTROY(Dtk_Bool) DESTROY(Dtk_Dir) DESTROY(Dtk_ID) DESTROY(Dtk_Int32) DESTROY(Dtk_LayerFilterInfos)
DESTROY(Dtk_LayerInfosSet) DESTROY(Dtk_Pnt) DESTROY(Dtk_Properties) DESTROY(Dtk_RGB) DESTROY(Dtk_Shell)
DESTROY(Dtk_Symbol) DESTROY(Dtk_Transfo)
ISNULL1(Dtk_Shell) ISNULL1(Dtk_Symbol) ISNULL(Dtk_mesh_face)

#define NONE(R, F, ...) API R F(__VA_ARGS__) { return 0; }

/* ---- plain values ---- */

API void *Dtk_Int32_INIT(void) { return obj_new(sizeof(Int32), NULL); }
API int Dtk_Int32_GetValue(Int32 *o) { return o ? o->v : 0; }
API void *Dtk_ID_INIT(void) { return obj_new(sizeof(Id), NULL); }
API unsigned Dtk_ID_GetValue(Id *o) { return o ? o->v : 0; }
API void *Dtk_Val_INIT(void) { return obj_new(sizeof(Val), NULL); }
API void *Dtk_Val_INIT_int(int v)
{
    Val *o = obj_new(sizeof(Val), NULL);
    o->type = 1;
    o->i = v;
    return o;
}
API int Dtk_Val_GetInt(Val *o) { return o ? o->i : 0; }
API void *Dtk_RGB_INIT(void) { return rgb_none(); }
API int Dtk_RGB_GetElement(Rgb *o, int i) { return o && i >= 0 && i < 4 ? o->c[i] : -1; }
API uint8_t Dtk_RGB_HasColor(Rgb *o) { return o && o->has; }
API double Dtk_Pnt_GetCoord(Vec *o, int i) { return o && i >= 0 && i < 3 ? o->v[i] : 0; }
API double Dtk_Dir_GetCoord(Vec *o, int i) { return o && i >= 0 && i < 3 ? o->v[i] : 0; }

API void *Dtk_String_INIT(void) { return str_new(NULL); }
API void *Dtk_String_Destroy(void *o) { unref(o); return NULL; }
API uint8_t Dtk_String_IsNull(Str *o) { return !o || !o->s; }
API void Dtk_String_SetValue(Str *o, const u16 *v)
{
    if (!o) return;
    free(o->s);
    o->s = u16dupn(v, u16len(v));
}
API const u16 *Dtk_String_GetValue(Str *o)
{
    static const u16 empty[1] = { 0 };
    return o && o->s ? o->s : empty;
}

/* ---- info (attributes that the caller adds; none from an STL) ---- */

static Attr *find_attr(Info *in, const u16 *key)
{
    for (int i = 0; in && key && i < in->n; i++)
        if (u16len(in->a[i].key) == u16len(key) && !memcmp(in->a[i].key, key, u16len(key) * sizeof(u16)))
            return &in->a[i];
    return NULL;
}

API int Dtk_Info_FindAttribute(Info *in, Str *name, Val *val)
{
    if (!in || !name || !val) return ErrNullPointer;
    Attr *a = find_attr(in, name->s);
    if (!a) return ErrAttributeNotFound;
    val->type = a->type;
    val->i = a->i;
    return NoError;
}

API int Dtk_Info_AddAttribute(Info *in, Str *name, Val *val)
{
    if (!in || !name || !name->s || !val) return ErrNullPointer;
    Attr *a = find_attr(in, name->s);
    if (!a)
    {
        if (in->n == 16) return ErrOutOfRange;
        a = &in->a[in->n++];
        a->key = u16dupn(name->s, u16len(name->s));
    }
    a->type = val->type;
    a->i = val->i;
    return NoError;
}

API int Dtk_Info_GetBlankedStatus(void *in) { (void)in; return 0; }
API void *Dtk_Info_GetColor(void *in) { (void)in; return rgb_none(); }
API double Dtk_Info_GetCurveThicknessInMM(void *in) { (void)in; return 0; }
API int Dtk_Info_GetLayer(void *in) { (void)in; return -1; }
NONE(void *, Dtk_Info_GetRenderInfos, void *in)

/* ---- document, component, node ---- */

API void *Dtk_MainDoc_INIT(void) { return obj_new(sizeof(Doc), doc_fin); }
API void *Dtk_MainDoc_RootComponent(Doc *d) { return d ? ref(d->root) : NULL; }
API int Dtk_MainDoc_GetMissingComponentList(Doc *d, Tab *t) { return d && t ? NoError : ErrNullPointer; }

API int Dtk_Component_ComponentAvailability(Comp *c) { return c != NULL; }
API int Dtk_Component_ComponentType(Comp *c) { (void)c; return ComponentTypePart; }
API int Dtk_Component_GetNumChildren(Comp *c) { (void)c; return 0; }
NONE(void *, Dtk_Component_GetChild, Comp *c, int i)
API unsigned Dtk_Component_GetID(Comp *c) { return c ? c->id : 0; }
API void *Dtk_Component_GetInfos(Comp *c) { return c ? ref(c->info) : NULL; }
API void *Dtk_Component_Name(Comp *c) { return str_new(c ? u16dupn(c->name, u16len(c->name)) : NULL); }
API void *Dtk_Component_InstanceName(Comp *c) { return Dtk_Component_Name(c); }
API void *Dtk_Component_TransformationMatrix(Comp *c)
{
    (void)c;
    Transfo *t = obj_new(sizeof(Transfo), NULL);
    t->x[0] = t->y[1] = t->z[2] = t->scale = 1;
    return t;
}

API void *Dtk_Node_INIT(void)
{
    Node *n = obj_new(sizeof(Node), node_fin);
    n->info = info_new();
    return n;
}
API int Dtk_Node_GetNodeType(Node *n) { return n ? n->type : 0; }
API int Dtk_Node_GetNumChildren(Node *n) { (void)n; return 0; }
NONE(void *, Dtk_Node_GetChild, Node *n, int i)
API unsigned Dtk_Node_GetID(Node *n) { return n ? n->id : 0; }
API void *Dtk_Node_GetInfos(Node *n) { return n ? ref(n->info) : NULL; }
API void *Dtk_Node_Name(Node *n) { return str_new(n && n->name ? u16dupn(n->name, u16len(n->name)) : NULL); }
API void *Dtk_Node_Get_DtkMeshPtr(Node *n) { return n ? ref(n->mesh) : NULL; }
NONE(void *, Dtk_Node_Get_DtkBodyPtr, Node *n)
NONE(void *, Dtk_Node_Get_DtkFdtPtr, Node *n)
NONE(void *, Dtk_Node_Get_DtkLayerInfosSetPtr, Node *n)

API void *Dtk_GraphicalData_INIT(void) { return obj_new(sizeof(Graph), graph_fin); }
API int Dtk_GraphicalData_GetNumMeshes(Graph *g) { return g && g->mesh ? 1 : 0; }
API void *Dtk_GraphicalData_GetMesh(Graph *g, int i) { return g && i == 0 ? ref(g->mesh) : NULL; }

/* ---- transformation (identity) ---- */

API double Dtk_Transfo_GetScale(Transfo *t) { return t ? t->scale : 1; }
API void *Dtk_Transfo_GetOrigin(Transfo *t) { return t ? vec_new(t->o[0], t->o[1], t->o[2]) : NULL; }
API void *Dtk_Transfo_GetXdir(Transfo *t) { return t ? vec_new(t->x[0], t->x[1], t->x[2]) : NULL; }
API void *Dtk_Transfo_GetYdir(Transfo *t) { return t ? vec_new(t->y[0], t->y[1], t->y[2]) : NULL; }
API void *Dtk_Transfo_GetZdir(Transfo *t) { return t ? vec_new(t->z[0], t->z[1], t->z[2]) : NULL; }

/* ---- mesh: one mesh face of triangles (3*i, 3*i+1, 3*i+2) ---- */

API void *Dtk_Mesh_INIT(void) { return mesh_new(); }
API int Dtk_Mesh_get_nb_vertices(Mesh *m) { return m ? m->nv : 0; }
API int Dtk_Mesh_get_nb_facets(Mesh *m) { return m ? m->nv / 3 : 0; }
API int Dtk_Mesh_get_nb_mesh_face(Mesh *m) { return m && m->nv ? 1 : 0; }
API void *Dtk_Mesh_get_mesh_face(Mesh *m, int i) { return m && m->nv && i == 0 ? &m->face : NULL; }
API double Dtk_Mesh_get_vertex_coordinate(Mesh *m, int v, int c)
{
    return m && v >= 0 && v < m->nv && c >= 0 && c < 3 ? m->pos[3 * v + c] : 0;
}
API void *Dtk_Mesh_GetNormal(Mesh *m, int v)
{
    return m && v >= 0 && v < m->nv ? vec_new(m->nrm[3 * v], m->nrm[3 * v + 1], m->nrm[3 * v + 2]) : NULL;
}
API void *Dtk_Mesh_GetMeshColor(Mesh *m) { (void)m; return rgb_none(); }
API int Dtk_Mesh_GetVertexColor(Mesh *m, int v, void *rgb) { (void)m; (void)v; (void)rgb; return ErrAttributeNotFound; }
API float Dtk_Mesh_GetUTexture(Mesh *m, int v) { (void)m; (void)v; return 0; }
API float Dtk_Mesh_GetVTexture(Mesh *m, int v) { (void)m; (void)v; return 0; }
API int Dtk_Mesh_HasColors(Mesh *m) { (void)m; return 0; }
API int Dtk_Mesh_HasNormals(Mesh *m) { return m && m->nv > 0; }
API int Dtk_Mesh_HasUVs(Mesh *m) { (void)m; return 0; }
API void *Dtk_Mesh_get_info(Mesh *m) { return m ? ref(m->info) : NULL; }
NONE(void *, Dtk_Mesh_get_material, Mesh *m)

API int Dtk_mesh_face_get_nb_triangles(MeshFace *f) { return f ? f->owner->nv / 3 : 0; }
API int Dtk_mesh_face_get_nb_facets(MeshFace *f) { return Dtk_mesh_face_get_nb_triangles(f); }
API int Dtk_mesh_face_get_triangle_indices_vertex(MeshFace *f, int i, int v)
{
    return f && i >= 0 && i < f->owner->nv / 3 && v >= 0 && v < 3 ? 3 * i + v : -1;
}
API void Dtk_mesh_face_explode(MeshFace *f) { (void)f; }
API void *Dtk_mesh_face_get_face_color(MeshFace *f) { (void)f; return rgb_none(); }
NONE(void *, Dtk_mesh_face_info, MeshFace *f)

/* ---- tables ---- */

static void *tab_new(void) { return obj_new(sizeof(Tab), tab_fin); }
static int tab_size(Tab *t) { return t ? t->n : 0; }
static void *tab_item(Tab *t, int i) { return t && t->items && i >= 0 && i < t->n ? ref(t->items[i]) : NULL; }

#define TAB(K) \
    API void *Dtk_tab_INIT_WITH_##K(void) { return tab_new(); } \
    API void Dtk_tab_DESTROY_WITH_##K(void *t) { unref(t); } \
    API int Dtk_tab_##K##_Size(Tab *t) { return tab_size(t); }
#define TABOBJ(K) TAB(K) API void *Dtk_tab_##K##_GetElement(Tab *t, int i) { return tab_item(t, i); }
TABOBJ(DTKMESHPTR) TABOBJ(DTKINT32) TABOBJ(DTKID) TABOBJ(DTKSTRING) TABOBJ(DTKPROPERTIESPTR) TABOBJ(CURVE)
TAB(CHAR)
API char Dtk_tab_CHAR_GetElement(Tab *t, int i) { return t && t->chars && i >= 0 && i < t->n ? t->chars[i] : 0; }

/* ---- tessellation: an STL has no exact bodies to tessellate ---- */

API int Dtk_TesselationKernel_InitTesselation(const char *path, double tol) { (void)path; (void)tol; return 0; }
API void Dtk_TesselationKernel_EndTesselation(void) {}
API int Dtk_TesselationKernel_BodyToMeshes(void *b, void *meshes, void *solids)
{
    return b && meshes && solids ? NoError : ErrNullPointer;
}
API int Dtk_TesselationKernel_ShellToMesh(void *s, void *mesh, void *solid)
{
    return s && mesh && solid ? NoError : ErrNullPointer;
}

API void *Dtk_Shell_INIT(void) { return obj_new(sizeof(Plain), NULL); }

/* ---- what an STL never carries: bodies, layers, PMI, texts, materials, textures ---- */

NONE(int, Dtk_2dEntity_get_type_detk, void *o)
NONE(void *, Dtk_Body_GetInfos, void *o)
NONE(int, Dtk_Body_GetNumLumps, void *o)
NONE(void *, Dtk_Body_GetLump, void *o, int i)
NONE(int, Dtk_Body_GetNumOpenShells, void *o)
API int Dtk_Body_GetOpenShell(void *o, int i, void *shell) { (void)o; (void)i; (void)shell; return ErrOutOfRange; }
NONE(int, Dtk_Body_GetWireCurves, void *o, void *curves)
NONE(int, Dtk_Body_HasWire, void *o)
NONE(int, Dtk_Lump_GetNumVolumes, void *o)
NONE(void *, Dtk_Lump_GetVolume, void *o, int i)
NONE(int, Dtk_Volume_GetNumShells, void *o)
NONE(void *, Dtk_Volume_GetShell, void *o, int i)
NONE(void *, Dtk_Curve_ToPolyline, void *o, double tol)
NONE(void *, Dtk_Polyline_GetInfo, void *o)
NONE(int, Dtk_Polyline_GetNumPoints, void *o)
NONE(void *, Dtk_Polyline_Point, void *o, int i)
NONE(int, Dtk_LayerInfosSet_GetNumLayers, void *o)
API int Dtk_LayerInfosSet_GetDefaultLayer(void *o, void *out) { (void)o; (void)out; return ErrAttributeNotFound; }
API int Dtk_LayerInfosSet_GetLayerID(void *o, int i, void *out) { (void)o; (void)i; (void)out; return ErrOutOfRange; }
API int Dtk_LayerInfosSet_GetLayerName(void *o, int i, void *out) { (void)o; (void)i; (void)out; return ErrOutOfRange; }
NONE(void *, Dtk_Fdt_Sub2DEntity, void *o)
NONE(void *, Dtk_Fdt_TransformationMatrix, void *o)
NONE(void *, Dtk_Symbol_DynamicCast_From2dEntity, void *o)
NONE(void *, Dtk_Symbol_Texts, void *o)
NONE(void *, Dtk_CompositeText_GetInfo, void *o)
NONE(int, Dtk_CompositeText_GetNumTexts, void *o)
NONE(void *, Dtk_CompositeText_GetText, void *o, int i)
NONE(int, Dtk_Text_AnchorType, void *o)
NONE(void *, Dtk_Text_GetOuterBoundingBox, void *o)
NONE(void *, Dtk_Text_InnerLocation, void *o)
NONE(void *, Dtk_Text_InnerXAxis, void *o)
NONE(void *, Dtk_Text_InnerYAxis, void *o)
NONE(void *, Dtk_Text_Text, void *o)
NONE(void *, Dtk_Text_TextStyle, void *o)
NONE(double, Dtk_TextStyle_CharHeight, void *o)
NONE(void *, Dtk_TextStyle_Font, void *o)
NONE(int, Dtk_TextStyle_FontStyle, void *o)
NONE(int, Dtk_TextStyle_Justification, void *o)
NONE(void *, Dtk_Font_Name, void *o)
NONE(void *, Dtk_Oriented2dBBox_GetMiddleCenterPoint, void *o)
NONE(double, Dtk_Oriented2dBBox_GetXLength, void *o)
NONE(double, Dtk_Oriented2dBBox_GetYLength, void *o)
NONE(void *, Dtk_Material_GetPicture, void *o)
NONE(void *, Dtk_RenderInfos_GetTexture, void *o)
NONE(void *, Dtk_TextureInfos_GetImagePath, void *o)
NONE(void *, Dtk_TextureInfos_GetTextureImage, void *o)
NONE(int, Dtk_Picture_FileType, void *o)
NONE(void *, Dtk_Picture_Origin, void *o)
NONE(int, Dtk_Picture_PixelHeight, void *o)
NONE(int, Dtk_Picture_PixelWidth, void *o)
NONE(double, Dtk_Picture_ScaleX, void *o)
NONE(double, Dtk_Picture_ScaleY, void *o)
