// Plays the HMI runtime's part with the stand-ins of stubs/: hands the screen logic its document,
// binds its screen tags and calls its scripts by name.
using Graphics;
using Graphics.Objects.GraphicTypes;
using Graphics.Objects.ScriptObjects;
using Kernel.Tag;

if (args.Length != 3)
{
    Console.WriteLine("usage: dotnet run --project example -- <bValue> <true text> <false text>");
    return 1;
}

var button = new Button();
var document = new GDocument(new GWindow());
document.Add("Button2", button);
IDocumentLogic logic = new ValroVo.CustomLogic.Green_Red_PushBtn_02();
logic.Document = document;
logic.RegisterOnScreenTagChanged(screenTag => Console.WriteLine($"Bound {screenTag}"));
logic.setScreenTag("bValue", new ScriptTagWrapper(new RuntimeTag("Panel/PushBtn/bValue", bool.Parse(args[0]))));
logic.setScreenTag("strTrue", new ScriptTagWrapper(new RuntimeTag("Panel/PushBtn/strTrue", args[1])));
logic.setScreenTag("strFalse", new ScriptTagWrapper(new RuntimeTag("Panel/PushBtn/strFalse", args[2])));

RunScript("Startup");
RunScript("Func____bfc09901_6d5d_4a2b_81a0_1da4402c03bc");
Console.WriteLine($"Button2 text: {button.Text}");
Console.WriteLine($"#bValue.Value: {logic.getScreenTagValue("#bValue.Value")}");

((IDisposable)logic).Dispose();
Console.WriteLine($"Button2 disposed: {button.IsDisposed}");
return 0;

// The runtime calls a script by its name, with no sender here.
void RunScript(string name)
{
    logic.GetType().GetMethod(name).Invoke(logic, new object[] { null });
}
