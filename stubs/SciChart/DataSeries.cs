// Stand-in for the outside chart library Abt.Controls.SciChart (see Ranges.cs): the data series.
// A series keeps the X/Y points appended to it, in order; with FifoCapacity set it keeps only the
// newest that many points.
using System;
using System.Collections.Generic;

namespace Abt.Controls.SciChart.Model.DataSeries
{
    public interface IDataSeries
    {
        int Count { get; }
        int? FifoCapacity { get; set; }
        IComparable XMin { get; }
        IComparable XMax { get; }
        IComparable YMin { get; }
        IComparable YMax { get; }
        void Clear();

        /// <summary>Point <paramref name="index"/> as doubles, for the look-ups of surfaces and modifiers.</summary>
        Point2 this[int index] { get; }
        object SyncRoot { get; }
    }

    public interface IDataSeries<TX, TY> : IDataSeries
        where TX : IComparable
        where TY : IComparable
    {
        IList<TX> XValues { get; }
        IList<TY> YValues { get; }
        void Append(TX x, params TY[] y);
        void Append(IEnumerable<TX> x, IEnumerable<TY> y);
    }

    public struct Point2
    {
        public double X;
        public double Y;
    }

    public class XyDataSeries<TX, TY> : IDataSeries<TX, TY>
        where TX : IComparable
        where TY : IComparable
    {
        private readonly List<TX> xValues = new List<TX>();
        private readonly List<TY> yValues = new List<TY>();
        private readonly object syncRoot = new object();
        private int? fifoCapacity;

        public IList<TX> XValues { get { return xValues; } }
        public IList<TY> YValues { get { return yValues; } }
        public object SyncRoot { get { return syncRoot; } }

        public int Count
        {
            get { lock (syncRoot) return xValues.Count; }
        }

        public int? FifoCapacity
        {
            get { return fifoCapacity; }
            set
            {
                lock (syncRoot)
                {
                    fifoCapacity = value;
                    Trim();
                }
            }
        }

        public IComparable XMin { get { return Extreme(xValues, -1); } }
        public IComparable XMax { get { return Extreme(xValues, 1); } }
        public IComparable YMin { get { return Extreme(yValues, -1); } }
        public IComparable YMax { get { return Extreme(yValues, 1); } }

        public Point2 this[int index]
        {
            get
            {
                lock (syncRoot)
                {
                    return new Point2 { X = Convert.ToDouble(xValues[index]), Y = Convert.ToDouble(yValues[index]) };
                }
            }
        }

        /// <summary>Appends one point (x, y) for each y given.</summary>
        public void Append(TX x, params TY[] y)
        {
            lock (syncRoot)
            {
                foreach (TY value in y)
                {
                    xValues.Add(x);
                    yValues.Add(value);
                }
                Trim();
            }
        }

        /// <summary>Appends the points (x[i], y[i]).</summary>
        public void Append(IEnumerable<TX> x, IEnumerable<TY> y)
        {
            lock (syncRoot)
            {
                xValues.AddRange(x);
                yValues.AddRange(y);
                Trim();
            }
        }

        public void Clear()
        {
            lock (syncRoot)
            {
                xValues.Clear();
                yValues.Clear();
            }
        }

        private void Trim()
        {
            if (fifoCapacity.HasValue && xValues.Count > fifoCapacity.Value)
            {
                int drop = xValues.Count - fifoCapacity.Value;
                xValues.RemoveRange(0, drop);
                yValues.RemoveRange(0, drop);
            }
        }

        /// <summary>The smallest (sign -1) or largest (sign 1) value; default(T) when empty.</summary>
        private IComparable Extreme<T>(List<T> values, int sign) where T : IComparable
        {
            lock (syncRoot)
            {
                if (values.Count == 0) return default(T);
                T best = values[0];
                for (int i = 1; i < values.Count; i++)
                {
                    if (values[i].CompareTo(best) * sign > 0) best = values[i];
                }
                return best;
            }
        }
    }
}
