using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Runtime;

namespace CadSignHost
{
    /// <summary>
    /// Plays AutoCAD's part: loads CadSign.dll as NETLOAD does, opens the drawings named on the
    /// command line, switches between them, saves, autosaves, plots, runs a command and quits,
    /// then prints the "acad" group's menus and toolbars.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Assembly addIn = Assembly.LoadFrom(Path.Combine(dir, "CadSign.dll"));
            foreach (Type type in addIn.GetTypes().Where(t => typeof(IExtensionApplication).IsAssignableFrom(t)))
            {
                Console.WriteLine("NETLOAD " + type.FullName);
                ((IExtensionApplication)Activator.CreateInstance(type)).Initialize();
            }

            DocumentCollection dm = Application.DocumentManager;
            List<Document> drawings = new List<Document>();
            foreach (string name in args)
            {
                Console.WriteLine("> open " + name);
                drawings.Add(dm.Open(name));
            }
            foreach (Document drawing in drawings)
            {
                Console.WriteLine("> activate " + drawing.Name);
                dm.MdiActiveDocument = drawing;
            }
            foreach (Document drawing in drawings)
            {
                Console.WriteLine("> activate and save " + drawing.Name);
                dm.MdiActiveDocument = drawing;
                ((AcadDocument)drawing.AcadDocument).SaveAs(drawing.Name);
            }
            if (drawings.Count > 0)
            {
                AcadDocument active = (AcadDocument)dm.MdiActiveDocument.AcadDocument;
                string autosave = Path.GetFileNameWithoutExtension(active.Name) + "_1_1_0001.sv$";
                Console.WriteLine("> autosave " + autosave);
                active.SaveAs(autosave);
                Console.WriteLine("> plot " + active.Name);
                active.Plot();
                Console.WriteLine("> command LINE in " + active.Name);
                active.SendCommand("LINE");
            }
            Console.WriteLine("> quit");
            Application.Quit();

            AcadApplication acadApp = (AcadApplication)Application.AcadApplication;
            AcadMenuGroup group = acadApp.MenuGroups.Item("acad");
            Console.WriteLine("menu bar: " + string.Join(" | ", acadApp.MenuBar.Cast<AcadPopupMenu>().Select(m => m.Name)));
            foreach (AcadPopupMenu menu in group.Menus)
            {
                foreach (AcadPopupMenuItem item in menu)
                {
                    Console.WriteLine("menu " + menu.Name + ": " + item.Label + " = " + Shown(item.Macro));
                }
            }
            foreach (AcadToolbar toolbar in group.Toolbars)
            {
                Console.WriteLine("toolbar " + toolbar.Name + " (" + toolbar.DockStatus + ", visible " + toolbar.Visible + ")");
                foreach (AcadToolbarItem button in toolbar)
                {
                    Console.WriteLine("button " + button.Name + " = " + Shown(button.Macro) + ", icon " + button.SmallIconName);
                }
            }
        }

        /// <summary>A macro with its Ctrl+C characters written as ^C.</summary>
        private static string Shown(string macro)
        {
            return "\"" + macro.Replace("\u0003", "^C") + "\"";
        }
    }
}
