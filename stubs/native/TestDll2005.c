/* Stand-in for TestDll2005.dll, the maker's native conversion library that Main (003) calls to
   convert the drawing's points from the chosen coordinate system to WGS84 (longitude, latitude)
   before writing the KML. Systems (sistemi.h): "WGS84" geographic and the UTM zones on WGS84,
   converted with Krueger's transverse Mercator series to order n^6 (Karney 2011, "Transverse
   Mercator with an accuracy of a few nanometers"). Geoids (sistemi.h) are recorded but no grid data
   ships here, so heights are kept (z unchanged). */
#include <math.h>
#include <string.h>
#include "sistemi.h"

/* PtMgd in PtMgd.cs: three doubles, in this order. */
typedef struct { double val_X, val_Y, val_Z; } PtMgd;

/* Geoid set for the origin (0) and the destination (1); -1 = none. */
static int geoide[2] = { -1, -1 };

int LoadTrasLibs(void)
{
    geoide[0] = geoide[1] = -1;
    return 1;
}

void LiberaTutto(void)
{
    geoide[0] = geoide[1] = -1;
}

/* Records the geoid of one side (source 0: origin, 1: destination); 1 if the code is known.
   gridfullpath, tipoInterp and unita are accepted and not used: there is no grid data. */
int SetGeoid(int source, const u16 *geoidcode, const u16 *gridfullpath, int tipoInterp, int unita)
{
    int i;
    (void)gridfullpath; (void)tipoInterp; (void)unita;
    if (source != 0 && source != 1) return 0;
    i = geoide_da_codice(geoidcode);
    if (i < 0) return 0;
    geoide[source] = i;
    return 1;
}

/* ---- Transverse Mercator on WGS84 (UTM: k0 0.9996, false easting 500000, false northing
   10000000 in the south) ---- */

#define PI 3.14159265358979323846
static const double A_WGS84 = 6378137.0, F_WGS84 = 1.0 / 298.257223563, K0 = 0.9996;

typedef struct { double e, e2m, A; double alfa[7], beta[7]; } Krueger;

static const Krueger *krueger(void)
{
    static Krueger k;
    static int pronto = 0;
    if (!pronto) {
        double f = F_WGS84, n = f / (2 - f), n2 = n * n, n3 = n2 * n, n4 = n3 * n, n5 = n4 * n, n6 = n5 * n;
        k.e = sqrt(f * (2 - f));
        k.e2m = 1 - f * (2 - f);
        k.A = A_WGS84 / (1 + n) * (1 + n2 / 4 + n4 / 64 + n6 / 256);
        k.alfa[1] = n / 2 - 2 * n2 / 3 + 5 * n3 / 16 + 41 * n4 / 180 - 127 * n5 / 288 + 7891 * n6 / 37800;
        k.alfa[2] = 13 * n2 / 48 - 3 * n3 / 5 + 557 * n4 / 1440 + 281 * n5 / 630 - 1983433 * n6 / 1935360;
        k.alfa[3] = 61 * n3 / 240 - 103 * n4 / 140 + 15061 * n5 / 26880 + 167603 * n6 / 181440;
        k.alfa[4] = 49561 * n4 / 161280 - 179 * n5 / 168 + 6601661 * n6 / 7257600;
        k.alfa[5] = 34729 * n5 / 80640 - 3418889 * n6 / 1995840;
        k.alfa[6] = 212378941 * n6 / 319334400;
        k.beta[1] = n / 2 - 2 * n2 / 3 + 37 * n3 / 96 - n4 / 360 - 81 * n5 / 512 + 96199 * n6 / 604800;
        k.beta[2] = n2 / 48 + n3 / 15 - 437 * n4 / 1440 + 46 * n5 / 105 - 1118711 * n6 / 3870720;
        k.beta[3] = 17 * n3 / 480 - 37 * n4 / 840 - 209 * n5 / 4480 + 5569 * n6 / 90720;
        k.beta[4] = 4397 * n4 / 161280 - 11 * n5 / 504 - 830251 * n6 / 7257600;
        k.beta[5] = 4583 * n5 / 161280 - 108847 * n6 / 3991680;
        k.beta[6] = 20648693 * n6 / 638668800;
        pronto = 1;
    }
    return &k;
}

