/*
 * Plain data classes that Newtonsoft.Json maps to and from JSON objects, using the lowercase key
 * given in each JsonProperty attribute. They hold no logic and share no state. Each class groups
 * the fields of one JSON body, from a full machine and license record down to a single license
 * number.
 */
using System;

using Newtonsoft.Json;
using System.Management;

namespace BioScan.Forms
{
    /// <summary>
    /// Links a license number to hospital and branch codes and to the machine's network and
    /// hardware identifiers.
    /// </summary>
    class LicensingModel
    {
         [JsonProperty("ipaddress")]
         public string IpAddress { get; set; }

         [JsonProperty("hospitalcode")]
         public string HospitalCode { get; set; }

         [JsonProperty("branchcode")]
         public string BranchCode { get; set; }

        [JsonProperty("macaddress")]
         public string MacAddress { get; set; }

         [JsonProperty("licensenumber")]
         public string LicenseNumber { get; set; }

        /// <summary>
        /// The attribute fixes the JSON key, so the property's lowercase name does not change the
        /// serialized output.
        /// </summary>
        [JsonProperty("processorid")]
        public string processorid { get; set; }

        [JsonProperty("serialnumber")]
        public string serialnumber { get; set; }

        [JsonProperty("systemname")]
        public string systemname { get; set; }


    }

    /// <summary>
    /// Pairs a license number with the same two hardware identifiers that LicensingModel carries.
    /// </summary>
    class deviceMatchModel
    {
        [JsonProperty("licensenumber")]
        public string licensenumber { get; set; }

        [JsonProperty("serialnumber")]
        public string serialnumber { get; set; }

        [JsonProperty("processorid")]
        public string processorid { get; set; }
    }

    /// <summary>
    /// Serializes to the same JSON shape as expirycountdownModel, a single licensenumber key.
    /// </summary>
    class licenseexpiredModel
    {
        [JsonProperty("licensenumber")]
        public string licensenumber { get; set; }
    }

    class expirycountdownModel
    {
        [JsonProperty("licensenumber")]
        public string licensenumber { get; set; } 
    }

    class getserverdateModel
    {
        [JsonProperty("getserverdate")]
        public DateTime getserverdate { get;  }
    }

    /// <summary>
    /// Carries only the two hardware identifiers, with no license number.
    /// </summary>
    class getMachincelicense
    {
        [JsonProperty("processorid")]
        public string processorid { get; set; }

        [JsonProperty("serialnumber")]
        public string serialnumber { get; set; }

       
    }






}
