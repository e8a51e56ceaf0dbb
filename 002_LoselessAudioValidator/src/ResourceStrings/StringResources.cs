/*
 * Gives typed access to localized strings held in an embedded resource of this assembly. One
 * ResourceManager is created lazily on the first read of ResourceSource and kept in a static
 * field. Every LocalizedText method asks it for one string, passing a key name produced by
 * Text2.StringTable.NhLMyhZo4 and the culture stored in Culture. Setting Culture changes the
 * language of every later lookup, and leaving it null lets the manager use the calling thread's UI
 * culture. No string is cached here; the ResourceManager does its own caching of resource sets.
 */
namespace ResourceStrings {
    
    
    /// <summary>
    /// DebuggerNonUserCode lets a debugger set to Just My Code step over these members rather than
    /// into them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StringResources {
        
        /// <summary>
        /// Null until ResourceSource is first read; after that it holds the one manager all lookups
        /// share.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, which GetString treats as the current UI culture of the calling thread.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal, so code outside this assembly cannot create an instance; every member is
        /// static in any case, so an instance would hold no state.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringResources() {
        }
        
        /// <summary>
        /// EditorBrowsable Advanced hides this property from default IntelliSense lists but does
        /// not restrict access to it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceSource {
            get {
                // The check has no lock. Two threads reading the property first at the same time
                // may each build a manager, and the later assignment is kept; both read the same
                // embedded resource, so their lookups give the same strings.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The first argument is the base name of the embedded resource, and the
                    // assembly is the one holding this class. If no resource with that base name
                    // exists, the error shows up at the first GetString call, not here.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("a05JTbxJa0FVJTi9mP.1ajky7tO2layvrT0Bv", typeof(StringResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Reading Culture returns only what was set, not the culture actually used, so null here
        /// means the UI culture decides.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // The field is static, so setting it changes lookups on every thread and for every
            // later call, not just for the caller.
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each LocalizedText method builds its key name anew on every call and does one lookup.
        /// GetString returns null when the resource set has no entry with that name, so a caller
        /// can get null rather than an exception.
        /// </summary>
        internal static string LocalizedText01() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4614), resourceCulture);
        }
        
        /// <summary>
        /// Lookup falls back from the requested culture to its parent cultures and then to the
        /// neutral resources, so a missing translation gives the neutral text; for example, fr-CA
        /// falls back to fr and then to the neutral set.
        /// </summary>
        internal static string LocalizedText02() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4652), resourceCulture);
        }
        
        internal static string LocalizedText03() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4676), resourceCulture);
        }
        
        internal static string LocalizedText04() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4712), resourceCulture);
        }
        
        internal static string LocalizedText05() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4742), resourceCulture);
        }

        internal static string LocalizedText06() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4778), resourceCulture);
        }
        
        internal static string LocalizedText07() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4800), resourceCulture);
        }
        
        internal static string LocalizedText08() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4838), resourceCulture);
        }
        
        internal static string LocalizedText09() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4878), resourceCulture);
        }
        
        internal static string LocalizedText10() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4922), resourceCulture);
        }
        
        internal static string LocalizedText11() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4948), resourceCulture);
        }

        internal static string LocalizedText12() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(4976), resourceCulture);
        }
        
        internal static string LocalizedText13() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5006), resourceCulture);
        }
        
        internal static string LocalizedText14() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5042), resourceCulture);
        }

        /// <summary>
        /// A null key name would make GetString throw ArgumentNullException, so each method relies
        /// on NhLMyhZo4 returning a string.
        /// </summary>
        internal static string LocalizedText15() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5072), resourceCulture);
        }
        
        internal static string LocalizedText16() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5092), resourceCulture);
        }
        
        internal static string LocalizedText17() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5124), resourceCulture);
        }

        internal static string LocalizedText18() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5158), resourceCulture);
        }
        
        internal static string LocalizedText19() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5190), resourceCulture);
        }
        
        internal static string LocalizedText20() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5228), resourceCulture);
        }
        
        internal static string LocalizedText21() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5266), resourceCulture);
        }

        internal static string LocalizedText22() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5304), resourceCulture);
        }
        
        internal static string LocalizedText23() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5358), resourceCulture);
        }

        internal static string LocalizedText24() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5424), resourceCulture);
        }
        
        internal static string LocalizedText25() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5452), resourceCulture);
        }
        
        internal static string LocalizedText26() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5484), resourceCulture);
        }
        
        /// <summary>
        /// Nothing here catches exceptions from the manager. A MissingManifestResourceException,
        /// raised when neither the requested culture nor the neutral resources can be found, passes
        /// straight to the caller.
        /// </summary>
        internal static string LocalizedText27() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5506), resourceCulture);
        }
        
        internal static string LocalizedText28() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5530), resourceCulture);
        }
        
        internal static string LocalizedText29() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5556), resourceCulture);
        }
        
        internal static string LocalizedText30() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5582), resourceCulture);
        }
        
        internal static string LocalizedText31() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5620), resourceCulture);
        }
        
        internal static string LocalizedText32() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5654), resourceCulture);
        }
        
        internal static string LocalizedText33() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5700), resourceCulture);
        }
        
        internal static string LocalizedText34() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5732), resourceCulture);
        }
        
        internal static string LocalizedText35() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5766), resourceCulture);
        }
        
        internal static string LocalizedText36() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5802), resourceCulture);
        }
        
        internal static string LocalizedText37() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5846), resourceCulture);
        }
        
        internal static string LocalizedText38() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5876), resourceCulture);
        }
        
        /// <summary>
        /// Lookup depends only on the key name each method passes, so the order and names of these
        /// methods have no effect on the text returned.
        /// </summary>
        internal static string LocalizedText39() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5916), resourceCulture);
        }
        
        internal static string LocalizedText40() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5946), resourceCulture);
        }
        
        internal static string LocalizedText41() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(5982), resourceCulture);
        }

        internal static string LocalizedText42() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(6018), resourceCulture);
        }
        
        internal static string LocalizedText43() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(6044), resourceCulture);
        }
        
        internal static string LocalizedText44() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(6068), resourceCulture);
        }
        
        internal static string LocalizedText45() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(6104), resourceCulture);
        }
        
        internal static string LocalizedText46() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(6140), resourceCulture);
        }
        
        internal static string LocalizedText47() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(6176), resourceCulture);
        }
        
        /// <summary>
        /// AucdTester.RunTest uses this string as the action message of the first progress event of
        /// a test run, so setting Culture before a run changes that message's language.
        /// </summary>
        internal static string LocalizedText48() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(6216), resourceCulture);
        }
        
        /// <summary>
        /// Works like the others. A new string needs its own method with its own key, and an entry
        /// of that name in the embedded resource for each culture it should be translated into.
        /// </summary>
        internal static string LocalizedText49() {
            return ResourceSource.GetString(global::Text2.StringTable.NhLMyhZo4(6240), resourceCulture);
        }
    }
}
