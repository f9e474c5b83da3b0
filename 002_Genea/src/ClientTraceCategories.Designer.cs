namespace Genea {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ClientTraceCategories {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ClientTraceCategories() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Genea.ClientTraceCategories", typeof(ClientTraceCategories).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Database {
            get {
                return ResourceManager.GetString("Database", resourceCulture);
            }
        }
        
        internal static string Dialogs {
            get {
                return ResourceManager.GetString("Dialogs", resourceCulture);
            }
        }
        
        internal static string FamilyTree {
            get {
                return ResourceManager.GetString("FamilyTree", resourceCulture);
            }
        }
        
        internal static string Gedcom {
            get {
                return ResourceManager.GetString("Gedcom", resourceCulture);
            }
        }
        
        internal static string Genea {
            get {
                return ResourceManager.GetString("Genea", resourceCulture);
            }
        }
        
        internal static string GraphicalFamilyTree {
            get {
                return ResourceManager.GetString("GraphicalFamilyTree", resourceCulture);
            }
        }
        
        internal static string InputAssistance {
            get {
                return ResourceManager.GetString("InputAssistance", resourceCulture);
            }
        }
        
        internal static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
    }
}
