// Stand-in for the CAD host's API (Autodesk.Civil.ApplicationServices and Autodesk.Civil): the civil view of the active drawing.
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil
{
    public enum WaterdropObjectType
    {
        Polyline3D,
        Polyline2D
    }

    public enum FeatureLinePointType
    {
        ElevationPoint,
        PIPoint,
        AllPoints
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public static class CivilApplication
    {
        public static CivilDocument ActiveDocument => new CivilDocument(Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database);
    }

    public class CivilDocument
    {
        private readonly Database database;

        internal CivilDocument(Database database)
        {
            this.database = database;
        }

        public ObjectIdCollection GetSurfaceIds()
        {
            var ids = new ObjectIdCollection();
            foreach (DBObject obj in database.Objects)
            {
                if (obj is Surface && !obj.IsErased)
                {
                    ids.Add(obj.ObjectId);
                }
            }
            return ids;
        }
    }
}
