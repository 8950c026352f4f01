/*
 * Drives the screen logic class Green_Red_PushBtn_02 directly, as the runtime would. Each test
 * gets its own window, button and logic: the constructor adds the button to a document as
 * "Button2" and hands the document to the logic. Bind creates a runtime tag and binds it to a
 * screen tag, and Private reads non-public properties by reflection. The tests check binding
 * events, the scripts' results and tag lists, screen tag value lookup, startup and disposal.
 */
using System.Reflection;
using Graphics;
using Graphics.Objects.GraphicTypes;
using Graphics.Objects.ScriptObjects;
using Kernel.Tag;
using ValroVo.CustomLogic;
using Xunit;

namespace ValroVo.CustomLogic.Tests
{
    // One class, so its tests run one at a time: the logic's window and the runtime's tags are static.
    public class ScreenLogicTests
    {
        /// <summary>
        /// xUnit creates the class anew for every test, so these fields and the document built in
        /// the constructor are never shared between tests.
        /// </summary>
        private readonly GWindow m_Window = new GWindow();
        private readonly Button m_Button = new Button();
        private readonly Green_Red_PushBtn_02 m_Logic = new Green_Red_PushBtn_02();

        public ScreenLogicTests()
        {
            var document = new GDocument(m_Window);
            document.Add("Button2", m_Button);
            m_Logic.Document = document;
        }

        /// <summary>
        /// The RuntimeTag constructor also files the tag in RuntimeTag.ByName under its last path
        /// segment, so "Area/Line/Motor1" can be looked up as "Motor1". A later tag with the same
        /// last segment replaces it there.
        /// </summary>
        private ScriptTagWrapper Bind(string screenTag, string path, object value)
        {
            var tag = new ScriptTagWrapper(new RuntimeTag(path, value));
            m_Logic.setScreenTag(screenTag, tag);
            return tag;
        }

        /// <summary>
        /// Searches both static and instance non-public properties. For an unknown name GetProperty
        /// returns null, so GetValue throws NullReferenceException.
        /// </summary>
        private object Private(string name)
        {
            return typeof(Green_Red_PushBtn_02).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(m_Logic);
        }

        [Fact]
        public void DocumentKeepsItsWindowAndButton2()
        {
            Assert.Same(m_Window, Private("Window"));
            Assert.Same(m_Button, Private("Button2"));
        }

        [Fact]
        public void NewBindingRaisesChangingWithOldThenChangedWithNew()
        {
            var seen = new List<string>();
            m_Logic.RegisterOnScreenTagChanging(name => seen.Add($"changing {name} {m_Logic.getScreenTag(name)._Name}"));
            m_Logic.RegisterOnScreenTagChanged(name => seen.Add($"changed {name} {m_Logic.getScreenTag(name)._Name}"));
            // The test expects screen tag names to match regardless of case and events to carry
            // the declared name "bValue". The changing event sees no bound tag yet, so its _Name
            // is null and prints as empty. Rebinding to the same path raises nothing and keeps the
            // first wrapper.
            var tag = Bind("BVALUE", "Area/Line/Motor1", true);
            m_Logic.setScreenTag("bvalue", new ScriptTagWrapper(new RuntimeTag("Area/Line/Motor1", false)));

            Assert.Equal(new[] { "changing bValue ", "changed bValue Area/Line/Motor1" }, seen);
            Assert.Same(tag, m_Logic.getScreenTag("bValue"));
        }

        [Fact]
        public void UnknownScreenTagNameIsIgnoredAndReadAsNull()
        {
            var seen = new List<string>();
            // The method group seen.Add converts to ScreenTagChangedHandler.
            m_Logic.RegisterOnScreenTagChanged(seen.Add);
            // A name the logic doesn't declare is expected to raise no event and to stay unbound.
            Bind("bOther", "Area/Other", true);

            Assert.Empty(seen);
            Assert.Null(m_Logic.getScreenTag("bOther"));
        }

