/*
 * Approximates a function by returning the stored output of the training point nearest to a query,
 * by squared Euclidean distance in normalized input space. A raw query goes through the input
 * normalizer vector, the nearest stored output is looked up, and the output normalizer
 * denormalizes it. simplify prunes points whose ten nearest neighbours share their output, so
 * later queries scan fewer points.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace Function
{
    public class NearestPointApproximation : IFunctionApproximation
    {
        /// <summary>
        /// One stored sample. Its input is compared in normalized space, and its output is returned
        /// unchanged by approximateFromNormalizedToNormalized, so it is held in the output
        /// normalizer's space.
        /// </summary>
        internal struct DataPoint
        {
            public double[] input;
            public double output;
        }
        internal List<DataPoint> _data = null;
        internal NormalizerVector _normalizersForInputsByDimensionIndex = null;
        internal Normalizer _normalizerForOutputs = null;
        public Normalizer getInputNormalizerForDimension(int dimension)
        {
            return _normalizersForInputsByDimensionIndex[dimension];
        }
        public NormalizerVector getInputNormalizers()
        {
            return _normalizersForInputsByDimensionIndex;
        }

        public int NumDataPoints => _data.Count;

        public double approximate(IEnumerable<float> input)
        {
            var normalized_inputs = _normalizersForInputsByDimensionIndex.normalize(input);
            var ret = approximateFromNormalizedToNormalized(normalized_inputs);
            // With no data, ret is 0 here, so the caller gets the output normalizer's
            // denormalization of 0 rather than a raw 0.
            return _normalizerForOutputs.denormalize(ret);
        }

        public double approximateFromNormalizedToNormalized(double[] normalized_input)
        {
            var index = indexOfNearestPoint(normalized_input);
            if (index < 0)
                return 0;
            return _data[index].output;
        }
        public int getIndex(IEnumerable<float> input)
        {
            var normalized_inputs = _normalizersForInputsByDimensionIndex.normalize(input);
            return indexOfNearestPoint(normalized_inputs);
        }
        public int indexOfNearestPoint(double[] normalized_input)
        {
            var bestIndex = -1;
            var bestDist = double.MaxValue;
            // Scans from the last point down, and a tie keeps the point met first, which is the
            // one with the higher index.
            for (int i = _data.Count - 1; i >= 0; i--)
            {
                double accum = 0;
                var item = _data[i].input;
                for (int d = normalized_input.Length - 1; d >= 0; d--)
                {
                    var val = normalized_input[d] - item[d];
                    accum += val * val;
                    // Once the partial sum exceeds the best distance so far, this point cannot
                    // win, so its remaining dimensions are skipped.
                    if (accum > bestDist)
                        break;
                }
                // Example: a query of [0,0] against point 0=[1,0] and point 1=[0,2]. Point 1 is
                // scanned first and gives 4, then point 0 gives 1 and wins, so the result is 0.
                if (accum < bestDist)
                {
                    bestDist = accum;
                    bestIndex = i;
                }
            }
            return bestIndex;
        }
        private double calculateDistanceSquared(double[] a, double[] b)
        {
            double ans = 0;
            for (int i = a.Length-1; i >= 0; i--)
            {
                var val = a[i] - b[i];
                ans += val * val;
            }
            return ans;
        }

        public double[] normalizeInput(IEnumerable<float> unnormalized_input)
        {
            return Normalizer.normalizeSnapshot(_normalizersForInputsByDimensionIndex, unnormalized_input);
        }
        protected bool maybeRemoveInputAt(int index)
        {
            DataPoint testme = _data[index];
            // The safety margin represents how many data points ahead of time
            // to consider before removing.  A larger number could decrease the
            // risk of overfitting, but also waste CPU time and memory.
            const int SAFETY_MARGIN = 10;
            // Sorts every point by squared distance to the tested one, including that point itself
            // at distance 0, so it is always among the ten taken.
            var closePoints = from datum in _data
                              orderby this.calculateDistanceSquared(datum.input, testme.input)
                              select datum;
            bool can_delete = true;
            foreach (var close in closePoints.Take(SAFETY_MARGIN))
            {
                // Deletion needs exact output equality across all taken neighbours. With fewer
                // than ten points, all of them are checked.
                can_delete &= close.output == testme.output;
            }
            if (!can_delete)
                return false;
            _data.RemoveAt(index);
            return true;

        }
        public void simplify()
        {
            var oldCount = _data.Count;
            // Walks downward, so a removal only shifts indices already visited. Index 0 is never
            // tested, so a non-empty set keeps at least one point, and each test sees the earlier
            // removals.
            for (int i = _data.Count - 1; i > 0; i--)
            {
                maybeRemoveInputAt(i);
            }
            Console.WriteLine("Simplify: removed {0} of {1} data points, {2} remain", oldCount - _data.Count, oldCount, _data.Count);
        }
    }
}