/* tan of the conformal latitude from tan of the latitude. */
static double taup_da_tau(const Krueger *k, double tau)
{
    double tau1 = hypot(1, tau), sig = sinh(k->e * atanh(k->e * tau / tau1));
    return hypot(1, sig) * tau - sig * tau1;
}

/* Inverse of taup_da_tau by Newton's method. */
static double tau_da_taup(const Krueger *k, double taup)
{
    double tau = taup / k->e2m;
    int i;
    for (i = 0; i < 10; i++) {
        double tau1 = hypot(1, tau), taupa = taup_da_tau(k, tau);
        double dtau = (taup - taupa) * (1 + k->e2m * tau * tau) / (k->e2m * tau1 * hypot(1, taupa));
        tau += dtau;
        if (fabs(dtau) < 1e-14 * (fabs(tau) > 1 ? fabs(tau) : 1)) break;
    }
    return tau;
}

static double meridiano_centrale(int zona) { return -183.0 + 6.0 * zona; }

static double normalizza_lon(double l)
{
    while (l >= 180) l -= 360;
    while (l < -180) l += 360;
    return l;
}

/* UTM -> geographic degrees. */
static void utm_inversa(int zona, int sud, double E, double N, double *lon, double *lat)
{
    const Krueger *k = krueger();
    double xi = (N - (sud ? 10000000.0 : 0.0)) / (K0 * k->A), eta = (E - 500000.0) / (K0 * k->A);
    double xip = xi, etap = eta, taup;
    int j;
    for (j = 1; j <= 6; j++) {
        xip -= k->beta[j] * sin(2 * j * xi) * cosh(2 * j * eta);
        etap -= k->beta[j] * cos(2 * j * xi) * sinh(2 * j * eta);
    }
    taup = sin(xip) / hypot(sinh(etap), cos(xip));
    *lat = atan(tau_da_taup(k, taup)) * 180 / PI;
    *lon = normalizza_lon(meridiano_centrale(zona) + atan2(sinh(etap), cos(xip)) * 180 / PI);
}

/* Geographic degrees -> UTM. */
static void utm_diretta(int zona, int sud, double lon, double lat, double *E, double *N)
{
    const Krueger *k = krueger();
    double lam = normalizza_lon(lon - meridiano_centrale(zona)) * PI / 180, phi = lat * PI / 180;
    double taup = taup_da_tau(k, tan(phi));
    double xip = atan2(taup, cos(lam)), etap = asinh(sin(lam) / hypot(taup, cos(lam)));
    double xi = xip, eta = etap;
    int j;
    for (j = 1; j <= 6; j++) {
        xi += k->alfa[j] * sin(2 * j * xip) * cosh(2 * j * etap);
        eta += k->alfa[j] * cos(2 * j * xip) * sinh(2 * j * etap);
    }
    *E = 500000.0 + K0 * k->A * eta;
    *N = (sud ? 10000000.0 : 0.0) + K0 * k->A * xi;
}

/* Converts n points in place from sistemaIn to sistemaOut. For WGS84 val_X is the longitude and
   val_Y the latitude, in decimal degrees. Heights are kept. Returns 1, or 0 for an unknown system
   (points untouched). */
int TrasformaPtArrayOnGeoids(const u16 *sistemaIn, const u16 *sistemaOut, int n, PtMgd *pts)
{
    Sistema si, so;
    int i;
    if (!sistema_da_codice(sistemaIn, &si) || !sistema_da_codice(sistemaOut, &so)) return 0;
    if (!pts || n <= 0) return 1;
    if (si.tipo == so.tipo && si.zona == so.zona && si.sud == so.sud) return 1;
    for (i = 0; i < n; i++) {
        double lon = pts[i].val_X, lat = pts[i].val_Y;
        if (si.tipo == SIS_UTM) utm_inversa(si.zona, si.sud, pts[i].val_X, pts[i].val_Y, &lon, &lat);
        if (so.tipo == SIS_UTM) utm_diretta(so.zona, so.sud, lon, lat, &pts[i].val_X, &pts[i].val_Y);
        else { pts[i].val_X = lon; pts[i].val_Y = lat; }
    }
    return 1;
}
