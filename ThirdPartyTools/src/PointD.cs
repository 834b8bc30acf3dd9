/*
 * Holds a mutable pair of double coordinates, X and Y.
 */
namespace ThirdPartyTools
{
    public class PointD
    {
        public double X;
        public double Y;
        public PointD(double X, double Y)
        {
            this.X = X; this.Y = Y;
        }
    }
}
