namespace DORVETEC.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCode()]
    [CompilerGenerated()]
    internal class Resources {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("DORVETEC.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static Bitmap _1419531817_307992 {
            get {
                object obj = ResourceManager.GetObject("1419531817_307992", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap _1419531832_307991 {
            get {
                object obj = ResourceManager.GetObject("1419531832_307991", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap _1419532804_126748 {
            get {
                object obj = ResourceManager.GetObject("1419532804_126748", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap _1419968255_39263 {
            get {
                object obj = ResourceManager.GetObject("1419968255_39263", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap csv_text {
            get {
                object obj = ResourceManager.GetObject("csv_text", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap csv_xxl {
            get {
                object obj = ResourceManager.GetObject("csv-xxl", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap logoheader1 {
            get {
                object obj = ResourceManager.GetObject("logoheader1", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
    }
}
