using System;

namespace Algorithms
{
    /// <summary>
    /// Base class for every element of two dimensional geometry
    /// </summary>
    public class PlanarObject
    {
        /// <summary>
        /// Treats floats closer than 0.001 as equal; this tolerance drives every geometric
        /// comparison here.
        /// </summary>
        public static bool equalityFloat(Single a, Single b)
        {
            return Math.Abs(a - b) < 0.001;
        }
    }
    /// <summary>
    /// The representation of an immutable point in two dimensional space
    /// </summary>
    public class Point : PlanarObject
    {
    
        internal Single x, y;

        /// <summary>
        /// Creates a new point with coordinates (0,0)
        /// </summary>
        public Point()
        {
            x = 0;
            y = 0;
        }
        /// <summary>
        /// Creates a new point
        /// </summary>
        /// <param name="X">The x coordinate of the point</param>
        /// <param name="Y">The y coordinate of the point</param>
        public Point(Single X, Single Y)
        {
            x = X;
            y = Y;
        }

        /// <summary>
        /// The index is taken mod 2, so even values give x and odd values give y; a negative odd
        /// index also gives y, because the remainder is -1.
        /// </summary>
        public Single this[int index]
        {
            get
            {
                switch (index % 2)
                {
                    case 0: return x;
                    default: return y;
                }
            }
        }

        /// <summary>
        /// A null or non-Point obj leads to the NullReferenceException caught here.
        /// </summary>
        public override bool Equals(Object obj)
        {
            try
            {
                return this == (obj as Point);
            }
            catch (NullReferenceException)
            {
                return false;
            }
        }

        /// <summary>
        /// Points equal within the tolerance must hash alike, and the tolerance is not
        /// transitive, so every point hashes alike.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }
        /// <returns>The length of the vector</returns>
        public Single norm()
        {
            // Computed in float precision before the square root, so very large coordinates can
            // overflow to infinity.
            return (Single)Math.Sqrt(x * x + y * y);
        }
        public Single distanceTo(Point A)
        {
            return Point.euclideanDistance(this, A);
        }
        /// <returns>A string representation of a point</returns>
        public override String ToString()
        {
            return "x: " + x + " y: " + y;
        }

        //operator overloads
        public static Single operator *(Point a, Point b)
        {
            // Dot product of the two points treated as vectors.
            return a[0] * b[0] + a[1] * b[1];
        }
        public static Point operator *(Point a, Single m)
        {
            return new Point(a[0] * m, a[1] * m);
        }
        public static Point operator *(Single m, Point a)
        {
            return new Point(a[0] * m, a[1] * m);
        }
        public static Point operator /(Point a, Single m)
        {
            return new Point(a[0] / m, a[1] / m);
        }
        /// <summary>
        /// Divides the point by m, the same as a / m; it does not divide m by each coordinate.
        /// </summary>
        public static Point operator /(Single m, Point a)
        {
            return new Point(a[0] / m, a[1] / m);
        }
        public static Point operator +(Point a, Point b)
        {
            return new Point(a[0] + b[0], a[1] + b[1]);
        }
        public static Point operator -(Point a, Point b)
        {
            return new Point(a[0] - b[0], a[1] - b[1]);
        }
        public static Point operator -(Point a)
        {
            return new Point(-a[0], -a[1]);
        }
        /// <summary>
        /// Compares each coordinate within the 0.001 tolerance; a null operand throws through the
        /// indexer.
        /// </summary>
        public static Boolean operator ==(Point a, Point b)
        {
            return equalityFloat(a[0], b[0]) && equalityFloat(a[1], b[1]);
        }
        public static Boolean operator !=(Point a, Point b)
        {
            return !(a == b);
        }
        public static Single euclideanDistance(Point A, Point B)
        {
            return (Single)Math.Sqrt((A[0] - B[0]) * (A[0] - B[0]) + (A[1] - B[1]) * (A[1] - B[1]));
        }
    }

    /// <summary>
    /// The representation of a line in two dimensional space
    /// </summary>
    public class Line : PlanarObject
    {

        internal Single offset;
        internal Point normal;

        /// <summary>
        /// The line that Line(Point, Single) makes from dir (x, y) and offset off.
        /// </summary>
        public Line(Single x, Single y, Single off) : this(new Point(x, y), off)
        {
        }
        /// <summary>
        /// Stores the line as points p with p*normal == offset; the normal is made unit length and
        /// flipped so the offset is never negative. A zero dir gives a NaN normal.
        /// </summary>
        public Line(Point dir, Single off)
        {
            offset = off;

                normal = dir / dir.norm();
            if (offset < 0)
            {
                offset = -offset;
                normal = -normal;
            }
        }
        public Line(LineSegment seg)
        {
            Point start = seg.start;
            Point end = seg.end;
            // A degenerate segment gives the line y = 0 through the origin.
            if (start == end)
            {
                offset = 0;
                normal = new Point(0,1);
                return;
            }
            // dir is the segment direction rotated a quarter turn, so it is perpendicular to the
            // segment; e.g. from (0,0) to (2,0) it is (0,-2), normalised to (0,-1), offset 0.
            Point dir = new Point(-(start[1] - end[1]), (start[0] - end[0]));
            normal = dir / dir.norm();
            offset = start*normal;
            if (offset < 0)
            {
                offset = -offset;
                normal = -normal;
            }
        }

