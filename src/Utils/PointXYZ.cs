namespace Autodesk.Consulting.C3D.Aquaplaning.Utils
{
    /// <summary>
    /// Plan intersection point filled in by ProfileUtils.DoLinesIntersect.
    /// </summary>
    public class PointXYZ
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
