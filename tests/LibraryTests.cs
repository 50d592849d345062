/*
 * xUnit tests that pin down the observable behaviour of the heap, clamp, geometry and
 * function-approximation libraries. The heap cases show a bounded heap whose root is its largest
 * key: it keeps a fixed number of the smallest entries and then sorts them ascending. The geometry
 * cases cover points, lines, segments, circles and rectangles, including tolerance equality and
 * degenerate inputs. The function cases cover a nearest-sample classifier and approximator and the
 * per-dimension normalizers that scale their inputs.
 */
using System;
using System.IO;
using System.Linq;
using Algorithms;
using Function;
using Xunit;

public class HeapTests
{
    [Fact]
    public void MainPrintsTheHundredSmallestKeysAscendingThenTheirIndices()
    {
        StringWriter output = new StringWriter();
        TextWriter old = Console.Out;
        // Console output is captured here, and the finally restores the real writer even if Main
        // throws, so later output still reaches the console.
        Console.SetOut(output);
        try { Algorithm.Main(); } finally { Console.SetOut(old); }
        string[] lines = output.ToString().Split('\n');
        // Trim removes any trailing space or carriage return left after splitting on '\n' alone.
        double[] keys = lines[0].Trim().Split(' ').Select(double.Parse).ToArray();
        double[] indices = lines[1].Trim().Split(' ').Select(double.Parse).ToArray();
        // Key i is i - i*i, which falls as i grows past 1 (i = 499 gives -248502), so the hundred
        // smallest keys come from i = 499 down to 400.
        double[] expected = Enumerable.Range(0, 500).Select(i => (double)(i - i * i)).OrderBy(k => k).Take(100).ToArray();
        Assert.Equal(expected, keys);
        // The indices therefore run 499, 498, ..., 400, in the same order as the ascending keys.
        Assert.Equal(Enumerable.Range(400, 100).Reverse().Select(i => (double)i).ToArray(), indices);
    }

    [Fact]
    public void RowAndPlainHeapsKeepTheSmallestAndSortThem()
    {
        // Each row holds a key at [0] and its original index at [1]; only [0] orders the heap, and
        // the index column shows where each row ended up.
        double[][] rows = { new double[] { 5, 0 }, new double[] { 1, 1 }, new double[] { 9, 2 }, new double[] { 3, 3 } };
        Algorithm.heapify(rows);
        Assert.Equal(9, rows[0][0]);
        // The heap keeps its size of four: inserting 2 pushes out the root 9, and 7 is larger than
        // the remaining maximum 5, so it is not admitted. The sorted keys 1, 2, 3, 5 confirm this.
        Algorithm.insert_into_heap(new double[] { 2, 4 }, rows);
        Algorithm.insert_into_heap(new double[] { 7, 5 }, rows);
        Algorithm.heapsort(rows);
        Assert.Equal(new double[] { 1, 2, 3, 5 }, rows.Select(r => r[0]).ToArray());
        Assert.Equal(new double[] { 1, 4, 3, 0 }, rows.Select(r => r[1]).ToArray());

        double[] plain = { 4, 8, 1, 6, 3 };
        Algorithm.heapify(plain);
        // The same rule holds on a bare array: 0 displaces 8, and the second 8 exceeds the new
        // maximum 6, leaving 0, 1, 3, 4, 6.
        Algorithm.insert_into_heap(0, plain);
        Algorithm.insert_into_heap(8, plain);
        Algorithm.heapsort(plain);
        Assert.Equal(new double[] { 0, 1, 3, 4, 6 }, plain);
    }

    [Fact]
    public void RestrictToRangeClamps()
    {
        // The argument order is lower bound, value, upper bound.
        Assert.Equal(2f, Algorithm.restrictToRange(2, 1, 5));
        Assert.Equal(5f, Algorithm.restrictToRange(2, 9, 5));
        Assert.Equal(3f, Algorithm.restrictToRange(2, 3, 5));
        // With inverted bounds (4 above 1), the result is 4, the first argument, not the upper
        // bound.
        Assert.Equal(4f, Algorithm.restrictToRange(4, 3, 1));
    }
}

