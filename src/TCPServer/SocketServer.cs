/*
 * A single-client WebSocket server over TcpListener. A background thread accepts one connection at
 * a time. A request starting with GET gets the upgrade handshake; every later read is parsed as a
 * masked client frame, and the unmasked payload is passed to dataReceived. SendMessage wraps
 * outgoing bytes in one unmasked text frame and writes it to whichever client is currently
 * connected. Socket and I/O errors call Restart, which stops the listener and starts a fresh
 * listening thread on the stored port. The small classes at the top are property bags with no
 * behaviour.
 */
using System;
using System.IO.Ports;
using System.IO;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Security.Cryptography;
using Newtonsoft.Json;
using ValdaLor.Clients.PRRO;
using ICSharpCode.SharpZipLib.Zip;
using ValdaLor.Clients.Properties;

namespace ValdaLor.Clients.TCPServer
{
    public class OrderCollection
    {
        public string[] Orders { get; set; }
        public string Token { get; set; }
    }
    public class OrderResultCollection
    {
        public OrderResult[] Orders { get; set; }
    }
    public class OrderResult
    {
        public string Order { get; set; }
        public int Status { get; set; }
        public string StatusMsg { get; set; }
    }
    public class Auth
    {
        public string Login { get; set; }
        public string Pass { get; set; }
    }
    public class AuthResponse
    {
        public string Token { get; set; }
        public int Status { get; set; }
        public string StatusMsg { get; set; }
    }
    public class Cancel
    {
        public string OrderGuid { get; set; }
        public string Token { get; set; }
    }
    public class CancelResponse
    {
        public string Guid { get; set; }
        public int Status { get; set; }
        public string StatusMsg { get; set; }
    }
    public class PaymentInitializedCollection
    {
        public PaymentInitialized[] Orders { get; set; }
    }
    public class PaymentInitialized
    {
        public string Order { get; set; }
        public int Status { get; set; }
        public string StatusMsg { get; set; }
    }
    public class ReceiptRequest
    {
        public string[] Receipt { get; set; }
        public string Token { get; set; }
    }
    public class TcpServer
    {
        /// <summary>
        /// Zero means no port yet; Start(0) and Restart reuse the stored value.
        /// </summary>
        private int port = 0;
        public enum EOpcodeType
        {
            /*
            %x0 denotes a continuation frame
            %x1 denotes a text frame
            %x2 denotes a binary frame
            %x3-7 are reserved for further non-control frames
            %x8 denotes a connection close
            %x9 denotes a ping
            %xA denotes a pong
            %xB-F are reserved for further control frames
            */
            Fragment = 0,
            Text = 1,
            Binary = 2,
            //3-7 are reserved for further non-control frames
            ClosedConnection = 8,
            Ping = 9,
            Pong = 10
            //B-F are reserved for further control frames
        }
        public Guid clientToken = new Guid();
        /// <summary>
        /// Gates LogToConsole for all instances.
        /// </summary>
        static public bool enableLogException = true;

        public delegate void receivedDatafromClient(byte[] data);
        /// <summary>
        /// Raised on the listener thread with the unmasked payload bytes.
        /// </summary>
        public event receivedDatafromClient dataReceived;
        public TcpListener tcpListener; // Server for listening

        private Thread tcpListenerThread; // Thread to run server

        // Clients fields
        // Or List(TcpClient) if multiple connections
        private volatile TcpClient connectedTcpClient = null;

        public void Start(int port = 0)
        {
            // A nonzero argument replaces the stored port. Each call that reaches StartListener
            // spawns another listening thread.
            if (port != 0)
            {
                this.port = port;
                StartListener();
            }
            else
            {
                if (this.port != 0)
                    StartListener();
                else
                    Console.WriteLine("port is invalid");
            }
        }

