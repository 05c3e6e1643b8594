/* Stand-in for GestioneSistemiQuote.dll, the maker's native library of height systems (geoids)
   that Main (003) and its SelSystem dialog ask for a geoid's data. Known geoids (sistemi.h):
   "ELLISSOIDE", "EGM96", "ITALGEO2005", case-insensitive. No grid data ships here: the grid name is
   empty, the unit is metres (2), the interpolation 2, and the conversion keeps the heights. */
#include "sistemi.h"

/* Capacities assumed for the callers' StringBuilders: never write past them. */
#define CAP_DESCRIZIONE 500
#define CAP_GRIGLIA     260
#define CAP_MSG         500

/* int gestioneQuote(LPWStr Descrizione, LPWStr Codice, ref int unita, LPWStr nomeGriglia,
   ref int tipoInterp, LPWStr msg): for a known geoid code in Codice fills the description, unit,
   grid name and interpolation, clears msg and returns 1; for an unknown code empties the outputs,
   writes "Geoide sconosciuto: <code>" into msg and returns 0. Codice is only read. */
int gestioneQuote(u16 *Descrizione, const u16 *Codice, int *unita, u16 *nomeGriglia,
                  int *tipoInterp, u16 *msg)
{
    int i = geoide_da_codice(Codice);

    if (Descrizione) Descrizione[0] = 0;
    if (nomeGriglia) nomeGriglia[0] = 0;
    if (msg) msg[0] = 0;
    if (i < 0) {
        int pos = u16_accoda(msg, CAP_MSG, 0, "Geoide sconosciuto: ");
        u16_accoda_u16(msg, CAP_MSG, pos, Codice);
        return 0;
    }
    u16_scrivi(Descrizione, CAP_DESCRIZIONE, GEOIDI[i].descrizione);
    if (unita) *unita = 2;            /* metres */
    if (tipoInterp) *tipoInterp = 2;
    return 1;
}
