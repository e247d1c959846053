/*
 * Holds the same per-drawing save, plot and command forwards as CadSignLogon, each passing the
 * active COM document, plus the command name for command events, to
 * ReflectionCOMCommand.CADSignMethod, with saves to names ending in "SV$" skipped. A separate
 * routine changes the image frame setting stored in the working database.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;

namespace CadSign
{
  /// <summary>
  /// The class has no fields or constructor; its private handlers act only when subscribed to a
  /// document's events.
  /// </summary>
  public class acadDocEvents
  {
    private void acadDoc_EndSave(string FileName)
    {
      // 暂时保存的文件不生成签章

      if (!FileName.Substring(FileName.Length - 3).ToUpper().Equals("SV$"))
      {
        Autodesk.AutoCAD.Interop.AcadApplication acadApp = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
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
      if (!FileName.Substring(FileName.Length - 3).ToUpper().Equals("SV$"))
      {
        Autodesk.AutoCAD.Interop.AcadApplication acadApp = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
        object[] obj = { acadApp.ActiveDocument };
        ReflectionCOMCommand.CADSignMethod("BeginSave", obj);
      }
    }
    private void acadDoc_BeginPlot(string DrawingName)
    {
      Autodesk.AutoCAD.Interop.AcadApplication acadApp = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
      object[] obj = { acadApp.ActiveDocument };
      ReflectionCOMCommand.CADSignMethod("BeginPlot", obj);
    }
    private void acadDoc_EndCommand(string CommandName)
    {
      Autodesk.AutoCAD.Interop.AcadApplication acadApp = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
      object[] obj = { acadApp.ActiveDocument, CommandName };
      ReflectionCOMCommand.CADSignMethod("EndCommand", obj);
    }
    /// <summary>
    /// 获取命令名称
    /// </summary>
    /// <param name="CommandName">命令名称</param>
    private void acadDoc_BeginCommand(string CommandName)
    {
      Autodesk.AutoCAD.Interop.AcadApplication acadApp = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
      object[] obj = { acadApp.ActiveDocument, CommandName };
      ReflectionCOMCommand.CADSignMethod("BeginCommand", obj);
    }

    /// <summary>
    /// 图像边框属性
    /// </summary>
    /// <param name="frameMode">图像边框打印选项</param>
    private void SetImageFrame(FrameSetting frameMode)
    {
      // The change is made on HostApplicationServices.WorkingDatabase, so it applies to whichever
      // database is current at the time of the call.
      Database db = HostApplicationServices.WorkingDatabase;
      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        // 打开图像变量字典
        DBDictionary dict = tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary;
        // Raster image settings sit in the named objects dictionary under the key
        // "ACAD_IMAGE_VARS", and that entry is opened for write so ImageFrame can be set.
        ObjectId fidVars = dict.GetAt("ACAD_IMAGE_VARS");
        // 打开图像变量对象
        RasterVariables raster = tr.GetObject(fidVars, OpenMode.ForWrite) as RasterVariables;
        // 设置图像边框
        raster.ImageFrame = frameMode;
        // Commit makes the frame setting permanent; leaving the using block without it would abort
        // the transaction and discard the change.
        tr.Commit();
        raster.Dispose();
      }
    }
  }
}
