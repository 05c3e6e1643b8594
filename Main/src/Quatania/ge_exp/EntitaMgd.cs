/*
 * Holds ten integer counts and ten unmanaged pointers, one of each for every drawing-entity
 * category from points to hatches, with the pointers declared for marshaling across interop.
 */
using System;
using System.Runtime.InteropServices;
using SharpKml.Base;
using SharpKml.Dom;
using Quatania.GenericDatoMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CADFactoryMgd;
using System.Windows.Forms;
namespace Quatania.ge_exp
{
    public struct EntitaMgd
    {
        /// <summary>
        /// Structs default to sequential layout, so when marshaled the fields keep this order in
        /// memory: all ten counts first, then all ten pointers.
        /// </summary>
        public int nPuntiPunti;
        public int nPuntiLinee;
        public int nPuntiPoli2d;
        public int nPuntiPoliLw;
        public int nPuntiPoli3d;
        public int nPuntiFacce;
        public int nPuntiText;
        public int nPuntiMText;
        public int nPuntiBlockRef;
        public int nPuntiHatch;

        /// <summary>
        /// Each pointer is marshaled as a pointer-sized unsigned integer, so its width follows the
        /// bitness of the process.
        /// </summary>
        [MarshalAs(UnmanagedType.SysUInt)]
        public IntPtr puntiPunto;

        [MarshalAs(UnmanagedType.SysUInt)]
        public IntPtr puntiLinee;

        [MarshalAs(UnmanagedType.SysUInt)]
        public IntPtr puntiPolilinee2d;

        [MarshalAs(UnmanagedType.SysUInt)]
        public IntPtr puntiPolilineeLw;

        [MarshalAs(UnmanagedType.SysUInt)]
        public IntPtr puntiPolilinee3d;

        [MarshalAs(UnmanagedType.SysUInt)]
        public IntPtr puntiFacce;

        [MarshalAs(UnmanagedType.SysUInt)]
        public IntPtr puntiText;

        [MarshalAs(UnmanagedType.SysUInt)]
        public IntPtr puntiMText;

        [MarshalAs(UnmanagedType.SysUInt)]
        public IntPtr puntiBlockRef;

        [MarshalAs(UnmanagedType.SysUInt)]
        public IntPtr puntiHatch;
        /// <summary>
        /// Gives every count the same value num, for example 0 for an empty set, and clears every
        /// pointer to IntPtr.Zero; nothing is allocated.
        /// </summary>
        public EntitaMgd(Int32 num) 
        {
            this.nPuntiPunti = this.nPuntiLinee = this.nPuntiPoli2d = this.nPuntiPoliLw = 
                this.nPuntiPoli3d = this.nPuntiFacce = this.nPuntiText = this.nPuntiMText = 
                this.nPuntiBlockRef = this.nPuntiHatch = num;
            this.puntiPunto = this.puntiLinee = this.puntiPolilinee2d = this.puntiPolilineeLw = 
                this.puntiPolilinee3d = this.puntiFacce = this.puntiText = this.puntiMText = 
                this.puntiBlockRef = this.puntiHatch = IntPtr.Zero; 
        }
    }
}
