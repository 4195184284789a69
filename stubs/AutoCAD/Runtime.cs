// Stand-in for the CAD host's API (Autodesk.AutoCAD.Runtime and Autodesk.AutoCAD.Internal): plug-in entry points.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        Transparent = 1,
        UsePickSet = 2,
        Redraw = 4,
        Session = 8
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName, CommandFlags flags)
        {
            GlobalName = globalName;
            Flags = flags;
        }

        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }

    public class Exception : System.Exception
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }
}

namespace Autodesk.AutoCAD.Internal
{
    public static class Utils
    {
        /// <summary>
        /// Does nothing here; in AutoCAD it moves keyboard focus to the drawing window.
        /// </summary>
        public static void SetFocusToDwgView()
        {
        }
    }
}
