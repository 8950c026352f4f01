/*
 * Sets a push button's text from three screen tags: a boolean tag chooses between a "true" string
 * tag and a "false" string tag. The Document setter has to run first, because it captures the
 * window and the button that every macro and script method dereferences. Tags are bound by name
 * through setScreenTag. Each real rebinding raises the changing and changed events around the
 * swap. The script methods read the bound values and report which tags they subscribe to, and
 * Dispose releases the button and clears the window reference.
 */
using System;
using System.Linq;
using Kernel;
using Kernel.AppClient;
using Kernel.Alarm;
using Kernel.Audit;
using Kernel.BIMB;
using Kernel.Configuration;
using Kernel.Configuration.AppProps;
using Kernel.Configuration.SystemObjects;
using Kernel.Configuration.Devices;
using Kernel.Configuration.Devices.Protocols;
using Kernel.Configuration.Devices.DataPoints;
using Kernel.Configuration.Drawings;
using Kernel.Configuration.Security;
using Kernel.DataLogger;
using Kernel.Historian;
using Kernel.IO;
using Kernel.Logging;
using Kernel.Logic;
using Kernel.Recipe;
using Kernel.Report;
using Kernel.Tag;
using Kernel.Trendlog;
using Kernel.Types.Base;
using Kernel.Types.DataTypes;
using Kernel.Types.GraphicTypes;
using Kernel.Types.UnitOfMeasurement;
using Graphics;
using Graphics.Objects.GraphicTypes;
using Graphics.Objects.ScriptObjects;

namespace ValroVo.CustomLogic
{
    public class Green_Red_PushBtn_02: Graphics.IDocumentLogic, IDisposable
    {
        /// <summary>
        /// Static, so one window is shared by every instance: the last Document assignment wins,
        /// and Dispose on any instance clears it for all of them.
        /// </summary>
        private static IGWindow m_oWindow;
        private static bool IsRunningWeb = false;

        private IButton m_Button2 = null;

        public IGDocumentWrapper Document
        {
            set
            {
                m_oWindow = value.getWindow();
                // The cast throws InvalidCastException if the object named "Button2" is not an
                // IButton; a null lookup result leaves m_Button2 null.
                m_Button2 = (IButton)value.getScriptGraphicObjectByName("Button2");
            }
        }

        //WINDOW MACROS
        private static IGWindow Window
        {
            get { return m_oWindow; }
        }

        /// <summary>
        /// These window macros throw NullReferenceException if used before Document is set or after
        /// Dispose has cleared m_oWindow.
        /// </summary>
        private static double Width
        {
            get { return m_oWindow.Width; }
            set { m_oWindow.Width = value; }
        }

        private static double Height
        {
            get { return m_oWindow.Height; }
            set { m_oWindow.Height = value; }
        }

        private static double Left
        {
            get { return m_oWindow.Left; }
            set { m_oWindow.Left = value; }
        }

        private static double Top
        {
            get { return m_oWindow.Top; }
            set { m_oWindow.Top = value; }
        }

        private static string Title
        {
            get { return m_oWindow.Title; }
            set { m_oWindow.Title = value; }
        }

        private static void Maximize()
        {
            m_oWindow.Maximize();
        }

        private static void Minimize()
        {
            m_oWindow.Minimize();
        }

        private static void Restore()
        {
            m_oWindow.Restore();
        }

        private static void Close()
        {
            m_oWindow.Close();
        }

        private static void Print(string title)
        {
            m_oWindow.Print(title);
        }

        //GRAPHICS MACROS
        private IButton Button2
        {
            get { return m_Button2; }
        }

        //TAG MACROS
		private ScriptTagWrapper m_bValue = ScriptTagWrapper.Default;
        private ScriptTagWrapper bValue
        {
            get{ return m_bValue; }
            // Only _Name is compared, so assigning another wrapper with the same name is ignored
            // and raises no events. Changing fires before the field swap and changed fires after
            // it, so handlers see the old binding and then the new one.
            set
            {
                if(m_bValue._Name != value._Name)
                {
                    OnScreenTagChanging("bValue");
                    m_bValue = value;
                    OnScreenTagChanged("bValue");
                }
            }
        }

