/*
 * Converts a polar angle in degrees and a distance into an x, y offset pair.
 */
using System;

namespace MelvoBex.Root {
    class MathClass {
        public static double[] TraceAngelCa(int angle, int distance)
        {
            // Dividing by -180 negates the angle, so y grows downward: angle 90, distance 10 gives
            // x≈0, y=-10.
            double rad = (double)angle * Math.PI / (double)(-180);
            double sin = Math.Sin(rad);
            double res = Math.Cos(rad);

            double x = res * (double)distance;
            double y = sin * (double)distance;

            return new double[]{ x, y };
        }
    }
}
