using UnityEngine;

namespace MellaRix
{
    /// <summary>
    /// Exponential filter used especially to have a stable hand
    /// </summary>
    public class DoubleExponentialFilter
    {
        /// <summary>
        /// FilteredPosition is the predicted output. Delta is the change of the unpredicted
        /// filtered position in the last update.
        /// </summary>
        public Vector3 FilteredPosition { get; private set; }
        public Vector3 Delta;

        private struct FilterData
        {
            /// <summary>
            /// Defaults to FrameCount 0, so assigning it restarts the warm-up.
            /// </summary>
            public static FilterData Zero;
            public Vector3 RawPosition;
            public Vector3 FilteredPosition;
            public Vector3 Trend;
            public int FrameCount;
            public FilterData(Vector3 Raw,
                              Vector3 Filtered, Vector3 Trend, int FrameCount)
            {
                this.RawPosition = Raw;
                this.FilteredPosition = Filtered;
                this.Trend = Trend;
                this.FrameCount = FrameCount;
            }
        }
        private float _smoothing, _correction, _prediction,
                      _jitterRadius, _maxDeviationRadius;
        private bool _agressiveJitterReduction;
        private FilterData _lastFrame;

        /// <summary>
        /// Smoothing weights the previous position plus trend. Correction weights the new delta in
        /// the trend. Prediction is how many trend steps to project ahead. The radii are in
        /// position units.
        /// </summary>
        public DoubleExponentialFilter(float Smoothing = .25f,
                                       float Correction = .25f,
                                       float Prediction = .25f,
                                       float JitterRadius = .03f,
                                       float MaxDeviationRadius = .05f,
                                       bool aggressiveJitterReduction = false)
        {
            _smoothing = Smoothing;
            _correction = Correction;
            _prediction = Prediction;
            _jitterRadius = JitterRadius;
            _maxDeviationRadius = MaxDeviationRadius;
            _agressiveJitterReduction = aggressiveJitterReduction;
            Reset();
        }

        /// <summary>
        /// Changes the parameters without Reset, so the current history is kept.
        /// </summary>
        public void UpdateSmoothingParameters(float Smoothing = .25f,
                                      float Correction = .25f,
                                      float Prediction = .25f,
                                      float JitterRadius = .03f,
                                      float MaxDeviationRadius = .05f,
                                      bool aggressiveJitterReduction = false)
        {
            _smoothing = Smoothing;
            _correction = Correction;
            _prediction = Prediction;
            _jitterRadius = JitterRadius;
            _maxDeviationRadius = MaxDeviationRadius;
            _agressiveJitterReduction = aggressiveJitterReduction;
        }

        public void Reset()
        {
            FilteredPosition = Vector3.zero;
            Delta = Vector3.zero;
            _lastFrame = FilterData.Zero;
        }

        public void UpdateFilter(Vector3 position, bool isValid = true)
        {
            // Kept above zero because it divides diffMagnitude below.
            _jitterRadius = Mathf.Max(0.0001f, _jitterRadius);
            Vector3 rawPosition = position;
            Vector3 prevFilteredPosition = _lastFrame.FilteredPosition;
            Vector3 prevTrend = _lastFrame.Trend;
            Vector3 prevRawPosition = _lastFrame.RawPosition;
            // An invalid sample restarts the warm-up, so the output snaps to the raw position.
            if (!isValid)
            {
                _lastFrame.FrameCount = 0;
            }
            Vector3 filteredPosition, trend, predictedPosition;
            float diffMagnitude;
            if (_lastFrame.FrameCount == 0)
            {
                //Without enough context, just pass on the data and wish for the best
                filteredPosition = rawPosition;
                trend = Vector3.zero;
                _lastFrame.FrameCount++;
                Delta = Vector3.zero;
            }
            else if (_lastFrame.FrameCount == 1)
            {
                //Use the average of 2 frames as a basis,
                //but give some smoothing to avoid making any early judgments
                filteredPosition = (rawPosition + prevRawPosition) * 0.5f;
                Delta = filteredPosition - prevFilteredPosition;
                trend = (Delta * _correction) + (prevTrend * (1.0f - _correction));
                _lastFrame.FrameCount++;
            }
            else
            {
                // How far away do things want to move in a frame?
                diffMagnitude = (rawPosition - prevFilteredPosition).magnitude;
                if (diffMagnitude <= _jitterRadius)
                {
                    // Some smoothing to raw position, scaled by how far past the
                    // jitter radius it is (so that tiny movements are ignored)
                    float lerpVal;
                    if (_agressiveJitterReduction)
                    {
                        //Make lerpVal from 0 to 1 at 50% _jitterRadius
                        lerpVal = (Mathf.Clamp01((diffMagnitude / _jitterRadius) - 0.5f)) * 2;
                    }
                    else
                    {
                        //Make lerpVal from 0 to 1 at 100% _jitterRadius
                        lerpVal = (diffMagnitude / _jitterRadius);
                    }

                    filteredPosition = (rawPosition * lerpVal) +
                                       (prevFilteredPosition * (1 - lerpVal));
                }
                else
                {
                    // Pass on the data - it's clearly real
                    filteredPosition = rawPosition;
                }
                // Some smoothing to avoid getting too excited by changes
                filteredPosition = (filteredPosition * (1.0f - _smoothing)) +
                                   ((prevFilteredPosition + prevTrend) * _smoothing);

                // Update the trend, to smooth how accelerations are reported.
                Delta = filteredPosition - prevFilteredPosition;
                trend = (Delta * _correction) + (prevTrend * (1.0f - _correction));
            }

            // Project forward for latency and assign to the filtered prop
            predictedPosition = filteredPosition + (trend * _prediction);

            // Assure that the prediction isn't too far off
            diffMagnitude = (predictedPosition - rawPosition).magnitude;
            if (diffMagnitude > _maxDeviationRadius)
            {
                // Pulls the prediction back to exactly _maxDeviationRadius from the raw position.
                // Example: max 0.05 and diff 0.1 give weights of 0.5 each, so the distance becomes
                // 0.05.
                predictedPosition = (predictedPosition * (_maxDeviationRadius / diffMagnitude)) +
                                    (rawPosition * (1.0f - (_maxDeviationRadius / diffMagnitude)));
            }

            // The stored history keeps the unpredicted position, so the prediction never feeds
            // back into later frames.
            _lastFrame.RawPosition = rawPosition;
            _lastFrame.FilteredPosition = filteredPosition;
            _lastFrame.Trend = trend;

            FilteredPosition = predictedPosition;
        }
    }
}
