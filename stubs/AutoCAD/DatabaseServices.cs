// Plain stand-in for the AutoCAD API (Autodesk.AutoCAD.DatabaseServices): it is not AutoCAD.
// These types exist only so that acadDocEvents.SetImageFrame compiles; nothing calls them.
using System;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum FrameSetting
    {
        ImageFrameOff = 0,
        ImageFrameAbove = 1,
        ImageFrameBelow = 2
    }

    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1,
        ForNotify = 2
    }

    public struct ObjectId
    {
    }

    public class DBObject : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class DBDictionary : DBObject
    {
        public ObjectId GetAt(string entryName)
        {
            throw new NotSupportedException();
        }
    }

    public class RasterVariables : DBObject
    {
        public FrameSetting ImageFrame { get; set; }
    }

    public class Transaction : IDisposable
    {
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            throw new NotSupportedException();
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    public class TransactionManager
    {
        public Transaction StartTransaction()
        {
            return new Transaction();
        }
    }

    public class Database
    {
        public Database()
        {
            TransactionManager = new TransactionManager();
        }

        public TransactionManager TransactionManager { get; private set; }

        public ObjectId NamedObjectsDictionaryId
        {
            get { return new ObjectId(); }
        }
    }

    public static class HostApplicationServices
    {
        public static Database WorkingDatabase
        {
            get { return new Database(); }
        }
    }
}
