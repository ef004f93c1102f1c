/*
 * Load pulls the system configuration into UserContext and starts syncing; FormatReceipt turns a
 * transaction into printable text using the stored templates. Receipt building first fills a
 * parameter dictionary from fixed transaction fields, request and response items, and XML values
 * flattened by GetItemElements. It then picks a template and normalizes placeholder spellings.
 * FormatCondition substitutes values and resolves if blocks, with Meters expanding for loops.
 * RemoveEmptyParameters strips unfilled placeholders, and FormatForPosPrinter cuts lines into
 * 36-character pieces. Both FormatReceipt overloads rely on Load having filled
 * UserContext.Receipts, because templates and global parameters come from there.
 */
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Clients.Properties;
using ValdaLor.Services.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ValdaLor.Clients.Providers
{
    public class ConfigProvider
    {
        /// <summary>
        /// Загрузка всей конфигурации пользователя
        /// </summary>
        public static void Load()
        {
            // The timing of the config request goes only to debug output.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            SystemConfig sc = UserContext.OperationProvider.GetSystemConfig();
            sw.Stop();
            Debug.WriteLine(sw.ElapsedMilliseconds);
            UserContext.MenuConfig = sc.MenuProfile;

            UserContext.ErrorMessages = UserContext.OperationProvider.GetErrorMessages("uk");

            UserContext.CommissionProfile = sc.CommissionProfile;
            UserContext.ActiveServices = sc.ActiveServices;
            UserContext.Receipts = sc.ReceiptConfig;

            UserContext.TerminalConfig = sc.TerminalConfig;

            UserContext.Location = new Location();
            UserContext.ReceiptNumber = 2;

            try
            {
                // Names match case-insensitively through ToLower. Single throws when a name is
                // missing or repeated, and int.Parse throws on non-numeric text. The catch logs
                // the error and keeps whatever was already set, so a bad region still leaves a
                // parsed city in place.
                UserContext.Location.CityId = int.Parse(UserContext.TerminalConfig.Parameters.Single(p => p.Name.ToLower() == "location.city").Value);
                UserContext.Location.RegionId = int.Parse(UserContext.TerminalConfig.Parameters.Single(p => p.Name.ToLower() == "location.region").Value);
            }
            catch (Exception ex)
            {
                Logger.FileWrite($"Location parse: {ex.Message}");
            }

            // SingleOrDefault yields null when there is no match. The address is built only when
            // both parts exist, giving "city name, address".
            TerminalParameter tp1 = UserContext.TerminalConfig.Parameters.SingleOrDefault(p => p.Name.ToLower() == "location.address");
            TerminalParameter tp2 = UserContext.TerminalConfig.Parameters.SingleOrDefault(p => p.Name.ToLower() == "location.city.name");
            if (tp2 != null && tp1 != null)
            {
                UserContext.Address = tp2.Value + ", " + tp1.Value;
            }
            // Syncing starts only after UserContext has been filled.
            SyncManager.Start();
        }

        /// <summary>
        /// Форматирование чека
        /// </summary>
        public static string FormatReceipt(Transaction transaction, Boolean hideHeaders = false)
        {

            // Key precedence follows insertion order: fixed fields first, then request items, then
            // response items, each added only if its key is still absent.
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            parameters.Add("Date", transaction.DateInput.ToString("dd.MM.yy HH:mm"));
            // Absolute values are used, so negative totals print as positive numbers.
            parameters.Add("Total", Math.Abs(transaction.Total).ToString("0.00"));
            parameters.Add("Amount", Math.Abs(transaction.Amount).ToString("0.00"));
            parameters.Add("AmountTxt", NumByWords.GrnParse(Math.Abs(transaction.Amount)));
            parameters.Add("Description", transaction.ResponseItems["Description"] == null ? "" : transaction.ResponseItems["Description"]);
            // PaymentInfo prefers the response value, then the request value, then an empty
            // string.
            parameters.Add("PaymentInfo", transaction.ResponseItems["PaymentInfo"] == null ? (transaction.RequestItems["PaymentInfo"] == null ? "" : transaction.RequestItems["PaymentInfo"]) : transaction.ResponseItems["PaymentInfo"]);
            parameters.Add("Commission", transaction.Commission.ToString("0.00"));
            parameters.Add("Account", transaction.Account);

            // The receipt number is whole days since 1970-01-01, then the object id, then the
            // request id padded to four digits. For example, a DateInput of 1970-01-11 18:00 is
            // 10.75 days, truncated to 10; with object 7 and request 42 this gives "10-7-0042".
            string reciept = (((int)(transaction.DateInput - DateTime.Parse("1970-01-01")).TotalDays).ToString() + '-');
            reciept += UserContext.ObjectId.ToString() + '-';
            reciept += transaction.RequestId.ToString().PadLeft(4, '0');
            parameters.Add("Receipt", reciept);
            parameters.Add("TransactionId", transaction.TransactionId.ToString());
            parameters.Add("TellerName", UserContext.UserName);
            if (!string.IsNullOrEmpty(UserContext.Address))
                parameters.Add("TerminalAddress", UserContext.Address);
            

            foreach (Item i in transaction.RequestItems)
            {
                if (!parameters.ContainsKey(i.Name))
                    parameters.Add(i.Name, i.Value);
            }
            foreach (Item i in transaction.ResponseItems)
            {
                if (!parameters.ContainsKey(i.Name))
                    parameters.Add(i.Name, i.Value);
            }

            try
            {
                // Values starting with '<' are parsed as XML and flattened into path keys such as
                // "Data/A/B". ToList takes a snapshot, so adding keys inside the loop does not
                // disturb the enumeration. Values that fail to parse are skipped.
                var els = parameters.Where(p => p.Value.StartsWith("<"));
                els.ToList().ForEach(p =>
                {
                    try
                    {
                        XElement root = XElement.Parse(p.Value);
                        Dictionary<string, string> elements = GetItemElements(root, root.Name.LocalName);
                        elements.ToList().ForEach(e =>
                        {
                            if (!parameters.ContainsKey(e.Key))
                                parameters.Add(e.Key, e.Value);
                        });
                    }
                    catch { }
                });
            }
            catch (Exception ex)
            {}

            // Template 396 is the default unless a ReceiptTemplateId parameter names another;
            // int.Parse throws on non-numeric text.
            int receiptTemplateId = 396;
            if (parameters.ContainsKey("ReceiptTemplateId"))
                receiptTemplateId = int.Parse(parameters["ReceiptTemplateId"]);

            var r = UserContext.Receipts.Receipts.Where(i => i.ReceiptId == receiptTemplateId);
            string receipt = string.Empty;

            // When the stored templates lack this id, the built-in Receipt396 resource is used
            // instead.
            if (r.Count() == 0)
            {
                receipt = Resources.Receipt396;
            }
            else
                receipt = r == null ? "" : r.First().Body;


            parameters.Add("TerminalId", UserContext.ObjectId.ToString());
            // A ProviderName taken from the items wins; the current service only fills the gap.
            if (!parameters.ContainsKey("ProviderName"))
                parameters.Add("ProviderName", UserContext.CurrentService.ProviderName);

            // With hideHeaders, the receipt is cut down to the inner XML of the first rro_only
            // block, with <b> and </b> dropped. Without hideHeaders, FormatCondition removes every
            // such block. If the fragment fails to parse, the full template stays.
            var idx = receipt.IndexOf("<if var=\"rro_only\">");
            if (hideHeaders && idx >= 0)
            {
                try
                {
                    string rec = receipt.Substring(idx);
                    var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
                    using (var reader = XmlReader.Create(new StringReader(rec), settings))
                    {
                        reader.Read();
                        receipt = reader.ReadInnerXml();
                        receipt = receipt.Replace("<b>", "");
                        receipt = receipt.Replace("</b>", "");
                    }

                }
                catch 
                {}
            }

            // Trimming the spaces inside braces first lets the aliases match: "{ sum }" becomes
            // "{sum}" and then "{Amount}". Matching is case-sensitive, so only these exact
            // spellings are mapped.
            receipt = receipt.Replace("{ ", "{").Replace(" }", "}");
            receipt = receipt.Replace("{date}", "{Date}");
            receipt = receipt.Replace("{total}", "{Total}");
            receipt = receipt.Replace("{amount}", "{Amount}");
            receipt = receipt.Replace("{sum}", "{Amount}");
            receipt = receipt.Replace("{commission}", "{Commission}");
            receipt = receipt.Replace("{account}", "{Account}");
            receipt = receipt.Replace("{cheque}", "{Receipt}");
            receipt = receipt.Replace("{transactionId}", "{TransactionId}");
            receipt = receipt.Replace("{terminalId}", "{TerminalId}");
            receipt = receipt.Replace("{terminalAddress}", "{TerminalAddress}");
            receipt = receipt.Replace("{phoneNum}", "{Account}");
            receipt = receipt.Replace("{PayIdCheck}", "{TransactionId}");
            receipt = receipt.Replace("{displayName}", "{ProviderName}");
            
            receipt = receipt.Replace("<codepage value=\"RUSSIAN\">", "");
            receipt = receipt.Replace("<b switch=\"false\">", "");
            receipt = receipt.Replace("<u switch=\"false\">", ""); 

            // Order matters here. Values must be substituted and if blocks resolved before
            // RemoveEmptyParameters deletes every remaining {...}. Line cutting comes last so that
            // it measures the final text.
            receipt = FormatCondition(receipt, parameters);
            receipt = RemoveEmptyParameters(receipt);

            receipt = FormatForPosPrinter(receipt);

            return receipt;
        }

        /// <summary>
        /// Форматирование чека
        /// </summary>
        public static string FormatReceipt(BasketItem item)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            parameters.Add("Date", item.Transaction.DateInput.ToString("dd.MM.yy HH:mm"));
            parameters.Add("Total", Math.Abs(item.Transaction.Total).ToString("0.00"));
            parameters.Add("Amount", Math.Abs(item.Transaction.Amount).ToString("0.00"));
            parameters.Add("AmountTxt", NumByWords.GrnParse(Math.Abs(item.Transaction.Amount)));
            // Unlike the transaction overload, Description falls back to the basket item's name.
            parameters.Add("Description", item.Transaction.ResponseItems["Description"] == null ? item.Name : item.Transaction.ResponseItems["Description"]);
            parameters.Add("PaymentInfo", item.Transaction.ResponseItems["PaymentInfo"] == null ? (item.Transaction.RequestItems["PaymentInfo"] == null ? "" : item.Transaction.RequestItems["PaymentInfo"]) : item.Transaction.ResponseItems["PaymentInfo"]);
            parameters.Add("Commission", item.Transaction.Commission.ToString("0.00"));
            parameters.Add("Account", item.Transaction.Account);

            string reciept = (((int)(item.Transaction.DateInput - DateTime.Parse("1970-01-01")).TotalDays).ToString() + '-');
            reciept += UserContext.ObjectId.ToString() + '-';
            reciept += item.Transaction.RequestId.ToString().PadLeft(4, '0');
            parameters.Add("Receipt", reciept);
            parameters.Add("TransactionId", item.Transaction.TransactionId.ToString());
            parameters.Add("TellerName", UserContext.UserName);
            if (!string.IsNullOrEmpty(UserContext.Address))
                parameters.Add("TerminalAddress", UserContext.Address);


            foreach (Item i in item.Transaction.RequestItems)
            {
                if (!parameters.ContainsKey(i.Name))
                    parameters.Add(i.Name, i.Value);
            }
            foreach (Item i in item.Transaction.ResponseItems)
            {
                if (!parameters.ContainsKey(i.Name))
                    parameters.Add(i.Name, i.Value);
            }

            var els = parameters.Where(p => p.Value.StartsWith("<"));
            els.ToList().ForEach(p =>
            {
                try
                {
                    XElement root = XElement.Parse(p.Value);
                    Dictionary<string, string> elements = GetItemElements(root, root.Name.LocalName);
                    elements.ToList().ForEach(e =>
                    {
                        if (!parameters.ContainsKey(e.Key))
                            parameters.Add(e.Key, e.Value);
                    });
                }
                catch {}
            });

            // The template id comes from the basket item unless a ReceiptTemplateId parameter
            // overrides it.
            int receiptTemplateId = item.ReceiptTemplateId;
            if (parameters.ContainsKey("ReceiptTemplateId"))
                receiptTemplateId = int.Parse(parameters["ReceiptTemplateId"]);

            var r = UserContext.Receipts.Receipts.Where(i => i.ReceiptId == receiptTemplateId);
            // There is no resource fallback here: a missing template yields an empty receipt.
            string receipt = r == null || !r.Any() ? "" : r.First().Body;

            parameters.Add("TerminalId", UserContext.ObjectId.ToString());
            if (!parameters.ContainsKey("ProviderName"))
                parameters.Add("ProviderName", UserContext.CurrentService.ProviderName);

            receipt = receipt.Replace("{ ", "{").Replace(" }", "}");
            receipt = receipt.Replace("{date}", "{Date}");
            receipt = receipt.Replace("{total}", "{Total}");
            receipt = receipt.Replace("{amount}", "{Amount}");
            receipt = receipt.Replace("{sum}", "{Amount}");
            receipt = receipt.Replace("{commission}", "{Commission}");
            receipt = receipt.Replace("{account}", "{Account}");
            receipt = receipt.Replace("{cheque}", "{Receipt}");
            receipt = receipt.Replace("{transactionId}", "{TransactionId}");
            receipt = receipt.Replace("{terminalId}", "{TerminalId}");
            receipt = receipt.Replace("{terminalAddress}", "{TerminalAddress}");
            receipt = receipt.Replace("{phoneNum}", "{Account}");
            receipt = receipt.Replace("{PayIdCheck}", "{TransactionId}");
            receipt = receipt.Replace("{displayName}", "{ProviderName}");

            receipt = receipt.Replace("<codepage value=\"RUSSIAN\">", "");
            receipt = receipt.Replace("<b switch=\"false\">", "");
            receipt = receipt.Replace("<u switch=\"false\">", "");


            // This overload has no hideHeaders step, so FormatCondition always removes rro_only
            // blocks.
            receipt = FormatCondition(receipt, parameters);
            receipt = RemoveEmptyParameters(receipt);

            receipt = FormatForPosPrinter(receipt);

            return receipt;
        }

        /// <summary>
        /// Форматирование чека для пос-принтера (без <b></b>, разного размера букв, 36 символов в строке)
        /// </summary>
        private static string FormatForPosPrinter(string receipt)
        {
            // Only closing </b> tags are removed here. <br/> becomes a line break, so each
            // template line is cut separately.
            receipt = receipt.Replace("</b>", "");
            receipt = receipt.Replace("<br/>", Environment.NewLine);

            string[] sp = receipt.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            List<string> l = sp.ToList();

            // Every line containing either label is dropped whole.
            l.RemoveAll(a => a.Contains("Отримано:"));
            l.RemoveAll(a => a.Contains("Комісія:"));

            List<string> l2 = new List<string>();

            // Each line is cut into 36-character pieces: an 80-character line gives 36, 36 and 8.
            // An empty line produces no pieces, so blank lines disappear from the output.
            for (int i = 0; i < l.Count; i++)
            {
                int count = l[i].Length;
                int step = 36;
                for (int j = 0; j < count; j += step)
                {
                    // The last piece shrinks to whatever is left, which keeps Substring in range.
                    if (step + j > l[i].Length)
                        step = l[i].Length - j;

                    string s2 = l[i].Substring(j, step);

                    l2.Add(s2);
                }

            }

            receipt = string.Join(Environment.NewLine, l2);

            return receipt;
        }

        /// <summary>
        /// Очищение параметров, которым не присвоились значения
        /// </summary>
        private static string RemoveEmptyParameters(string receipt)
        { 
            while (true)
            {
                // Finds the first '{' and the next '}' after it; the loop stops when either is
                // missing.
                int idxPar1 = receipt.IndexOf('{');
                int idxPar2 = receipt.IndexOf('}', idxPar1 + 1);

                if (idxPar1 == -1 || idxPar2 == -1)
                {
                    break;
                }

                string par = receipt.Substring(idxPar1, (idxPar2 - idxPar1 + 1));
                // {cut} is parked as %cut% so the loop can move past it, while every other
                // placeholder and all its repeats are deleted. Trace: "A{x}B{cut}C" becomes
                // "AB%cut%C" and then "AB{cut}C".
                if (par == "{cut}")
                    receipt = receipt.Replace(par, "%cut%");
                else
                   receipt = receipt.Replace(par, "");
            }

            // Any literal %cut% already present in the template also ends up as {cut}.
            return receipt = receipt.Replace("%cut%", "{cut}");
        }

        /// <summary>
        /// Leaf elements become keys built from the root name downward. For example,
        /// &lt;Data&gt;&lt;A&gt;&lt;B&gt;1&lt;/B&gt;&lt;/A&gt;&lt;C&gt;2&lt;/C&gt;&lt;/Data&gt;
        /// gives "Data/A/B"="1" and "Data/C"="2". Elements with children add only their leaves,
        /// attributes are ignored, and for repeated paths the first value wins.
        /// </summary>
        private static Dictionary<string, string> GetItemElements(XElement root, string path)
        {
            Dictionary<string, string> items = new Dictionary<string, string>();
            root.Elements().ToList().ForEach(e =>
            {
                if (e.HasElements)
                {
                    Dictionary<string, string> itemsInner = GetItemElements(e, path + "/" + e.Name.LocalName);
                    itemsInner.ToList().ForEach(i =>
                    {
                        if (!items.ContainsKey(i.Key))
                            items.Add(i.Key, i.Value);
                    });
                }
                else
                {
                    string key = path + "/" + e.Name.LocalName;
                    if (!items.ContainsKey(key))
                        items.Add(key, e.Value);
                }
            });

            return items;
        }

        private static string FormatCondition(string receipt, IDictionary<string, string> parameters)
        {
            // Bold tags are turned into escaped text so that, inside an if block, they parse as
            // text rather than child elements; they are turned back into markup at the end.
            receipt = receipt.Replace("<b>", "&lt;b&gt;");
            receipt = receipt.Replace("</b>", "&lt;/b&gt;");

            // Values go in as XML text (& and < escaped), so that a condition holding one still
            // parses; the text outside the conditions is unescaped at the end.
            Func<string, string> text = v => (v ?? "").Replace("&", "&amp;").Replace("<", "&lt;");

            // Global template parameters are substituted before transaction parameters, so a name
            // present in both gets the global value.
            UserContext.Receipts.Parameters.ForEach(p =>
            {
                if (receipt.Contains("{" + p.Name + "}"))
                    receipt = receipt.Replace("{" + p.Name + "}", text(p.Value));
            });

            parameters.ToList().ForEach(p =>
            {
                if (receipt.Contains("{" + p.Key + "}"))
                    receipt = receipt.Replace("{" + p.Key + "}", text(p.Value));
            });

            while (true)
            {
                // Each pass takes the first remaining block and replaces it along with every
                // identical copy; the loop ends when no "<if" is left.
                int idx1 = receipt.IndexOf("<if", 0);
                if (idx1 == -1)
                {
                    break;
                }

                // A block ends at the first "if>" after its start, which is its closing </if>, so
                // blocks must not be nested.
                int idx2 = receipt.IndexOf("if>", idx1);

                string ifString = receipt.Substring(idx1, (idx2 - idx1 + 3));
                XElement r = XElement.Parse(ifString);

                // rro_only blocks vanish. When var is a parameter key, the block's text content is
                // kept, even if that parameter's value is empty. Otherwise Meters builds the
                // replacement.
                string k = r.Attribute("var").Value;
                if (k == "rro_only")
                    receipt = receipt.Replace(ifString, "");
                else if (parameters.ContainsKey(k))
                    receipt = receipt.Replace(ifString, r.Value);
                else
                {
                    string replace = Meters(r, parameters);
                    receipt = receipt.Replace(ifString, replace);
                }
            }

            receipt = receipt.Replace("&lt;b&gt;", "<b>");
            receipt = receipt.Replace("&lt;/b&gt;", "</b>");
            // &lt; is undone before &amp;, which keeps an escaped "&lt;" inside a value intact:
            // "&amp;lt;" becomes "&lt;". The opposite order would turn it into "<".
            receipt = receipt.Replace("&lt;", "<").Replace("&amp;", "&");

            return receipt;
        }

        private static string Meters(XElement el, IDictionary<string, string> parameters)
        {
            // Only the first child element is used, because the method returns inside the first
            // iteration. A child that is not a for gives its own text; no children give an empty
            // string.
            foreach (XElement e in el.Elements())
            {
                if (e.Name.LocalName == "for")
                {
                    string vr = e.Attribute("var").Value;
                    string items = e.Attribute("items").Value;

                    // The first segment of items names the parameter holding the XML, and the rest
                    // plus var forms the XPath. For example, items "Meters/Rows" with var "Row"
                    // reads parameter "Meters" and selects "Rows/Row". That parameter must exist,
                    // because the indexer throws otherwise.
                    string t = items.Split(new char[] { '/' })[0];
                    XElement file = XElement.Parse(parameters[t]);

                    string sel = String.Format("{0}/{1}", items.Replace(items.Split(new char[] { '/' })[0] + "/", ""), vr);
                    string value = string.Empty;                    

                    foreach (XElement detail in file.XPathSelectElements(sel))
                    {
                        // The for element's text is appended once per matched node, and its
                        // placeholders are then resolved against that node.
                        value += e.Value;

                        while (value.Contains('{') && value.Contains('}'))
                        {
                            string dt = value.Substring(value.IndexOf('{'), (value.IndexOf('}') + 1 - value.IndexOf('{')));
                            // The placeholder's first path segment is dropped, so "{Row/Value}" is
                            // looked up as "Value" under the node. If that element is missing, the
                            // catch clears the placeholder.
                            string dts = dt.Replace(dt.Split(new char[] { '/' })[0] + "/", "").Replace("{", "").Replace("}", "");

                            try
                            {
                                value = value.Replace(dt, detail.XPathSelectElement(dts).Value);

                            }
                            catch
                            {
                                value = value.Replace(dt, "");
                                
                            }

                        }
                    }

                    // The expanded text, with a fixed label in front, becomes the element's value,
                    // which is then returned.
                    e.Value = "Лічильники:" + value;
                }
                return e.Value;
            }

            return "";
        }

        public static Binding GetMerchantConfig(Int32 serviceId)
        {
            // Every serviceId gets the same constant binding.
            return new Binding { AcquirerId = 1005, MerchantId = "not found", MerchantKey = "ПРИКЛАДБАНК, АТ" };
        }
    }
}
