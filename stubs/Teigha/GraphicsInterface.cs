// Stand-in for the CAD drawing library (Teigha .NET), namespace Teigha.GraphicsInterface: font
// descriptions and the drawing context of the renderer (which does not exist here).
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    public struct FontDescriptor
    {
        public FontDescriptor(string typeFace, bool bold, bool italic, int characterSet, int pitchAndFamily)
        {
            TypeFace = typeFace;
            Bold = bold;
            Italic = italic;
            CharacterSet = characterSet;
            PitchAndFamily = pitchAndFamily;
        }

        public string TypeFace { get; private set; }
        public bool Bold { get; private set; }
        public bool Italic { get; private set; }
        public int CharacterSet { get; private set; }
        public int PitchAndFamily { get; private set; }
    }

    /// <summary>A drawing context: whether it draws for plotting or for the screen.</summary>
    public abstract class Context
    {
        public virtual bool IsPlotGeneration
        {
            get { return false; }
        }
    }

    /// <summary>A drawing context over a drawing database; with no renderer, a plot style table is not kept.</summary>
    public abstract class ContextForDbDatabase : Context
    {
        public virtual void LoadPlotStyleTable(StreamBuf stream)
        {
        }
    }
}