        private void StartListener()
        {
            // Create the thread and kick off the server thread
            tcpListenerThread = new Thread(ListenForIncommingRequests);
            tcpListenerThread.IsBackground = true;
            tcpListenerThread.Start();
        }

       
        /// <summary>
        /// Main server methods. Waits for connection and handles it.
        /// </summary>
        private void ListenForIncommingRequests()
        {
            try
            {
                tcpListener = new TcpListener(IPAddress.Any, port);
                tcpListener.Start();
                Console.WriteLine("Server is listening");

                // One buffer is reused across reads and clients; once Array.Resize enlarges it for
                // a long frame, it stays that size.
                Byte[] bytes = new Byte[8096];
                while (true)
                {
                    // The next client is accepted only after this one's read loop ends, so a
                    // second connection waits in the listener backlog.
                    using (connectedTcpClient = tcpListener.AcceptTcpClient())
                    {
                        // Get a stream object for reading
                        Console.WriteLine("Client connected " + connectedTcpClient.Client.RemoteEndPoint);
                        using (var stream = connectedTcpClient.GetStream())
                        {
                            int length = 0;
                            // Read returning 0 means the peer closed the connection, which ends
                            // the loop.
                            while ((length = stream.Read(bytes, 0, bytes.Length)) != 0)
                            {
                                byte[] rcvBytes = new byte[length];
                                Array.Copy(bytes, 0, rcvBytes, 0, length);

                                string clientMsg = Encoding.UTF8.GetString(bytes);
                                // A read that begins with GET is treated as the HTTP upgrade
                                // request.
                                if (System.Text.RegularExpressions.Regex.IsMatch(clientMsg, "^GET", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                                {
                                    Console.WriteLine("=====Handshaking from client=====\n{0}", clientMsg);

                                    string swk = System.Text.RegularExpressions.Regex.Match(clientMsg, "Sec-WebSocket-Key: (.*)", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Groups[1].Value.Trim();
                                    // The accept key is the base64 SHA-1 of the client key joined
                                    // with the fixed GUID that the WebSocket protocol defines.
                                    string swka = swk + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
                                    byte[] swkaSha1 = System.Security.Cryptography.SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(swka));
                                    string swkaSha1Base64 = Convert.ToBase64String(swkaSha1);

                                    // HTTP/1.1 defines the sequence CR LF as the end-of-line marker
                                    byte[] response = Encoding.UTF8.GetBytes(
                                        "HTTP/1.1 101 Switching Protocols\r\n" +
                                        "Connection: Upgrade\r\n" +
                                        "Upgrade: websocket\r\n" +
                                        "Sec-WebSocket-Accept: " + swkaSha1Base64 + "\r\n\r\n");

                                    stream.Write(response, 0, response.Length);
                                    // The handshake read carries no frame, so the loop goes
                                    // straight back to reading.
                                    continue;
                                }

                                bool fin = (bytes[0] & 0b10000000) != 0,//true if this is the final fragment
                                    mask = (bytes[1] & 0b10000000) != 0; // must be true, "All messages from the client to the server have this bit set"

                                int opcode = bytes[0] & 0b00001111; // expecting 1 - text message

                                int msgOffset = 2;
                                // Subtracting 0b10000000 leaves the 7-bit length when the mask bit
                                // is set, as client frames carry it; for example, 0x85 gives 5.
                                int msglen = bytes[1] - 0b10000000; // & 0111 1111

                                if (msglen == 126)
                                {
                                    // bytes are reversed because websocket will print them in Big-Endian, whereas
                                    // BitConverter will want them arranged in little-endian on windows
                                    msglen = BitConverter.ToUInt16(new byte[] { bytes[3], bytes[2] }, 0);
                                    msgOffset = 4;
                                }
                                else if (msglen == 127)
                                {
                                    // The 64-bit length is cast to int, so only lengths that fit
                                    // in an int are meaningful.
                                    msglen = (int)BitConverter.ToUInt64(new byte[] { bytes[9], bytes[8], bytes[7], bytes[6], bytes[5], bytes[4], bytes[3], bytes[2] }, 0);
                                    msgOffset = 10;
                                }

                                // a frame longer than one read: the buffer takes it whole, the next reads bring its rest
                                if (bytes.Length < msgOffset + 4 + msglen)
                                    Array.Resize(ref bytes, msgOffset + 4 + msglen);
                                int more;
                                // Needs the header, 4 mask bytes and the payload. For msglen 300
                                // at offset 4 that is 308 bytes; after a first read of 100, the
                                // loop asks for up to 208 more and stops early if the peer closes.
                                while (mask && msgOffset + 4 + msglen > length && (more = stream.Read(bytes, length, msgOffset + 4 + msglen - length)) > 0)
                                    length += more;

                                // A zero-length payload leaves the read loop and so disconnects
                                // the client, the same as the peer closing.
                                if (msglen == 0)
                                {
                                    Console.WriteLine("msglen == 0");
                                    break;
                                }
                                else if (mask && msgOffset + 4 + msglen > length)
                                {
                                    Console.WriteLine("frame length exceeds received data");
                                }
                                else if (mask)
                                {
                                    byte[] decoded = new byte[msglen];
                                    byte[] masks = new byte[4] { bytes[msgOffset], bytes[msgOffset + 1], bytes[msgOffset + 2], bytes[msgOffset + 3] };
                                    msgOffset += 4;

                                    // Each payload byte is XORed with the mask key byte at its
                                    // position mod 4, so byte 5 uses masks[1].
                                    for (int i = 0; i < msglen; ++i)
                                        decoded[i] = (byte)(bytes[msgOffset + i] ^ masks[i % 4]);

                                    // The payload is logged and delivered only when a handler is
                                    // attached.
                                    if (dataReceived != null)
                                    {
                                        LogData(Encoding.UTF8.GetString(decoded), false);
                                        dataReceived(decoded);
                                    }
                                }
                                else
                                    Console.WriteLine("mask bit not set");

                                Console.WriteLine();
                            }
                            Console.WriteLine("Client disconnected " + connectedTcpClient.Client.RemoteEndPoint);
                            connectedTcpClient = null;
                        }
                    }
                }
            }
            catch (SocketException socketException)
            {
                LogToConsole("SocketException " + socketException.ToString());
                // Each handler restarts the listener. This thread then returns, and the new thread
                // started by Restart takes over accepting.
                Restart();
            }
            catch (IOException ioException)
            {
                LogToConsole("IOException " + ioException.Message);
                connectedTcpClient = null;
                Restart();
            }
            catch (InvalidOperationException ex)
            {
                LogToConsole("InvalidOperationException " + ex.Message);
                Restart();
            }
            catch (Exception e)
            {
                LogToConsole("Exception " + e);
                Restart();
            }
        }
        public void SendMessage(byte[] data)
        {
            // Logs the plain text before framing, then wraps it as a single text frame.
            LogData(Encoding.UTF8.GetString(data), true);
            data = GetFrameFromString(data);

            // With no client connected, the message is logged but never sent.
            if (connectedTcpClient == null)
            {
                return;
            }

            try
            {
                // Get a stream object for writing. 			
                NetworkStream stream = connectedTcpClient.GetStream();
                if (stream.CanWrite)
                {
                    // Write byte array to socketConnection stream.               
                    stream.Write(data, 0, data.Length);
                }
            }
            catch (SocketException socketException)
            {
                LogToConsole("Socket exception: " + socketException);
                Restart();
            }
            catch (ObjectDisposedException e)
            {
                LogToConsole("ObjectDisposedException: " + e);
                Restart();
            }
            catch (Exception)
            {
                // Any write failure restarts the listener through Restart.
                Restart();
            }
        }

        public byte[] GetFrameFromString(string Message, EOpcodeType Opcode = EOpcodeType.Text)
        {
            var buffer = Encoding.UTF8.GetBytes(Message);
            return GetFrameFromString(buffer, Opcode);
        }

        public byte[] GetFrameFromString(byte[] bytesRaw, EOpcodeType Opcode = EOpcodeType.Text)
        {
            byte[] response;
            byte[] frame = new byte[10];

            int indexStartRawData = -1;
            int length = bytesRaw.Length;

            // 128 sets the FIN bit, so every message goes out as one unfragmented frame. Server
            // frames carry no mask, so the payload follows the length bytes directly.
            frame[0] = (byte)(128 + (int)Opcode);
            if (length <= 125)
            {
                frame[1] = (byte)length;
                indexStartRawData = 2;
            }
            else if (length >= 126 && length <= 65535)
            {
                // 126 marks a 2-byte big-endian length: 300 bytes gives 0x7E 0x01 0x2C after the
                // opcode byte, a 4-byte header and a 304-byte frame.
                frame[1] = 126;
                frame[2] = (byte)((length >> 8) & 255);
                frame[3] = (byte)(length & 255);
                indexStartRawData = 4;
            }
            else
            {
                // 127 marks an 8-byte length; the top four bytes stay zero because length is an
                // int.
                frame[1] = 127;
                frame[2] = 0;
                frame[3] = 0;
                frame[4] = 0;
                frame[5] = 0;
                frame[6] = (byte)((length >> 24) & 255);
                frame[7] = (byte)((length >> 16) & 255);
                frame[8] = (byte)((length >> 8) & 255);
                frame[9] = (byte)(length & 255);

                indexStartRawData = 10;
            }

            response = new byte[indexStartRawData + length];

            int i, reponseIdx = 0;

            //Add the frame bytes to the reponse
            for (i = 0; i < indexStartRawData; i++)
            {
                response[reponseIdx] = frame[i];
                reponseIdx++;
            }

            //Add the data bytes to the response
            for (i = 0; i < length; i++)
            {
                response[reponseIdx] = bytesRaw[i];
                reponseIdx++;
            }

            return response;
        }

        private static void LogToConsole(string msg)
        {
            if (enableLogException)
            {
                Console.WriteLine(msg);
            }
        }

        private void Restart()
        {
            // Stops accepting and clears the client reference before Start(0) reopens the listener
            // on the stored port, or prints the invalid-port message if none was ever set.
            tcpListener.Stop();
            
                connectedTcpClient = null;
            Start(0);
        }

        private void LogData(string data, bool isSend)
        {
            try
            {
                if (data!=null)
                {
                    // Masks the values of "Pass" and "Token" keys in any letter case, so
                    // "Token":"abc" is logged as "Token":"***".
                    data = System.Text.RegularExpressions.Regex.Replace(data, "(\"(?:Pass|Token)\"\\s*:\\s*\")[^\"]*\"", "$1***\"",
                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // One log file per day, named dd-MM-yyyy, with each line prefixed by the time
                    // and the direction.
                    File.AppendAllText(UserContext.WebSocketLogsFolder + "\\" + DateTime.Now.ToString("dd-MM-yyyy")+".txt",
                   DateTime.Now.ToLongTimeString() + ": " + (isSend ? "Sent     " : "Received ") + data +
                                                                                 Environment.NewLine);
                }

            }
            catch (Exception EX)
            {
                // Logging errors go to Logger instead of propagating, so a logging failure cannot
                // interrupt sending or receiving.
                Logger.FileWrite(EX.Message);
            }
        }
    }
}
