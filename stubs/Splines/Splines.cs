// Stand-in for Dreamteck Splines: a spline is a polyline (percent by length), and a follower moves along it at a speed.
using System;
using UnityEngine;

namespace Dreamteck.Splines
{
    [Serializable]
    public class SplineSample
    {
        public double percent;
        public Vector3 position;
    }

    [Serializable]
    public class TransformModule
    {
        public Vector3 offset;
        public Vector3 rotationOffset;
    }

    public class SplineComputer : MonoBehaviour
    {
        private Vector3[] points = new Vector3[0];
        private double[] lengths = new double[0];   // length from the first point to each point

        public void SetPoints(Vector3[] points)
        {
            this.points = points;
            lengths = new double[points.Length];
            for (int i = 1; i < points.Length; i++)
            {
                lengths[i] = lengths[i - 1] + (points[i] - points[i - 1]).magnitude;
            }
        }

        private double Total
        {
            get { return lengths.Length > 0 ? lengths[lengths.Length - 1] : 0; }
        }

        public double CalculateLength(double from = 0, double to = 1, double resolution = 1)
        {
            return Math.Max(0, Clamp01(to) - Clamp01(from)) * Total;
        }

        public Vector3 EvaluatePosition(double percent)
        {
            if (points.Length == 0)
            {
                return Vector3.zero;
            }
            double d = Clamp01(percent) * Total;
            for (int i = 1; i < points.Length; i++)
            {
                double segment = lengths[i] - lengths[i - 1];
                if (d <= lengths[i] && segment > 0)
                {
                    return points[i - 1] + (points[i] - points[i - 1]) * (float)((d - lengths[i - 1]) / segment);
                }
            }
            return points[points.Length - 1];
        }

        public double Travel(double start, float distance)
        {
            return Total > 0 ? Clamp01(start + distance / Total) : Clamp01(start);
        }

        internal static double Clamp01(double v)
        {
            return v < 0 ? 0 : v > 1 ? 1 : v;
        }
    }

    public class SplineFollower : MonoBehaviour
    {
        public SplineComputer computer;
        public float followSpeed;
        public bool autoFollow = true;
        public SplineSample result = new SplineSample();
        public TransformModule motion = new TransformModule();
        public Transform character;
        public event Action<double> onEndReached;
        private bool endReached;

        /// <summary>
        /// checkTriggers is ignored because this stub has no triggers, while Dreamteck's
        /// SplineFollower fires the triggers passed on the way when it is true.
        /// </summary>
        public void SetPercent(double percent, bool checkTriggers = false)
        {
            result.percent = SplineComputer.Clamp01(percent);
            if (result.percent < 1)
            {
                endReached = false;
            }
            Place();
        }

        public void Move(float distance)
        {
            if (computer != null)
            {
                SetPercent(computer.Travel(result.percent, distance));
            }
        }

        private void Update()
        {
            if (!autoFollow || computer == null || followSpeed == 0)
            {
                return;
            }
            double length = computer.CalculateLength();
            if (length > 0)
            {
                result.percent = SplineComputer.Clamp01(result.percent + followSpeed * Time.deltaTime / length);
            }
            Place();
            if (result.percent >= 1 && !endReached)
            {
                endReached = true;
                onEndReached?.Invoke(result.percent);
            }
        }

        /// <summary>
        /// Only the position is set; rotation and motion.rotationOffset are never applied, unlike
        /// Dreamteck's follower, which also turns the object along the spline.
        /// </summary>
        private void Place()
        {
            if (computer != null)
            {
                result.position = computer.EvaluatePosition(result.percent);
                transform.position = result.position + motion.offset;
            }
        }
    }
}
