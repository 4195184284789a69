// Stand-in for the CAD host's API (Autodesk.AutoCAD.ApplicationServices): the application, its documents and system variables.
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;

        public static void ShowModelessDialog(Form formToShow)
        {
            formToShow.Show();
        }

        public static DialogResult ShowModalDialog(Form formToShow)
        {
            return formToShow.ShowDialog();
        }

        public static object GetSystemVariable(string name)
        {
            switch (name.ToUpperInvariant())
            {
                // PICKBOX and CVPORT give fixed values here, and other names give null; AutoCAD
                // returns the current setting.
                case "PICKBOX":
                    return (short)3;
                case "CVPORT":
                    return (short)2;
                default:
                    return null;
            }
        }
    }

    public class DocumentCollection
    {
        internal DocumentCollection()
        {
            MdiActiveDocument = new Document("", new Database());
        }

        public Document MdiActiveDocument { get; set; }

        public Document Open(string fileName)
        {
            string path = Path.GetFullPath(fileName);
            MdiActiveDocument = new Document(path, DrawingFile.Read(path));
            return MdiActiveDocument;
        }

        public Document Add(string templateFileName)
        {
            // The template name is ignored and an empty database is made, unlike AutoCAD, which
            // starts the drawing from the template.
            MdiActiveDocument = new Document("", new Database());
            return MdiActiveDocument;
        }
    }

    public class Document
    {
        internal Document(string name, Database database)
        {
            Name = name;
            Database = database;
            Editor = new Editor(this);
        }

        public string Name { get; }
        public Database Database { get; }
        public Editor Editor { get; }

        public DocumentLock LockDocument()
        {
            return new DocumentLock();
        }
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}