        private ScriptTagWrapper m_strFalse = ScriptTagWrapper.Default;
        private ScriptTagWrapper strFalse
        {
            get{ return m_strFalse; }
            set
            {
                if(m_strFalse._Name != value._Name)
                {
                    OnScreenTagChanging("strFalse");
                    m_strFalse = value;
                    OnScreenTagChanged("strFalse");
                }
            }
        }

        private ScriptTagWrapper m_strTrue = ScriptTagWrapper.Default;
        private ScriptTagWrapper strTrue
        {
            get{ return m_strTrue; }
            set
            {
                if(m_strTrue._Name != value._Name)
                {
                    OnScreenTagChanging("strTrue");
                    m_strTrue = value;
                    OnScreenTagChanged("strTrue");
                }
            }
        }

        public void setScreenTag(string varName, ScriptTagWrapper tag)
        {
            // Names match case-insensitively, so "bvalue" and "BValue" both bind bValue. Unknown
            // names are silently ignored, and a null varName throws.
            switch(varName.ToUpper())
            {
                case "BVALUE":
                    bValue = tag;
                    break;

                case "STRFALSE":
                    strFalse = tag;
                    break;

                case "STRTRUE":
                    strTrue = tag;
                    break;

            }
        }

        public ScriptTagWrapper getScreenTag(string varName)
        {
            // Unknown names return null, which callers such as getScreenTagValue must handle.
            switch(varName.ToUpper())
            {
                case "BVALUE":
                    return bValue;

                case "STRFALSE":
                    return strFalse;

                case "STRTRUE":
                    return strTrue;

                default:
                    return null;

            }
        }
        public object getScreenTagValue(string screenTagExpr)
        {
            // Any failure yields null, including an unknown tag name, because getScreenTag returns
            // null and reading _Name then throws.
            try
            {
                string[] vars = {screenTagExpr};
                // Only the first segment names a screen tag; the rest is a member path appended
                // unchanged. Example: "#bValue.Foo" splits into ["#bValue", "Foo"].
                if(screenTagExpr.Contains('.')) vars = screenTagExpr.Split('.');
                // Every '#' is stripped before lookup, and only the text after the bound tag's
                // last '/' is kept. For example, "Folder/Sub/Run1" becomes "Run1", so the example
                // above yields "Run1.Foo".
                string runname = getScreenTag(vars[0].Replace("#",""))._Name.Split('/').Last();
                if (vars.Length > 1)
                {
                    for (int i = 1; i < vars.Length; i++)
                    {
                        runname = runname + "." + vars[i];
                    }
                }
                return ScreenTagItem.NormalizeRuntimeCall(runname);
            }
            catch
            {

            }
            return null;
        }

        //-----------------------------------------------------------------------------------------------------------
        // Events Registration and Clean up

        public event Graphics.ScreenTagChangingHandler ScreenTagChanging;

        public void RegisterOnScreenTagChanging(Graphics.ScreenTagChangingHandler handler)
        {
            if (ScreenTagChanging == null)
            {
                ScreenTagChanging += handler;
                return;
            }

            // If the handler is already subscribed it is removed first, so registering twice does
            // not make it fire twice.
            UnregisterOnScreenTagChanging(handler);
            ScreenTagChanging += handler;
        }

        public void UnregisterOnScreenTagChanging(Graphics.ScreenTagChangingHandler handler)
        {
            if (ScreenTagChanging != null)
            {
                // GetInvocationList returns a snapshot array, so removing delegates from the event
                // inside this loop does not disturb the iteration.
                foreach (Delegate del in ScreenTagChanging.GetInvocationList())
                {
                    // Matching on Method and Target rather than delegate equality also removes
                    // other delegates built on the same method and target.
                    if (del.Method == handler.Method && del.Target == handler.Target)
                    {
                        ScreenTagChanging -= (Graphics.ScreenTagChangingHandler)del;
                    }
                }
            }
        }

