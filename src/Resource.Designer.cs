namespace ValdaLor.Clients {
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
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ValdaLor.Clients.Resource", typeof(Resource).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cancel.
        /// </summary>
        internal static string bCancel {
            get {
                return ResourceManager.GetString("bCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Payment Check.
        /// </summary>
        internal static string bPaymentCheck {
            get {
                return ResourceManager.GetString("bPaymentCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Confirmation.
        /// </summary>
        internal static string bPaymentConfirm {
            get {
                return ResourceManager.GetString("bPaymentConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New payment.
        /// </summary>
        internal static string bPaymentNewPayment {
            get {
                return ResourceManager.GetString("bPaymentNewPayment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Payment.
        /// </summary>
        internal static string bPaymentPayment {
            get {
                return ResourceManager.GetString("bPaymentPayment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Receipt.
        /// </summary>
        internal static string bPaymentReceipt {
            get {
                return ResourceManager.GetString("bPaymentReceipt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Payment Status.
        /// </summary>
        internal static string bPaymentStatus {
            get {
                return ResourceManager.GetString("bPaymentStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pay Ways Check.
        /// </summary>
        internal static string CarFines {
            get {
                return ResourceManager.GetString("CarFines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1. Підтвердження – інструкція та платіжні реквізити для переказу коштів за продукцію.
        ///2. Попередні роз’яснення щодо оформлення переказу: будь ласка уважно прочитайте інструкцію та натисніть кнопку «Далі».
        ///3. Прохання довести до відома Покупця: У відповідності до вимог «Закону про Інформацію» платник (Покупець/Споживач) має ідентифікувати себе, будь ласка надайте ідентифікаційні дані як Вашої особи для реєстрації переказу та ідентифікації транзакції, у випадк [т. д.].
        /// </summary>
        internal static string MoneyTransferPaymentInfo {
            get {
                return ResourceManager.GetString("MoneyTransferPaymentInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Платіж відхилений / Платеж отклонен.
        /// </summary>
        internal static string ResponseDeclined {
            get {
                return ResourceManager.GetString("ResponseDeclined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Платіж в процесі обробки, перевірте статус / Платеж в процессе обработки, проверьте статус.
        /// </summary>
        internal static string ResponseInprocess {
            get {
                return ResourceManager.GetString("ResponseInprocess", resourceCulture);
            }
        }
    }
}
