/*
 * Builds HTTP requests from string dictionaries and returns response bodies as bytes, strings,
 * integers or booleans. GET helpers append the pairs as a URL-encoded query string, and POST
 * helpers send them either as a form-encoded body or, with file parts, as a hand-assembled
 * multipart/form-data body. The string, int and bool variants sit on top of the binary ones: they
 * decode with UTF-8, then parse, and fall back to a caller-supplied default. Apart from
 * CreatePostHttpResponse, the byte-level calls go through a WebClientNew; when the first attempt
 * throws, they fetch a fixed public page and retry once. CreatePostHttpResponse uses
 * HttpWebRequest with an asynchronous request stream and blocks until its callback hands that
 * stream back.
 */
using System;
using System.Net;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.IO;
using System.Net.NetworkInformation;
using System.Web;

namespace Utils
{
    public class HttpHelper
    {
        static ManualResetEvent allDone = new ManualResetEvent(false);
        public static byte[] GetResponseBinary(string url, Dictionary<string, string> para)
        {
            // Joins each pair as key=encodedValue&, URL-encoding only the values; keys go in as
            // given. For {a:"1", b:"x y"} this yields "a=1&b=x+y&", and the Trim below drops the
            // trailing ampersand. An empty dictionary leaves the query empty, so the URL ends in a
            // bare "?".
            string query = "";
            foreach (KeyValuePair<string, string> kvp in para) query += kvp.Key + "=" + System.Web.HttpUtility.UrlEncode(kvp.Value) + "&";
            query = query.Trim('&');
            using (var wc = new WebClientNew { })
            {
                byte[] bs = null;
                // On any exception from the first download, a fixed public page is fetched and the
                // same URL is requested once more; an exception from either of those calls
                // propagates to the caller.
                try
                {
                    bs = wc.DownloadData(url + "?" + query);
                }
                catch
                {
                    wc.DownloadString("http://www.baidu.com");
                    bs = wc.DownloadData(url + "?" + query);
                }
                //似乎有些时候会返回长度为0的byte数组
                if (bs != null && bs.Length == 0) return null;
                return bs;
            }
        }
        public static byte[] GetResponseBinary(string url, Dictionary<string, string> para, int timeout)
        {
            string query = "";
            foreach (KeyValuePair<string, string> kvp in para) query += kvp.Key + "=" + System.Web.HttpUtility.UrlEncode(kvp.Value) + "&";
            query = query.Trim('&');
            using (var wc = new WebClientNew { })
            {
                // Set once before the first request, so the retry after the fallback fetch runs
                // with it as well.
                wc.Timeout = timeout;
                byte[] bs = null;
                try
                {
                    bs = wc.DownloadData(url + "?" + query);
                }
                catch
                {
                    wc.DownloadString("http://www.baidu.com");
                    bs = wc.DownloadData(url + "?" + query);
                }
                //似乎有些时候会返回长度为0的byte数组
                if (bs != null && bs.Length == 0) return null;
                return bs;
            }
        }
        /// <summary>
        /// Returns "" when GetResponseBinary gives null, which includes a zero-length body;
        /// otherwise decodes the bytes as UTF-8.
        /// </summary>
        public static string GetResponseString(string url, Dictionary<string, string> para)
        {
            byte[] bs = GetResponseBinary(url, para);
            return bs == null ? "" : Encoding.UTF8.GetString(bs);
        }
        public static string GetResponseString(string url, Dictionary<string, string> para, int timeout)
        {
            byte[] bs = GetResponseBinary(url, para, timeout);
            return bs == null ? "" : Encoding.UTF8.GetString(bs);
        }
        /// <summary>
        /// int.TryParse with its default style accepts surrounding whitespace and a sign, so "42"
        /// or " -7 " parse; "" or text such as "ok" returns defaultResult. Exceptions from the
        /// request itself are not caught here.
        /// </summary>
        public static int GetResponseInt(string url, Dictionary<string, string> para, int defaultResult)
        {
            int result;
            if (int.TryParse(GetResponseString(url, para), out result)) return result;
            return defaultResult;
        }
        public static byte[] PostResponseBinary(string url, Dictionary<string, string> para)
        {
            string query = "";
            foreach (KeyValuePair<string, string> kvp in para) query += kvp.Key + "=" + System.Web.HttpUtility.UrlEncode(kvp.Value) + "&";
            query = query.Trim('&');
            // UrlEncode turns any non-ASCII characters in the values into %XX escapes, so the
            // values survive ASCII encoding.
            var packet = Encoding.ASCII.GetBytes(query);
            using (var wc = new WebClientNew { })
            {
                wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                // Same fallback-and-retry pattern as the GET helpers, but an empty response array
                // is returned as is rather than mapped to null.
                try
                {
                    var result = wc.UploadData(url, "POST", packet);
                    return result;
                }
                catch
                {
                    wc.DownloadString("http://www.baidu.com");
                    var result = wc.UploadData(url, "POST", packet);
                    return result;
                }
            }
        }