public class GeometryTests
{
    [Fact]
    public void SegmentsCrossAtOnePointOnBoth()
    {
        LineSegment a = new LineSegment(0, 0, 2, 2);
        // The two diagonals of the square from (0,0) to (2,2) meet once, at (1,1).
        Point[] points = TwoD.intersectionPoints(a, new LineSegment(0, 2, 2, 0));
        Assert.Single(points);
        Assert.True(points[0] == new Point(1, 1));
        // The lines through these segments meet at (1.5, 1.5), but that point is off the second
        // segment, so intersects is false.
        Assert.False(TwoD.intersects(a, new LineSegment(3, 0, 5, -2)));
        Assert.True(TwoD.intersects(new Line(new Point(1, 0), 1), a));
    }

    [Fact]
    public void PointArithmeticAndToleranceEquality()
    {
        Point p = new Point(3, 4);
        Assert.Equal(5f, p.norm());
        Assert.Equal(11f, p * new Point(1, 2));
        // 3.9995 against 4 differs by 0.0005 and still counts as equal, while a 0.01 difference
        // does not, so == compares within a tolerance between the two.
        Assert.True(p + new Point(1, 1) - new Point(0.0005f, 0) == new Point(4, 5));
        Assert.False(p == new Point(3.01f, 4));
        Assert.True(2 * p / 2 == -(-p));
        Assert.False(p.Equals(null));
    }

    [Fact]
    public void LinesFromXYOffsetSegmentAndDirectionAgree()
    {
        Line fromXY = new Line(0, 2, -3);
        // A normal of (0,-1) with offset 3 fits exactly the points with y = -3, since
        // (0,-1)·(x,-3) = 3; that is the line of the segment compared below.
        Assert.True(fromXY.Normal == new Point(0, -1));
        Assert.Equal(3f, fromXY.Offset);
        Assert.True(fromXY.Equals(new Line(new LineSegment(0, -3, 5, -3))));
        Point[] cross = TwoD.intersectionPoints(new Line(1, 0, 2), fromXY);
        Assert.True(cross[0] == new Point(2, -3));
    }

    [Fact]
    public void ParallelLinesAndDegenerateSegments()
    {
        Line a = new Line(0, 1, 1), b = new Line(0, 1, 2);
        Assert.False(TwoD.intersects(a, b));
        Assert.Empty(TwoD.intersectionPoints(a, b));
        Assert.True(TwoD.intersects(a, new Line(0, 2, 1)));
        // Collinear segments that do not overlap produce no points.
        Assert.Empty(TwoD.intersectionPoints(new LineSegment(0, 0, 1, 0), new LineSegment(2, 0, 3, 0)));

        LineSegment dot = new LineSegment(1, 1, 1, 1);
        // A zero-length segment still gives its line a unit normal, (0,1).
        Assert.True(new Line(dot).Normal == new Point(0, 1));
        // A point-like segment contains only its own point.
        Assert.True(dot.containsIntersectionPoint(new Point(1, 1)));
        Assert.False(dot.containsIntersectionPoint(new Point(1, 2)));
    }

    [Fact]
    public void CircleAndRectangleContainTheirEdges()
    {
        Circle circle = new Circle(new Point(1, 1), 2);
        // (3,1) lies exactly radius 2 from the centre, so the boundary counts as inside; (3,3) is
        // about 2.83 away.
        Assert.True(circle.containsPoint(new Point(3, 1)));
        Assert.False(circle.containsPoint(new Point(3, 3)));
        Assert.Equal("Circle", circle.type());

        // The corners are passed top-right first. Points on the edges, (4,1) on the right and
        // (2,0) on the bottom, are inside; anything beyond, even 0.1 below, is not.
        Rectangle rectangle = new Rectangle(new Point(4, 2), new Point(0, 0));
        Assert.True(rectangle.containsPoint(new Point(4, 1)));
        Assert.True(rectangle.containsPoint(new Point(2, 0)));
        Assert.False(rectangle.containsPoint(new Point(5, 1)));
        Assert.False(rectangle.containsPoint(new Point(2, -0.1f)));
        Assert.Equal("Rectangle", rectangle.type());
    }
}

