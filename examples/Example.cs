/*
 * Prints three small demonstrations to the console: where two diagonal segments cross, whether a
 * unit circle and a rectangle hold a point near the origin and a point at (3,3), and which classes
 * a classifier trained on three labelled 2-D points gives two new points.
 */
using System;
using Algorithms;
using Function;

/// <summary>
/// A short tour of the two libraries: planar geometry and nearest-point classification.
/// </summary>
public class Example
{
    public static void Main()
    {
        LineSegment a = new LineSegment(0, 0, 2, 2);
        LineSegment b = new LineSegment(0, 2, 2, 0);
        foreach (Point p in TwoD.intersectionPoints(a, b))
            Console.WriteLine("Segments (0,0)-(2,2) and (0,2)-(2,0) cross at " + p);

        Circle circle = new Circle(0, 0, 1);
        Rectangle rectangle = new Rectangle(0, 0, 4, 2);
        Point inside = new Point(0.5f, 0.5f), outside = new Point(3, 3);
        Console.WriteLine(circle.type() + " (0,0) r1 contains " + inside + ": " + circle.containsPoint(inside) + ", " + outside + ": " + circle.containsPoint(outside));
        Console.WriteLine(rectangle.type() + " (0,0)-(4,2) contains " + inside + ": " + rectangle.containsPoint(inside) + ", " + outside + ": " + rectangle.containsPoint(outside));

        NearPointClassifier classifier = new NearPointClassifier();
        classifier.addDataPoint(new float[] { 0, 0 }, 0);
        classifier.addDataPoint(new float[] { 10, 0 }, 1);
        classifier.addDataPoint(new float[] { 0, 10 }, 2);
        IFunctionClassification classification = classifier.createClassification();
        Console.WriteLine("Trained on (0,0)->0, (10,0)->1, (0,10)->2");
        // Straight-line distances from (9,1) are about 1.41 to (10,0), 9.06 to (0,0) and 12.73 to
        // (0,10); from (1,8) they are about 2.24 to (0,10), 8.06 to (0,0) and 12.04 to (10,0).
        Console.WriteLine("(9,1) is class " + classification.classify(new float[] { 9, 1 }));
        Console.WriteLine("(1,8) is class " + classification.classify(new float[] { 1, 8 }));
    }
}