        public Single Offset
        {
            get { return offset; }
            set { offset = value; }
        }
        public Point Normal
        {
            get { return normal; }
            set { normal = value; }
        }
        /// <summary>
        /// Throws for null or a non-Line argument.
        /// </summary>
        public override bool Equals(Object obj)
        {
            return equalityFloat(Offset, ((Line)obj).Offset) && Normal == ((Line)obj).Normal;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// The representation of a line segment in two dimensional space
    /// </summary>
    public class LineSegment : PlanarObject
    {

        internal Point a, b;

        /// <summary>
        /// Creates a new line segment
        /// </summary>
        /// <param name="x1">The x coordinate of the start of the line</param>
        /// <param name="y1">The y coordinate of the start of the line</param>
        /// <param name="x2">The x coordinate of the end of the line</param>
        /// <param name="y2">The y coordinate of the end of the line</param>
        public LineSegment(Single x1, Single y1, Single x2, Single y2)
        {
            a = new Point(x1, y1);
            b = new Point(x2, y2);
        }
        /// <summary>
        /// Creates a new line segment
        /// </summary>
        /// <param name="A">The start of the line segment</param>
        /// <param name="B">The end of the line segment</param>
        public LineSegment(Point A, Point B)
        {
            a = A;
            b = B;
        }
        /// <summary>
        /// Finds if a point on a line is within a segment
        /// </summary>
        /// <param name="intersection">The point to test</param>
        /// <returns>Whether the intersection point is in the segment</returns>
        public Boolean containsIntersectionPoint(Point intersection)
        {
            //if start is end
            if (start == end)
            {
                return intersection == end;
            }
            //if horizontal
            if (equalityFloat(end[1] - start[1], 0))
            {
                Single t0x1 = (intersection[0] - start[0]) / (end[0] - start[0]);
                return equalityFloat(intersection[1], end[1]) && t0x1 <= 1 && t0x1 >= 0;
            }
            //if vertical
            if (equalityFloat(end[0] - start[0], 0))
            {
                Single t0x2 = (intersection[1] - start[1]) / (end[1] - start[1]);
                return equalityFloat(intersection[0], end[0]) && t0x2 <= 1 && t0x2 >= 0;
            }
            // The point lies on the segment when both coordinates give the same parameter t in [0,
            // 1].
            Single t1x = (intersection[0] - start[0]) / (end[0] - start[0]);
            Single t1y = (intersection[1] - start[1]) / (end[1] - start[1]);
            if (!equalityFloat(t1x, t1y))
            {
                return false;
            }
            if (t1x <= 1 && t1x >= 0)
            {
                return true;
            }
            return false;
        }

        public Point start
        {
            get { return a; }
        }
        public Point end
        {
            get { return b; }
        }
        /// <summary>
        /// t = 0 gives start and t = 1 gives end; other values extrapolate along the line.
        /// </summary>
        public Point parameterizedPoint(Single t)
        {
            return ((1 - t) * start + t * end);
        }
        public Single length()
        {
            return start.distanceTo(end);
        }
        /// <summary>
        /// The subscript operator
        /// </summary>
        public Single this[int index]
        {
            get
            {
                // The index is taken mod 4 in order start x, start y, end x, end y; negative
                // indices give negative remainders and return 0.
                switch (index % 4)
                {
                    case 0: return a[0];
                    case 1: return a[1];
                    case 2: return b[0];
                    case 3: return b[1];
                    default: return 0;
                }
            }
        }
    }

    /// <summary>
    /// The representation of a circle in two dimensional space
    /// </summary>
    public class Circle : PlanarObject, Container
    {

        internal Point c;
        internal Single r;

        public Circle(Point cen, Single radius)
        {
            c = cen; r = radius;
        }
        public Circle(Single x, Single y, Single radius)
        {
            c = new Point(x, y); r = radius;
        }
        public Point center
        {
            get { return c; }
        }
        public Single radius
        {
            get { return r; }
        }
        /// <summary>
        /// Points exactly on the circle count as inside.
        /// </summary>
        public Boolean containsPoint(Point point)
        {
            return center.distanceTo(point) <= radius;
        }
        public String type()
        {
            return "Circle";
        }
    }

    /// <summary>
    /// The representation of a rectangle in two dimensional space
    /// </summary>
    public class Rectangle : PlanarObject, Container
    {

        internal Point a, b;

        public Rectangle(Point cornerA, Point cornerB)
        {
            a = cornerA; b = cornerB;
        }
        public Rectangle(Single x1, Single y1, Single x2, Single y2)
        {
            a = new Point(x1, y1); b = new Point(x2, y2);
        }
        /// <summary>
        /// Points exactly on an edge count as inside; the corners may be given in any order.
        /// </summary>
        public Boolean containsPoint(Point point)
        {
             return point[0] >= Math.Min(a[0], b[0]) && point[0] <= Math.Max(a[0], b[0])
                 && point[1] >= Math.Min(a[1], b[1]) && point[1] <= Math.Max(a[1], b[1]);
        }
        public String type()
        {
            return "Rectangle";
        }
    }
}
