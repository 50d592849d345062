/*
 * Contract for a fitted real-valued function that normalizes raw float inputs per dimension, or
 * takes inputs already in normalized space.
 */
using System.Collections.Generic;

namespace Function
{
    /// <summary>
    /// Normalizes inputs before calling approximateFromNormalized().
    /// </summary>
    public interface IFunctionApproximation
    {
        double approximate(IEnumerable<float> unnormalized_input);
        double approximateFromNormalizedToNormalized(double[] normalized_input);
        NormalizerVector getInputNormalizers();
        Normalizer getInputNormalizerForDimension(int dimension);
        double[] normalizeInput(IEnumerable<float> unnormalized_input);
    }
}
