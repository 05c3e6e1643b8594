using System.Runtime.InteropServices;

namespace Quatania.ge_exp
{
    /// <summary>
    /// Struttura con coordinate di un punto 3D in modo da interagire correttamente con il componente CADFactory
    /// </summary>
    public struct PtMgd
    {
        /// <summary>
        /// Structs are laid out sequentially, so these three 8-byte doubles must keep this order
        /// and type to match the native record.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double val_X;
        [MarshalAs(UnmanagedType.R8)]
        public double val_Y;
        [MarshalAs(UnmanagedType.R8)]
        public double val_Z;
    }
}
