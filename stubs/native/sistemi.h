/* Stand-in support shared by GestSistCoordinate.c, GestioneSistemiQuote.c and TestDll2005.c
   (the maker's native coordinate-system and geoid libraries): the small table of coordinate
   systems and geoids that the stand-ins know, and helpers for LPWStr strings. LPWStr is UTF-16,
   so strings are arrays of 2-byte units (u16), never wchar_t (4 bytes on Linux). */
#ifndef SISTEMI_H
#define SISTEMI_H

#include <stdint.h>
#include <stdio.h>

typedef uint16_t u16;

/* Coordinate systems: "WGS84" (geographic, X = longitude, Y = latitude, decimal degrees, projection
   "LL") and "UTM<zone><N|S>" for zone 1..60 on WGS84 (projection "UTM"), e.g. "UTM32N". Codes are
   case-insensitive. */
enum { SIS_WGS84 = 1, SIS_UTM = 2 };
typedef struct { int tipo; int zona; int sud; } Sistema;

/* Geoids: no grid data ships with the stand-ins, so the grid name is empty, the unit is metres (2)
   and the interpolation 2; heights are kept as they are. */
typedef struct { const char *codice; const char *descrizione; } Geoide;
static const Geoide GEOIDI[] = {
    { "ELLISSOIDE",  "Quote ellissoidiche (WGS84, nessun geoide)" },
    { "EGM96",       "EGM96 - modello geoidico globale" },
    { "ITALGEO2005", "ITALGEO2005 - geoide italiano (IGM)" },
};
#define N_GEOIDI ((int)(sizeof GEOIDI / sizeof GEOIDI[0]))

static inline int u16_maiuscola(u16 c) { return (c >= 'a' && c <= 'z') ? c - 'a' + 'A' : c; }

static inline int u16_len(const u16 *s) { int n = 0; if (s) while (s[n]) n++; return n; }

/* Case-insensitive comparison of a UTF-16 string with an ASCII literal. */
static inline int u16_uguale(const u16 *s, const char *lit)
{
    if (!s) return 0;
    while (*lit && u16_maiuscola(*s) == u16_maiuscola((u16)(unsigned char)*lit)) { s++; lit++; }
    return *s == 0 && *lit == 0;
}

/* Appends ASCII text at position pos of dst (capacity cap units, NUL included), never past cap;
   returns the new length. */
static inline int u16_accoda(u16 *dst, int cap, int pos, const char *src)
{
    if (!dst || cap <= 0) return 0;
    while (*src && pos < cap - 1) dst[pos++] = (u16)(unsigned char)*src++;
    dst[pos] = 0;
    return pos;
}

/* Appends a UTF-16 string, never past cap; returns the new length. */
static inline int u16_accoda_u16(u16 *dst, int cap, int pos, const u16 *src)
{
    if (!dst || cap <= 0) return 0;
    while (src && *src && pos < cap - 1) dst[pos++] = *src++;
    dst[pos] = 0;
    return pos;
}

static inline void u16_scrivi(u16 *dst, int cap, const char *src) { u16_accoda(dst, cap, 0, src); }

/* Parses a system code; returns 1 and fills s when known, 0 otherwise. */
static inline int sistema_da_codice(const u16 *c, Sistema *s)
{
    int zona = 0, cifre = 0;
    if (!c) return 0;
    if (u16_uguale(c, "WGS84")) { s->tipo = SIS_WGS84; s->zona = 0; s->sud = 0; return 1; }
    if (u16_maiuscola(c[0]) != 'U' || u16_maiuscola(c[1]) != 'T' || u16_maiuscola(c[2]) != 'M') return 0;
    c += 3;
    if (c[0] == '0') return 0;                      /* one spelling a zone: "UTM1N", not "UTM01N" */
    while (cifre < 2 && c[0] >= '0' && c[0] <= '9') { zona = zona * 10 + (c[0] - '0'); c++; cifre++; }
    if (cifre == 0 || zona < 1 || zona > 60) return 0;
    if (u16_maiuscola(c[0]) != 'N' && u16_maiuscola(c[0]) != 'S') return 0;
    if (c[1] != 0) return 0;
    s->tipo = SIS_UTM; s->zona = zona; s->sud = u16_maiuscola(c[0]) == 'S';
    return 1;
}

/* Description of a known system, ASCII, e.g. "WGS84 / UTM zona 32N". */
static inline void sistema_descrizione(const Sistema *s, char *buf, int cap)
{
    if (s->tipo == SIS_WGS84)
        snprintf(buf, cap, "WGS84 geografiche (longitudine, latitudine in gradi)");
    else
        snprintf(buf, cap, "WGS84 / UTM zona %d%c", s->zona, s->sud ? 'S' : 'N');
}

static inline const char *sistema_proiezione(const Sistema *s) { return s->tipo == SIS_WGS84 ? "LL" : "UTM"; }

/* Index of a known geoid code (case-insensitive) in GEOIDI, or -1. */
static inline int geoide_da_codice(const u16 *c)
{
    int i;
    for (i = 0; i < N_GEOIDI; i++)
        if (u16_uguale(c, GEOIDI[i].codice)) return i;
    return -1;
}

#endif
