namespace DashRunner.Properties {
    
    
    /// <summary>
    /// The toolbar and menu images of Form1; every one is the same blank placeholder.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DashRunner.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap stop {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("stop")));
            }
        }
        
        internal static System.Drawing.Bitmap media_play_green {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("media_play_green")));
            }
        }
        
        internal static System.Drawing.Bitmap media_stop_red {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("media_stop_red")));
            }
        }
        
        internal static System.Drawing.Bitmap cog {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cog")));
            }
        }
        
        internal static System.Drawing.Bitmap application {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("application")));
            }
        }
        
        internal static System.Drawing.Bitmap camera_lens {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("camera_lens")));
            }
        }
        
        internal static System.Drawing.Bitmap lightbulb {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("lightbulb")));
            }
        }
        
        internal static System.Drawing.Bitmap ifttt_logo {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ifttt_logo")));
            }
        }
        
        internal static System.Drawing.Bitmap nest {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("nest")));
            }
        }
        
        internal static System.Drawing.Bitmap wemologo {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("wemologo")));
            }
        }
        
        internal static System.Drawing.Bitmap help {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("help")));
            }
        }
        
        internal static System.Drawing.Bitmap star_yellow1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("star_yellow1")));
            }
        }
        
        internal static System.Drawing.Bitmap add2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("add2")));
            }
        }
        
        internal static System.Drawing.Bitmap tab_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("tab_edit")));
            }
        }
        
        internal static System.Drawing.Bitmap delete2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete2")));
            }
        }
        
        internal static System.Drawing.Bitmap gear_run {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("gear_run")));
            }
        }
        
        internal static System.Drawing.Bitmap selection {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selection")));
            }
        }
        
        internal static System.Drawing.Bitmap environment_view {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("environment_view")));
            }
        }
    }
}
