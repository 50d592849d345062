using System.Collections.Generic;

namespace Function
{
    /// <summary>
    /// Normalizes inputs before calling IFunctionApproximator interface.
    /// The output is treated as a binary decision.
    /// </summary>
    public interface IBinaryClassifier
    {
        /// <summary>
        /// Returns a new classifier of the same kind, presumably without this one's samples.
        /// </summary>
        IBinaryClassifier createSimilar();
        IBinaryClassification createClassification();
        /// <summary>
        /// Each call adds one labelled training sample.
        /// </summary>
        void addDataPoint(IEnumerable<float> input, bool output);
    }
}
