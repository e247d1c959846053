// Plain stand-in for the AutoCAD COM API (Autodesk.AutoCAD.Interop and .Interop.Common): it is
// not AutoCAD. It keeps in memory the "acad" menu group, its menus and toolbars, and the menu bar,
// and gives each drawing a COM document whose events the host example raises.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Interop.Common
{
    public enum AcToolbarDockStatus
    {
        acToolbarDockTop = 0,
        acToolbarDockBottom = 1,
        acToolbarDockLeft = 2,
        acToolbarDockRight = 3,
        acToolbarFloating = 4
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public delegate void AcadDocumentEventHandler(string name);

    public class AcadApplication
    {
        public AcadApplication()
        {
            MenuBar = new AcadMenuBar();
            MenuGroups = new AcadMenuGroups();
            AcadMenuGroup acad = MenuGroups.Add("acad", MenuBar);
            foreach (string name in new[] { "文件(&F)", "编辑(&E)", "视图(&V)", "插入(&I)", "格式(&O)", "工具(&T)", "窗口(&W)", "帮助(&H)" })
            {
                acad.Menus.Add(name).InsertInMenuBar(MenuBar.Count);
            }
        }

        public AcadMenuGroups MenuGroups { get; private set; }

        public AcadMenuBar MenuBar { get; private set; }

        /// <summary>The COM document of the active drawing, null when none is open.</summary>
        public AcadDocument ActiveDocument
        {
            get
            {
                ApplicationServices.Document active = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                return active == null ? null : (AcadDocument)active.AcadDocument;
            }
        }
    }

    public class AcadDocument
    {
        public AcadDocument(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public event AcadDocumentEventHandler BeginSave;
        public event AcadDocumentEventHandler EndSave;
        public event AcadDocumentEventHandler BeginPlot;
        public event AcadDocumentEventHandler BeginCommand;
        public event AcadDocumentEventHandler EndCommand;

        /// <summary>Saves under a name: BeginSave, then EndSave.</summary>
        public void SaveAs(string fileName)
        {
            Raise(BeginSave, fileName);
            Raise(EndSave, fileName);
        }

        /// <summary>Plots: BeginPlot.</summary>
        public void Plot()
        {
            Raise(BeginPlot, Name);
        }

        /// <summary>Runs a command: BeginCommand, then EndCommand.</summary>
        public void SendCommand(string commandName)
        {
            Raise(BeginCommand, commandName);
            Raise(EndCommand, commandName);
        }

        private static void Raise(AcadDocumentEventHandler handler, string name)
        {
            if (handler != null)
            {
                handler(name);
            }
        }
    }

    public class AcadMenuGroups
    {
        private readonly List<AcadMenuGroup> groups = new List<AcadMenuGroup>();

        public AcadMenuGroup Item(object index)
        {
            return groups.Find(g => g.Name == (string)index);
        }

        internal AcadMenuGroup Add(string name, AcadMenuBar menuBar)
        {
            AcadMenuGroup group = new AcadMenuGroup(name, menuBar);
            groups.Add(group);
            return group;
        }
    }

    public class AcadMenuGroup
    {
        internal AcadMenuGroup(string name, AcadMenuBar menuBar)
        {
            Name = name;
            Menus = new AcadPopupMenus(menuBar);
            Toolbars = new AcadToolbars();
        }

        public string Name { get; private set; }

        public AcadPopupMenus Menus { get; private set; }

        public AcadToolbars Toolbars { get; private set; }
    }

    /// <summary>The menus on the menu bar, in their order.</summary>
    public class AcadMenuBar : IEnumerable
    {
        internal readonly List<AcadPopupMenu> menus = new List<AcadPopupMenu>();

        public int Count
        {
            get { return menus.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return menus.GetEnumerator();
        }
    }

    public class AcadPopupMenus : IEnumerable
    {
        private readonly List<AcadPopupMenu> menus = new List<AcadPopupMenu>();
        private readonly AcadMenuBar menuBar;

        internal AcadPopupMenus(AcadMenuBar menuBar)
        {
            this.menuBar = menuBar;
        }

        public int Count
        {
            get { return menus.Count; }
        }

        public AcadPopupMenu Item(object index)
        {
            return menus[(int)index];
        }

        public AcadPopupMenu Add(string menuName)
        {
            AcadPopupMenu menu = new AcadPopupMenu(menuName, menuBar);
            menus.Add(menu);
            return menu;
        }

        public IEnumerator GetEnumerator()
        {
            return menus.GetEnumerator();
        }
    }

    public class AcadPopupMenu : IEnumerable
    {
        private readonly List<AcadPopupMenuItem> items = new List<AcadPopupMenuItem>();
        private readonly AcadMenuBar menuBar;

        internal AcadPopupMenu(string name, AcadMenuBar menuBar)
        {
            Name = name;
            this.menuBar = menuBar;
        }

        public string Name { get; private set; }

        public bool OnMenuBar
        {
            get { return menuBar.menus.Contains(this); }
        }

        /// <summary>Adds an item at the index, or at the end when the index is past it.</summary>
        public AcadPopupMenuItem AddMenuItem(object index, string label, string macro)
        {
            AcadPopupMenuItem item = new AcadPopupMenuItem(label, macro);
            items.Insert(Math.Min((int)index, items.Count), item);
            return item;
        }

        public void InsertInMenuBar(object index)
        {
            menuBar.menus.Insert((int)index, this);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class AcadPopupMenuItem
    {
        internal AcadPopupMenuItem(string label, string macro)
        {
            Label = label;
            Macro = macro;
        }

        public string Label { get; private set; }

        public string Macro { get; private set; }
    }

    public class AcadToolbars : IEnumerable
    {
        private readonly List<AcadToolbar> toolbars = new List<AcadToolbar>();

        public int Count
        {
            get { return toolbars.Count; }
        }

        public AcadToolbar Item(object index)
        {
            return toolbars[(int)index];
        }

        public AcadToolbar Add(string toolbarName)
        {
            AcadToolbar toolbar = new AcadToolbar(toolbarName);
            toolbars.Add(toolbar);
            return toolbar;
        }

        public IEnumerator GetEnumerator()
        {
            return toolbars.GetEnumerator();
        }
    }

    public class AcadToolbar : IEnumerable
    {
        private readonly List<AcadToolbarItem> items = new List<AcadToolbarItem>();

        internal AcadToolbar(string name)
        {
            Name = name;
            DockStatus = AcToolbarDockStatus.acToolbarFloating;
        }

        public string Name { get; private set; }

        public bool Visible { get; set; }

        public AcToolbarDockStatus DockStatus { get; private set; }

        public void Dock(AcToolbarDockStatus side)
        {
            DockStatus = side;
        }

        /// <summary>Adds a button at the index; an empty or out-of-range index puts it at the end.</summary>
        public AcadToolbarItem AddToolbarButton(object index, string name, string helpString, string macro)
        {
            AcadToolbarItem item = new AcadToolbarItem(name, macro);
            int position = index is int ? Math.Min((int)index, items.Count) : items.Count;
            items.Insert(position, item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class AcadToolbarItem
    {
        internal AcadToolbarItem(string name, string macro)
        {
            Name = name;
            Macro = macro;
        }

        public string Name { get; private set; }

        public string Macro { get; private set; }

        public string SmallIconName { get; private set; }

        /// <summary>Sets the button's icons; fails for a file that does not exist.</summary>
        public void SetBitmaps(string smallIconName, string largeIconName)
        {
            foreach (string file in new[] { smallIconName, largeIconName })
            {
                if (!File.Exists(file))
                {
                    throw new FileNotFoundException("icon not found", file);
                }
            }
            SmallIconName = smallIconName;
        }
    }
}
