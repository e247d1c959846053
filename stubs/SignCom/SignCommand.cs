// Plain stand-in for the COM signing component that CadSign creates by its ProgID: it is not that
// component. It signs nothing; it prints each call with the drawing's name, and the command's name
// where there is one.
using System;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Interop;

namespace SignCom
{
    [ComVisible(true)]
    [ProgId("CadSign.SignCommand")]
    public class SignCommand
    {
        public void LoadAllSign(object document)
        {
            Print("LoadAllSign", document, null);
        }

        public void BeginQuit()
        {
            Console.WriteLine("BeginQuit");
        }

        public void EndOpen(object document)
        {
            Print("EndOpen", document, null);
        }

        public void BeginSave(object document)
        {
            Print("BeginSave", document, null);
        }

        public void EndSave(object document)
        {
            Print("EndSave", document, null);
        }

        public void BeginPlot(object document)
        {
            Print("BeginPlot", document, null);
        }

        public void BeginCommand(object document, string commandName)
        {
            Print("BeginCommand", document, commandName);
        }

        public void EndCommand(object document, string commandName)
        {
            Print("EndCommand", document, commandName);
        }

        private static void Print(string method, object document, string commandName)
        {
            AcadDocument acadDocument = document as AcadDocument;
            string line = method + " " + (acadDocument == null ? "(no drawing)" : acadDocument.Name);
            Console.WriteLine(commandName == null ? line : line + " " + commandName);
        }
    }
}
