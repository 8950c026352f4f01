// Stand-in for the HMI runtime's graphics: a plain window, document and button that let the
// screen logic run. Not the runtime; nothing is drawn.
using Kernel.Logic;
using Graphics.Objects.ScriptObjects;

namespace Graphics
{
    public delegate void ScreenTagChangingHandler(string screenTag);

    public delegate void ScreenTagChangedHandler(string screenTag);

    // How the runtime holds every screen's logic; it calls the scripts by name, not through this.
    public interface IDocumentLogic
    {
        IGDocumentWrapper Document { set; }

        void setScreenTag(string varName, ScriptTagWrapper tag);

        object getScreenTagValue(string screenTagExpr);

        void RegisterOnScreenTagChanged(ScreenTagChangedHandler handler);
    }

    public interface IGWindow
    {
        double Width { get; set; }
        double Height { get; set; }
        double Left { get; set; }
        double Top { get; set; }
        string Title { get; set; }
        void Maximize();
        void Minimize();
        void Restore();
        void Close();
        void Print(string title);
    }

    public class GWindow : IGWindow
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public string Title { get; set; }
        public void Maximize() { }
        public void Minimize() { }
        public void Restore() { }
        public void Close() { }
        public void Print(string title) { }
    }

    public interface IGDocumentWrapper
    {
        IGWindow getWindow();

        object getScriptGraphicObjectByName(string name);
    }

    // A screen's document: its window and its graphics by name.
    public class GDocument : IGDocumentWrapper
    {
        private readonly IGWindow m_Window;
        private readonly Dictionary<string, object> m_Graphics = new Dictionary<string, object>();

        public GDocument(IGWindow window)
        {
            m_Window = window;
        }

        public void Add(string name, object graphic)
        {
            m_Graphics[name] = graphic;
        }

        public IGWindow getWindow()
        {
            return m_Window;
        }

        // A name the document doesn't hold gives null.
        public object getScriptGraphicObjectByName(string name)
        {
            return m_Graphics.GetValueOrDefault(name);
        }
    }
}

namespace Graphics.Objects.GraphicTypes
{
    public interface IButton
    {
        string Text { get; set; }
        void Dispose();
    }

    public class Button : IButton
    {
        public string Text { get; set; }
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