        /// <summary>
        /// Sends the pairs as a form-encoded POST and reads the response body to the end,
        /// discarding it; nothing is returned to the caller.
        /// </summary>
        public static void CreatePostHttpResponse(string url, Dictionary<string,string> para)
        {
            try
            {
                string query = "";
                foreach (KeyValuePair<string, string> kvp in para) query += kvp.Key + "=" + System.Web.HttpUtility.UrlEncode(kvp.Value) + "&";
                query = query.Trim('&');
                var packet = Encoding.ASCII.GetBytes(query);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = packet.Length;
                // The asynchronous request stream is opened in ReadCallBack, which hands it back
                // through state. The write below runs only after that callback signals this
                // call's event.
                ManualResetEvent done = new ManualResetEvent(false);
                // Slot 0 carries the request into the callback and slot 1 holds the event to
                // signal; slot 2 starts null and receives either the request stream or the
                // exception from ReadCallBack.
                object[] state = new object[] { request, done, null };
                request.BeginGetRequestStream(new AsyncCallback(ReadCallBack), state);
                
                // Blocks the calling thread until ReadCallBack sets this call's event.
                done.WaitOne();
                done.Close();
                // Rethrowing here sends a failure to open the stream to the catch below instead of
                // casting it to Stream.
                if (state[2] is Exception) throw (Exception)state[2];

                using (Stream newStream = (Stream)state[2])
                {
                    newStream.Write(packet, 0, packet.Length);
                    newStream.Close();
                    // GetResponse is called only after the body is written and the stream closed,
                    // matching the packet.Length bytes announced in ContentLength.
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                        {
                            reader.ReadToEnd();
                            reader.Close();
                        }
                    }
                }
                
            }
            catch (Exception e)
            {
                // Any exception from building, sending or reading ends up here; the message is
                // read into a local and the method returns normally.
                var msg = e.Message;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It hands back the request stream, or the exception from
        /// EndGetRequestStream, and always signals the call's event.
        /// </summary>
        private static void ReadCallBack(IAsyncResult asyresult)
        {
            // Unpacks the array built in CreatePostHttpResponse: the request at 0, the event at 1
            // and the result slot at 2.
            object[] state = (object[])asyresult.AsyncState;
            HttpWebRequest request = (HttpWebRequest)state[0];
            try
            {
                state[2] = request.EndGetRequestStream(asyresult);
            }
            catch (Exception e)
            {
                state[2] = e;
            }
            ((ManualResetEvent)state[1]).Set();
        }

        /// <summary>
        /// Decodes with UTF-8 and, unlike GetResponseString, does no null check of its own.
        /// </summary>
        public static string PostResponseString(string url, Dictionary<string, string> para)
        {
            return Encoding.UTF8.GetString(PostResponseBinary(url, para));
        }
        public static int PostResponseInt(string url, Dictionary<string, string> para, int defaultResult)
        {
            int result;
            if (int.TryParse(PostResponseString(url, para), out result)) return result;
            return defaultResult;
        }
        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any letter case, with surrounding whitespace;
        /// "1", "yes" or "" give defaultResult.
        /// </summary>
        public static bool PostResponseBool(string url, Dictionary<string, string> para, bool defaultResult)
        {
            bool result;
            if (bool.TryParse(PostResponseString(url, para), out result)) return result;
            return defaultResult;
        }

        /// <summary>
        /// Holds one file part for the multipart overload: filename and contentType go into the
        /// part header as given, and fileBytes is copied whole into the body, so it must not be
        /// null.
        /// </summary>
        public class Data
        {
            public string filename;
            public string contentType;
            public byte[] fileBytes;
        }

        public static byte[] PostResponseBinary(string url, Dictionary<string, string> stringPara, Dictionary<string, Data> binaryPara)
        {
            List<byte[]> listAllbyte = new List<byte[]>();
            // The boundary is dashes plus the current tick count in hex, so it changes from call
            // to call; every delimiter below must use this exact string.
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");//分隔符 

            string tmpStr, formdataTemplate;

            //stringPara
            foreach (KeyValuePair<string, string> kvp in stringPara)
            {
                // Each text part is "--boundary", a Content-Disposition header naming the key, a
                // blank line, the value and a CRLF, all encoded as UTF-8; the value is inserted
                // unescaped.
                formdataTemplate = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}\r\n";
                tmpStr = string.Format(formdataTemplate, kvp.Key, kvp.Value);
                listAllbyte.Add(Encoding.UTF8.GetBytes(tmpStr));
            }

            //binaryPara
            string strRN, strHead;
            byte[] bufferHead, bufferRN, tmpbuffer;
            foreach (KeyValuePair<string, Data> kvp in binaryPara)
            {
                //fill tmpbuffer
                strRN = "\r\n";
                strHead = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
                tmpStr = string.Format(strHead, kvp.Key, kvp.Value.filename, kvp.Value.contentType);
                bufferHead = Encoding.UTF8.GetBytes(tmpStr);
                bufferRN = Encoding.UTF8.GetBytes(strRN);
                // Each file part is one array holding the header, the raw bytes and a closing
                // CRLF; a 120-byte header and a 50-byte file give 120 + 50 + 2 = 172 bytes.
                tmpbuffer = new byte[bufferHead.Length + kvp.Value.fileBytes.Length + bufferRN.Length];
                bufferHead.CopyTo(tmpbuffer, 0);
                kvp.Value.fileBytes.CopyTo(tmpbuffer, bufferHead.Length);
                bufferRN.CopyTo(tmpbuffer, bufferHead.Length + kvp.Value.fileBytes.Length);
                //list add
                listAllbyte.Add(tmpbuffer);
            }

            int MsgTotalLength = 0;
            int o = 0;
            // The closing delimiter adds two dashes after the boundary; it is added to the list
            // last, so the body ends with it.
            string ending = "--" + boundary + "--\r\n";
            byte[] buffethings = System.Text.Encoding.UTF8.GetBytes(ending);
            listAllbyte.Add(buffethings);
            // The first pass sums the part lengths to size one buffer exactly. The second copies
            // each part at the running offset o, so the order is text parts, then file parts, then
            // the closing delimiter.
            foreach (byte[] b in listAllbyte) MsgTotalLength += b.Length;
            byte[] buffer = new byte[MsgTotalLength];
            foreach (byte[] b in listAllbyte)
            {
                b.CopyTo(buffer, o);
                o += b.Length;
            }
            var wc = new WebClientNew { };
            // The header carries the same boundary string that delimits the body.
            wc.Headers.Add("Content-Type", "multipart/form-data; boundary=" + boundary);
            byte[] bs;
            // The inner catch does the fallback fetch and one retry; only exceptions from that
            // retry path reach the outer handler.
            try
            {
                try
                {
                    bs = wc.UploadData(url, buffer);
                }
                catch
                {
                    wc.DownloadString("http://www.baidu.com");
                    bs = wc.UploadData(url, buffer);
                }
            }
            catch (WebException ex)
            {
                // A WebException with no response, such as a connection failure, is rethrown. When
                // the server did answer, its error body is returned as the result, so callers
                // receive it like a normal reply.
                if (ex.Response == null) throw;
                using (Stream errorStream = ex.Response.GetResponseStream())
                using (MemoryStream errorBytes = new MemoryStream())
                {
                    errorStream.CopyTo(errorBytes);
                    bs = errorBytes.ToArray();
                }
            }
            return bs;
        }
        public static string PostResponseString(string url, Dictionary<string, string> stringPara, Dictionary<string, Data> binaryPara)
        {
            return Encoding.UTF8.GetString(PostResponseBinary(url, stringPara, binaryPara));
        }
        /// <summary>
        /// Because error bodies come back as data, an error page that is not a number also yields
        /// defaultResult.
        /// </summary>
        public static int PostResponseInt(string url, Dictionary<string, string> stringPara, Dictionary<string, Data> binaryPara, int defaultResult)
        {
            int result;
            if (int.TryParse(PostResponseString(url, stringPara, binaryPara), out result)) return result;
            return defaultResult;
        }
    }
}
