namespace Quatania.ge_exp
{
    /// <summary>
    /// Enumeratore per la lingua utilizzata nell'interfaccia e nei messaggi
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Starts at 1, so a default Language value of zero names no language.
        /// </summary>
        Italian = 1,
        English = 2,
    }
}
