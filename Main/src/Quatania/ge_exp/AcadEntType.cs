namespace Quatania.ge_exp
{
    /// <summary>
    /// Enumeratore per le entità Autocad dalle quali è possibile esportare verso Google Earth
    /// </summary>
    public enum AcadEntType
    {
        /// <summary>
        /// Numbering starts at 1, so a default or zeroed value of this enum matches no entity kind.
        /// </summary>
        acadEntPunto = 1,
        acadEntLinee = 2,
        acadEntP2d = 3,
        acadEntPLw = 4,
        acadEntP3d = 5,
        acadEnt3dFace = 6,
        acadEntText = 7,
        acadEntMText = 8,
        acadEntBlockRef = 9,
        acadEntHatch = 10,
    }
}
