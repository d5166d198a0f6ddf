// Stand-in for the KDTree library's KDNode: a k-d tree node holding points in buckets; a full
// bucket splits at the median of its widest dimension.
using System;
using System.Collections.Generic;

namespace KDTree
{
    /// <summary>
    /// A point is copied and walked down from this node, going left when its coordinate on the
    /// split dimension is at most the split value, into a leaf. Once that leaf holds more than
    /// iBucketCapacity points it splits. A leaf whose points all coincide just keeps growing. A
    /// node that has split drops its point and data lists, and IsLeaf relies on that to tell leaves
    /// from inner nodes.
    /// </summary>
    public class KDNode<T>
    {
        protected internal readonly int iDimensions;
        protected internal readonly int iBucketCapacity;

        // Leaf: the points and their data. Inner node: split dimension and value, and two children.
        internal List<double[]> m_Points = new List<double[]>();
        internal List<T> m_Data = new List<T>();
        internal int m_SplitDimension;
        internal double m_SplitValue;
        internal KDNode<T> m_Left;
        internal KDNode<T> m_Right;

        public KDNode(int iDimensions, int iBucketCapacity)
        {
            if (iDimensions < 1 || iBucketCapacity < 1)
            {
                throw new ArgumentException("A k-d tree needs at least one dimension and a bucket of one.");
            }
            this.iDimensions = iDimensions;
            this.iBucketCapacity = iBucketCapacity;
        }

        internal bool IsLeaf
        {
            get { return m_Points != null; }
        }

        public void AddPoint(double[] tPoint, T kValue)
        {
            if (tPoint == null || tPoint.Length != iDimensions)
            {
                throw new ArgumentException("The point must have " + iDimensions + " coordinates.");
            }
            double[] lPoint = (double[])tPoint.Clone();
            KDNode<T> lNode = this;
            while (true)
            {
                if (lNode.IsLeaf)
                {
                    break;
                }
                lNode = lPoint[lNode.m_SplitDimension] <= lNode.m_SplitValue ? lNode.m_Left : lNode.m_Right;
            }
            lNode.m_Points.Add(lPoint);
            lNode.m_Data.Add(kValue);
            if (lNode.m_Points.Count > iBucketCapacity)
            {
                lNode.Split();
            }
        }

        private void Split()
        {
            int lDimension = 0;
            double lWidest = -1d;
            for (int d = 0; d < iDimensions; d++)
            {
                double lMin = double.MaxValue;
                double lMax = double.MinValue;
                foreach (double[] lPoint in m_Points)
                {
                    lMin = Math.Min(lMin, lPoint[d]);
                    lMax = Math.Max(lMax, lPoint[d]);
                }
                if (lMax - lMin > lWidest)
                {
                    lWidest = lMax - lMin;
                    lDimension = d;
                }
            }
            if (lWidest <= 0d)
            {
                return; // every point is the same: the bucket just grows
            }
            List<double> lValues = new List<double>();
            foreach (double[] lPoint in m_Points)
            {
                lValues.Add(lPoint[lDimension]);
            }
            lValues.Sort();
            double lSplit = lValues[(lValues.Count - 1) / 2];
            if (lSplit >= lValues[lValues.Count - 1])
            {
                lSplit = (lValues[0] + lValues[lValues.Count - 1]) / 2d; // keep both sides non-empty
            }
            m_SplitDimension = lDimension;
            m_SplitValue = lSplit;
            m_Left = new KDNode<T>(iDimensions, iBucketCapacity);
            m_Right = new KDNode<T>(iDimensions, iBucketCapacity);
            for (int i = 0; i < m_Points.Count; i++)
            {
                KDNode<T> lChild = m_Points[i][lDimension] <= lSplit ? m_Left : m_Right;
                lChild.m_Points.Add(m_Points[i]);
                lChild.m_Data.Add(m_Data[i]);
            }
            m_Points = null;
            m_Data = null;
        }
    }
}
