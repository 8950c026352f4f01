// Stand-in for the HMI runtime's tags, screen tag bindings and service clients. Not the runtime:
// its tags live in memory, and a service client run is only printed.
using Kernel.Tag;

namespace Kernel.Tag
{
    public interface ITagProperty
    {
    }

    // A runtime tag: its path (such as "Area/Line/Motor1") and current value. The runtime finds
    // its tags by the last segment of the path.
    public class RuntimeTag : ITagProperty
    {
        public static readonly Dictionary<string, RuntimeTag> ByName = new Dictionary<string, RuntimeTag>();

        public RuntimeTag(string path, object value)
        {
            Path = path;
            Value = value;
            ByName[path.Split('/').Last()] = this;
        }

        public string Path { get; }
        public object Value { get; set; }
    }
}

namespace Kernel.Logic
{
    // The sender that the runtime hands a script.
    public interface ILogicalUnit
    {
    }
}

namespace Kernel.AppClient
{
    public static class RunServiceClientHelper
    {
        public static void RunServiceClient(string name)
        {
            Console.WriteLine($"Running service client \"{name}\"");
        }
    }
}

namespace Graphics.Objects.ScriptObjects
{
    // A screen tag's binding to one runtime tag; Default binds none.
    public class ScriptTagWrapper
    {
        public static readonly ScriptTagWrapper Default = new ScriptTagWrapper(null);

        private readonly RuntimeTag m_Tag;

        public ScriptTagWrapper(RuntimeTag tag)
        {
            m_Tag = tag;
        }

        public string _Name => m_Tag?.Path;
        public object Value => m_Tag?.Value;

        public ITagProperty GetSubscribedProperty()
        {
            return m_Tag;
        }
    }

    public static class ScreenTagItem
    {
        // Resolves "Motor1.Value": the part before the first dot names a runtime tag, each later
        // part a property read from what came before; a bare name gives the tag's value. An
        // unknown tag or property throws.
        public static object NormalizeRuntimeCall(string runname)
        {
            string[] parts = runname.Split('.');
            RuntimeTag tag = RuntimeTag.ByName[parts[0]];
            object result = parts.Length == 1 ? tag.Value : tag;
            for (int i = 1; i < parts.Length; i++)
            {
                var property = result.GetType().GetProperty(parts[i]) ?? throw new MissingMemberException(result.GetType().Name, parts[i]);
                result = property.GetValue(result);
            }
            return result;
        }
    }
}
