namespace Welletec.Pilot.BimIds.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Welletec.Pilot.BimIds.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на  and .
        /// </summary>
        public static string AndDescription {
            get {
                return ResourceManager.GetString("AndDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на any.
        /// </summary>
        public static string AnyDescription {
            get {
                return ResourceManager.GetString("AnyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на , .
        /// </summary>
        public static string AnySepDescription {
            get {
                return ResourceManager.GetString("AnySepDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на {0} определено.
        /// </summary>
        public static string AttributeDefinedDescription {
            get {
                return ResourceManager.GetString("AttributeDefinedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на {0} = {1}.
        /// </summary>
        public static string AttributeDescription {
            get {
                return ResourceManager.GetString("AttributeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на По данным IDS.
        /// </summary>
        public static string IdsValidationHeader {
            get {
                return ResourceManager.GetString("IdsValidationHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на Параметры объекта проверены на соответствие требованиям по IDS, загруженным в БД. некоторые требования не пройдены:.
        /// </summary>
        public static string IdsValidationText {
            get {
                return ResourceManager.GetString("IdsValidationText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на IDS не найден.
        /// </summary>
        public static string IdsVersionNotFound {
            get {
                return ResourceManager.GetString("IdsVersionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на MaterialValue = {0}.
        /// </summary>
        public static string MaterialDescription {
            get {
                return ResourceManager.GetString("MaterialDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на совпадает с {0}.
        /// </summary>
        public static string PatternDescription {
            get {
                return ResourceManager.GetString("PatternDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на {0} in {1} {2}.
        /// </summary>
        public static string PropertyDescription {
            get {
                return ResourceManager.GetString("PropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на {0} in {1} = {2} {3}.
        /// </summary>
        public static string PropertyFullDescription {
            get {
                return ResourceManager.GetString("PropertyFullDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на имеет тип данных = {0}.
        /// </summary>
        public static string PropertyHaveTypeDescription {
            get {
                return ResourceManager.GetString("PropertyHaveTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///    имеет тип данных = ({0}).
        /// </summary>
        public static string ProperTypeDescription {
            get {
                return ResourceManager.GetString("ProperTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строка, похожую на {0} : {1}.
        /// </summary>
        public static string TypeDescription {
            get {
                return ResourceManager.GetString("TypeDescription", resourceCulture);
            }
        }
    }
}
