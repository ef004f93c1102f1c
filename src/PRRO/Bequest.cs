/*
 * Keeps a queue of PrroCommand objects in a single file, one base64 BinaryFormatter blob per line,
 * guarded by a per-instance lock. Enqueue appends a command. TryDequeue hands out the first
 * unpicked command and marks it picked in the file. ComfirmPrroCommand deletes the line whose Guid
 * matches. A picked command therefore stays in the file, and is never handed out again, until it
 * is confirmed.
 */
using ValdaLor.Clients.PRRO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace ValdaLor.Clients.PRRO
{
    public class Bequest
    {
        /// <summary>
        /// Unlike the balance queue, this path has no session id, so commands persist across
        /// sessions.
        /// </summary>
        private string bequestLocation = UserContext.PrroFolder + "PrroBequest.bq";

        private object locker = new object();

        public void Enqueue(PrroCommand data)
        {
            var operationBase64 = base64.ObjectToString(data);

            lock (locker)
            {
                if (File.Exists(bequestLocation))
                {
                    var currentOperations = File.ReadAllText(bequestLocation);
                    // Rewrites the whole file with the new entry on its own line.
                    File.WriteAllText(bequestLocation, currentOperations + Environment.NewLine + operationBase64);
                }
                else
                {
                    File.WriteAllText(bequestLocation, operationBase64);
                }
            }
        }

        public bool TryDequeue(out PrroCommand result)
        {
            bool ret = false;
            result = null;
            List<PrroCommand> data;

            lock (locker)
            {
                if (File.Exists(bequestLocation))
                {
                    data = File.ReadAllLines(bequestLocation).ToList().Where(a => a != "")
                                        .ToArray().Select(a => (PrroCommand)base64.StringToObject(a)).ToList();
                    result = null;

                    if (data.Count > 0)
                    {
                        // Returns the first unpicked command in file order and rewrites every line
                        // with it marked picked; the returned object is the one that was marked.
                        if (data.Any(d => !d.picked))
                        {
                            result = data.First(f => !f.picked);
                            data[data.IndexOf(result)].picked = true;
                            File.WriteAllLines(bequestLocation, data.ToArray().Select(a => base64.ObjectToString(a)).ToArray());
                            ret = true;
                        } 
                    }
                }
            }
            return ret;
        }

        public bool ComfirmPrroCommand(Guid guid)
        {
            bool ret = false;

            lock (locker)
            {
                // The file must exist here; there is no existence check, so a missing file makes
                // File.ReadAllLines throw. Lines stay as raw strings and only the one removed is
                // affected.
                var data = File.ReadAllLines(bequestLocation).ToList().Where(a => a != "").ToList();

                if (data.Count > 0)
                {
                    PrroCommand command = null;
                    int index = -1;
                    // Stops at the first matching Guid, so a duplicate Guid further down survives.
                    for (int i = 0; i < data.Count; i++)
                    {
                        command = ((PrroCommand)base64.StringToObject(data[i]));
                        if (command.guid.Equals(guid))
                        {
                            index = i;
                            ret = true;
                            break;
                        }
                        
                    }

                    if (ret)
                        data.RemoveAt(index);

                    // The file is rewritten even without a match, which drops blank lines. With
                    // three lines and a match on the second, index 1 is removed and two lines
                    // remain.
                    File.WriteAllLines(bequestLocation, data.ToArray());
                }
            }
            return ret;
        }
    }
}
