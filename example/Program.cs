// Example host: does the CAD host's part for the plug-in on the stand-in in stubs/. It opens a
// drawing, loads the plug-in, and runs the commands typed at its prompt.
using System;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Forms = System.Windows.Forms;

namespace AquaplaningHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length > 0) Application.DocumentManager.Open(args[0]);
            else Application.DocumentManager.Add("");

            Assembly plugin = Assembly.Load("Aquaplaning");
            var applications = plugin.GetTypes()
                .Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (IExtensionApplication)Activator.CreateInstance(t)).ToList();
            applications.ForEach(a => a.Initialize());

            while (true)
            {
                Console.Write("Command: ");
                string name = Console.ReadLine()?.Trim();
                if (name == null || name.Equals("QUIT", StringComparison.OrdinalIgnoreCase)) break;
                if (name == "") continue;

                MethodInfo command = plugin.GetTypes().SelectMany(t => t.GetMethods())
                    .FirstOrDefault(m => m.GetCustomAttribute<CommandMethodAttribute>()?.GlobalName
                        .Equals(name, StringComparison.OrdinalIgnoreCase) == true);
                if (command == null)
                {
                    Console.WriteLine("Unknown command: " + name);
                    continue;
                }
                command.Invoke(command.IsStatic ? null : Activator.CreateInstance(command.DeclaringType), null);

                // A window the command opened keeps the message loop running until it is closed.
                if (Forms.Application.OpenForms.Count > 0)
                {
                    Forms.Application.Run(new Forms.ApplicationContext(Forms.Application.OpenForms[0]));
                }
            }
            applications.ForEach(a => a.Terminate());
        }
    }
}
