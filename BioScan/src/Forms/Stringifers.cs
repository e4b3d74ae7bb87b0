/*
 * Sends one JSON HTTP request with a bearer token and returns the response body as text. HTTP
 * error responses also return their body. The method returns the fixed fallback string when a
 * WebException carries no HTTP response, such as a DNS or connection failure. SupremaScannerInfo
 * holds no state and has an empty constructor.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace BioScan.Forms
{
    class Stringifiers
    {
        public string HttpSendToServer(Uri url, string method, string payload, string token)
        {
            // Returned only when a WebException has no HttpWebResponse attached; any exception of
            // another type propagates to the caller.
            string resultText = "capybara";

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            try
            {
                req.Credentials = CredentialCache.DefaultCredentials;
                req.Method = method;
                req.Headers.Add("Authorization", "Bearer " + token);
                req.ContentType = "application/json";
                // Accepts the server certificate only when the platform reports no SSL policy
                // errors for it.
                req.ServerCertificateValidationCallback
                    = (RemoteCertificateValidationCallback)((s, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
                // Compares the method against the enum names with an ordinal, case-sensitive
                // match. "POST", "PUT" and "PATCH" write the payload as the body, while "post" or
                // "GET" send no body.
                if (MainConstants.HttpActions.POST.ToString().Equals(method) || MainConstants.HttpActions.PUT.ToString().Equals(method) || MainConstants.HttpActions.PATCH.ToString().Equals(method))
                {
                    // Disposing the writer flushes the payload and closes the request stream. It
                    // must happen before GetResponse is called.
                    using (var streamWriter = new StreamWriter(req.GetRequestStream()))
                    {
                        streamWriter.Write(payload);
                    }
                }

                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                using (StreamReader s = new StreamReader(resp.GetResponseStream()))
                {
                    return s.ReadToEnd();                   
                }
            }
            catch (WebException ex)
            {
                // Non-success status codes such as 401 or 500 arrive here, and their body is
                // returned just like a success body.
                if (ex.Response is HttpWebResponse httpResponse)
                {
                    string response = 
                    new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                    return response;
                }
            }

            return resultText;
        }
    }

    class SupremaScannerInfo
    {
        public SupremaScannerInfo()
        {

        }
    }
}
