/*
 * Geometry helpers on Point3DMgd: the direction of a segment in the XY plane and the distance
 * between two points.
 */
using Quatania.GenericDatoMgd;
using System;

namespace Quatania.PaletteNets
{
    public static class MathUtils
    {
        /// <summary>
        /// Atan2 gives radians in (-π, π] measured from the +x axis; z is ignored, and equal points
        /// give 0.
        /// </summary>
        public static double GetDirection(Point3DMgd start, Point3DMgd end)
        {
            double dx = end.x - start.x;
            double dy= end.y - start.y;

            return Math.Atan2(dy, dx);
        }

        /// <summary>
        /// With _3D false the z difference is left out, giving the length projected on XY.
        /// </summary>
        public static double GetDistance(Point3DMgd start, Point3DMgd end, bool _3D)
        {
            double _s = 0;

            if (!_3D)
            {
                _s = Math.Sqrt(Math.Pow(end.x - start.x, 2) + Math.Pow(end.y - start.y, 2));
            }
            else
            {
                _s = Math.Sqrt(Math.Pow(end.x - start.x, 2) + Math.Pow(end.y - start.y, 2) + Math.Pow(end.z - start.z, 2));
            }

            return _s;
        }
    }
}
