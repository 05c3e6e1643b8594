/* Stand-in for GestioneDbAcad.arx, the maker's native CAD module whose SelezionaEntita prompts for a
   selection in the drawing and packs it for Main (003) as an EntitaMgd struct with PuntoMgd buffers.
   Here the managed host stand-in does the prompting and the packing: it registers a callback at
   start with RegistraSelezione, and SelezionaEntita hands the call on to it. Buffers must be
   allocated so that Marshal.FreeCoTaskMem frees them (Marshal.AllocCoTaskMem).
   Mono loads this file from the folder of each assembly that imports it, so the host's copy and the
   plug-in's copy may be two separate instances in one process: the callback is therefore kept in a
   process-wide environment variable, seen by every instance. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

typedef int (*SelezioneCb)(void **structPtr);

#define VAR_CALLBACK "QUATANIA_SELEZIONA_ENTITA_CB"

/* Registers (or, with NULL, removes) the managed callback that selects and packs the entities. */
void RegistraSelezione(SelezioneCb cb)
{
    char buf[32];
    if (!cb) { unsetenv(VAR_CALLBACK); return; }
    snprintf(buf, sizeof buf, "%llx", (unsigned long long)(uintptr_t)cb);
    setenv(VAR_CALLBACK, buf, 1);
}

/* bool SelezionaEntita(out IntPtr structPtr) in Main.cs (StdCall: on Linux x64 the same as cdecl).
   Returns the callback's answer (non-zero: a selection is in *structPtr), 0 without a callback. */
int SelezionaEntita(void **structPtr)
{
    const char *s = getenv(VAR_CALLBACK);
    SelezioneCb cb = s ? (SelezioneCb)(uintptr_t)strtoull(s, NULL, 16) : NULL;
    if (structPtr) *structPtr = NULL;
    return cb ? cb(structPtr) : 0;
}
