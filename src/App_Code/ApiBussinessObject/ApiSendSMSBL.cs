/*
 * Takes an uploaded SMS payload stream, saves it as a timestamped JSON file under App_Data/Files,
 * and forwards that file to the configured SMS endpoint as a multipart form POST. sendSmsByFile
 * drives the flow: makeSmsFile writes the file and sets the size flag, sendSmsByFile checks that
 * flag, then SendSMSTest builds and sends the request. The size flag is instance state, so it is
 * only meaningful when read right after makeSmsFile on the same object. Results go back to the
 * caller as HttpCodeResponse strings rather than exceptions.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.Util;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace IxriDor.App_Code.ApiBussinessObject
{
    public class ApiSendSMSBL
    {
        private string filePath = string.Empty;

        /// <summary>
        /// Set by makeSmsFile and read by sendSmsByFile; it is reset to true at the start of each
        /// makeSmsFile call so an earlier oversize payload does not carry over to the next one.
        /// </summary>
        private bool isFileSizeUnderOneMB = true;

        private string makeSmsFile(Stream file)
        {
            isFileSizeUnderOneMB = true;

            string path = string.Empty;
            FileStream fs = null;
            try
            {
                // The name carries the time to the millisecond (17 digits), so two calls in the
                // same millisecond get the same name and FileMode.Create below overwrites the
                // first file.
                path = "SMSFile_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".json";
                // Self-hosted there is no IIS application path: the program's folder stands in.
                string fileName = (HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory) + "//App_Data//Files//" + path;
                // Creates the App_Data/Files folder on first use and does nothing if it already
                // exists.
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));

                path = fileName;
                // The file is created before the size check, so an oversize payload still leaves
                // an empty file on disk.
                fs = new FileStream(path, FileMode.Create);

                byte[] b = new ApiComUtil().get1MbBytes(file);
                // Above 1,000,000 bytes the method clears the flag and returns an empty path; the
                // finally block still closes the stream that was already opened.
                if (b.Length > 1000000)
                {
                    isFileSizeUnderOneMB = false;
                    return string.Empty;
                }
                int read;
                int totalInBuffer = 0;
                do
                {
                    read = file.Read(b, 0, b.Length);
                    totalInBuffer += read;
                } while (read > 0);

                fs.Write(b, 0, b.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                fs.Close();
                fs.Dispose();
            }
            return path;
        }

        public string sendSmsByFile(Stream file)
        {
            string httpRespones = HttpCodeResponse.Accepted();
            try
            {
                // makeSmsFile returns an empty path for oversize input, so the flag must be
                // checked before the path is used.
                string smsFile = makeSmsFile(file);
                if (isFileSizeUnderOneMB == false)
                {
                    httpRespones = HttpCodeResponse.InvalidInput("");
                    return httpRespones;
                }
                // A missing appSettings key makes ToString throw, which the catch below turns into
                // a Failed response.
                var userName = ConfigurationManager.AppSettings["LorrinexTransUsername"].ToString();
                var passWord = ConfigurationManager.AppSettings["LorrinexTransPassword"].ToString();
                var apiUrl = ConfigurationManager.AppSettings["LorrinexSmsBaseUrl"].ToString();

                // These three form fields are written ahead of the file part in the multipart
                // body.
                var nvc = new System.Collections.Specialized.NameValueCollection() {
            {"status", "fileupload"},
            {"username", userName},
            {"password", passWord}
        };

                // Any upload error surfaces as an exception caught below; otherwise the reply text
                // is not examined and the result is Accepted.
                var form = SendSMSTest(apiUrl, smsFile ?? "", "filejson", "application/json", nvc);

                httpRespones = HttpCodeResponse.Accepted();
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, goes into the Failed response.
                httpRespones = HttpCodeResponse.Failed(ex.ToString());
            }
            return httpRespones;
        }

        public string SendSMSTest(string url, string file, string paramName, string contentType, System.Collections.Specialized.NameValueCollection nvc)
        {
            string NewcontentUploadFilePath = "";

            // The boundary is 27 dashes plus the current tick count in hex, so it is unlikely to
            // occur inside the payload.
            var boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            // Each part starts with CRLF, two dashes and the boundary; the leading CRLF ends the
            // previous part's content.
            var boundarybytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

            var wr = (HttpWebRequest)WebRequest.Create(url);
            wr.ContentType = "multipart/form-data; boundary=" + boundary;
            wr.Method = "POST";
            wr.KeepAlive = true;
            wr.Credentials = System.Net.CredentialCache.DefaultCredentials;

            var rs = wr.GetRequestStream();

            var formdataTemplate = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
            // For the three fields from sendSmsByFile this writes three boundary-prefixed parts,
            // for example name="status", a blank line, then fileupload.
            foreach (string key in nvc.Keys)
            {
                rs.Write(boundarybytes, 0, boundarybytes.Length);
                var formitem = string.Format(formdataTemplate, key, nvc[key]);
                var formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
                rs.Write(formitembytes, 0, formitembytes.Length);
            }
            // This boundary opens the file part that follows.
            rs.Write(boundarybytes, 0, boundarybytes.Length);

            var headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
            // The filename sent is the full local path passed in, not only the file name.
            var header = string.Format(headerTemplate, paramName, file, contentType);
            var headerbytes = System.Text.Encoding.UTF8.GetBytes(header);
            rs.Write(headerbytes, 0, headerbytes.Length);

            var fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
            var buffer = new byte[4096];
            int bytesRead = 0;
            // Copies the file in 4096-byte chunks and writes only bytesRead each time, so the
            // final short chunk adds no padding.
            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
            {
                rs.Write(buffer, 0, bytesRead);
            }
            fileStream.Close();

            // The closing boundary has two trailing dashes, which tells the server that no more
            // parts follow.
            var trailer = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
            rs.Write(trailer, 0, trailer.Length);
            // Closing the request stream completes the body; GetResponse then sends it and waits
            // for the reply.
            rs.Close();
            rs = null;

            WebResponse wresp = null;
            try
            {
                wresp = wr.GetResponse();
                Stream stream2 = wresp.GetResponseStream();
                using (StreamReader reader2 = new StreamReader(stream2))
                {
                    // Only the first line of the response body is returned; any further lines are
                    // dropped.
                    NewcontentUploadFilePath = reader2.ReadLine();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The response is closed even when reading it fails, which releases the
                // connection.
                if (wresp != null)
                {
                    wresp.Close();
                    wresp = null;
                }
            }
            return NewcontentUploadFilePath;
        }
    }
}
