/*
 * Two stateless integer-pixel geometry helpers on System.Drawing.Point: one rotates a point about
 * a center by an angle in degrees, and the other is an even-odd ray-casting test of whether a
 * point lies inside a polygon given as an ordered vertex array.
 */
using System;
using System.Drawing;

namespace TitleTool
{
    public static class PointHelper
    {
        /// <summary>
        /// 点记录图片的顶点坐标，角度为度数
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="pointToRotate"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static Point PointRotate(Point centerPoint, Point pointToRotate, float angle)
        {
            var angleHude = angle * Math.PI / 180.0; ;  //弧度数计算
            var cos = Math.Cos(angleHude);
            var sin = Math.Sin(angleHude);
            // This is the standard 2D rotation of the offset from the center, shifted back
            // afterwards, and the casts truncate toward zero. For example, center (0,0), point
            // (10,0) and 90° give cos≈0 and sin=1, so the result is (0,10); because Y points down
            // on screen, positive angles turn clockwise.
            var p = new Point()
            {
                X = (int)(cos * (pointToRotate.X - centerPoint.X) - sin * (pointToRotate.Y - centerPoint.Y) + centerPoint.X),
                Y = (int)(sin * (pointToRotate.X - centerPoint.X) + cos * (pointToRotate.Y - centerPoint.Y) + centerPoint.Y)
            };
            return p;
        }


        /// <summary>
        /// 点是否在多边形内（射线法）：从该点沿X轴向右作一条射线，统计射线与多边形各边的交点数，
        /// 交点数为奇数则点在多边形内，为偶数则在多边形外。与射线平行的横边不参与计算。
        /// </summary>
        /// <param name="pnt1"></param>
        /// <param name="recgionPoints"></param>
        /// <returns></returns>
        public static bool PointInFences(Point pnt1, Point[] recgionPoints)
        {
            int pointsCount = 0;
            int intersectionCount = 0;
            for (int i = 0; i < recgionPoints.Length; i++)
            {
                pointsCount = (i == (recgionPoints.Length - 1) ? 0 : pointsCount + 1); //下一个点，最后一个点的下一个点是第一个点
                if (recgionPoints[i].Y != recgionPoints[pointsCount].Y)
                {
                    // Each edge covers the half-open range [lower Y, upper Y), so a ray through a
                    // shared vertex is counted once. For the square (0,0),(10,0),(10,10),(0,10)
                    // and point (5,5), only the right edge at X 10 lies right of 5, giving an odd
                    // count of 1 and a result of inside. An empty array gives false.
                    if ((((pnt1.Y >= recgionPoints[i].Y) && (pnt1.Y < recgionPoints[pointsCount].Y)) || ((pnt1.Y >= recgionPoints[pointsCount].Y) && (pnt1.Y < recgionPoints[i].Y))))
                        if (pnt1.X < ((((recgionPoints[pointsCount].X - recgionPoints[i].X) * (pnt1.Y - recgionPoints[i].Y)) / (recgionPoints[pointsCount].Y - recgionPoints[i].Y)) + recgionPoints[i].X))
                            intersectionCount++;
                }
            }
            if (intersectionCount % 2 > 0) return true;
            else return false;
        }
    }
}