        [Fact]
        public void HandlerRegisteredTwiceRunsOnceAndNoMoreAfterUnregister()
        {
            var seen = new List<string>();
            ScreenTagChangingHandler changing = name => seen.Add("changing " + name);
            ScreenTagChangedHandler changed = name => seen.Add("changed " + name);
            // Each handler is registered twice but expected to run once per binding. After
            // unregistering, the strFalse binding adds nothing.
            m_Logic.RegisterOnScreenTagChanging(changing);
            m_Logic.RegisterOnScreenTagChanging(changing);
            m_Logic.RegisterOnScreenTagChanged(changed);
            m_Logic.RegisterOnScreenTagChanged(changed);
            Bind("strTrue", "Texts/On", "On");
            m_Logic.UnregisterOnScreenTagChanging(changing);
            m_Logic.UnregisterOnScreenTagChanged(changed);
            Bind("strFalse", "Texts/Off", "Off");

            Assert.Equal(new[] { "changing strTrue", "changed strTrue" }, seen);
        }

        [Fact]
        public void CaptionScriptShowsTheTextThatBValueChooses()
        {
            Bind("bValue", "Area/Line/Motor1", true);
            var strTrue = Bind("strTrue", "Texts/On", "Running");
            var strFalse = Bind("strFalse", "Texts/Off", "Stopped");
            m_Logic.Func____bfc09901_6d5d_4a2b_81a0_1da4402c03bc(null);
            Assert.Equal("Running", m_Button.Text);
            // Rebinding bValue to a tag holding false is expected to switch the caption to the
            // strFalse text.
            Bind("bValue", "Area/Line/Motor2", false);
            m_Logic.Func____bfc09901_6d5d_4a2b_81a0_1da4402c03bc(null);
            Assert.Equal("Stopped", m_Button.Text);

            Assert.Empty(m_Logic.GetTagsbfc09901_6d5d_4a2b_81a0_1da4402c03bc());
            // The expected order is bValue, strTrue, strFalse, and no plain runtime tags are
            // expected.
            Assert.Equal(new[] { m_Logic.getScreenTag("bValue").GetSubscribedProperty(), strTrue.GetSubscribedProperty(), strFalse.GetSubscribedProperty() },
                m_Logic.GetScreenTagsbfc09901_6d5d_4a2b_81a0_1da4402c03bc());
        }

        [Fact]
        public void ValueScriptReturnsBValue()
        {
            var bValue = Bind("bValue", "Area/Line/Motor1", true);

            Assert.Equal(true, m_Logic.Func____b5fee515_0571_4aa0_bebe_74cd1e63d374(null));
            Assert.Empty(m_Logic.GetTagsb5fee515_0571_4aa0_bebe_74cd1e63d374());
            Assert.Equal(new[] { bValue.GetSubscribedProperty() }, m_Logic.GetScreenTagsb5fee515_0571_4aa0_bebe_74cd1e63d374());
        }

        [Fact]
        public void ScreenTagValueResolvesThroughTheRuntimeName()
        {
            Bind("bValue", "Area/Line/Motor1", true);

            Assert.Equal(true, m_Logic.getScreenTagValue("#bValue.Value"));
            Assert.Equal(true, m_Logic.getScreenTagValue("bValue"));
        }

        [Fact]
        public void ScreenTagValueThatFailsGivesNull()
        {
            Bind("bValue", "Area/Line/Motor1", true);

            // RuntimeTag has no Quality property and bOther is not bound. Both lookups are
            // expected to give null instead of throwing.
            Assert.Null(m_Logic.getScreenTagValue("#bValue.Quality"));
            Assert.Null(m_Logic.getScreenTagValue("#bOther.Value"));
        }

        [Fact]
        public void StartupRunsTheStartupServiceClient()
        {
            // Console output is captured so the line that RunServiceClient prints can be compared,
            // then restored before the assertion.
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            m_Logic.Startup(null);
            Console.SetOut(console);

            Assert.Equal("Running service client \"Startup\"" + Environment.NewLine, output.ToString());
        }

        [Fact]
        public void DisposeDisposesButton2AndLetsGoOfTheWindow()
        {
            m_Logic.Dispose();

            Assert.True(m_Button.IsDisposed);
            // Window is expected to read null after Dispose.
            Assert.Null(Private("Window"));
        }
    }
}
