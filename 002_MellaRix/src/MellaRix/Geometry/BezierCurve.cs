/*
 * Samples a Bezier curve into a caller-supplied array with de Casteljau's algorithm. The
 * constructor fixes how many control points and samples every call must use, and allocates one
 * scratch array that each evaluation overwrites. CalculateCurvePoints runs the sampling loop, and
 * DeCasteljau reduces the control polygon inside that shared buffer.
 */
using UnityEngine;

namespace MellaRix.Geometry
{
    public class BezierCurve
    {
        private int _controlPoints;
        private int _curvePoints;

        private Vector3[] _pointArray;

        public BezierCurve(int controlPoints, int curvePoints)
        {
            _controlPoints = controlPoints;
            _curvePoints = curvePoints;
            _pointArray = new Vector3[_controlPoints];
        }

        /// <summary>
        /// Fills _bezierCurve in place. If either array has the wrong length, it logs an error and
        /// returns with the output untouched.
        /// </summary>
        public void CalculateCurvePoints(Vector3[] controlPoints, Vector3[] _bezierCurve)
        {

            if (_curvePoints != _bezierCurve.Length)
            {
                Debug.LogError(string.Format("Invalid number of curve points. Expected: {0}. Actual {1}", _curvePoints, _bezierCurve.Length));
                return;
            }

            if (_controlPoints != controlPoints.Length)
            {
                Debug.LogError(string.Format("Invalid number of control points. Expected: {0}. Actual {1}", _controlPoints, controlPoints.Length));
                return;
            }

            for (int i = 0; i < _curvePoints; i++)
            {
                // t = i / n never reaches 1, so the final control point itself is not sampled; for
                // example, 4 curve points give t = 0, 0.25, 0.5, 0.75.
                float t = (float)i / _curvePoints;
                Vector3 newPoint = DeCasteljau(controlPoints, t);
                _bezierCurve[i] = newPoint;
            }
        }

        Vector3 DeCasteljau(Vector3[] controlPoints, float ratio)
        {
            // Copying first keeps the caller's control points intact, because the reduction below
            // overwrites the buffer.
            for (int i = 0; i < _controlPoints; i++)
            {
                _pointArray[i] = controlPoints[i];
            }

            // Each pass j shrinks the live points by one, lerping neighbours in place. The
            // left-to-right order matters because point i reads point i+1 before that point is
            // overwritten. With A, B, C at t = 0.5, pass 1 gives (A+B)/2 and (B+C)/2, and pass 2
            // gives their midpoint, which is returned from index 0.
            for (int j = 1; j < _controlPoints; j++)
            {
                for (int i = 0; i < _controlPoints - j; i++)
                {
                    _pointArray[i] = Vector3.Lerp(_pointArray[i], _pointArray[i + 1], ratio);
                }
            }

            return _pointArray[0];
        }
    }
}
