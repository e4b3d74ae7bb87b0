/*
 * Converts the Spire request and response models to JSON text, with one static method per model.
 * Each call builds its own MemoryStream and DataContractJsonSerializer, so the methods share no
 * state between calls. Nested model members are written inline during the same call, so an
 * envelope such as OpenConnectionObject needs only its own method. Each method either returns the
 * complete text or throws; none returns partial output.
 */
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace BioScan.Spire
{
    /// <summary>
    /// Every method here turns one model into JSON with DataContractJsonSerializer using the same
    /// steps; only the declared type changes. The model's DataContract and DataMember attributes
    /// decide the field names and which members appear. Enum fields are written as numbers, not as
    /// their EnumMember text. A null argument returns null rather than the JSON text "null", so
    /// callers must check before sending.
    /// </summary>
    class SpireStringifier
    {
        /// <summary>
        /// This method shows the steps every other method here repeats. Make a change in all of
        /// them so the payloads stay alike.
        /// </summary>
        public static string responseString(ResponseObject input)
        {
            // Null is passed straight back without touching the serializer.
            if (input != null) 
            {
                // Each call gets a fresh stream, so output from an earlier call can never mix into
                // this one.
                MemoryStream ms = new MemoryStream();
                // The serializer is bound to the declared type. An argument whose runtime type is
                // a subclass not listed as a known type makes WriteObject throw a
                // SerializationException, and nothing here catches it.
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ResponseObject));
                // WriteObject on a plain Stream writes UTF-8, which is also what the StreamReader
                // below assumes by default. Changing the encoding on only one side garbles any
                // non-ASCII text.
                ser.WriteObject(ms, input);
                // WriteObject leaves the position at the end of the written bytes. Without
                // rewinding, ReadToEnd would return an empty string.
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                // The serializer writes no indentation or line breaks, so _result is a single line
                // of JSON.
                var _result = sr.ReadToEnd();
                // The whole payload is already copied into _result, so closing loses nothing.
                // Closing the reader closes the same MemoryStream a second time, which has no
                // effect.
                ms.Close();
                sr.Close();

                // The caller gets the complete JSON text. Any failure in WriteObject throws before
                // this point rather than returning a partial result.
                return _result;
            }
            return null;
        }
        /// <summary>
        /// Bound to FingerprintObject. Only members marked DataMember appear, keyed by their Name.
        /// Members with no Order come out in ordinal key order.
        /// </summary>
        public static string fingerprintString(FingerprintObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(FingerprintObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// Bound to FingersObject. A null member inside the model is still written, as "key":null,
        /// unless its DataMember sets EmitDefaultValue to false.
        /// </summary>
        public static string fingersString(FingersObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(FingersObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// Output keys follow ordinal order:
        /// {"content":...,"contentType":...,"internalContent":...,"internalType":...,"sequence":0,"sessionId":...,"transactionId":...}.
        /// Because content is a string member, any JSON put in it arrives escaped inside quotes
        /// rather than as an object.
        /// </summary>
        public static string closeConnectionString(CloseConnectionObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(CloseConnectionObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// Returns ConnectionObject on its own. openConnectionString writes the same object,
        /// nested, in the same form, so an open request does not need this call first. Here
        /// sequence is a string and comes out quoted.
        /// </summary>
        public static string connectionString(ConnectionObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ConnectionObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// Here sequence is an int, so a value of 1 appears as "sequence":1. The nested content's
        /// string sequence "1" appears as "sequence":"1" in the same output.
        /// </summary>
        public static string openConnectionString(OpenConnectionObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(OpenConnectionObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// Bound to VerifyBodyObject. The result is one complete JSON object, ready to send as a
        /// request body once checked for null.
        /// </summary>
        public static string verifyBodyString(VerifyBodyObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(VerifyBodyObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// Bound to VerifyObject. Any nested model member is written through its own contract in
        /// this same call, not through its own method here.
        /// </summary>
        public static string verifyString(VerifyObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(VerifyObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// Bound to IdentifyObject. Any DateTime member comes out in the serializer's \/Date(...)\/
        /// form rather than as a readable date.
        /// </summary>
        public static string identifyString(IdentifyObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(IdentifyObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// Bound to PolicyObject. On a [DataContract] class, properties without DataMember are left
        /// out. A class without [DataContract] has all its public read/write members written.
        /// </summary>
        public static string policyString(PolicyObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(PolicyObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// Bound to MemberPartialObject. Two calls with equal content give identical text, because
        /// key order depends only on the contract.
        /// </summary>
        public static string memberPartialString(MemberPartialObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(MemberPartialObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// Produces the same text that appears wherever a BiographicsObject is nested in another
        /// model, because the same contract is applied. preferredFacility is written inline, so
        /// preferredFacilityString is not needed first.
        /// </summary>
        public static string biographicsString(BiographicsObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(BiographicsObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
        /// <summary>
        /// For the same object, the output matches the preferredFacility value inside
        /// biographicsString's output, because both use PreferredFacilityObject's contract.
        /// </summary>
        public static string preferredFacilityString(PreferredFacilityObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(PreferredFacilityObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }

        /// <summary>
        /// Bound to ExplicitFingersObject. An empty instance still yields an object that lists
        /// every DataMember with its default value.
        /// </summary>
        public static string explicitFingersString(ExplicitFingersObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ExplicitFingersObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }

        /// <summary>
        /// Bound to FingerprintsEnrollObject. Any byte array member is written as a JSON array of
        /// numbers, not as Base64 text.
        /// </summary>
        public static string fingerprintsEnrollString(FingerprintsEnrollObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(FingerprintsEnrollObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }

        /// <summary>
        /// Bound to FacialObject. String members are JSON-escaped, so any text placed in a string
        /// member comes back unchanged when the JSON is parsed.
        /// </summary>
        public static string facialString(FacialObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(FacialObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }

        /// <summary>
        /// Produces the same object that EnrollDependantContentObject carries as memberData,
        /// because enrollDependantContentString writes that member with this contract.
        /// </summary>
        public static string memberFullString(MemberFullObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(MemberFullObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }

        /// <summary>
        /// Writes the envelope with its content nested as an object;
        /// enrollPrincipalFullContentString gives that inner object on its own. A null content
        /// appears as "content":null rather than being dropped.
        /// </summary>
        public static string enrollPrincipalFullString(EnrollPrincipalFullObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnrollPrincipalFullObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }

        /// <summary>
        /// Returns the content on its own. Nesting it in an EnrollPrincipalPartialObject and
        /// calling enrollPrincipalPartialString yields the same text as the value of "content".
        /// </summary>
        public static string enrollPrincipalPartialContentString(EnrollPrincipalPartialContentObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnrollPrincipalPartialContentObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }

        /// <summary>
        /// An instance with only memberId "M1" set gives
        /// {"complete":false,"forupdate":false,"includefp":false,"memberData":null,"memberId":"M1","principalMemberId":null,"transactionId":null}.
        /// </summary>
        public static string enrollDependantContentString(EnrollDependantContentObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnrollDependantContentObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }

        /// <summary>
        /// Writes the same envelope keys as enrollPrincipalFullString. Only the nested content
        /// differs, so the two outputs can be told apart by their content alone.
        /// </summary>
        public static string enrollPrincipalPartialString(EnrollPrincipalPartialObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnrollPrincipalPartialObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }

        /// <summary>
        /// Bound to EnrollDependantObject. Its nested members are written through their own
        /// contracts in this same call.
        /// </summary>
        public static string enrollDependantString(EnrollDependantObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnrollDependantObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }

        /// <summary>
        /// Returns the content on its own. Inside enrollPrincipalFullString's output, the same
        /// object appears as the value of "content".
        /// </summary>
        public static string enrollPrincipalFullContentString(EnrollPrincipalFullContentObject input)
        {
            if (input != null) 
            {
                MemoryStream ms = new MemoryStream();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnrollPrincipalFullContentObject));
                ser.WriteObject(ms, input);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var _result = sr.ReadToEnd();
                ms.Close();
                sr.Close();

                return _result;
            }
            return null;
        }
    }
}
