using System.Runtime.InteropServices;

namespace Quatania.ge_exp
{
    /// <summary>
    /// Struttura con dati immagazzinati in un punto 3D in modo da interagire correttamente con il componente CADFactory
    /// </summary>
    public struct PuntoMgd
    {
        /// <summary>
        /// Field order sets the marshalled layout, so reordering or inserting fields shifts every
        /// later field on the native side.
        /// </summary>
        public double val_1_X;
        public double val_2_Y;
        public double val_3_Z;
        /// <summary>
        /// Strings cross as pointers to UTF-16 text, not inline characters.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string layer;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string desc;
        /// <summary>
        /// Marshalled as unsigned 32-bit, so a negative int arrives as a large value.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int color_blue;
        [MarshalAs(UnmanagedType.U4)]
        public int color_green;
        [MarshalAs(UnmanagedType.U4)]
        public int color_red;
        [MarshalAs(UnmanagedType.U4)]
        public int color_transparency;
        public int nVertPoly;
    }
}