public class FunctionTests
{
    [Fact]
    public void ClassifierAnswersTheNearestSamplesLabel()
    {
        NearPointClassifier classifier = new NearPointClassifier();
        classifier.addDataPoint(new float[] { 0, 0 }, 0);
        classifier.addDataPoint(new float[] { 10, 0 }, 3);
        classifier.addDataPoint(new float[] { 0, 10 }, 7);
        NearPointClassification classification = classifier.createClassification() as NearPointClassification;
        // (9,1) is nearest (10,0), so the label is 3; (-5,-5) is nearest (0,0), so the label is 0.
        Assert.Equal(3, classification.classify(new float[] { 9, 1 }));
        Assert.Equal(7, classification.classify(new float[] { 1, 8 }));
        Assert.Equal(0, classification.classify(new float[] { -5, -5 }));
        // -1 is the answer when there are no samples, and createSimilar yields a classifier
        // without the original's samples.
        Assert.Equal(-1, classifier.createSimilar().createClassification().classify(new float[] { 1, 1 }));
        Assert.Equal(-1, new NearPointClassification().classify(new float[] { 1, 1 }));
    }

    [Fact]
    public void NormalizerOverrideReplacesTheSamplesRanges()
    {
        NearPointClassifier classifier = new NearPointClassifier();
        classifier.addDataPoint(new float[] { 0, 0 }, 1);
        classifier.addDataPoint(new float[] { 1, 10 }, 2);
        // By the samples' own ranges (0..1, 0..10), (0.4, 7) is nearer (1, 10).
        Assert.Equal(2, classifier.createClassification().classify(new float[] { 0.4f, 7 }));
        NormalizerVector box = new NormalizerVector();
        // addDataPoint takes the dimension first, then a value that widens that dimension's range.
        box.addDataPoint(0, 0); box.addDataPoint(0, 1);
        box.addDataPoint(1, 0); box.addDataPoint(1, 100);
        // With the samples' ranges, (0.4, 7) becomes (0.4, 0.7): about 0.81 from (0,0) and 0.67
        // from (1,1). With this box, y becomes 0.07 and the distances are about 0.41 against 0.60.
        classifier.NormalizerOverride = box;
        // In a 0..100 box the y distance barely counts, so (0, 0) is nearer.
        Assert.Equal(1, classifier.createClassification().classify(new float[] { 0.4f, 7 }));
    }

    [Fact]
    public void NormalizerMapsItsRangeOntoZeroToOne()
    {
        NormalizerVector vector = new NormalizerVector();
        vector.addDataPoint(0, 20);
        vector.addDataPoint(0, 0);
        vector.addDataPoint(1, -4);
        vector.addDataPoint(1, 4);
        // Dimension 0 spans 0..20 and dimension 1 spans -4..4, so 10 maps to 0.5 and -2 maps to
        // (-2 + 4) / 8 = 0.25.
        Assert.Equal(new double[] { 0.5, 0.25 }, vector.normalize(new float[] { 10, -2 }));
        Assert.Equal(new double[] { 1, 0 }, Normalizer.normalizeSnapshot(vector, new float[] { 20, -4 }));
        // The indexer gives one dimension's normalizer, and 0.75 of 0..20 is 15.
        Assert.Equal(15, vector[0].denormalize(0.75));
        Normalizer single = new Normalizer();
        single.addDataPoint(3);
        // A single sample leaves a zero-width range, which maps to 0.5, and denormalize still
        // returns 3.
        Assert.Equal(0.5, single.normalize(3));
        Assert.Equal(3, single.denormalize(single.normalize(3)));
    }

    [Fact]
    public void ApproximationAnswersTheNearestOutputAndSimplifies()
    {
        IFunctionApproximator approximator = new NearestPointApproximator();
        for (int i = 0; i < 12; i++)
            approximator.addDataPoint(new float[] { i }, 2.5);
        approximator.addDataPoint(new float[] { 20 }, 40);
        NearestPointApproximation approximation = approximator.createApproximation() as NearestPointApproximation;
        // Every x from 0 to 11 answers 2.5, and the lone sample at x = 20 answers 40 for 19.
        Assert.Equal(2.5, approximation.approximate(new float[] { 3.2f }), 6);
        Assert.Equal(40, approximation.approximate(new float[] { 19 }), 6);
        // 25 is nearest the thirteenth sample (x = 20), whose index is 12.
        Assert.Equal(12, approximation.getIndex(new float[] { 25 }));
        Assert.Equal(13, approximation.NumDataPoints);
        // After simplify, the count must fall below 13 while the answer at 19 stays 40.
        approximation.simplify();
        Assert.True(approximation.NumDataPoints < 13);
        Assert.Equal(40, approximation.approximate(new float[] { 19 }), 6);
        // createSimilar gives an approximator with no samples.
        Assert.Equal(0, ((NearestPointApproximation)approximator.createSimilar().createApproximation()).NumDataPoints);
    }
}
