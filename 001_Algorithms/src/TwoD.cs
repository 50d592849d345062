/*
 * Segments become Lines holding points p with Normal·p = Offset, the two lines are solved for
 * their one crossing point, and segment variants keep that point only if the segments contain it.
 */
using System;

namespace Algorithms
{
    public class TwoD
    {
        public static Boolean intersects(LineSegment A, LineSegment B)
        {
            return intersectionPoints(A, B).Length > 0;
        }
        public static Boolean intersects(Line A, LineSegment B)
        {
            // A segment lying on A has no single crossing point, so coincidence is checked first.
            if (new Line(B).Equals(A))
            {
                return true;
            }
            return intersectionPoints(A, B).Length > 0;
        }
        public static Boolean intersects(Line A, Line B)
        {
            if (!(A.Normal == B.Normal))
            {
                return true;//When not parallel, they must intersect
            }
            if (!(A.Offset == B.Offset))
            {
                return false;//When Parallel and constants are unequal, they cannot intersect
            }
            return true;//When equal, they must be the same line and then intersected
        }

        public static Point[] intersectionPoints(LineSegment A, LineSegment B)
        {
            // The array holds zero or one point, so the loop checks that crossing against both
            // segments.
            Point[] points = intersectionPoints(new Line(A), new Line(B));
            foreach (Point p in points)
            {
                if (!(B.containsIntersectionPoint(p) && A.containsIntersectionPoint(p)))
                    return new Point[0];
            }
            return points;
        }
        public static Point[] intersectionPoints(Line A, LineSegment B)
        {
            Point[] points = intersectionPoints(A, new Line(B));
            foreach (Point p in points)
            {
                if (!B.containsIntersectionPoint(p))
                    return new Point[0];
            }
            return points;
        }
        public static Point[] intersectionPoints(Line A, Line B)
        {
            Point normalA = A.Normal;
            Point normalB = B.Normal;
            // Equal normals give no single point and would make the denominator zero.
            if (!intersects(A, B) || normalA == normalB)
            {
                return new Point[0];
            }
            // Cramer's rule for normalA·p = A.Offset and normalB·p = B.Offset, e.g. normals (1,0),
            // (0,1) and offsets 2, 3 give denominator 1 and point (2,3).
            Single denominator = normalA[0] * normalB[1] - normalB[0] * normalA[1];
            Single xPoint = (normalB[1] * A.Offset - normalA[1] * B.Offset) / denominator;
            Single yPoint = (-normalB[0] * A.Offset + normalA[0] * B.Offset) / denominator;
            return new Point[] { new Point(xPoint, yPoint) };
        }
    }
}
