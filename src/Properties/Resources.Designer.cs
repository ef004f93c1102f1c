namespace ValdaLor.Clients.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строковыми данными и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с ключом /str или перестройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ValdaLor.Clients.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на ✔.
        /// </summary>
        public static string check {
            get {
                return ResourceManager.GetString("check", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный экземпляр System.Drawing.Bitmap, похожий на System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Connect {
            get {
                object obj = ResourceManager.GetObject("Connect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный экземпляр System.Drawing.Bitmap, похожий на System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Disconnect {
            get {
                object obj = ResourceManager.GetObject("Disconnect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный экземпляр System.Byte[], похожий на массив байтов.
        /// </summary>
        public static byte[] ECRcommX {
            get {
                object obj = ResourceManager.GetObject("ECRcommX", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный экземпляр System.Drawing.Bitmap, похожий на System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap filter_16x16 {
            get {
                object obj = ResourceManager.GetObject("filter_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный экземпляр System.Drawing.Bitmap, похожий на System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap padlock_2_32 {
            get {
                object obj = ResourceManager.GetObject("padlock_2_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный экземпляр System.Drawing.Bitmap, похожий на System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap padlock_32 {
            get {
                object obj = ResourceManager.GetObject("padlock_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;!-- 396-1 – Квитанция NDM в отделении банка --&gt;
        ///&lt;ReceiptTemplate RefTemplateId=&quot;396&quot; Version=&quot;1&quot; Format=&quot;Html&quot;&gt;
        ///  &lt;!-- Header commands --&gt;
        ///  &lt;row font=&quot;Common&quot; style=&quot;Bold,Italic&quot; align=&quot;Center&quot;&gt;ТЕХНИЧЕСКОЕ НАЗНАЧЕНИЕ&lt;/row&gt;
        ///
        ///  &lt;!-- Core commands --&gt;
        ///  &lt;row font=&quot;Common&quot; style=&quot;Bold&quot;&gt;ЭТО САМЫЙ ВЕРХНИЙ ХЭДЕР ПОЛЕЗНЫЙ НАВЕРНО ТОЛЬКО ДЛЯ НПД&lt;/row&gt;
        ///  &lt;row font=&quot;Common&quot;&gt;Дата: *|DateTime|*&lt;/row&gt;
        ///  &lt;row font=&quot;Common&quot;&gt;Сумма *|Amount|* руб.&lt;/row&gt;
        ///  &lt;row font=&quot;Common&quot;&gt;Комиссия *|Commission|* руб.&lt;/row&gt;
        ///  &lt;row font=&quot;Common&quot;&gt;Всего: *|Total|* руб.&lt;/row&gt;
        ///  &lt;row font= [остаток строки не уместился]&quot;;.
        /// </summary>
        public static string Receipt396 {
            get {
                return ResourceManager.GetString("Receipt396", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный экземпляр System.Drawing.Bitmap, похожий на System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Refresh_icon {
            get {
                object obj = ResourceManager.GetObject("Refresh-icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный экземпляр System.Drawing.Bitmap, похожий на System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Unknown {
            get {
                object obj = ResourceManager.GetObject("Unknown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
