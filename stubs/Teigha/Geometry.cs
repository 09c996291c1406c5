// Stand-in for the CAD drawing library (Teigha .NET), namespace Teigha.Geometry: points.
namespace Teigha.Geometry
{
    public struct Point3d
    {
        public double X { get; }
        public double Y { get; }
    }

    public struct Point2d
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }
}
