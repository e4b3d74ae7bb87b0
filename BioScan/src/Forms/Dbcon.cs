/*
 * Builds addresses for a licensing service from one shared base address, and sends some of its
 * requests directly. The instance builders and verifyhospitallic only return a URL string for the
 * caller to send. devicematch and licenseexpired POST a JSON string and return the raw reply.
 * expirycountdown turns the reply into a whole number. GetServerdate reads a date. Every method
 * reads the static uri at call time, so there is no call order to keep.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;

namespace BioScan.Forms
{
    public class Dbcon
    {
        /// <summary>
        /// Base for every endpoint in this class. As a public static field it can be reassigned,
        /// and every later call on any instance then builds its URLs from the new value.
        /// </summary>
        public static string uri = "http://licensing.example:8081";

        /// <summary>
        /// Only builds the URL; no request is made here, and the caller is expected to send it. The
        /// other string-returning builders work the same way.
        /// </summary>
        public string validatebranchlic()
        {
            string url = uri + "/validatebranchlicense";
            return url;
        }

        public string validatehospitallic(){
            string url = uri + "/validatelicense";
            return url;
        }

        public string hospConn(string code)
        {
            // code is appended without URL-escaping, so a code of "H01" yields uri +
            // "/checkhospital/H01".
            string url = uri + "/checkhospital/" + code;
            return url;
        }

        public string branchConn( string code)
        {
            string url = uri + "/checkbranch/" + code;
            return url;
        }

        public static string verifyhospitallic()
        {
            string url = uri + "/verifylicense";
            return url;
        }

        /// <summary>
        /// Sends detail unchanged as the JSON body and returns the reply text with no parsing. A
        /// failure while writing the body or while getting the response surfaces to the caller as
        /// an exception.
        /// </summary>
        public static string devicematch(string detail)
        {
            var url = uri + "/devicematch";
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = "application/json";
            request.Method = "POST";
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(detail);
            }
            var result = "";
            var httpResponse = (HttpWebResponse)request.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                result = streamReader.ReadToEnd();
            }
            return result;
        }

        public static string licenseexpired(string detail )
        {
            var url = uri + "/licenseexpired";
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = "application/json";
            request.Method = "POST";
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(detail);
            }
            var result = "";
            var httpResponse = (HttpWebResponse)request.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                result = streamReader.ReadToEnd();
            }
            return result;
        }

        /// <summary>
        /// Unlike devicematch, errors from getting or parsing the response are caught and logged. A
        /// reply of "30" returns 30, but callers get 0 for a reply of "0", for an empty reply and
        /// for any caught failure alike. The body is written before the try, so errors there still
        /// propagate.
        /// </summary>
        public static int expirycountdown(string detail)
        {
            string url = uri + "/expirycountdown";
            int dateremain = 0; string result = "";
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.Accept = "application/json";
            request.ContentType = "application/json";
            string json = detail;
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(json);
            }
            try
            {
                var httpResponse = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    result = streamReader.ReadToEnd();
                    if (!string.IsNullOrEmpty(result))
                    {
                        dateremain = Convert.ToInt32(result);
                    }   
                }
                // Reached only after the body was read and parsed, so a status is logged only for
                // replies that did not throw.
                Console.WriteLine("Check expirycountdown: " + httpResponse.StatusCode);
            }
            catch (Exception e)
            {
                Console.WriteLine("Dbcon : expirycountdown line 125 " + e.Message);
            }

            return dateremain;
        }

        /// <summary>
        /// Convert.ToDateTime parses the reply using the current culture's date format, and a reply
        /// it cannot parse throws FormatException to the caller.
        /// </summary>
        public  static DateTime GetServerdate()
        {
            var url = uri + "/getserverdate";
            DateTime result;
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            var httpResponse = (HttpWebResponse)request.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                result = Convert.ToDateTime((streamReader.ReadToEnd()));
            }
            return result;
        }

         public string geMmachinceLicense(){
            string url = uri + "/getmachincelicense";
            return url;
        }

    }

}
