using System.Collections.Generic;

namespace Function
{
    /// <summary>
    /// Normalizes inputs before calling IFunctionApproximator interface.
    /// </summary>
    public interface IFunctionClassifier
    {
        IFunctionClassifier createSimilar();
        IFunctionClassification createClassification();
        /// <summary>
        /// Adds one training sample labelled with an integer class.
        /// </summary>
        void addDataPoint(IEnumerable<float> input, int output);
    }
}
