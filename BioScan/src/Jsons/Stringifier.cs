/*
 * Turns the program's data-contract objects into JSON text, sends JSON to a server with
 * bearer-token headers, and maps status, template and scanner-type enums from the scanner SDK to
 * readable English text. Every ...String serializer repeats the same steps: build a
 * DataContractJsonSerializer for the exact type, write into a MemoryStream, rewind it, read it
 * back as a string, and return null for null input. httpSendToServer is the single HTTP path.
 * addlog uses it to POST a log string. The enum mappers are static, need no instance, and return
 * an empty string for any value they do not list.
 */
using log4net;
using Suprema;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using static BioScan.MainConstants;

namespace BioScan.Jsons
{
    /// <summary>
    /// Holds no fields, so instances carry no state. The serializers and httpSendToServer are
    /// instance methods only by declaration, and a fresh object works as well as a shared one.
    /// </summary>
    class Stringifier
    {
        /// <summary>
        /// A null input returns null rather than the JSON literal "null", so callers must check
        /// before concatenating or sending the result.
        /// </summary>
        public string logInfoString(LogInfo input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                // The serializer is built for the declared type, so members marked with DataMember
                // are written under the names given in their attributes.
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(LogInfo));
                serializer.WriteObject(ms, input);
                // WriteObject leaves the stream positioned at its end. Without rewinding to 0,
                // ReadToEnd would return an empty string.
                ms.Position = 0;
                // The serializer writes UTF-8, which StreamReader reads by default, so the text
                // comes back intact.
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                // The streams are closed explicitly because no using block wraps them. An
                // exception from WriteObject would leave them for the garbage collector.
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Same steps as logInfoString, here for a LogRequest. It returns null on null input.
        /// </summary>
        public string logRequestString(LogRequest input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(LogRequest));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes an OpenSessionResponse with the shared rewind-and-read steps. Null gives
        /// null.
        /// </summary>
        public string openSessionResponseString(OpenSessionResponse input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(OpenSessionResponse));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Takes the type from the BioScan.Spire namespace by its full name, so it serializes that
        /// class, not any same-named type in BioScan.Jsons.
        /// </summary>
        public string spireResponseString(BioScan.Spire.ResponseObject input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(BioScan.Spire.ResponseObject));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Also serializes a BioScan.Spire type given by its full name. The output keys follow that
        /// class's DataMember names.
        /// </summary>
        public string openConnectionObjectString(BioScan.Spire.OpenConnectionObject input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(BioScan.Spire.OpenConnectionObject));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// CloseSessionResponseBody, CloseSessionBody and CloseSessionResponse each have their own
        /// method. A serializer built for one type cannot write another, so a caller must pick the
        /// method whose parameter type matches the object exactly.
        /// </summary>
        public string closeSessionResponseBodyString(CloseSessionResponseBody input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(CloseSessionResponseBody));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        public string closeSessionBodyString(CloseSessionBody input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(CloseSessionBody));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Despite its name, this method serializes BioScan.Spire.CloseConnectionObject, not any
        /// type named CloseSession.
        /// </summary>
        public string closeSessionObjectString(BioScan.Spire.CloseConnectionObject input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(BioScan.Spire.CloseConnectionObject));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        public string closeSessionResponseString(CloseSessionResponse input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(CloseSessionResponse));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes a NetIdentify through the same memory-stream steps. Null input returns null.
        /// </summary>
        public string netIdentifyString(NetIdentify input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(NetIdentify));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes an EnrollFinger through the shared steps.
        /// </summary>
        public string enrollFingerString(EnrollFinger input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnrollFinger));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes a NetEnroll through the shared steps.
        /// </summary>
        public string netEnrollString(NetEnroll input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(NetEnroll));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes a NetVerify through the shared steps.
        /// </summary>
        public string netVerifyString(NetVerify input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(NetVerify));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// For VerifyFinger the output has the keys "type" and "value", taken from its DataMember
        /// names, e.g. {"type":"x","value":"y"}.
        /// </summary>
        public string verifyFingerString(VerifyFinger input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(VerifyFinger));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// The parameter type is ChannelComms (plural), although the method name is singular.
        /// </summary>
        public string channelCommString(ChannelComms input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ChannelComms));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes an EnrollHandResponse. Null input returns null.
        /// </summary>
        public string enrollHandResponseString(EnrollHandResponse input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnrollHandResponse));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes an EnrollResponse through the shared steps.
        /// </summary>
        public string enrollResponseString(EnrollResponse input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnrollResponse));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes an IdentifyResponse through the shared steps.
        /// </summary>
        public string identifyResponseString(IdentifyResponse input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(IdentifyResponse));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// For VerifyResponse the output carries "matched" as a JSON boolean and "bionumber" as a
        /// string.
        /// </summary>
        public string verifyResponseString(VerifyResponse input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(VerifyResponse));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes a MainResponse through the shared steps.
        /// </summary>
        public string mainResponseString(MainResponse input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(MainResponse));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes an ErrorResponse. Like the others, it returns null rather than an empty
        /// object when given null.
        /// </summary>
        public string errorResponseString(ErrorResponse input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ErrorResponse));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes a Person through the shared steps.
        /// </summary>
        public string personString(Person input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(Person));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// The method is named fingerString, but its parameter type is Fingerprint.
        /// </summary>
        public string fingerString(Fingerprint input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(Fingerprint));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        /// <summary>
        /// Serializes a PersonFingers object, with the same null-returns-null rule as the other
        /// serializers.
        /// </summary>
        public string personFingersString(PersonFingers input)
        {
            if (input != null)
            {
                MemoryStream ms = new MemoryStream();
                DataContractJsonSerializer serializer = new
                System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(PersonFingers));
                serializer.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                string result = sr.ReadToEnd();
                ms.Close(); sr.Close();
                return result;
            }
            return null;
        }

        //SENDING HTTP REQUESTS OR PROCESSING JSON

        public string httpSendToServer(Uri url, String method, string payload, string token, string apiUser)
        {
            // Sends one request to url and returns the reply body. The token always goes out as
            // "Bearer " + token, and apiUser goes in a separate apiuser header. Any failure from
            // the request itself propagates, and addlog depends on this.
            string res;
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
            // DefaultCredentials supplies the current process user's credentials if the server
            // asks for Windows-style authentication. Bearer-token servers ignore it.
            httpRequest.Credentials = CredentialCache.DefaultCredentials;
            httpRequest.Method = method;
            httpRequest.Headers.Add("Authorization", "Bearer " + token);
            httpRequest.Headers.Add("apiuser", apiUser);
            httpRequest.ContentType = "application/json";
            Console.WriteLine("Request to Server: " + url.ToString());
            // A body is written only when method equals "POST", "PUT" or "PATCH" exactly, as
            // produced by HttpActions' ToString. With "post" in lower case the payload is not sent
            // at all. For GET the payload argument is ignored.
            if (HttpActions.POST.ToString().Equals(method) || HttpActions.PUT.ToString().Equals(method) || HttpActions.PATCH.ToString().Equals(method))
            {
                using (var streamWriter = new StreamWriter(httpRequest.GetRequestStream()))
                {
                    streamWriter.Write(payload);
                }
            }
            var httpResponse = (HttpWebResponse)httpRequest.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                res = streamReader.ReadToEnd();
            }
            // For a response that GetResponse returns, the body is passed back on 200, 201, 202 or
            // 304. Any other returned status, e.g. 204, throws a WebException whose message is the
            // body text, which may be empty.
            if (httpResponse.StatusCode.Equals(HttpStatusCode.OK) ||
                httpResponse.StatusCode.Equals(HttpStatusCode.Created) ||
                httpResponse.StatusCode.Equals(HttpStatusCode.Accepted) ||
                httpResponse.StatusCode.Equals(HttpStatusCode.NotModified))
            {
                return res;
            }
            else
            {
                throw new WebException(res);
            }
        }

        /// <summary>
        /// Maps a matcher status to an English message for display. A status not listed here,
        /// including any added to the enum later, falls through to the empty string, so an empty
        /// result means "unmapped", not success.
        /// </summary>
        public static string matcherMessagesString(UFM_STATUS status)
        {
            string res = "";
            switch (status)
            {
                case UFM_STATUS.UFM_OK:
                    res = "Success";
                    break;
                case UFM_STATUS.UFM_ERROR_GENERAL:
                    res = "General error";
                    break;
                case UFM_STATUS.UFM_ERROR_NOT_SUPPORTED:
                    res = "This function is not supported";
                    break;
                case UFM_STATUS.UFM_ERROR_INVALID_PARAMETER:
                    res = "Input parameters are invalid";
                    break;
                case UFM_STATUS.UFM_ERROR_TIMEOUT:
                    res = "Matching is timeout";
                    break;
                case UFM_STATUS.UFM_ERROR_ABORTED:
                    res = "Matching is aborted";
                    break;
                case UFM_STATUS.UFM_ERROR_TEMPLATE_TYPE:
                    res = "Template type does not match";
                    break;
                case UFM_STATUS.UFM_LICENSE_ERROR_INACTIVATIVE_STATUS:
                    res = "System has no license";
                    break;
                case UFM_STATUS.UFM_LICENSE_ERROR_INVALID_LICENSE:
                    res = "License does not match";
                    break;
                case UFM_STATUS.UFM_LICENSE_ERROR_EXPIRED_LICENSE:
                    res = "License has expired";
                    break;
            }
            return res;
        }

        /// <summary>
        /// Maps scanner status codes to user-facing text. The UFS_ERROR_LOOP_* cases turn a
        /// position error into a direction for the user, e.g. UFS_ERROR_LOOP_TOP gives "Move finger
        /// to top". Unlisted statuses return an empty string.
        /// </summary>
        public static string scannerMessagesString(UFS_STATUS status)
        {
            string res = "";
            switch (status)
            {
                case UFS_STATUS.UFS_OK:
                    res = "Success";
                    break;
                case UFS_STATUS.UFS_ERROR_GENERAL:
                    res = "General error";
                    break;
                case UFS_STATUS.UFS_ERROR_NOT_SUPPORTED:
                    res = "This function is not supported";
                    break;
                case UFS_STATUS.UFS_ERROR_INVALID_PARAMETER:
                    res = "Input parameters are invalid";
                    break;
                case UFS_STATUS.UFS_ERROR_ALREADY_INITIALIZED:
                    res = "Module is already initialized";
                    break;
                case UFS_STATUS.UFS_ERROR_NOT_INITIALIZED:
                    res = "Module is not initialized";
                    break;
                case UFS_STATUS.UFS_ERROR_DEVICE_NUMBER:
                    res = "Device number exceeds";
                    break;
                case UFS_STATUS.UFS_ERROR_ALREADY_START_CAPTURING:
                    res = "Capturing is started using CaptureSingleImage or StartCapturing";
                    break;
                case UFS_STATUS.UFS_ERROR_TIMEOUT:
                    res = "Capturing is timeout or aborted";
                    break;
                case UFS_STATUS.UFS_ERROR_NO_FINGER:
                    res = "Place finger correctly and try again";
                    break;
                case UFS_STATUS.UFS_ERROR_BAD_IMAGE:
                    res = "Input image is not good";
                    break;
                case UFS_STATUS.UFS_ERROR_EXTRACTION:
                    res = "Extraction is failed";
                    break;
                case UFS_STATUS.UFS_ERROR_CANNOT_FIND_CORE:
                    res = "Core is not detected";
                    break;
                case UFS_STATUS.UFS_ERROR_LOOP_LEFTBOTTOM:
                    res = "Move finger to left-bottom";
                    break;
                case UFS_STATUS.UFS_ERROR_LOOP_BOTTOM:
                    res = "Move finger to bottom";
                    break;
                case UFS_STATUS.UFS_ERROR_LOOP_RIGHTBOTTOM:
                    res = "Move finger to right-bottom";
                    break;
                case UFS_STATUS.UFS_ERROR_LOOP_RIGHT:
                    res = "Move finger to right";
                    break;
                case UFS_STATUS.UFS_ERROR_LOOP_RIGHTTOP:
                    res = "Move finger to right-top";
                    break;
                case UFS_STATUS.UFS_ERROR_LOOP_TOP:
                    res = "Move finger to top";
                    break;
                case UFS_STATUS.UFS_ERROR_LOOP_LEFTTOP:
                    res = "Move finger to left-top";
                    break;
                case UFS_STATUS.UFS_LICENSE_ERROR_INACTIVATIVE_STATUS:
                    res = "Device is not connected or License is not located";
                    break;
                case UFS_STATUS.UFS_LICENSE_ERROR_EXPIRED_LICENSE:
                    res = "License has expired";
                    break;
                case UFS_STATUS.UFS_LICENSE_ERROR_INVALID_LICENSE:
                    res = "License does not match";
                    break;
            }
            return res;
        }

        /// <summary>
        /// Labels the matcher-side template type. The scanner side uses a separate enum, handled by
        /// ufsTemplateTypesString with identical labels, so each caller must pass the enum that
        /// matches its own side.
        /// </summary>
        public static string ufmTemplateTypesString(UFM_TEMPLATE_TYPE temptype)
        {
            string res = "";
            switch (temptype)
            {
                case UFM_TEMPLATE_TYPE.UFM_TEMPLATE_TYPE_SUPREMA:
                    res = "Suprema template type";
                    break;
                case UFM_TEMPLATE_TYPE.UFM_TEMPLATE_TYPE_ISO19794_2:
                    res = "ISO template type";
                    break;
                case UFM_TEMPLATE_TYPE.UFM_TEMPLATE_TYPE_ANSI378:
                    res = "ANSI378 template type";
                    break;
            }
            return res;
        }

        public static string ufsTemplateTypesString(UFS_TEMPLATE_TYPE tempType)
        {
            string res = "";
            switch (tempType)
            {
                case UFS_TEMPLATE_TYPE.UFS_TEMPLATE_TYPE_SUPREMA:
                    res = "Suprema template type";
                    break;
                case UFS_TEMPLATE_TYPE.UFS_TEMPLATE_TYPE_ISO19794_2:
                    res = "ISO template type";
                    break;
                case UFS_TEMPLATE_TYPE.UFS_TEMPLATE_TYPE_ANSI378:
                    res = "ANSI378 template type";
                    break;
            }
            return res;
        }

        /// <summary>
        /// Labels scanner types. The label is chosen per enum member and can differ from the
        /// member's name: UFS_SCANNER_TYPE_SFR300V2 covers several models, and
        /// UFS_SCANNER_TYPE_SFR300V3 gives the SFR500 label. Unlisted types return an empty string.
        /// </summary>
        public static string scannerTypesString(UFS_SCANNER_TYPE scannerType)
        {
            string res = "";
            switch (scannerType)
            {
                case UFS_SCANNER_TYPE.UFS_SCANNER_TYPE_SFR200:
                    res = "Suprema SFR200";
                    break;
                case UFS_SCANNER_TYPE.UFS_SCANNER_TYPE_SFR300S:
                    res = "Suprema SFR300-S";
                    break;
                case UFS_SCANNER_TYPE.UFS_SCANNER_TYPE_SFR300V2:
                    res = "Suprema SFR300v2, SFR400, SFR410";
                    break;
                case UFS_SCANNER_TYPE.UFS_SCANNER_TYPE_SFR410:
                    res = "Suprema SFR410";
                    break;
                case UFS_SCANNER_TYPE.UFS_SCANNER_TYPE_SFR300V3:
                    res = "Suprema SFR500";
                    break;
                case UFS_SCANNER_TYPE.UFS_SCANNER_TYPE_SFR600:
                    res = "Suprema SFR600";
                    break;
                case UFS_SCANNER_TYPE.UFS_SCANNER_TYPE_SFR550:
                    res = "Suprema SFR550";
                    break;
                case UFS_SCANNER_TYPE.UFS_SCANNER_TYPE_SFR700:
                    res = "Suprema SFR700";
                    break;
            }
            return res;
        }

        /// <summary>
        /// Returns the enum member's name instead of a written message. A value with no named
        /// member comes back as its number in text form.
        /// </summary>
        public static string extractorMessageString(UFE_STATUS status)
        {
            return status.ToString();
        }

        /// <summary>
        /// Creates a throwaway instance only because httpSendToServer is an instance method. The
        /// log string is POSTed as-is as the JSON body with the given token and user. An error
        /// status or network failure propagates to the caller.
        /// </summary>
        public static string addlog(string log, string token, string user)
        {
            Uri url = new Uri("https://records.example:3037/api/files/log");
            return new Stringifier().httpSendToServer(url, HttpActions.POST.ToString(), log, token, user);
        }
    }
}