        private void OnScreenTagChanging(string screenTag)
        {
            // The null check skips raising when nothing is subscribed, because invoking a null
            // event would throw.
            if (ScreenTagChanging != null)
            {
                ScreenTagChanging(screenTag);
            }
        }

        public event Graphics.ScreenTagChangedHandler ScreenTagChanged;
        public void RegisterOnScreenTagChanged(Graphics.ScreenTagChangedHandler handler)
        {
            if (ScreenTagChanged == null)
            {
                ScreenTagChanged += handler;
                return;
            }

            UnregisterOnScreenTagChanged(handler);
            ScreenTagChanged += handler;
        }

        public void UnregisterOnScreenTagChanged(Graphics.ScreenTagChangedHandler handler)
        {
            if (ScreenTagChanged != null)
            {
                // Like the changing variant, this removes every delegate whose Method and Target
                // equal the handler's.
                foreach (Delegate del in ScreenTagChanged.GetInvocationList())
                {
                    if (del.Method == handler.Method && del.Target == handler.Target)
                    {
                        ScreenTagChanged -= (Graphics.ScreenTagChangedHandler)del;
                    }
                }
            }
        }

        private void OnScreenTagChanged(string screenTag)
        {
            if (ScreenTagChanged != null)
            {
                ScreenTagChanged(screenTag);
            }
        }

	    //-----------------------------------------------------------------------------------------------------------
        // Cleanup

        public void Dispose()
        {
            // Goes through the Button2 property, so a missing button is skipped. Clearing the
            // static window affects every instance of this class.
            if (Button2 != null) Button2.Dispose();
            m_oWindow = null;
        }

        //-----------------------------------------------------------------------------------------------------------
        // Script Methods

        public void Func____bfc09901_6d5d_4a2b_81a0_1da4402c03bc(ILogicalUnit sender)
        {
            // The bool cast throws if bValue holds null or a non-bool value. The string casts pass
            // null through, so Button2.Text can be set to null.
            if((bool)bValue.Value) Button2.Text = (string)strTrue.Value;
            else Button2.Text = (string)strFalse.Value;
        }
        public ITagProperty[] GetTagsbfc09901_6d5d_4a2b_81a0_1da4402c03bc()
        {
            return new ITagProperty[0];
        }

        public ITagProperty[] GetScreenTagsbfc09901_6d5d_4a2b_81a0_1da4402c03bc()
        {
            // Slots follow the fixed order bValue, strTrue, strFalse. If one GetSubscribedProperty
            // call throws, the later slots stay null and the partly filled array is returned.
            var ScreenTagArray = new ITagProperty[3];
            try
            {
                ScreenTagArray[0] = bValue.GetSubscribedProperty();
                ScreenTagArray[1] = strTrue.GetSubscribedProperty();
                ScreenTagArray[2] = strFalse.GetSubscribedProperty();
            }
            catch(Exception)
            {
            }
            return ScreenTagArray;
        }
        public object Func____b5fee515_0571_4aa0_bebe_74cd1e63d374(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            // The argument is ignored; the raw value of the bound bValue tag is returned
            // unchanged.
            return bValue.Value;
        }
        public ITagProperty[] GetTagsb5fee515_0571_4aa0_bebe_74cd1e63d374()
        {
            return new ITagProperty[0];
        }

        public ITagProperty[] GetScreenTagsb5fee515_0571_4aa0_bebe_74cd1e63d374()
        {
            var ScreenTagArray = new ITagProperty[1];
            // Unlike the three-tag variant, this has no try, so an exception from
            // GetSubscribedProperty reaches the caller.
            ScreenTagArray[0] = bValue.GetSubscribedProperty();
            return ScreenTagArray;
        }





        public void Startup(ILogicalUnit sender)
        {
            // Startup only forwards the "Startup" name to RunServiceClientHelper; the sender is
            // unused.
            RunServiceClientHelper.RunServiceClient("Startup");
        }
    }
}
