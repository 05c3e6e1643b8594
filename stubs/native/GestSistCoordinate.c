/* Stand-in for GestSistCoordinate.dll, the maker's native library of coordinate systems that
   Main (003) and its SelSystem dialog ask for a system's description and projection.
   Known systems (sistemi.h): "WGS84" (projection "LL") and "UTM1N".."UTM60N", "UTM1S".."UTM60S"
   (projection "UTM"), case-insensitive. */
#include "sistemi.h"

/* Capacities of the callers' StringBuilders (Main.requestSystemCoord): never write past them. */
#define CAP_DESCRIZIONE 500
#define CAP_COD_PROJ    10

/* int InizializzaDesc(LPWStr Codice, LPWStr Descrizione, LPWStr cod_proj): for a known code in
   Codice writes its description and projection code and returns 1; for an unknown code leaves both
   empty and returns 0. Codice is only read. */
int InizializzaDesc(const u16 *Codice, u16 *Descrizione, u16 *cod_proj)
{
    Sistema s;
    char desc[CAP_DESCRIZIONE];

    if (Descrizione) Descrizione[0] = 0;
    if (cod_proj) cod_proj[0] = 0;
    if (!sistema_da_codice(Codice, &s)) return 0;

    sistema_descrizione(&s, desc, sizeof desc);
    u16_scrivi(Descrizione, CAP_DESCRIZIONE, desc);
    u16_scrivi(cod_proj, CAP_COD_PROJ, sistema_proiezione(&s));
    return 1;
}
