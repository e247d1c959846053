/*
 * Registers an AutoCAD extension that, on load, subscribes to application quit, document
 * activation and document creation, and adds a menu entry and toolbar button that run the
 * "_cadsign" command. Each handler gathers the active COM document, sometimes with a command name,
 * and passes it to ReflectionCOMCommand.CADSignMethod under a fixed method name such as
 * "LoadAllSign", "BeginSave" or "EndCommand". Per-drawing save, plot and command events are hooked
 * when a drawing becomes active, so those forwards start only after a first activation. Saves to
 * names ending in "SV$" are not forwarded.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System.IO;
using System.Reflection;

namespace CadSign
{
  /// <summary>
  /// AutoCAD calls Initialize once when the assembly loads and Terminate on shutdown; the class
  /// keeps no fields, so all its state lives in the event subscriptions.
  /// </summary>
  public class CadSignLogon : IExtensionApplication
  {
    public void Initialize()
    {

      Autodesk.AutoCAD.ApplicationServices.Application.BeginQuit += new EventHandler(Application_BeginQuit);
      Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentActivated += new DocumentCollectionEventHandler(DocumentManager_DocumentActivated);
      Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentCreateStarted += new DocumentCollectionEventHandler(dm_DocumentCreateStarted);
      // Toolbar setup runs after the handlers are attached, and because it swallows every
      // exception, a failure there leaves the subscriptions in place.
      AddToolBar();
    }

    private void DocumentManager_DocumentActivated(object sender, Autodesk.AutoCAD.ApplicationServices.DocumentCollectionEventArgs e)
    {
      Autodesk.AutoCAD.ApplicationServices.DocumentCollection dm = (Autodesk.AutoCAD.ApplicationServices.DocumentCollection)sender;
      object[] obj = { dm.MdiActiveDocument.AcadDocument };
      // The drawing's save, plot and command events are hooked once: unhooking first keeps a
      // drawing that is activated again from being hooked twice.
      AcadDocument acadDoc = (AcadDocument)dm.MdiActiveDocument.AcadDocument;
      acadDoc.BeginSave -= acadDoc_BeginSave;
      acadDoc.BeginSave += acadDoc_BeginSave;
      acadDoc.EndSave -= acadDoc_EndSave;
      acadDoc.EndSave += acadDoc_EndSave;
      acadDoc.BeginPlot -= acadDoc_BeginPlot;
      acadDoc.BeginPlot += acadDoc_BeginPlot;
      acadDoc.BeginCommand -= acadDoc_BeginCommand;
      acadDoc.BeginCommand += acadDoc_BeginCommand;
      acadDoc.EndCommand -= acadDoc_EndCommand;
      acadDoc.EndCommand += acadDoc_EndCommand;
      ReflectionCOMCommand.CADSignMethod("LoadAllSign", obj);
      GC.Collect();
    }

    private void Application_BeginQuit(object sender, EventArgs e)
    {
      ReflectionCOMCommand.CADSignMethod("BeginQuit", null);
      GC.Collect();
    }

    /// <summary>
    /// Two calls in sequence: "EndOpen" gets the document carried by the event, while InitSign
    /// separately reads the application's ActiveDocument for "LoadAllSign".
    /// </summary>
    private void dm_DocumentCreateStarted(object sender, Autodesk.AutoCAD.ApplicationServices.DocumentCollectionEventArgs e)
    {
      object[] obj = { e.Document.AcadDocument };
      ReflectionCOMCommand.CADSignMethod("EndOpen", obj);
      InitSign();
    }
    private void InitSign()
    {

      Autodesk.AutoCAD.Interop.AcadApplication acadApi = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
      object[] obj = { acadApi.ActiveDocument };
      ReflectionCOMCommand.CADSignMethod("LoadAllSign", obj);
    }

    private void acApp_BeginQuit(ref bool Cancel)
    {
      ReflectionCOMCommand.CADSignMethod("BeginQuit", null);
    }

    private void acApp_EndOpen(string FileName)
    {

      Autodesk.AutoCAD.Interop.AcadApplication acadApi = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
      object[] obj = { acadApi.ActiveDocument };
      ReflectionCOMCommand.CADSignMethod("LoadAllSign", obj);
      GC.Collect();
    }
    private void acadDoc_EndSave(string FileName)
    {
      // 暂时保存的文件不生成签章

      if (!FileName.Substring(FileName.Length - 3).ToUpper().Equals("SV$"))
      {
        AcadApplication acadApp = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
        object[] obj = { acadApp.ActiveDocument };
        ReflectionCOMCommand.CADSignMethod("EndSave", obj);
      }
    }
    /// <summary>
    /// 文档begin保存事件 获取文件名
    /// </summary>
    /// <param name="FileName">文档名称</param>
    private void acadDoc_BeginSave(string FileName)
    {
      // The last three characters of the name, upper-cased, decide the case: "plan.dwg" gives
      // "DWG" and is forwarded, "plan.sv$" gives "SV$" and is skipped; a name under three
      // characters makes Substring throw.
      if (!FileName.Substring(FileName.Length - 3).ToUpper().Equals("SV$"))
      {
        AcadApplication acadApp = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
        object[] obj = { acadApp.ActiveDocument };
        ReflectionCOMCommand.CADSignMethod("BeginSave", obj);
      }
    }
    private void acadDoc_BeginPlot(string DrawingName)
    {
      AcadApplication acadApp = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
      object[] obj = { acadApp.ActiveDocument };
      ReflectionCOMCommand.CADSignMethod("BeginPlot", obj);
    }
    private void acadDoc_EndCommand(string CommandName)
    {
      AcadApplication acadApp = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
      // The command name travels as the second array element after the document, so the receiving
      // method gets two arguments here but only one for save and plot.
      object[] obj = { acadApp.ActiveDocument, CommandName };
      ReflectionCOMCommand.CADSignMethod("EndCommand", obj);
    }

    /// <summary>
    /// 获取命令名称
    /// </summary>
    /// <param name="CommandName">命令名称</param>
    private void acadDoc_BeginCommand(string CommandName)
    {
      AcadApplication acadApp = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
      object[] obj = { acadApp.ActiveDocument, CommandName };
      ReflectionCOMCommand.CADSignMethod("BeginCommand", obj);
    }
    /// <summary>
    /// 增加工具条
    /// </summary>
    private static void AddToolBar()
    {
      // Find-or-create steps make this repeatable on every load: the "PYC工具(&P)" menu, its item,
      // the "PYC工具" toolbar and its button are reused when present and only missing ones are
      // added. The empty catch ends setup silently at the first COM error, keeping whatever was
      // already added.
      try
      {
        AcadApplication acadApp = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
        AcadMenuGroup group = null;

        // 获取menuGroup
        group = acadApp.MenuGroups.Item("acad");
        int i = 0;

        bool flag = false;

        // 得到 COM 菜单对象 
        AcadPopupMenu popUp = null;
        // Linear scan by exact name; flag records a hit so a new menu is created only when none
        // matched.
        for (i = 0; i <= group.Menus.Count - 1; i++)
        {
          if (group.Menus.Item(i).Name == "PYC工具(&P)")
          {
            flag = true;
            popUp = group.Menus.Item(i);
            break;
          }
        }
        if (flag == false)
        {
          popUp = group.Menus.Add("PYC工具(&P)");
        }
        flag = false;

        // 判断是否存在
        foreach (AcadPopupMenuItem menuItem in popUp)
        {
          if (menuItem.Label == "DWG交互式电子签名工具(&D)")
          {
            flag = true;
            break;
          }
        }
        //菜单执行的命令
        string strName = null;
        // The macro text is two characters with code 3 followed by "_cadsign " with a trailing
        // space; the menu item and the toolbar button share this string.
        char[] openChar = { (char)3, (char)3 };
        string strChar = new string(openChar);
        strName = strChar + "_cadsign ";
        // 添加菜单项目
        if (flag == false)
        {
          // The item is added with the same label that the check above looks for, so this
          // comparison and this label must be kept consistent together.
          popUp.AddMenuItem(1, "DWG交互式电子签名工具(&D)", strName);
        }

        // 显示菜单 
        if (!popUp.OnMenuBar)
        {
          // Index MenuBar.Count - 1 inserts the menu at the last occupied slot: with 12 menus
          // shown it goes in at index 11, ahead of the menu that held that slot.
          popUp.InsertInMenuBar(acadApp.MenuBar.Count - 1);
        }

        flag = false;
        // 得到工具条 
        AcadToolbar tool = null;
        for (i = 0; i <= group.Toolbars.Count - 1; i++)
        {
          if (group.Toolbars.Item(i).Name == "PYC工具")
          {
            flag = true;
            tool = group.Toolbars.Item(i);
            break;
          }
        }

        // 判断工具是否存在 
        if (flag == false)
        {
          tool = group.Toolbars.Add("PYC工具");
          // Docking is applied only to a newly created toolbar, so an existing toolbar keeps its
          // position on later loads, while Visible is forced true every time.
          tool.Dock(AcToolbarDockStatus.acToolbarDockTop);
        }

        // 显示工具条 
        tool.Visible = true;


        // 添加工具按钮
        AcadToolbarItem tIcon = null;
        flag = false;
        foreach (AcadToolbarItem tt in tool)
        {
          // The match uses the name passed as the second argument of AddToolbarButton below, so
          // both strings must stay equal or another button is added on each load.
          if (tt.Name == "DWG交互式电子签名工具")
          {
            flag = true;
            break;
          }
        }


        if (flag == false)
        {
          tIcon = tool.AddToolbarButton("", "DWG交互式电子签名工具", "DWG交互式电子签名工具", strName);

          // 获取插件路径 
          string fileDir = System.Reflection.Assembly.GetExecutingAssembly().Location;
          fileDir = System.IO.Path.GetDirectoryName(fileDir);
          fileDir += @"\";

          // 按钮的图标

          tIcon.SetBitmaps(fileDir + "SignLogo.ico", fileDir + "SignLogo.ico");
        }
      }
      catch
      {
      }

    }
    public void Terminate()
    { }
  }
}
