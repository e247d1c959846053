// Plain stand-in for the AutoCAD API (Autodesk.AutoCAD.ApplicationServices): it is not AutoCAD.
// It raises the managed events when the host example opens,
// activates or quits.
using System;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }
    }

    /// <summary>A drawing, with its COM document.</summary>
    public class Document
    {
        public Document(string name)
        {
            Name = name;
            AcadDocument = new Interop.AcadDocument(name);
        }

        public string Name { get; private set; }

        public object AcadDocument { get; private set; }
    }

    public class DocumentCollection
    {
        private Document active;

        public event DocumentCollectionEventHandler DocumentCreateStarted;
        public event DocumentCollectionEventHandler DocumentActivated;

        /// <summary>The active drawing; setting it raises DocumentActivated.</summary>
        public Document MdiActiveDocument
        {
            get { return active; }
            set
            {
                active = value;
                if (DocumentActivated != null)
                {
                    DocumentActivated(this, new DocumentCollectionEventArgs(value));
                }
            }
        }

        /// <summary>Opens a drawing: DocumentCreateStarted, then it becomes the active one.</summary>
        public Document Open(string fileName)
        {
            Document document = new Document(fileName);
            if (DocumentCreateStarted != null)
            {
                DocumentCreateStarted(this, new DocumentCollectionEventArgs(document));
            }
            MdiActiveDocument = document;
            return document;
        }
    }

    public static class Application
    {
        private static readonly DocumentCollection documentManager = new DocumentCollection();
        private static readonly Interop.AcadApplication acadApplication = new Interop.AcadApplication();

        public static event EventHandler BeginQuit;

        public static DocumentCollection DocumentManager
        {
            get { return documentManager; }
        }

        public static object AcadApplication
        {
            get { return acadApplication; }
        }

        /// <summary>Quits: raises BeginQuit.</summary>
        public static void Quit()
        {
            if (BeginQuit != null)
            {
                BeginQuit(null, EventArgs.Empty);
            }
        }
    }
}
