// Stand-in for the CAD host's API (Autodesk.AutoCAD.DatabaseServices): the drawing database, ids and objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite,
        ForNotify
    }

    public struct Handle
    {
        public Handle(long value)
        {
            Value = value;
        }

        public long Value { get; }
    }

    public struct ObjectId
    {
        private readonly Database database;
        private readonly long handle;

        internal ObjectId(Database database, long handle)
        {
            this.database = database;
            this.handle = handle;
        }

        public static readonly ObjectId Null = new ObjectId();

        public Handle Handle => new Handle(handle);
        public bool IsNull => handle == 0;
        public Database Database => database;

        /// <summary>
        /// The open mode is ignored and no transaction is needed, unlike AutoCAD.
        /// </summary>
        public DBObject GetObject(OpenMode mode)
        {
            return database?.Find(handle);
        }
    }

    public class Database
    {
        private readonly SortedDictionary<long, DBObject> objects = new SortedDictionary<long, DBObject>();
        private long nextHandle = 1;

        public Database()
        {
            TransactionManager = new TransactionManager();
            var blockTable = new BlockTable();
            BlockTableId = Add(blockTable);
            blockTable.ModelSpaceRecord = new BlockTableRecord();
            Add(blockTable.ModelSpaceRecord);
        }

        public ObjectId BlockTableId { get; }
        public TransactionManager TransactionManager { get; }

        internal BlockTableRecord ModelSpace => ((BlockTable)BlockTableId.GetObject(OpenMode.ForRead)).ModelSpaceRecord;
        internal IEnumerable<DBObject> Objects => objects.Values;

        internal ObjectId Add(DBObject obj)
        {
            var id = new ObjectId(this, nextHandle++);
            objects[id.Handle.Value] = obj;
            obj.ObjectId = id;
            return id;
        }

        internal void Remove(DBObject obj)
        {
            objects.Remove(obj.ObjectId.Handle.Value);
            ModelSpace.Entities.Remove(obj.ObjectId);
            obj.ObjectId = ObjectId.Null;
            if (obj is Polyline3d poly)
            {
                foreach (var vertex in poly.VertexList)
                {
                    Remove(vertex);
                }
            }
        }

        internal DBObject Find(long handle)
        {
            objects.TryGetValue(handle, out DBObject obj);
            return obj;
        }
    }

    public abstract class DBObject : Drawable, IDisposable
    {
        public ObjectId ObjectId { get; internal set; }
        public Database Database => ObjectId.Database;
        public bool IsErased { get; private set; }

        /// <summary>
        /// Does nothing here; in AutoCAD it turns an object opened for read into one open for
        /// write.
        /// </summary>
        public void UpgradeOpen()
        {
        }

        /// <summary>
        /// No open-mode check is made here, and Dispose below frees nothing, unlike AutoCAD, where
        /// Erase needs the object open for write.
        /// </summary>
        public void Erase()
        {
            IsErased = true;
        }

        public void Dispose()
        {
        }

        // A copy outside any database.
        public virtual object Clone()
        {
            var copy = (DBObject)MemberwiseClone();
            copy.ObjectId = ObjectId.Null;
            return copy;
        }
    }

    public class BlockTable : DBObject
    {
        internal BlockTableRecord ModelSpaceRecord;

        public ObjectId this[string name]
        {
            get
            {
                return string.Equals(name, BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase) ? ModelSpaceRecord.ObjectId : ObjectId.Null;
            }
        }
    }

    public class BlockTableRecord : DBObject, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";

        internal readonly List<ObjectId> Entities = new List<ObjectId>();

        public ObjectId AppendEntity(Entity entity)
        {
            var id = ObjectId.Database.Add(entity);
            Entities.Add(id);
            if (entity is Polyline3d poly)
            {
                foreach (var vertex in poly.VertexList)
                {
                    ObjectId.Database.Add(vertex);
                }
            }
            return id;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (var id in Entities.ToArray())
            {
                if (!id.GetObject(OpenMode.ForRead).IsErased)
                {
                    yield return id;
                }
            }
        }
    }

    public class DBObjectCollection : Collection<DBObject>
    {
    }

    public class ObjectIdCollection : Collection<ObjectId>
    {
    }
}
