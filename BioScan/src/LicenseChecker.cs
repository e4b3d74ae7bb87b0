/*
 * Asks a license server whether this machine holds a license, identifying it by processor ID and
 * board serial number. CheckMachineLicense reads both hardware values through HostHardwareInfo,
 * serializes them to JSON and POSTs them to a path appended to the base URI given at construction.
 * A reply carrying a licensenumber field marks the result successful and supplies the number. Any
 * other outcome, including a thrown exception, returns the default result with Success false.
 * Errors are written through Logger rather than rethrown.
 */
using System;
using System.IO;
using System.Net;
using System.Text.Json;
using Newtonsoft.Json.Linq;
using BioScan.Util;

public class LicenseChecker
{
    private string _uri;

    public LicenseChecker(string uri)
    {
        _uri = uri;
    }

    public LicenseCheckResult CheckMachineLicense()
    {
        var result = new LicenseCheckResult();
        try
        {
            string processorid = HostHardwareInfo.GetProcessorId();
            string serialnumber = HostHardwareInfo.GetBoardSerialNumber();
            Console.WriteLine("ProcessorId: " + processorid);
            Console.WriteLine("SerialNumber: " + serialnumber);

            if (string.IsNullOrEmpty(processorid) || string.IsNullOrEmpty(serialnumber))
            {
                return result; // Not valid if hardware info is missing
            }

            var deviceDetail = new DeviceDetail
            {
                processorid = processorid,
                serialnumber = serialnumber
            };

            string json = System.Text.Json.JsonSerializer.Serialize(deviceDetail);
            string getmachinelicenseUrl = _uri + "/getmachincelicense";
            // Use HttpWebRequest to send a POST request to check for machine license
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(getmachinelicenseUrl);
            request.Method = "POST";
            request.Accept = "application/json";
            request.ContentType = "application/json";

            // Disposing the writer closes the request stream, which must happen before GetResponse
            // sends the request.
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(json);
            }

            HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                var response = streamReader.ReadToEnd();
                if (!string.IsNullOrEmpty(response))
                {
                    JObject jsonResponse = JObject.Parse(response);
                    // Only the presence of licensenumber counts; its value, even an empty one,
                    // becomes LicenseNumber.
                    if (jsonResponse["licensenumber"] != null)
                    {
                        result.Success = true;
                        result.LicenseNumber = jsonResponse["licensenumber"].ToString();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Log("Error69: " + ex.Message);
        }

        return result;
    }

    private class DeviceDetail
    {
        public string processorid { get; set; }
        public string serialnumber { get; set; }
    }

    public class LicenseCheckResult
    {
        public bool Success { get; set; }
        public string LicenseNumber { get; set; }
    }
}
