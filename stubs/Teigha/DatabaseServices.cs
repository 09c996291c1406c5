// Stand-in for the CAD drawing library (Teigha .NET), namespace Teigha.DatabaseServices: the drawing
// database and its objects. No drawing can be read here, so a database holds no objects: opening
// any of its ids fails with Teigha.Runtime.Exception, as the library fails on a null object id.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Teigha.Geometry;
using Teigha.GraphicsInterface;
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite }

    public enum FindFileHint { Default }

    /// <summary>Id of an object in a drawing database; with no drawing read, every id is null.</summary>
    public struct ObjectId
    {
        public DBObject GetObject(OpenMode mode)
        {
            throw new Teigha.Runtime.Exception("eNullObjectId");
        }
    }

    /// <summary>A drawing database: the ids of its tables and of the current space and viewport.</summary>
    public class Database
    {
        public bool TileMode { get; }
        public ObjectId CurrentViewportTableRecordId { get; }
        public ObjectId CurrentSpaceId { get; }
        public ObjectId BlockTableId { get; }
        public ObjectId TextStyleTableId { get; }
    }

    /// <summary>The services the host application gives the library, among them finding files.</summary>
    public abstract class HostApplicationServices
    {
        public static HostApplicationServices Current { get; set; }

        public abstract string FindFile(string fileName, Database database, FindFileHint hint);
    }

    public abstract class DBObject : IDisposable
    {
        public ObjectId Id { get; }

        public void Dispose()
        {
        }
    }

    /// <summary>An object that holds the ids of other objects.</summary>
    public abstract class SymbolContainer : DBObject, IEnumerable<ObjectId>
    {
        public IEnumerator<ObjectId> GetEnumerator()
        {
            return Enumerable.Empty<ObjectId>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class BlockTable : SymbolContainer
    {
    }

    public class BlockTableRecord : SymbolContainer
    {
        public const string ModelSpace = "*Model_Space";

        public string Name { get; } = "";
        public ObjectId LayoutId { get; }
    }

    public class TextStyleTable : SymbolContainer
    {
    }

    public class TextStyleTableRecord : DBObject
    {
        public FontDescriptor Font { get; set; }
    }

    public class Layout : DBObject
    {
        public ObjectId CurrentViewportId { get; }
        public bool PlotPlotStyles { get; }
        public bool ShowPlotStyles { get; }
        public string CurrentStyleSheet { get; } = "";
    }

    public struct Extents3d
    {
        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
    }

    /// <summary>A drawn object; its runtime class name tells its kind, e.g. "AcDbText".</summary>
    public abstract class Entity : DBObject
    {
        private readonly string _className;

        internal Entity(string className)
        {
            _className = className;
        }

        public bool Visible { get; } = true;
        public Extents3d GeometricExtents { get; }

        public RXClass GetRXClass()
        {
            return new RXClass(_className);
        }

        public void Erase()
        {
        }
    }

    /// <summary>A single-line text.</summary>
    public class DBText : Entity
    {
        internal DBText()
            : base("AcDbText")
        {
        }

        public string TextString { get; } = "";
    }

    /// <summary>A multiline text: Contents keeps its format codes, Text is the plain text.</summary>
    public class MText : Entity
    {
        internal MText()
            : base("AcDbMText")
        {
        }

        public string Contents { get; } = "";
        public string Text { get; } = "";
    }
}
