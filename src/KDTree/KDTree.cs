/*
 * Wraps KDNode as a k-dimensional tree of T values with a default bucket capacity of 24, and
 * answers nearest-neighbour queries through a single NearestNeighbour object held for the tree's
 * lifetime.
 */
namespace KDTree
{
    /// <summary>
    /// Wrapper for the actual tree class managing nodes.
    /// </summary>
    public class KDTree<T> : KDNode<T>
    {
        private readonly NearestNeighbour<T> neightbour = new NearestNeighbour<T>();

        public KDTree(int iDimensions) : base(iDimensions, 24)
        {
        }

        public KDTree(int iDimensions, int iBucketCapacity) : base(iDimensions, iBucketCapacity)
        {
        }

        public NearestNeighbour<T> NearestNeighbors(double[] tSearchPoint, int iMaxReturned, double fDistance = -1)
        {
            // Every call returns this same instance, so a caller that still holds an earlier
            // result shares it with later queries.
            neightbour.Setup(this, tSearchPoint, iMaxReturned, fDistance);
            return neightbour;
        }
    }
}
