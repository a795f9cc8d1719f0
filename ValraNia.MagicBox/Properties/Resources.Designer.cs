namespace ValraNia.MagicBox.Properties {
    using System;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc. The images are
    /// blank placeholders (Resources/blank.png).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ValraNia.MagicBox.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap ic_sys_win {
            get {
                object obj = ResourceManager.GetObject("ic_sys_win", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_sys_max {
            get {
                object obj = ResourceManager.GetObject("ic_sys_max", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_sys_min {
            get {
                object obj = ResourceManager.GetObject("ic_sys_min", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_sys_close {
            get {
                object obj = ResourceManager.GetObject("ic_sys_close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo_full {
            get {
                object obj = ResourceManager.GetObject("logo_full", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo_full_2x {
            get {
                object obj = ResourceManager.GetObject("logo_full_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_topbar_avatar {
            get {
                object obj = ResourceManager.GetObject("ic_topbar_avatar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_topbar_avatar_2x {
            get {
                object obj = ResourceManager.GetObject("ic_topbar_avatar_2x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_topbar_contact {
            get {
                object obj = ResourceManager.GetObject("ic_topbar_contact", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_topbar_tool {
            get {
                object obj = ResourceManager.GetObject("ic_topbar_tool", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_topbar_help {
            get {
                object obj = ResourceManager.GetObject("ic_topbar_help", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_topbar_setting {
            get {
                object obj = ResourceManager.GetObject("ic_topbar_setting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_checkbox_on {
            get {
                object obj = ResourceManager.GetObject("ic_checkbox_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_checkbox_off {
            get {
                object obj = ResourceManager.GetObject("ic_checkbox_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_login_account {
            get {
                object obj = ResourceManager.GetObject("ic_login_account", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap img_landing_bg {
            get {
                object obj = ResourceManager.GetObject("img_landing_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_register_email {
            get {
                object obj = ResourceManager.GetObject("ic_register_email", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ic_register_phone {
            get {
                object obj = ResourceManager.GetObject("ic_register_phone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
