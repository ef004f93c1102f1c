/*
 * Data models exchanged with a client API, covering sign-in, collection sessions, payment
 * operations, menus, receipts, terminal configuration and status, and Z-reports. Most types are
 * plain property bags filled by JSON serialization. ItemCollectionResponse adds case-insensitive
 * lookup by name and converts itself into the services' ItemCollection. MerchantConfig and
 * RroZreport read and write JSON through their own static Newtonsoft settings. SystemConfig groups
 * the menu profile, commission profile, terminal configuration and receipt configuration into one
 * object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ValdaLor.Clients.ClientAPI.Models
{
    #region ClassDefinitions


    public class ChangePasswordResponse
    {
        /// <summary>
        /// The lowercase name is serialized by Newtonsoft as written, so the JSON key is "result".
        /// </summary>
        public bool result { get; set; }
    }


    public class SignInFirst
    {
        public string ServerKey { get; set; }
    }


    public class LoginResponse
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        public int CollectSessionId { get; set; }
        /// <summary>
        /// Newtonsoft writes and reads a byte array as a base64 string.
        /// </summary>
        public byte[] UserCertificate { get; set; }

        /// <summary>
        /// цей параметр додано для оформлення доступу в noLayers
        /// </summary>
        public string CertificateSerialNumber { get; set; }

        public ValdaLor.Services.Common.TransactionSystems ObjectSystem { get; set; }

        /// <summary>
        /// Токен доступу
        /// </summary>
        public string AccessToken { get; set; }
    }


    /// <summary>
    /// Only members marked DataMember take part in DataContractSerializer output, and Newtonsoft
    /// also honours the DataMember name.
    /// </summary>
    [DataContract]
    public class CertResponse
    {
        /// <summary>
        /// On the wire the key is "cert", not "Cert".
        /// </summary>
        [DataMember(Name = "cert")]
        public string Cert { get; set; }
    }

    public class ClientServiceInfo
    {
        public int ServiceId { get; set; }

        public string Account { get; set; }

        /// <summary>
        /// Stays null when no payment date is present.
        /// </summary>
        public DateTime? LastPaymentDate { get; set; }

        public string BankingDetails { get; set; }
    }


    public class CollectionInfo
    {
        public int PreviousSessionId { get; set; }

        public int NextSessionId { get; set; }

        public string UserName { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public decimal IncomingBalance { get; set; }

        public decimal OutgoingBalance { get; set; }

        /// <summary>
        /// There is no initializer, so this is null until it is assigned or deserialized.
        /// </summary>
        public List<CollectionItem> Items { get; set; }
    }

    public class CollectionItem
    {
        public string ServiceName { get; set; }
        public int Count { get; set; }
        public decimal Amount { get; set; }
        public decimal Debt { get; set; }
        public decimal AmountOriginal { get; set; }
        public decimal AmountTotal { get; set; }
    }

    public class CollectOperation
    {
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        public long TransactionId { get; set; }
        public string Account { get; set; }

        public decimal Amount { get; set; }

        public decimal Total { get; set; }

        public int StatusId { get; set; }
        public DateTime DateInput { get; set; }

        public string StatusName { get; set; }

        public string CardPan { get; set; }
        /// <summary>
        /// Held as a string even though TransactionId is a long, so comparing the two needs a
        /// conversion.
        /// </summary>
        public string ParentTransactionId { get; set; }

        /// <summary>
        /// вираховується бек-ом с таблиці PaySystemGate транзакції.
        /// вой параметр повинен передругатись в квитанції як параметр Rrn=
        /// та записуватись в FxCash
        /// </summary>
        public string Rrn { get; set; }

        public string MerchantId { get; set; }
    }

    public class ErrorMessage
    {
        public string Code { get; set; }
        public string Lang { get; set; }
        public string Message { get; set; }
    }


    public class ItemResponse
    {
        /// <summary>
        /// The parameters have the same names as the properties, which is why the this qualifier is
        /// needed to assign the properties.
        /// </summary>
        public ItemResponse(string Name, string Value)
        {
            this.Name = Name;
            this.Value = Value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A List of name/value pairs with a string indexer next to the inherited int indexer. Add and
    /// the list constructor accept duplicate names, while AddIfNotExists and AddorUpdate check the
    /// name first.
    /// </summary>
    public class ItemCollectionResponse : List<ItemResponse>
    {
        /// <summary>
        /// Copies the item references in order. A null list throws in the foreach.
        /// </summary>
        public ItemCollectionResponse(List<ItemResponse> Items)
        {
            foreach (ItemResponse item in Items)
                this.Add(item);
        }

        public ItemCollectionResponse()
        {
        }

        /// <summary>
        /// Relies on the indexer returning null. An item that exists but holds a null Value also
        /// reads as null, so a second item with the same name is added.
        /// </summary>
        public void AddIfNotExists(string name, string value)
        {
            string val = this[name];
            if (val == null)
                this.Add(new ItemResponse(name, value));
        }

        /// <summary>
        /// Adds the pair when the lookup returns null, otherwise goes through the setter. A match
        /// with a null Value is handled like a missing one, so a duplicate is added.
        /// </summary>
        public void AddorUpdate(string name, string value)
        {
            string val = this[name];
            if (val == null)
                this.Add(new ItemResponse(name, value));
            else
                this[name] = value;
        }

        /// <summary>
        /// Linear, case-insensitive match using culture-sensitive ToLower. For example, "Account"
        /// finds an item named "ACCOUNT". The getter returns the first match, and an item with a
        /// null Name throws.
        /// </summary>
        public string this[string name]
        {
            get
            {
                foreach (ItemResponse item in this)
                {
                    if (item.Name.ToLower() == name.ToLower())
                        return item.Value;
                }
                return null;
            }
            // Every matching item is updated, not just the first. When nothing matches, the value
            // is dropped and no item is added.
            set
            {
                foreach (ItemResponse item in this)
                {
                    if (item.Name.ToLower() == name.ToLower())
                        item.Value = value;
                }
            }
        }

        /// <summary>
        /// Builds a new collection in list order with Type set to an empty string. Duplicate names
        /// are carried over as they are.
        /// </summary>
        public ValdaLor.Services.Public.ItemCollection toCommonItems()
        {
            ValdaLor.Services.Public.ItemCollection co = new Services.Public.ItemCollection();
            foreach (ItemResponse i in this)
            {
                ValdaLor.Services.Common.Item ii = new Services.Common.Item() { Type = "", Name = i.Name, Value = i.Value };             
                co.Add(ii);
            }
            return co;
        }
    }

    public class Menu
    {
        public int MenuId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// These are public fields initialized to empty lists, so a newly created Menu never has
        /// null lists. Newtonsoft fills public fields as well as properties.
        /// </summary>
        public List<MenuProperty> Properties = new List<MenuProperty>();
        /// <summary>
        /// Child menus use the same type, so a menu forms a tree of any depth.
        /// </summary>
        public List<Menu> MenuItems = new List<Menu>();
    }

    public class MenuProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Language { get; set; }
        public string System { get; set; }
    }


    public class MenuProfile
    {
        public int ProfileId { get; set; }
        public int Version { get; set; }
        public string ProfileName { get; set; }
        public Menu Menu { get; set; }


        public string FileName { get; set; }
    }

    /// <summary>
    /// json-Конфігурація мерчанта на терміналі
    /// </summary>
    public class MerchantConfig
    {
        /// <summary>
        /// The JsonProperty names are the same as the property names, which keeps the wire names
        /// fixed if a property is renamed.
        /// </summary>
        [JsonProperty("ProfileId")]
        public long ProfileId { get; set; }

        [JsonProperty("Version")]
        public long Version { get; set; }

        [JsonProperty("Bindings")]
        public Binding[] Bindings { get; set; }

        /// <summary>
        /// Deserializes with ConverterMerchantConfig.Settings. Malformed JSON throws a Newtonsoft
        /// reader exception, and the literal "null" returns null.
        /// </summary>
        public static MerchantConfig FromJson(string json) => JsonConvert.DeserializeObject<MerchantConfig>(json, ConverterMerchantConfig.Settings);
    }

    public class Binding
    {
        [JsonProperty("ServiceId")]
        public long ServiceId { get; set; }

        [JsonProperty("AcquirerId")]
        public long AcquirerId { get; set; }

        [JsonProperty("MerchantId")]
        public string MerchantId { get; set; }

        [JsonProperty("MerchantKey")]
        public string MerchantKey { get; set; }
    }

    internal static class ConverterMerchantConfig
    {
        /// <summary>
        /// Ignore stops $id, $ref and $type from being read as metadata. DateParseHandling.None
        /// keeps date strings as strings in the reader, so IsoDateTimeConverter parses them, and
        /// AssumeUniversal reads a date without an offset as UTC.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new Newtonsoft.Json.Converters.IsoDateTimeConverter { DateTimeStyles = System.Globalization.DateTimeStyles.AssumeUniversal },
            },
        };
    }


    public class ProcessStatusResult
    {
        public int status = 0; // 0- pending 1-success inprogress 4-failed
    }


    public class ReceiptItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }


    public class Receipt
    {
        public int ReceiptId { get; set; }
        public string Body { get; set; }
    }

    public class ReceiptParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class ReceiptConfig
    {
        public int ObjectId { get; set; }

        public int TemplateVersion { get; set; }

        public int Version { get; set; }

        public List<Receipt> Receipts { get; set; }

        public List<ReceiptParameter> Parameters { get; set; }
    }

    public class RroZreport
    {
        /// <summary>
        /// The JSON keys are camelCase, unlike the PascalCase property names.
        /// </summary>
        [JsonProperty("rroId")]
        public string RroId { get; set; }

        /// <summary>
        /// These counts and amounts are long here, while zReport stores the amounts as decimal and
        /// the bill counts as int.
        /// </summary>
        [JsonProperty("amountAccepted")]
        public long AmountAccepted { get; set; }

        [JsonProperty("billsAmountAccepted")]
        public long BillsAmountAccepted { get; set; }

        [JsonProperty("amountCancelled")]
        public long AmountCancelled { get; set; }

        [JsonProperty("billsAmountCancelled")]
        public long BillsAmountCancelled { get; set; }

        [JsonProperty("billText")]
        public string BillText { get; set; }

        /// <summary>
        /// With AssumeUniversal, a string such as "2021-03-01T10:00:00" with no offset is read as
        /// +00:00.
        /// </summary>
        [JsonProperty("reportDate")]
        public DateTimeOffset ReportDate { get; set; }

        /// <summary>
        /// Uses the same settings as ToJson, so a report serialized by ToJson reads back the same
        /// way.
        /// </summary>
        public static RroZreport FromJson(string json) => JsonConvert.DeserializeObject<RroZreport>(json, ConverterRroZreport.Settings);
    }

    public static class Serialize
    {
        /// <summary>
        /// An extension method, called as report.ToJson(). The IsoDateTimeConverter writes
        /// ReportDate in ISO 8601 form.
        /// </summary>
        public static string ToJson(this RroZreport self) => JsonConvert.SerializeObject(self, ConverterRroZreport.Settings);
    }

    internal static class ConverterRroZreport
    {
        /// <summary>
        /// Same values as ConverterMerchantConfig.Settings but a separate instance, so changing one
        /// does not affect the other.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new Newtonsoft.Json.Converters.IsoDateTimeConverter { DateTimeStyles = System.Globalization.DateTimeStyles.AssumeUniversal },
            },
        };
    }

    /// <summary>
    /// Z - звіт
    /// </summary>
    public class zReport
    {
        public string MerchantId { get; set; }

        public decimal AmountAccepted { get; set; }

        /// <summary>
        /// This is int, while RroZreport.BillsAmountAccepted is long, so copying a value across
        /// narrows it.
        /// </summary>
        public int BillsAmountAccepted { get; set; }

        public decimal AmountCancelled { get; set; }

        public int BillsAmountCancelled { get; set; }

        public DateTime ReportDate { get; set; }
    }

    public class SearchRequest
    {
        public int ObjectId { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public string SearchKey { get; set; }

        public string SearchValue { get; set; }


    }

    public class OpenCollectionResponse
    {
        public int Status { get; set; }
    }

    public class CollectionSessionResponse
    {
        public int Status { get; set; }
    }

    public class SystemConfig
    {
        /// <summary>
        /// Each part of the configuration may be null when it is not sent.
        /// </summary>
        public MenuProfile MenuProfile { get; set; }

        public ValdaLor.Services.Public.CommissionProfile CommissionProfile { get; set; }

        public TerminalConfig TerminalConfig { get; set; }

        public ReceiptConfig ReceiptConfig { get; set; }

        public List<int> ActiveServices { get; set; }
    }

    public class TerminalAction
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }


    public class TerminalUser
    {
        public int UserId { get; set; }

        public string Name { get; set; }

        public string Hash { get; set; }

        /// <summary>
        /// A list of role numbers, null when it is not sent.
        /// </summary>
        public List<int> Roles { get; set; }
    }

    public class TerminalParameter
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class TerminalAddress
    {
        public string Address { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Count is taken as received, and nothing in this class checks it against anything else.
        /// </summary>
        public int Count { get; set; }
    }

    public class TerminalConfig
    {
        public int ObjectId { get; set; }

        public int Version { get; set; }

        public List<TerminalUser> Users { get; set; }

        public List<TerminalParameter> Parameters { get; set; }

        public List<TerminalAddress> TerminalAddresses { get; set; }
    }


    public class TerminalLogInfo
    {
        public int Type { get; set; } // 1 application, 2 system, 3 eventSync

        public string Source { get; set; }

        public string Message { get; set; }

        public string Trace { get; set; }

        public DateTime LogDate { get; set; }
    }


    public class TerminalStatus
    {
        /// <summary>
        /// Адреса терміналу в мережі
        /// </summary>
        public string Ip { get; set; }

        /// <summary>
        /// Ідентифікатор терміналу
        /// </summary>
        public int TerminalId { get; set; }

        /// <summary>
        /// інформаціоня версії програми
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// версія конфігу терміналу
        /// </summary>
        public string ConfigVersion { get; set; }

        public string ServicesVersion { get; set; }

        /// <summary>
        /// Версія ОС
        /// </summary>
        public string OSVersion { get; set; }

        public string CommitUpdates { get; set; }

        public string PendingUpdates { get; set; }

        /// <summary>
        /// Поточний статус терміналу
        /// </summary>
        public string StatusCode { get; set; }

        public List<TerminalLogInfo> Logs { get; set; }

        public List<string> Commands { get; set; }

        public List<TerminalAction> Actions { get; set; }

        /// <summary>
        /// A new status starts with empty lists, so callers can Add logs, commands and actions
        /// without a null check.
        /// </summary>
        public TerminalStatus()
        {
            Logs = new List<TerminalLogInfo>();
            Commands = new List<string>();
            Actions = new List<TerminalAction>();
        }
    }


    public class TransactionRecalculation
    {
        public long TransactionId { get; set; }

        public decimal ProjectedCommissionProvider { get; set; }

        public decimal ProjectedCommissionClient { get; set; }

        public decimal AmountTotal { get; set; }

        public decimal AmountOriginal { get; set; }

        public int TerminalId { get; set; }

        public int ServiceId { get; set; }

        /// <summary>
        /// Declared as short, so an incoming value outside -32768..32767 fails deserialization.
        /// </summary>
        public short OperationId { get; set; }

        public int Cash { get; set; }
    }

    #endregion

}
