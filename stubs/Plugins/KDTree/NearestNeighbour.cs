// Stand-in for the KDTree library's NearestNeighbour: the points of a k-d tree nearest to a search
// point, nearest first, enumerated with MoveNext / Current.
using System;
using System.Collections;
using System.Collections.Generic;

namespace KDTree
{
    /// <summary>
    /// Setup clears earlier results and fills a list kept sorted by squared distance and capped at
    /// iMaxReturned. At each split it searches the near child first, then the far child only while
    /// the splitting plane is within the limit and could still hold a closer point. MoveNext and
    /// Current then walk that list; reading Current before the first MoveNext or after the last
    /// throws.
    /// </summary>
    public class NearestNeighbour<T> : IEnumerator<T>
    {
        private readonly List<KeyValuePair<double, T>> m_Found = new List<KeyValuePair<double, T>>();
        private int m_Index = -1;

        /// <summary>
        /// Finds up to iMaxReturned points of aRoot nearest to tSearchPoint, no farther than
        /// fDistance (Euclidean; negative: no limit), and rewinds to before the first.
        /// </summary>
        public void Setup(KDNode<T> aRoot, double[] tSearchPoint, int iMaxReturned, double fDistance = -1)
        {
            if (tSearchPoint == null || tSearchPoint.Length != aRoot.iDimensions)
            {
                throw new ArgumentException("The search point must have " + aRoot.iDimensions + " coordinates.");
            }
            m_Found.Clear();
            m_Index = -1;
            if (iMaxReturned < 1)
            {
                return;
            }
            double lLimit = fDistance < 0d ? double.PositiveInfinity : fDistance * fDistance;
            Search(aRoot, tSearchPoint, iMaxReturned, lLimit);
        }

        public T Current
        {
            get { return m_Found[m_Index].Value; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            if (m_Index + 1 >= m_Found.Count)
            {
                m_Index = m_Found.Count;
                return false;
            }
            m_Index++;
            return true;
        }

        public void Reset()
        {
            m_Index = -1;
        }

        public void Dispose()
        {
        }

        private double Worst(int aMax, double aLimit)
        {
            return m_Found.Count < aMax ? aLimit : m_Found[m_Found.Count - 1].Key;
        }

        private void Search(KDNode<T> aNode, double[] aPoint, int aMax, double aLimit)
        {
            if (aNode.IsLeaf)
            {
                for (int i = 0; i < aNode.m_Points.Count; i++)
                {
                    double lDistance = SquaredDistance(aNode.m_Points[i], aPoint);
                    if (lDistance <= aLimit && (m_Found.Count < aMax || lDistance < Worst(aMax, aLimit)))
                    {
                        Insert(lDistance, aNode.m_Data[i], aMax);
                    }
                }
                return;
            }
            double lOffset = aPoint[aNode.m_SplitDimension] - aNode.m_SplitValue;
            KDNode<T> lNear = lOffset <= 0d ? aNode.m_Left : aNode.m_Right;
            KDNode<T> lFar = lOffset <= 0d ? aNode.m_Right : aNode.m_Left;
            Search(lNear, aPoint, aMax, aLimit);
            double lPlane = lOffset * lOffset;
            if (lPlane <= aLimit && (m_Found.Count < aMax || lPlane < Worst(aMax, aLimit)))
            {
                Search(lFar, aPoint, aMax, aLimit);
            }
        }

        private void Insert(double aDistance, T aValue, int aMax)
        {
            int lAt = m_Found.Count;
            while (lAt > 0 && m_Found[lAt - 1].Key > aDistance)
            {
                lAt--;
            }
            m_Found.Insert(lAt, new KeyValuePair<double, T>(aDistance, aValue));
            if (m_Found.Count > aMax)
            {
                m_Found.RemoveAt(m_Found.Count - 1);
            }
        }

        private static double SquaredDistance(double[] aA, double[] aB)
        {
            double lSum = 0d;
            for (int i = 0; i < aA.Length; i++)
            {
                double lD = aA[i] - aB[i];
                lSum += lD * lD;
            }
            return lSum;
        }
    }
}
