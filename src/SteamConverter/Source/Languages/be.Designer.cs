namespace SteamConverter.Source.Languages {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class be {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal be() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SteamConverter.Source.Languages.be", typeof(be).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу, с помощью этого класса ресурса со строгой типизацией.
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
        
        /// <summary>
        ///   Определение локализованной строки, подобной Browse.
        /// </summary>
        internal static string button_browse {
            get {
                return ResourceManager.GetString("button_browse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Определение локализованной строки, подобной Install.
        /// </summary>
        internal static string button_install {
            get {
                return ResourceManager.GetString("button_install", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Определение локализованной строки, подобной Uninstall.
        /// </summary>
        internal static string button_uninstall {
            get {
                return ResourceManager.GetString("button_uninstall", resourceCulture);
            }
        }

        internal static string label_dir_steam {
            get {
                return ResourceManager.GetString("label_dir_steam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Определение локализованной строки, подобной Language to replace:.
        /// </summary>
        internal static string label_langtoreplace {
            get {
                return ResourceManager.GetString("label_langtoreplace", resourceCulture);
            }
        }

        internal static string status_converting {
            get {
                return ResourceManager.GetString("status_converting", resourceCulture);
            }
        }

        internal static string status_deleting {
            get {
                return ResourceManager.GetString("status_deleting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Определение локализованной строки, подобной Done!.
        /// </summary>
        internal static string status_done {
            get {
                return ResourceManager.GetString("status_done", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Определение локализованной строки, подобной Downloading...
        /// </summary>
        internal static string status_downloading {
            get {
                return ResourceManager.GetString("status_downloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Определение локализованной строки, подобной Patching...
        /// </summary>
        internal static string status_patching {
            get {
                return ResourceManager.GetString("status_patching", resourceCulture);
            }
        }

        internal static string status_unpacking {
            get {
                return ResourceManager.GetString("status_unpacking", resourceCulture);
            }
        }

        /// <summary>
        ///   Определение локализованной строки, подобной Steam not found!.
        /// </summary>
        internal static string steam_notfound {
            get {
                return ResourceManager.GetString("steam_notfound", resourceCulture);
            }
        }
    }
}
