// Stand-in for the CAD host's API (Autodesk.AutoCAD.DatabaseServices): transactions; one disposed uncommitted undoes its appends.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class TransactionManager
    {
        internal Transaction Top;

        public Transaction StartTransaction()
        {
            Top = new Transaction(this, Top);
            return Top;
        }

        public Transaction StartOpenCloseTransaction()
        {
            return StartTransaction();
        }
    }

    public class Transaction : IDisposable
    {
        private readonly TransactionManager manager;
        private readonly Transaction parent;
        private readonly List<DBObject> added = new List<DBObject>();
        private bool done;

        internal Transaction(TransactionManager manager, Transaction parent)
        {
            this.manager = manager;
            this.parent = parent;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return id.GetObject(mode);
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add)
            {
                added.Add(obj);
            }
        }

        public void Commit()
        {
            parent?.added.AddRange(added);
            added.Clear();
            End();
        }

        /// <summary>
        /// Only removes objects passed to AddNewlyCreatedDBObject; edits to opened objects stay,
        /// whereas an aborted AutoCAD transaction rolls back every change made in it.
        /// </summary>
        public void Dispose()
        {
            foreach (var obj in added)
            {
                obj.Database?.Remove(obj);
            }
            added.Clear();
            End();
        }

        private void End()
        {
            if (!done && manager.Top == this)
            {
                manager.Top = parent;
            }
            done = true;
        }
    }
}
